/*
 * Builds one character's glyph from a GDI font selected into a device context and records it in an
 * OpenGL display list that Draw replays. The plain path has wglUseFontBitmaps compile the list,
 * while the anti-aliased path reads a gray-level glyph bitmap with GetGlyphOutline, converts it to
 * pixel data whose format depends on the color, and compiles raster moves around a GL.DrawPixels
 * call. Both paths select a newly created HFONT, read the glyph metrics, then restore the previous
 * font and delete the handle before setting originalMetrics and a cloned metrics. Copies share the
 * display list and a one-element counter array, so the list is deleted only by the last Dispose.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// ビットマップグリフのクラスを表します。
    /// </summary>
    [ComVisible(false)]
    public class BitmapCharGlyph : BitmapGlyph
    {
        /// <summary>
        /// Set by either Initialize overload or shared by the copy constructor; Draw skips the call
        /// while it is null.
        /// </summary>
        private DisplayList displayList;
        // Number of live instances sharing displayList; the array itself is shared with copies.
        private int[] displayListRefCount = new int[] { 1 };

        /// <summary>
        /// 文字に対応するディスプレイリストを取得します。
        /// </summary>
        public DisplayList DisplayList
        {
            get { return displayList; }
        }


        /// <summary>
        /// <see cref="GLSharp.BitmapCharGlyph"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="hDC">デバイスコンテキストのハンドル。</param>
        /// <param name="character">グリフを取得する文字。</param>
        /// <param name="font">フォント。</param>
        public BitmapCharGlyph(IntPtr hDC, char character, Font font)
            : base(character, font.GetHeight(), font.GdiVerticalFont, character == '\n', char.IsControl(character))
        {
            Initialize(hDC, character, font);
        }

        /// <summary>
        /// <see cref="GLSharp.BitmapCharGlyph"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="hDC">デバイスコンテキストのハンドル。</param>
        /// <param name="character">グリフを取得する文字。</param>
        /// <param name="font">フォント。</param>
        /// <param name="format">アンチエイリアス形式。</param>
        /// <param name="color">アンチエイリアスの色。</param>
        public BitmapCharGlyph(IntPtr hDC, char character, Font font, AntiAliasFormat format, Color color)
            : base(character, font.GetHeight(), font.GdiVerticalFont, character == '\n', char.IsControl(character))
        {
            // Only the three gray-level formats take the anti-aliased path; any other value, such
            // as None, falls back to the plain bitmap path and the color is ignored.
            switch (format)
            {
                case AntiAliasFormat._5:
                case AntiAliasFormat._17:
                case AntiAliasFormat._65:
                    Initialize(hDC, character, font, format, color);
                    break;

                default:
                    Initialize(hDC, character, font);
                    break;
            }
        }

        /// <summary>
        /// <see cref="GLSharp.BitmapCharGlyph"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="c">グリフを取得する文字。</param>
        /// <param name="glyphFont">フォント情報。</param>
        /// <param name="hDC">デバイスコンテキストのハンドル。</param>
        public BitmapCharGlyph(char c, BitmapGlyphFont glyphFont, IntPtr hDC)
            : base(c, glyphFont.font.GetHeight(), glyphFont.font.GdiVerticalFont, c == '\n', char.IsControl(c))
        {
            // Same dispatch as the constructor above, with font, format and color read from
            // glyphFont.
            switch (glyphFont.antiAliasFormat)
            {
                case AntiAliasFormat._5:
                case AntiAliasFormat._17:
                case AntiAliasFormat._65:
                    Initialize(hDC, c, glyphFont.font, glyphFont.antiAliasFormat, glyphFont.color);
                    break;
                default:
                    Initialize(hDC, c, glyphFont.font);
                    break;
            }
        }

        /// <summary>
        /// <see cref="GLSharp.BitmapCharGlyph"/> クラスの新しいインスタンスを初期化します。
        /// メモリ上にコピーを作成します。
        /// </summary>
        /// <param name="bg">複製する文字。</param>
        /// <exception cref="System.ArgumentException">破棄された <see cref="GLSharp.BitmapCharGlyph"/> を複製することはできません。</exception>
        public BitmapCharGlyph(BitmapCharGlyph bg)
            : base(bg.character, bg.CellHeight, bg.Vertical, bg.BreakLine, bg.IsControl)
        {
            // A disposed source has already decremented the shared count, so copying it could
            // share a list that may already be deleted.
            if (bg.IsDisposed)
                throw new ArgumentException("元となるインスタンスが既に破棄されています。");
            this.displayList = bg.displayList;
            this.displayListRefCount = bg.displayListRefCount;
            // The atomic increment keeps the count right when copies and disposals run on
            // different threads; each copy must later be disposed once to balance it.
            System.Threading.Interlocked.Increment(ref this.displayListRefCount[0]);
            // Metrics are written into the objects this instance already holds rather than taking
            // the source's references.
            bg.OriginalMetrics.CopyTo(this.originalMetrics);
            bg.Metrics.CopyTo(this.metrics);
        }


        // 初期化
        private void Initialize(IntPtr hDC, char character, Font font)
        {
            // ディスプレイリストを作成
            displayList = new GLSharp.DisplayList(this.character.ToString());

            // フォントをデバイスコンテキストで選択
            IntPtr hFont = font.ToHfont();
            // The previous font is kept so it can be selected back before the created HFONT is
            // deleted; a selected font is not deleted while still in the DC.
            IntPtr hFontOld = win32.SelectObject(hDC, hFont);

            // ディスプレイリストにビットマップを登録
            bool result = wgl.UseFontBitmaps(hDC, this.character, 1, displayList.DisplayListNumber);
            // On failure the DC gets its previous font back and the handle is deleted before
            // throwing, so nothing is left selected or allocated.
            if (!result)
            {
                // フォントをデバイスコンテキストから開放し削除する
                win32.SelectObject(hDC, hFontOld);
                win32.DeleteObject(hFont);

                throw new Exception(
                    "wglUseFontBitmaps : ディスプレイリストの作成に失敗しました。 : '" +
                    this.character.ToString() + "' " + font.ToString());
            }

            // 文字のメトリックを取得
            MAT2 mat2 = new MAT2();
            // Each MAT2 element is a fixed-point value plus fraction, so this is the identity
            // matrix: 1.0 on the diagonal, 0 elsewhere, giving untransformed metrics.
            mat2.eM11.value = 1; mat2.eM11.fract = 0;
            mat2.eM12.value = 0; mat2.eM12.fract = 0;
            mat2.eM21.value = 0; mat2.eM21.fract = 0;
            mat2.eM22.value = 1; mat2.eM22.fract = 0;

            Glyphmetrics glyphMetrics;
            // A METRICS request with a zero-size buffer only fills glyphMetrics; a return of 0 is
            // treated as failure.
            uint result2 = win32.GetGlyphOutline(hDC, character, GetGlyphOutlineFormat.METRICS,
                out glyphMetrics, 0, IntPtr.Zero, ref mat2);

            // フォントをデバイスコンテキストから開放し削除する
            win32.SelectObject(hDC, hFontOld);
            // The font is released before the error check so the handle is freed on both outcomes.
            win32.DeleteObject(hFont);

            // メトリックの取得に失敗した場合はエラー
            if (result2 == 0)
            {
                throw new Exception(
                    "グリフのメトリックの取得に失敗しました。 : '" +
                    this.character.ToString() + "' " + font.ToString(),
                    new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error())
                    );
            }

            // メトリックの設定
            originalMetrics = new Metrics();
            // A newline has no ink and moves straight down one line: with CellHeight 16, cellY is
            // -16 and cellX is 0.
            if (this.BreakLine)
            {
                originalMetrics.blackBoxX = 0;
                originalMetrics.blackBoxY = 0;
                originalMetrics.cellX = 0;
                originalMetrics.cellY = -this.CellHeight;
                originalMetrics.originX = 0;
                originalMetrics.originY = 0;
            }
            else
            {
                originalMetrics = glyphMetrics.ToMetrics();
            }
            // metrics starts as an independent clone, so it and originalMetrics are separate
            // objects.
            metrics = (Metrics)originalMetrics.Clone();
        }

        /// <summary>
        /// Anti-aliased path: measures the character, fetches its gray-level bitmap unless it has
        /// no ink, and compiles a display list that draws the pixels and then advances the raster
        /// position.
        /// </summary>
        private void Initialize(IntPtr hDC, char character, Font font, AntiAliasFormat format, Color color)
        {
            bool isControl = char.IsControl(character);
            bool isWhiteSpace = char.IsWhiteSpace(character);
            bool isTab = character == '\t';

            // フォントをデバイスコンテキストで選択
            IntPtr hFont = font.ToHfont();
            IntPtr hFontOld = win32.SelectObject(hDC, hFont);

            // 文字(グリフ)の情報を取得
            MAT2 mat2 = new MAT2();
            mat2.eM11.value = 1; mat2.eM11.fract = 0;
            mat2.eM12.value = 0; mat2.eM12.fract = 0;
            mat2.eM21.value = 0; mat2.eM21.fract = 0;
            mat2.eM22.value = 1; mat2.eM22.fract = 0;

            uint buffSize = 0;
            Glyphmetrics glyphMetrics;
            // A tab is measured as a space with its ink removed and four times the space's
            // advance; clearing isControl lets the advance be compiled below. A space advance of 5
            // gives 20.
            if (isTab)
            {
                win32.GetGlyphOutline(hDC, (uint)' ', (GetGlyphOutlineFormat)format,
                    out glyphMetrics, 0, IntPtr.Zero, ref mat2);
                isControl = false;

                glyphMetrics.blackBoxX = 0;
                glyphMetrics.blackBoxY = 0;
                glyphMetrics.cellIncX *= 4;
                glyphMetrics.cellIncY = 0;
                glyphMetrics.glyphOrigin.x = (FIXED)0f;
                glyphMetrics.glyphOrigin.y = (FIXED)0f;
            }
            else if (isControl)
            {
                // Other control characters get all-zero metrics, so no bitmap is fetched and no
                // advance is compiled.
                glyphMetrics = new Glyphmetrics();
            }
            else
            {
                // Whitespace needs only metrics, so buffSize stays 0 and no pixel data is
                // requested.
                if (isWhiteSpace)
                {
                    win32.GetGlyphOutline(hDC, character, (GetGlyphOutlineFormat)format,
                        out glyphMetrics, 0, IntPtr.Zero, ref mat2);
                }
                else
                {
                    // With a zero-size buffer the return value is the number of bytes the bitmap
                    // needs, used below to size sourceBytes.
                    buffSize = win32.GetGlyphOutline(hDC, character, (GetGlyphOutlineFormat)format,
                        out glyphMetrics, 0, IntPtr.Zero, ref mat2);
                }
            }

            int sourceLength = 0;
            int targetLength = 0;
            int targetHeight = 0;

            // テクスチャの作成
            PixelFormat pixelFormat = PixelFormat.Rgba;
            byte[] sourceBytes = null;
            byte[,] targetBytes = null;

            // WhiteSpace, IsControl はビットマップを描かずprintでテクスチャの移動をする
            // create Texture
            if ((!isControl) && (!isWhiteSpace))
            {
                // The array is pinned so GDI can write through its raw address; the pin is
                // released in finally.
                sourceBytes = new byte[buffSize];
                GCHandle bitDataPin = GCHandle.Alloc(sourceBytes, GCHandleType.Pinned);

                uint result2;
                try
                {

                    // アンチエイリアスの取得
                    result2 = win32.GetGlyphOutline(hDC, character, (GetGlyphOutlineFormat)format,
                        out glyphMetrics, buffSize, bitDataPin.AddrOfPinnedObject(), ref mat2);

                    // エラーチェック
                    if (result2 == 0)
                        throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
                catch (Exception e)
                {
                    // 例外が起こったとしてもコールバックで確実にハンドルを開放させる
                    throw e;
                }
                finally
                {
                    // The finally block releases the pin and the font on success and on error; the
                    // no-bitmap branch releases the font in its own else, so each path does it
                    // once.
                    bitDataPin.Free();

                    // フォントをデバイスコンテキストから開放し削除する
                    win32.SelectObject(hDC, hFontOld);
                    win32.DeleteObject(hFont);
                }

                sourceLength = (int)buffSize;
                // The buffer is treated as rows of blackBoxX rounded up to a multiple of four
                // bytes: blackBoxX 10 gives rows of 12, and a 240-byte buffer gives 20 rows.
                targetLength = ((glyphMetrics.blackBoxX + 3) / 4) * 4;
                targetHeight = sourceLength / targetLength;

                float alpha = color.A;
                // The scale maps the top gray level to 255: for _17 it is 255/16 = 15.9375, so a
                // source value of 16 becomes 255 and 8 becomes 127.
                switch (format)
                {
                    case AntiAliasFormat._5:
                        alpha = 255f / (5 - 1);
                        break;
                    case AntiAliasFormat._17:
                        alpha = 255f / (17 - 1);
                        break;
                    case AntiAliasFormat._65:
                        alpha = 255f / (65 - 1);
                        break;
                }

                // White uses luminance fixed at 255 with coverage in alpha, two bytes per pixel.
                if (color == Color.White)
                {
                    pixelFormat = PixelFormat.LuminanceAlpha;
                    targetBytes = new byte[sourceLength, 2];

                    int src, y1, y2, target = 0;
                    // Source row y is written to row (height-1-y), reversing the row order because
                    // GL.DrawPixels fills rows from the bottom up.
                    for (int y = targetHeight - 1; y >= 0; y--)
                    {
                        y1 = y * targetLength;
                        y2 = ((targetHeight - 1) - y) * targetLength;
                        for (int x = 0; x < targetLength; x++)
                        {
                            src = y1 + x;
                            target = y2 + x;
                            targetBytes[target, 0] = 255;
                            targetBytes[target, 1] = (byte)(sourceBytes[src] * alpha);
                        }
                    }
                }
                else if (color == Color.Black)
                {
                    // Black needs only an alpha channel; GL fills RGB of Alpha pixel data with
                    // zero.
                    pixelFormat = PixelFormat.Alpha;
                    targetBytes = new byte[sourceLength, 1];

                    int src, y1, y2, target = 0;
                    for (int y = targetHeight - 1; y >= 0; y--)
                    {
                        y1 = y * targetLength;
                        y2 = ((targetHeight - 1) - y) * targetLength;
                        for (int x = 0; x < targetLength; x++)
                        {
                            src = y1 + x;
                            target = y2 + x;
                            targetBytes[target, 0] = (byte)(sourceBytes[src] * alpha);
                        }
                    }
                }
                else
                {
                    // Any other color stores its R, G and B in every pixel with the coverage in
                    // the fourth byte.
                    pixelFormat = PixelFormat.Rgba;
                    targetBytes = new byte[sourceLength, 4];
                    byte r = color.R;
                    byte g = color.G;
                    byte b = color.B;

                    int src, y1, y2, target = 0;
                    for (int y = targetHeight - 1; y >= 0; y--)
                    {
                        y1 = y * targetLength;
                        y2 = ((targetHeight - 1) - y) * targetLength;
                        for (int x = 0; x < targetLength; x++)
                        {
                            src = y1 + x;
                            target = y2 + x;
                            targetBytes[target, 0] = r;
                            targetBytes[target, 1] = g;
                            targetBytes[target, 2] = b;
                            targetBytes[target, 3] = (byte)(sourceBytes[src] * alpha);
                        }
                    }
                }
            }
            else
            {
                // フォントをデバイスコンテキストから開放し削除する
                win32.SelectObject(hDC, hFontOld);
                // Characters with no bitmap still release the font here, because the try/finally
                // above is skipped.
                win32.DeleteObject(hFont);
            }

            // メトリックの設定
            originalMetrics = new Metrics();
            // Same newline metrics as the plain path: zero ink and a cell that moves down by
            // CellHeight.
            if (character == '\n')
            {
                originalMetrics.blackBoxX = 0;
                originalMetrics.blackBoxY = 0;
                originalMetrics.cellX = 0;
                originalMetrics.cellY = -this.CellHeight;
                originalMetrics.originX = 0;
                originalMetrics.originY = 0;
            }
            else
            {
                originalMetrics = glyphMetrics.ToMetrics();
            }
            metrics = (Metrics)originalMetrics.Clone();

            // ディスプレイリストを作成
            displayList = new GLSharp.DisplayList(this.character.ToString());
            // Everything the glyph draws, including raster moves, is compiled so CallList replays
            // it in one call.
            displayList.NewList(ListMode.Compile);

            if (targetBytes != null)
            {
                // The bitmap's lower-left corner sits at originX and originY minus blackBoxY: with
                // originY 14 and blackBoxY 15, y is -1, one pixel below the baseline.
                float x = originalMetrics.originX;
                float y = originalMetrics.originY - originalMetrics.blackBoxY;

                // A zero-size GL.Bitmap with a null image only moves the raster position; the move
                // is undone after drawing so the advance starts from the glyph origin.
                GL.Bitmap(0, 0, 0, 0, x, y, (byte[])null);
                GL.DrawPixels(targetLength, targetHeight, pixelFormat, PixelType.UnsignedByte, targetBytes);
                GL.Bitmap(0, 0, 0, 0, -x, -y, (byte[])null);
            }

            // The advance leaves the raster position at the next character's origin; control
            // characters other than tab compile no move.
            if (!isControl)
                GL.Bitmap(0, 0, 0, 0, glyphMetrics.cellIncX, glyphMetrics.cellIncY, (byte[])null);
            displayList.EndList();
        }

        /// <summary>
        /// グリフを描画します。
        /// </summary>
        public override void Draw()
        {
            // A line break only moves by cellX and cellY from its metrics, which drops the raster
            // position one line height without returning to the line start.
            if (BreakLine)
            {
                GL.Bitmap(0, 0, 0, 0, metrics.cellX, metrics.cellY, (byte[])null);
                return;
            }
            if (displayList != null)
                displayList.CallList();
        }

        /// <summary>
        /// 現在の <see cref="GLSharp.BitmapCharGlyph"/> のコピーを作成します。
        /// </summary>
        /// <returns>コピーとして作成された <see cref="GLSharp.BitmapCharGlyph"/> のインスタンス。</returns>
        public override object Clone()
        {
            // The copy shares the display list through the copy constructor instead of compiling a
            // new one.
            return new BitmapCharGlyph(this);
        }
        /// <summary>
        /// The IsDisposed test keeps a second Dispose of the same instance from decrementing the
        /// shared count again.
        /// </summary>
        public override void Dispose()
        {
            // The display list may be shared with copies made by the copy constructor, so it is
            // deleted only when the last sharing instance is disposed.
            if (!IsDisposed && System.Threading.Interlocked.Decrement(ref displayListRefCount[0]) == 0)
                displayList.Dispose();
            base.Dispose();
        }
    }
}
