// Stand-in for GLSharp's wrappers of the Windows opengl32 wgl functions. Contexts come from GLX
// (libGL.so.1); font display lists are built from the font selected into the device context by
// win32.SelectObject, with the glyphs that win32's GetGlyphOutline stand-in makes.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    public static class wgl
    {
        [DllImport("libGL.so.1", EntryPoint = "glXGetCurrentContext")]
        public static extern IntPtr GetCurrentContext();

        /// <summary>
        /// The current GLX drawable (the X window) stands for the device context.
        /// </summary>
        [DllImport("libGL.so.1", EntryPoint = "glXGetCurrentDrawable")]
        public static extern IntPtr GetCurrentDC();

        /// <summary>
        /// One glBitmap display list per character, drawn at the raster position and moving it by
        /// the glyph's advance.
        /// </summary>
        public static bool UseFontBitmaps(IntPtr hdc, uint first, uint count, uint listBase)
        {
            Font font = win32.SelectedFont(hdc);
            if (font == null) return false;
            GL.PushClientAttrib(ClientAttribMask.ClientPixelStoreBit);
            GL.PixelStore(PixelStoreParameter.UnpackAlignment, 4);
            for (uint i = 0; i < count; i++)
            {
                Glyphmetrics gm;
                byte[] bits = win32.Glyph(font, first + i, GetGlyphOutlineFormat.BITMAP, out gm);
                Metrics m = gm.ToMetrics();
                // GDI rows run top-down, glBitmap rows bottom-up.
                byte[] rows = new byte[bits.Length];
                int pitch = (gm.blackBoxX + 31) / 32 * 4;
                for (int y = 0; y < gm.blackBoxY; y++)
                    Array.Copy(bits, y * pitch, rows, (gm.blackBoxY - 1 - y) * pitch, pitch);
                GL.NewList(listBase + i, ListMode.Compile);
                GL.Bitmap(gm.blackBoxX, gm.blackBoxY, -m.originX, m.blackBoxY - m.originY, m.cellX, m.cellY, rows);
                GL.EndList();
            }
            GL.PopClientAttrib();
            return true;
        }

        /// <summary>
        /// One display list per character with the outline in em units (z = 0 front, extruded to
        /// -extrusion), as polygons or as contour lines, moving by the glyph's advance.
        /// </summary>
        public static bool UseFontOutlines(IntPtr hdc, uint first, uint count, uint listBase, float deviation, float extrusion, OutlineFontFormat format, ref GlyphMetricsFloat gmf)
        {
            Font font = win32.SelectedFont(hdc);
            if (font == null) return false;
            for (uint i = 0; i < count; i++)
            {
                char c = (char)(first + i);
                Contour[] contours = null;
                Mesh mesh = null;
                if (format == OutlineFontFormat.POLYGONS)
                    mesh = OutlineFontTessellator.Tessellate(hdc, font, 1, extrusion, c, extrusion != 0, false, null, out gmf);
                else
                    contours = OutlineFontTessellator.GetGlyphShape(hdc, font, 1, c, OutlineFontTessellator.numCurveSplit, out gmf);
                GL.NewList(listBase + i, ListMode.Compile);
                if (mesh != null)
                    foreach (Primitive p in mesh.Primitives)
                    {
                        if (p.faceNormal != null) GL.Normal3(p.faceNormal);
                        GL.Begin(BeginMode.Polygon);
                        foreach (int v in p.vertexIndex) GL.Vertex3(mesh.Vertexes[v]);
                        GL.End();
                    }
                else
                    foreach (Contour contour in contours)
                    {
                        GL.Begin(BeginMode.LineLoop);
                        foreach (double[] v in contour.vertexes) GL.Vertex3(v);
                        GL.End();
                    }
                GL.Translate(gmf.cellIncX, gmf.cellIncY, 0);
                GL.EndList();
            }
            return true;
        }
    }
}
