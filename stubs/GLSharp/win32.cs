// Stand-in for GLSharp's Windows API wrappers (gdi32 SelectObject/DeleteObject/GetGlyphOutline,
// winmm joystick calls) and their structs. gdi32 and winmm do not exist here: fonts are measured
// and rasterised with System.Drawing (libgdiplus), and the joystick reports no device.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace GLSharp
{
    /// <summary>
    /// Win32 FIXED: 16.16 fixed point.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FIXED
    {
        public ushort fract;
        public short value;

        public static explicit operator FIXED(float f)
        {
            int raw = (int)Math.Round(f * 65536.0);
            FIXED x;
            x.fract = (ushort)raw;
            x.value = (short)(raw >> 16);
            return x;
        }

        public static explicit operator float(FIXED x)
        {
            return (float)x.ToDouble();
        }

        public double ToDouble()
        {
            return (value << 16 | fract) / 65536.0;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct POINTFX
    {
        public FIXED x;
        public FIXED y;

        public double[] ToDoubleArray()
        {
            return new double[] { x.ToDouble(), y.ToDouble() };
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MAT2
    {
        public FIXED eM11;
        public FIXED eM12;
        public FIXED eM21;
        public FIXED eM22;

        public MAT2(float m11, float m12, float m21, float m22)
        {
            eM11 = (FIXED)m11;
            eM12 = (FIXED)m12;
            eM21 = (FIXED)m21;
            eM22 = (FIXED)m22;
        }
    }

    /// <summary>
    /// Win32 GLYPHMETRICS. GDI writes gmptGlyphOrigin as a POINT of ints into glyphOrigin, so each
    /// FIXED here holds the raw bits of an integer pixel value (value &lt;&lt; 16 | fract).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Glyphmetrics
    {
        public int blackBoxX;
        public int blackBoxY;
        public POINTFX glyphOrigin;
        public short cellIncX;
        public short cellIncY;

        public Metrics ToMetrics()
        {
            Metrics m = new Metrics();
            m.blackBoxX = blackBoxX;
            m.blackBoxY = blackBoxY;
            m.originX = glyphOrigin.x.value << 16 | glyphOrigin.x.fract;
            m.originY = glyphOrigin.y.value << 16 | glyphOrigin.y.fract;
            m.cellX = cellIncX;
            m.cellY = cellIncY;
            return m;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TTPOLYGONHEADER
    {
        public int countBuffer;
        public int type;
        public POINTFX start;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TTPOLYCURVEHEADER
    {
        public ushort type;
        public ushort countPFX;
    }

    /// <summary>
    /// Win32 POINTFLOAT.
    /// </summary>
    public struct PointFloat
    {
        public float x;
        public float y;
    }

    /// <summary>
    /// winmm JOYINFO; nothing reads its fields.
    /// </summary>
    public struct JoyInfo
    {
    }

    public static class win32
    {
        public enum MmError : uint
        {
            NoError = 0,
            NoDriver = 6,
        }

        public const uint JOYSTICKID1 = 0;
        public const int TT_PRIM_LINE = 1;
        const int TT_POLYGON_TYPE = 24;
        public const uint GDI_ERROR = uint.MaxValue;

        // No joystick driver: no devices, every query fails with MMSYSERR_NODRIVER.
        public static int JoyGetNumDevs() { return 0; }
        public static MmError JoyGetPos(uint id, ref JoyInfo info) { return MmError.NoDriver; }
        public static MmError JoyGetPosEx(uint id, ref JoyInfoEx info) { return MmError.NoDriver; }
        public static MmError JoyGetDevCaps(uint id, ref JoyCaps caps, int size) { return MmError.NoDriver; }
        public static MmError JoyGetThreshold(uint id, ref uint threshold) { return MmError.NoDriver; }
        public static MmError JoySetThreshold(uint id, uint threshold) { return MmError.NoDriver; }
        public static MmError JoySetCapture(IntPtr hWnd, uint id, uint period, bool changed) { return MmError.NoDriver; }
        public static MmError JoyReleaseCapture(uint id) { return MmError.NoDriver; }

        // The font selected into each device context, and the fonts behind the HFONTs seen so far.
        // Under Mono an HFONT from Font.ToHfont() is the libgdiplus GpFont pointer.
        static Dictionary<IntPtr, IntPtr> selected = new Dictionary<IntPtr, IntPtr>();
        static Dictionary<IntPtr, Font> fonts = new Dictionary<IntPtr, Font>();

        [DllImport("gdiplus.dll")]
        static extern int GdipGetFamily(IntPtr font, out IntPtr family);
        [DllImport("gdiplus.dll", CharSet = CharSet.Unicode)]
        static extern int GdipGetFamilyName(IntPtr family, StringBuilder name, int language);
        [DllImport("gdiplus.dll")]
        static extern int GdipDeleteFontFamily(IntPtr family);
        [DllImport("gdiplus.dll")]
        static extern int GdipGetFontSize(IntPtr font, out float size);
        [DllImport("gdiplus.dll")]
        static extern int GdipGetFontStyle(IntPtr font, out FontStyle style);
        [DllImport("gdiplus.dll")]
        static extern int GdipGetFontUnit(IntPtr font, out GraphicsUnit unit);

        /// <summary>
        /// A device context with no earlier selection gives IntPtr.Zero here, unlike GDI, where
        /// SelectObject returns the context's default font. Every non-zero handle is also read as a
        /// GDI+ font, whatever kind of object it is.
        /// </summary>
        public static IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj)
        {
            if (hgdiobj != IntPtr.Zero && !fonts.ContainsKey(hgdiobj))
            {
                IntPtr family;
                float size;
                FontStyle style;
                GraphicsUnit unit;
                StringBuilder name = new StringBuilder(32);
                GdipGetFamily(hgdiobj, out family);
                GdipGetFamilyName(family, name, 0);
                GdipDeleteFontFamily(family);
                GdipGetFontSize(hgdiobj, out size);
                GdipGetFontStyle(hgdiobj, out style);
                GdipGetFontUnit(hgdiobj, out unit);
                fonts[hgdiobj] = new Font(name.ToString(), size, style, unit);
            }
            IntPtr old;
            selected.TryGetValue(hdc, out old);
            selected[hdc] = hgdiobj;
            return old;
        }

        /// <summary>
        /// Only handles that SelectObject has seen are known here, so any other handle, such as a
        /// pen or a brush, gives false. GDI's DeleteObject, by contrast, deletes any GDI object.
        /// </summary>
        public static bool DeleteObject(IntPtr hObject)
        {
            Font font;
            if (!fonts.TryGetValue(hObject, out font)) return false;
            font.Dispose();
            fonts.Remove(hObject);
            return true;
        }

        internal static Font SelectedFont(IntPtr hdc)
        {
            IntPtr hfont;
            Font font;
            selected.TryGetValue(hdc, out hfont);
            fonts.TryGetValue(hfont, out font);
            return font;
        }

        /// <summary>
        /// GetGlyphOutline on the font selected into hdc. The transform is not applied (callers
        /// pass identity).
        /// </summary>
        public static uint GetGlyphOutline(IntPtr hdc, uint uChar, GetGlyphOutlineFormat uFormat, out Glyphmetrics lpgm, uint cbBuffer, IntPtr lpvBuffer, ref MAT2 lpmat2)
        {
            lpgm = new Glyphmetrics();
            Font font = SelectedFont(hdc);
            if (font == null) return GDI_ERROR;
            byte[] data = Glyph(font, uChar, uFormat, out lpgm);
            if (data == null) return GDI_ERROR;
            if (uFormat == GetGlyphOutlineFormat.METRICS) return 1;
            if (cbBuffer == 0 || lpvBuffer == IntPtr.Zero) return (uint)data.Length;
            if (cbBuffer < data.Length) return GDI_ERROR;
            Marshal.Copy(data, 0, lpvBuffer, data.Length);
            return (uint)data.Length;
        }

        public static void GetGlyphMetrics(IntPtr hDC, char character, Font font, ref MAT2 mat, ref Glyphmetrics metrics)
        {
            Glyph(font, character, GetGlyphOutlineFormat.METRICS, out metrics);
        }

        /// <summary>
        /// The glyph image in GetGlyphOutline's layout for the anti-alias format, or null when the
        /// glyph has no pixels. size is the image in pixels including the row padding.
        /// </summary>
        public static byte[] GetGlyphImage(IntPtr hDC, char character, Font font, AntiAliasFormat aaFormat, MAT2 mat, out Metrics metrics, out Size size)
        {
            Glyphmetrics gm;
            GetGlyphOutlineFormat format = (GetGlyphOutlineFormat)aaFormat;
            byte[] image = Glyph(font, character, format, out gm);
            metrics = gm.ToMetrics();
            size = Size.Empty;
            if (image == null || image.Length == 0) return null;
            int pitch = image.Length / gm.blackBoxY;
            size = new Size(format == GetGlyphOutlineFormat.BITMAP ? pitch * 8 : pitch, gm.blackBoxY);
            return image;
        }

        static FIXED Bits(int v)
        {
            FIXED x;
            x.fract = (ushort)v;
            x.value = (short)(v >> 16);
            return x;
        }

        /// <summary>
        /// Measures the glyph and returns its data in the Windows layout of the format: nothing for
        /// METRICS, 1bpp rows DWORD-aligned top-down for BITMAP, a byte a pixel (0..4, 0..16,
        /// 0..64) rows DWORD-aligned for GRAY2/4/8, TTPOLYGONHEADER records of TT_PRIM_LINE
        /// curves for NATIVE; null for other formats.
        /// </summary>
        internal static byte[] Glyph(Font font, uint c, GetGlyphOutlineFormat format, out Glyphmetrics gm)
        {
            gm = new Glyphmetrics();
            using (Bitmap one = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(one))
            using (GraphicsPath path = new GraphicsPath())
            using (StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                FontFamily family = font.FontFamily;
                FontStyle style = font.Style;
                float em = font.GetHeight(g) * family.GetEmHeight(style) / family.GetLineSpacing(style);
                int ascent = (int)Math.Round(em * family.GetCellAscent(style) / family.GetEmHeight(style));
                string s = ((char)c).ToString();
                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                path.AddString(s, family, (int)style, em, PointF.Empty, sf);
                gm.cellIncX = (short)Math.Round(g.MeasureString(s, font, PointF.Empty, sf).Width);
                int left = 0, top = 0;
                if (path.PointCount > 0)
                {
                    RectangleF b = path.GetBounds();
                    left = (int)Math.Floor(b.Left);
                    top = (int)Math.Floor(b.Top);
                    gm.blackBoxX = (int)Math.Ceiling(b.Right) - left;
                    gm.blackBoxY = (int)Math.Ceiling(b.Bottom) - top;
                    gm.glyphOrigin.x = Bits(left);
                    gm.glyphOrigin.y = Bits(ascent - top);
                }

                int levels;
                switch (format)
                {
                    case GetGlyphOutlineFormat.METRICS: return new byte[0];
                    case GetGlyphOutlineFormat.BITMAP: levels = 1; break;
                    case GetGlyphOutlineFormat.GRAY2_BITMAP: levels = 4; break;
                    case GetGlyphOutlineFormat.GRAY4_BITMAP: levels = 16; break;
                    case GetGlyphOutlineFormat.GRAY8_BITMAP: levels = 64; break;
                    case GetGlyphOutlineFormat.NATIVE: return Outline(path, ascent);
                    default: return null;
                }

                int pitch = levels == 1 ? (gm.blackBoxX + 31) / 32 * 4 : (gm.blackBoxX + 3) / 4 * 4;
                byte[] bits = new byte[pitch * gm.blackBoxY];
                if (bits.Length == 0) return bits;
                using (Bitmap bmp = new Bitmap(gm.blackBoxX, gm.blackBoxY))
                using (Graphics gb = Graphics.FromImage(bmp))
                {
                    gb.SmoothingMode = levels == 1 ? SmoothingMode.None : SmoothingMode.AntiAlias;
                    gb.TranslateTransform(-left, -top);
                    gb.FillPath(Brushes.Black, path);
                    for (int y = 0; y < gm.blackBoxY; y++)
                        for (int x = 0; x < gm.blackBoxX; x++)
                        {
                            int a = bmp.GetPixel(x, y).A;
                            if (levels == 1)
                            {
                                if (a >= 128) bits[y * pitch + x / 8] |= (byte)(0x80 >> (x % 8));
                            }
                            else
                                bits[y * pitch + x] = (byte)((a * levels + 127) / 255);
                        }
                }
                return bits;
            }
        }

        // One polygon per closed figure of the flattened path, in pixels, y up from the baseline.
        static byte[] Outline(GraphicsPath path, int ascent)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            if (path.PointCount == 0) return ms.ToArray();
            // GDI's native outlines also contain quadratic spline records (TT_PRIM_QSPLINE). This
            // stub flattens every curve into straight segments, so each contour comes back as one
            // TT_PRIM_LINE record.
            path.Flatten();
            PointF[] pts = path.PathPoints;
            byte[] types = path.PathTypes;
            for (int start = 0, end; start < pts.Length; start = end)
            {
                for (end = start + 1; end < pts.Length && (types[end] & 7) != 0; end++) ;
                int n = end - start;
                if (n < 2) continue;
                w.Write(16 + 4 + 8 * (n - 1));
                w.Write(TT_POLYGON_TYPE);
                for (int i = start; i < end; i++)
                {
                    if (i == start + 1)
                    {
                        w.Write((ushort)TT_PRIM_LINE);
                        w.Write((ushort)(n - 1));
                    }
                    w.Write((int)Math.Round(pts[i].X * 65536.0));
                    w.Write((int)Math.Round((ascent - pts[i].Y) * 65536.0));
                }
            }
            return ms.ToArray();
        }
    }
}
