/*
 * Renders one character of a GDI font as a textured quad in OpenGL. Initialize rasterises the
 * glyph at BaseFontSize pixels and copies it into a power-of-two alpha texture. It can then fill
 * smaller mipmap levels by rasterising the glyph again at shrinking font sizes. Last it sets
 * filter and wrap parameters on the bound texture and works out texture and quad coordinates.
 * Metrics are kept in originalMetrics, normalised to unit font height, and are rescaled into
 * metrics whenever the size changes. Copies made by the copy constructor or Clone share one
 * texture through the counter in textureRefs[0], and the texture is disposed when that count drops
 * to zero.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using System.Drawing;
using System.Windows.Forms;

using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary><b>TextureCharGlyph</b> は、グリフの情報とグリフの描画に必要なテクスチャを保持し、グリフを描画できるクラスです。</summary>
    [ComVisibleAttribute(false)]
    public class TextureCharGlyph : TextureGlyph
    {
        #region Instance Field

        /// <summary>
        /// Display size. metrics is always originalMetrics scaled by this value, so changing it
        /// does not touch the texture.
        /// </summary>
        private float size;
        /// <summary>
        /// May be shared with copies of this glyph. It stays null for glyphs whose rasterisation
        /// returned no image, and those glyphs only advance the pen when drawn.
        /// </summary>
        private Texture2D texture;
        /// <summary>
        /// Quad corners in glyph units, in the order left-bottom, right-bottom, right-top,
        /// left-top, matching the order of texCoords.
        /// </summary>
        private float[][] coords;
        /// <summary>
        /// Texture coordinates for the same corners. t = 0 is the first uploaded bitmap row, so the
        /// top corners get t = 0 and the bitmap appears upright.
        /// </summary>
        private float[][] texCoords;
        /// <summary>
        /// One-element array shared by every instance that holds the same texture. Element 0 counts
        /// the live holders, and using an array lets all of them see the same counter.
        /// </summary>
        private int[] textureRefs;

        #endregion

        #region Static Field

        /// <summary>
        /// Pixel height of the master rasterisation that becomes mipmap level 0. It also sets the
        /// starting size of the mipmap size sequence.
        /// </summary>
        private static float baseFontSize = 128.0f;
        private const float MinMipFontSize = 4.0f;
        private static bool useMipmap = true;
        private static TextureMagFilter magFilter = TextureMagFilter.Linear;
        private static TextureMinFilter minFilter = TextureMinFilter.LinearMipmapNearest;
        /// <summary>
        /// Applied only when mipmaps are built, the value is above 1, and the context reports the
        /// anisotropic extension.
        /// </summary>
        private static float anisotropicFilterParam = 4.0f;
        /// <summary>
        /// Contexts below this version get no mipmaps and use GL_CLAMP instead of GL_CLAMP_TO_EDGE.
        /// </summary>
        private static Version v12 = new Version(1, 2);

        #endregion

        #region Constructor

        /// <summary>
        /// Needs a current OpenGL context, because Initialize queries wgl.GetCurrentContext and
        /// sets parameters on the bound texture. hDC is used for the GDI glyph queries.
        /// </summary>
        public TextureCharGlyph(IntPtr hDC, char character, System.Drawing.Font font, float size, AntiAliasFormat format)
            : base(character, font.GdiVerticalFont)
        {
            this.Initialize(hDC, character, font, size, format);
        }

        /// <summary>
        /// Shares the source's texture instead of rasterising again: it copies the normalised
        /// metrics and texture coordinates, then derives metrics and coords for the new size. It
        /// throws if the source has already been disposed.
        /// </summary>
        public TextureCharGlyph(TextureCharGlyph tg, float size)
            : base(tg.Character, tg.Vertical, tg.BreakLine, tg.IsControl)
        {
            if (tg.IsDisposed) throw new ArgumentException("元となるインスタンスが既に破棄されています。");
            this.texture = tg.texture;
            this.textureRefs = tg.textureRefs;
            // Raises the shared count so the texture outlives the source until every holder is
            // disposed. Glyphs without a texture have no counter.
            if (this.textureRefs != null) this.textureRefs[0]++;
            tg.originalMetrics.CopyTo(this.originalMetrics);
            // texCoords are cloned rather than assigned, so the copy gets its own arrays.
            this.texCoords = ArrayCloner.Clone<float>(tg.texCoords);
            this.Resize(size);
        }

        /// <summary>
        /// Takes the font, size and anti-alias format from the TextureGlyphFont.
        /// </summary>
        public TextureCharGlyph(IntPtr hDC, char character, TextureGlyphFont font)
            : base(character, font.font.GdiVerticalFont)
        {
            this.Initialize(hDC, character, font.font, font.size, font.antiAliasFormat);
        }

        /// <summary>
        /// Order matters: texture creation binds the texture, the mipmap loop uploads further
        /// levels to whatever is bound, and the parameter calls after it also act on the bound
        /// texture.
        /// </summary>
        private void Initialize(IntPtr hDC, char character, System.Drawing.Font font, float size, AntiAliasFormat aaFormat)
        {
            this.size = size;

            MAT2 unity = new MAT2(1, 0, 0, 1);
            // Reference font at BaseFontSize pixels with the family, style, charset and vertical
            // flag of the requested font. Its height is later used to normalise the metrics.
            System.Drawing.Font max = new System.Drawing.Font(font.FontFamily, TextureCharGlyph.BaseFontSize, font.Style, GraphicsUnit.Pixel, font.GdiCharSet, font.GdiVerticalFont);

            System.Drawing.Size maxGlyphImageSize;
            // Fills originalMetrics in pixels of the reference font together with the bitmap and
            // its size.
            byte[] maxGlyphImage = win32.GetGlyphImage(hDC, character, max, aaFormat, unity, out this.originalMetrics, out maxGlyphImageSize);
            // With no image, only the metrics are set up: no texture, textureRefs or coords are
            // created, and Draw just translates.
            if (maxGlyphImage == null)
            {
                // Divides by the reference font's height so the metrics are per unit size; scaling
                // by size then gives display units.
                this.originalMetrics.Scale(1.0f / max.Height);    // 念のため
                // A line-break glyph gets cellY = -1 in unit space. After scaling by size, Draw
                // moves the pen down by one size.
                if (this.BreakLine) this.originalMetrics.cellY = -1.0f;
                this.originalMetrics.CopyTo(this.metrics);
                this.metrics.Scale(size);
                return;
            }

            #region テクスチャ
            // テクスチャ作成
            int texWidth = 1;
            int texHeigh = 1;

            int glyphWidth = maxGlyphImageSize.Width;
            int glyphHeigh = maxGlyphImageSize.Height;

            byte[] texImage;

            // Without anti-aliasing GDI returns a 1-bit bitmap. The texture is sized to the black
            // box rounded up to powers of two, e.g. a 70x90 black box gives 128x128.
            if (aaFormat == AntiAliasFormat.None)
            {
                int glyphBBWidth = (int)this.originalMetrics.blackBoxX;
                int glyphBBHeight = (int)this.originalMetrics.blackBoxY;
                while (texWidth < glyphBBWidth) texWidth *= 2;
                while (texHeigh < glyphBBHeight) texHeigh *= 2;

                // 配列は2のべき乗である必要があるので、自分でコピーする
                texImage = new byte[texWidth * texHeigh];
                // The source row stride is taken as glyphWidth / 8 bytes, e.g. glyphWidth 96 gives
                // 12 bytes per row.
                int glyphWidthInByte = glyphWidth / 8;
                for (int y = 0; y < glyphBBHeight; y++)
                {
                    int startAdrInBuf = y * glyphWidthInByte;
                    int startAdrInImage = y * texWidth;
                    for (int x = 0; x < glyphBBWidth; x++)
                    {
                        int adrBufInByte = startAdrInBuf + x / 8;     // 画像バッファのAdrInByte目のバイトの
                        int adrImage = startAdrInImage + x;
                        int adrInByte = x % 8;                       // AdrInByteビット目の値と
                        // The most significant bit is the leftmost pixel: x = 0 tests mask 128 in
                        // byte 0, and x = 9 tests mask 64 in byte 1.
                        int bitMask = 128 >> adrInByte;
                        // Set bits become fully opaque (255) and clear bits transparent (0).
                        // Texels outside the black box stay 0 from the array allocation.
                        texImage[adrImage] = ((maxGlyphImage[adrBufInByte] & bitMask) == 0) ? (byte)0 : (byte)255;
                    }
                }

                // テクスチャ作成
                this.texture = Texture2D.CreateTexture2D<byte>(character.ToString(), texImage, PixelType.UnsignedByte, PixelFormat.Alpha, texWidth, texHeigh, 0, PixelInternalFormat.Alpha, 1, false);
            }
            else
            {
                while (texWidth < glyphWidth) texWidth *= 2;
                while (texHeigh < glyphHeigh) texHeigh *= 2;
                // In the anti-aliased case the texture is sized to the whole returned image rather
                // than the black box. It is created without data and filled by SubImage.
                this.texture = Texture2D.CreateTexture2D<byte>(character.ToString(), null, PixelType.UnsignedByte, PixelFormat.Alpha, texWidth, texHeigh, 0, PixelInternalFormat.Alpha, 1, false);

                // GDIのグレースケール階調を0～255の範囲に拡大する。
                float factor = 1.0f;
                switch (aaFormat)
                {
                    // The factor stretches the top GDI grey level to 255, e.g. with 255/64 a value
                    // of 64 becomes 255 and 32 becomes 127.5.
                    case AntiAliasFormat._5: factor = 255.0f / 4.0f; break;
                    case AntiAliasFormat._17: factor = 255.0f / 16.0f; break;
                    case AntiAliasFormat._65: factor = 255.0f / 64.0f; break;
                }
                // Saving and restoring the pixel-mode attributes limits AlphaScale to this one
                // upload and gives back the caller's pixel-transfer state.
                GL.PushAttrib(AttribMask.PixelModeBit);
                GL.PixelTransfer(PixelTransferParameter.AlphaScale, factor);
                this.texture.SubImage(maxGlyphImage, 0, 0, glyphWidth, glyphHeigh, PixelFormat.Alpha);
                GL.PopAttrib();

                // 画像高がテクスチャ高ピッタリだとは限らないので、高さが足りない場合は最大2行を0で埋める
                if (glyphHeigh < texHeigh)
                {
                    // Counts the rows missing below the image, capped at 2. For a 100-row image in
                    // a 128-row texture, rows 100 and 101 are zeroed so filtering at the lower
                    // edge reads transparent texels.
                    int shortageWidth = texHeigh - glyphHeigh;
                    if (shortageWidth > 2) shortageWidth = 2;
                    byte[] texDataRow = new byte[texWidth];

                    this.texture.SubImage(texDataRow, 0, glyphHeigh, texWidth, 1, PixelFormat.Alpha);
                    if (shortageWidth == 2) this.texture.SubImage(texDataRow, 0, glyphHeigh + 1, texWidth, 1, PixelFormat.Alpha);
                }

                // 画像幅がテクスチャ幅ピッタリだとは限らないので、幅が足りない場合は最大2列を0で埋める
                if (glyphWidth < texWidth)
                {
                    // The same for columns right of the image: at most two columns of zeros, each
                    // texHeigh texels tall.
                    int shortageHeight = texWidth - glyphWidth;
                    if (shortageHeight > 2) shortageHeight = 2;
                    byte[] texDataRow = new byte[texHeigh];

                    this.texture.SubImage(texDataRow, glyphWidth, 0, 1, texHeigh, PixelFormat.Alpha);
                    if (shortageHeight == 2) this.texture.SubImage(texDataRow, glyphWidth + 1, 0, 1, texHeigh, PixelFormat.Alpha);
                }
            }
            #endregion

            #region MipMap作成
            // MipMap作成
            this.textureRefs = new int[] { 1 };

            int mipmapLevel = 0;
            // The context's version decides both whether mipmaps are built and which clamp mode is
            // used.
            RenderingContext context = RenderingContext.GetContext(wgl.GetCurrentContext());
            bool supportsV12 = context.Version >= TextureCharGlyph.v12;
            // Mipmaps need both the static switch and a context of version 1.2 or newer.
            bool mipmapEnabled = TextureCharGlyph.useMipmap && supportsV12;
            if (mipmapEnabled)
            {
                // Each mipmap level is a fresh GDI rasterisation at a smaller font size, not a
                // downsample of level 0.
                float fontSizeInPixel = TextureCharGlyph.BaseFontSize;

                // 現在の高さと幅は、2のべき乗
                int curImageWidth = texWidth;
                int curImageHeight = texHeigh;

                Glyphmetrics maxGlyphmetrics = new Glyphmetrics();

                {
                    // n caps the loop at 101 levels in case the 1x1 level is never reached.
                    int n = 0;
                    while (true)
                    {
                        {
                            // Sizes halve while they are at least 32 and then drop by 1 px, e.g.
                            // 128, 64, 32, 16, 15, 14 and so on.
                            if (fontSizeInPixel >= 32.0f) fontSizeInPixel /= 2.0f; else fontSizeInPixel -= 1.0f;
                            // fontSizeInPixelが10以下なら、アンチエイリアスは使用しない
                            ChooseAAFormat(fontSizeInPixel, ref aaFormat);
                            System.Drawing.Font mipmapFont = null;
                            // Once the size reaches zero there is no font left to rasterise. Empty
                            // metrics are used and the level is later filled with opaque texels.
                            if (fontSizeInPixel <= 0.0f)
                            {
                                // fontSizeInPixelが0以下の場合はglyphmetricsにダミー値を設定する
                                fontSizeInPixel = 0.0f;
                                mipmapFont = null;
                                maxGlyphmetrics = new Glyphmetrics();
                            }
                            else
                            {
                                // フォントサイズは32ピクセル以上なら1/2にし、
                                // 32ピクセル未満になった場合は1ピクセルずつ減らしていく。
                                mipmapFont = new System.Drawing.Font(font.FontFamily, fontSizeInPixel, font.Style, GraphicsUnit.Pixel, font.GdiCharSet, font.GdiVerticalFont);
                                win32.GetGlyphMetrics(hDC, character, mipmapFont, ref unity, ref maxGlyphmetrics);
                            }

                            // テクスチャの幅高は、各辺1/2（各辺が0.5になった場合は1とする）
                            curImageHeight >>= 1;
                            // Both dimensions halve at each level and are clamped to 1, e.g.
                            // 128x64, 64x32, …, 2x1, 1x1.
                            curImageWidth >>= 1;
                            if (curImageWidth == 0) curImageWidth = 1;
                            if (curImageHeight == 0) curImageHeight = 1;

                            // 文字形状が使用する空間>テクスチャ　になっている時は0.5ピクセル小さいサイズで調べ直す
                            while (true)
                            {
                                // If the glyph's black box is bigger than this level's texture,
                                // the font shrinks by 0.5 px and is measured again, e.g. a
                                // 66-px-wide box for a 64x64 level is retried at 63.5 px.
                                if (maxGlyphmetrics.blackBoxX <= curImageWidth && maxGlyphmetrics.blackBoxY <= curImageHeight) break;
                                mipmapFont.Dispose();
                                fontSizeInPixel -= 0.5f;
                                if (fontSizeInPixel <= 0.0f)
                                {
                                    fontSizeInPixel = 0.0f;
                                    mipmapFont = null;
                                    maxGlyphmetrics = new Glyphmetrics();
                                    break;
                                }
                                else
                                {
                                    // Rechecked because the shrunken size may now be 10 px or
                                    // less, which switches the glyph to monochrome.
                                    ChooseAAFormat(fontSizeInPixel, ref aaFormat);
                                    mipmapFont = new System.Drawing.Font(font.FontFamily, fontSizeInPixel, font.Style, GraphicsUnit.Pixel, font.GdiCharSet, font.GdiVerticalFont);
                                    win32.GetGlyphMetrics(hDC, character, mipmapFont, ref unity, ref maxGlyphmetrics);
                                }
                            }

                            // マイナップレベルを上げる
                            mipmapLevel++;
                            bool created = true;
                            // With no font, the whole level is set to alpha 255.
                            if (mipmapFont == null)
                            {
                                byte[] mipmapImage = new byte[curImageWidth * curImageHeight];
                                for (int i = 0; i < mipmapImage.Length; i++) mipmapImage[i] = 255;
                                GL.TexImage2D(TextureTarget.Texture2D, mipmapLevel, PixelInternalFormat.Alpha, curImageWidth, curImageHeight, 0, PixelFormat.Alpha, PixelType.UnsignedByte, mipmapImage);
                            }
                            else
                            {
                                Metrics mipmapMetrics;
                                System.Drawing.Size mipmapImageSize;
                                byte[] mipmapImage = win32.GetGlyphImage(hDC, character, mipmapFont, aaFormat, unity, out mipmapMetrics, out mipmapImageSize);
                                // The texture size is passed by ref because CreateMipmap's
                                // monochrome branch can enlarge it to fit the black box.
                                created = CreateMipmap(aaFormat, mipmapImageSize, mipmapImage, (int)mipmapMetrics.blackBoxX, (int)mipmapMetrics.blackBoxY, mipmapLevel, ref curImageWidth, ref curImageHeight);
                                mipmapFont.Dispose();
                            }
                            // CreateMipmap returns false when the anti-aliased image does not fit.
                            // An all-zero level of the right size is uploaded so the chain still
                            // has every level.
                            if (created == false)
                            {
                                byte[] texImage2 = new byte[curImageWidth * curImageHeight];
                                GL.TexImage2D(TextureTarget.Texture2D, mipmapLevel, PixelInternalFormat.Alpha, curImageWidth, curImageHeight, 0, PixelFormat.Alpha, PixelType.UnsignedByte, texImage2);
                            }
                            ErrorCode err = GL.GetError();
                            if (err != ErrorCode.NoError) throw new Exception(err.ToString());

                            // A 1x1 level ends the chain.
                            if (curImageWidth == 1 && curImageHeight == 1) break;
                            if (++n > 100) break;
                        }
                    }
                }
            }
            #endregion


            #region FilterType
            // FilterType設定
            if (!mipmapEnabled)
            {
                // Without mipmaps, a mipmap minification filter is changed to its non-mipmap
                // counterpart. This writes the static field, so later glyphs keep the changed
                // filter.
                switch (TextureCharGlyph.minFilter)
                {
                    case TextureMinFilter.NearestMipmapNearest:
                    case TextureMinFilter.NearestMipmapLinear:
                        TextureCharGlyph.minFilter = TextureMinFilter.Nearest;
                        break;
                    case TextureMinFilter.LinearMipmapNearest:
                    case TextureMinFilter.LinearMipmapLinear:
                        TextureCharGlyph.minFilter = TextureMinFilter.Linear;
                        break;
                }
            }
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureCharGlyph.minFilter);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)OpenTK.Graphics.OpenGL.TextureMagFilter.Linear);

            // Anisotropic filtering is applied only together with mipmaps, and only if the context
            // reports the extension.
            if (mipmapEnabled && TextureCharGlyph.anisotropicFilterParam > 1.0f)
            {
                if (context.SupportsExtension("GL_EXT_texture_filter_anisotropic"))
                {
                    GL.TexParameter(TextureTarget.Texture2D, (TextureParameterName)All.TextureMaxAnisotropyExt, TextureCharGlyph.anisotropicFilterParam);
                }
            }
            #endregion

            #region Wrap Parameter
            // Wrap Parameter

            if (supportsV12)
            {
                // OpenGL 1.2からGL_CLAMP_TO_EDGEが定義されている。
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.ClampToEdge);
                // Clamping stops edge samples from wrapping to texels on the opposite side of the
                // glyph.
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.ClampToEdge);
            }
            else
            {
                // OpenGL 1.0
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Clamp);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Clamp);
            }
            #endregion

            #region Mipmap Parameter
            // Mipmap Parameter
            if (mipmapEnabled)
            {
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureBaseLevel, 0);
                // The maximum level is the last level uploaded, e.g. 7 for a 128x128 texture that
                // halves down to 1x1.
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMaxLevel, mipmapLevel);
            }
            #endregion

            {
                // Catches errors from the parameter calls above.
                ErrorCode err = GL.GetError();
                if (err != ErrorCode.NoError)
                {
                    throw new Exception(err.ToString());
                }
            }
            #region テクスチャ座標
            // テクスチャ座標
            float rightTexCoord = (float)this.originalMetrics.blackBoxX / (float)texWidth;
            // Coordinates cover only the black-box part of the texture, e.g. a 70x90 box in
            // 128x128 gives right 0.546875 and bottom 0.703125.
            float bottomTexCoord = (float)this.originalMetrics.blackBoxY / (float)texHeigh;
            this.texCoords = new float[4][];
            this.texCoords[0] = new float[] { 0.0f, bottomTexCoord };
            this.texCoords[1] = new float[] { rightTexCoord, bottomTexCoord };
            this.texCoords[2] = new float[] { rightTexCoord, 0.0f };
            this.texCoords[3] = new float[] { 0.0f, 0.0f };
            #endregion

            #region メトリック
            // Metrics 計算

            // 拡大率を基準系としてメトリックを設定しておく。
            this.originalMetrics.Scale(1.0f / ((float)max.GetHeight()));

            // Cloned so that scaling metrics leaves the normalised values unchanged.
            this.metrics = (Metrics)this.originalMetrics.Clone();

            this.metrics.Scale(this.size);

            // coordsは座標行列
            float left = this.metrics.originX;
            // The quad's top-left corner is the glyph origin, and the quad reaches right by
            // blackBoxX and down by blackBoxY.
            float right = left + this.metrics.blackBoxX;
            float bottom = this.metrics.originY - this.metrics.blackBoxY;
            float top = this.metrics.originY;

            this.coords = new float[4][];
            this.coords[0] = new float[] { left, bottom };
            this.coords[1] = new float[] { right, bottom };
            this.coords[2] = new float[] { right, top };
            this.coords[3] = new float[] { left, top };
            #endregion
        }

        /// <summary>
        /// Only ever downgrades to None at 10 px or less. Because the caller passes its own
        /// variable by ref, all smaller levels stay monochrome once this happens.
        /// </summary>
        private static void ChooseAAFormat(float fontSizeInPixe, ref AntiAliasFormat aaFormat)
        {
            if (fontSizeInPixe <= 10.0f) aaFormat = AntiAliasFormat.None;
        }

        /// <summary>
        /// Uploads one level of the bound texture. It returns false only from the anti-aliased
        /// branch when the image is larger than the level, and then uploads nothing.
        /// </summary>
        private static bool CreateMipmap(AntiAliasFormat aaFormat, Size imageSize, byte[] glyphImage, int glyphBBWidth, int glyphBBHeight, int level, ref int texWidth, ref int texHeigh)
        {
            int glyphWidth = imageSize.Width;
            int glyphHeigh = imageSize.Height;

            if (aaFormat == AntiAliasFormat.None)
            {
                // アンチエイリアシングを行わない

                while (texWidth < glyphBBWidth) texWidth <<= 1;
                while (texHeigh < glyphBBHeight) texHeigh <<= 1;

                // 配列は2のべき乗である必要があるので、自分でコピーする
                byte[] texImage = new byte[texWidth * texHeigh];
                // Uses the same 1-bit unpacking as level 0: stride glyphWidth / 8 bytes, most
                // significant bit leftmost.
                int glyphWidthInByte = glyphWidth / 8;
                for (int y = 0; y < glyphBBHeight; y++)
                {
                    int startAdrInBuf = y * glyphWidthInByte;
                    int startAdrInImage = y * texWidth;
                    for (int x = 0; x < glyphBBWidth; x++)
                    {
                        int adrBufInByte = startAdrInBuf + x / 8;     // 画像バッファのAdrInByte目のバイトの
                        int adrImage = startAdrInImage + x;
                        int adrInByte = x % 8;                       // AdrInByteビット目の値と
                        int bitMask = 128 >> adrInByte;
                        texImage[adrImage] = ((glyphImage[adrBufInByte] & bitMask) == 0) ? (byte)0 : (byte)255;
                    }
                }

                // テクスチャ作成
                GL.TexImage2D(TextureTarget.Texture2D, level, PixelInternalFormat.Alpha, texWidth, texHeigh, 0, PixelFormat.Alpha, PixelType.UnsignedByte, texImage);
                ErrorCode err = GL.GetError();
                if (err != ErrorCode.NoError)
                {
                    throw new Exception(err.ToString());
                }
                return true;
            }
            else
            {
                // アンチエイリアシングを行う

                // グリフ画像がテクスチャに収まらない場合は作成しない
                if (texWidth < glyphWidth) return false;
                if (texHeigh < glyphHeigh) return false;
                // Allocates the level without data. The pixels are written afterwards by
                // TexSubImage2D.
                GL.TexImage2D(TextureTarget.Texture2D, level, PixelInternalFormat.Alpha, texWidth, texHeigh, 0, PixelFormat.Alpha, PixelType.UnsignedByte, IntPtr.Zero);
                ErrorCode err = GL.GetError();
                if (err != ErrorCode.NoError)
                {
                    throw new Exception(err.ToString());
                }

                // GDIのグレースケール階調を0～255の範囲に拡大する。
                float factor = 1.0f;
                switch (aaFormat)
                {
                    case AntiAliasFormat._5: factor = 255.0f / 4.0f; break;
                    case AntiAliasFormat._17: factor = 255.0f / 16.0f; break;
                    case AntiAliasFormat._65: factor = 255.0f / 64.0f; break;
                }
                GL.PushAttrib(AttribMask.PixelModeBit);
                GL.PixelTransfer(PixelTransferParameter.AlphaScale, factor);

                // グリフ画像バッファからブラックボックス部分を詰めてコピー
                byte[] texDataRow = new byte[glyphBBWidth * glyphBBHeight];
                {
                    // Packs the black box tightly: source rows are glyphWidth bytes apart,
                    // destination rows glyphBBWidth apart. E.g. with widths 12 and 10, source row
                    // 1 starts at byte 12 and destination row 1 at index 10.
                    int texIdx = 0;
                    int adrFirstInBuf = 0;
                    for (int line = 0; line < glyphBBHeight; line++)
                    {
                        adrFirstInBuf = line * glyphBBWidth;
                        texIdx = line * glyphWidth;
                        for (int i = 0; i < glyphBBWidth; i++)
                        {
                            texDataRow[adrFirstInBuf] = glyphImage[texIdx];
                            adrFirstInBuf++;
                            texIdx++;
                        }
                    }
                }

                // The packed black box goes to the level's origin, matching the texture
                // coordinates computed at level 0.
                GL.TexSubImage2D(TextureTarget.Texture2D, level, 0, 0, glyphBBWidth, glyphBBHeight, PixelFormat.Alpha, PixelType.UnsignedByte, texDataRow);
                err = GL.GetError();
                if (err != ErrorCode.NoError)
                {
                    throw new Exception(err.ToString());
                }
                GL.PopAttrib();

                // 画像高がテクスチャ高ピッタリだとは限らないので、高さが足りない場合は最大2行を0で埋める
                if (glyphBBHeight < texHeigh)
                {
                    // Padding here starts below the black box, not below the whole image, because
                    // only the black box was uploaded.
                    int shortageWidth = texHeigh - glyphBBHeight;
                    if (shortageWidth > 2) shortageWidth = 2;
                    byte[] texDataRow2 = new byte[texWidth];

                    GL.TexSubImage2D(TextureTarget.Texture2D, level, 0, glyphBBHeight, texWidth, 1, PixelFormat.Alpha, PixelType.UnsignedByte, texDataRow2);
                    if (shortageWidth == 2) GL.TexSubImage2D(TextureTarget.Texture2D, level, 0, glyphBBHeight + 1, texWidth, 1, PixelFormat.Alpha, PixelType.UnsignedByte, texDataRow2);
                    err = GL.GetError();
                    if (err != ErrorCode.NoError)
                    {
                        throw new Exception(err.ToString());
                    }
                }

                // 画像幅がテクスチャ幅ピッタリだとは限らないので、幅が足りない場合は最大2列を0で埋める
                if (glyphBBWidth < texWidth)
                {
                    int shortageHeight = texWidth - glyphBBWidth;
                    if (shortageHeight > 2) shortageHeight = 2;
                    byte[] texDataRow2 = new byte[texHeigh];

                    GL.TexSubImage2D(TextureTarget.Texture2D, level, 0 + glyphBBWidth, 0, 1, texHeigh, PixelFormat.Alpha, PixelType.UnsignedByte, texDataRow2);
                    if (shortageHeight == 2) GL.TexSubImage2D(TextureTarget.Texture2D, level, glyphBBWidth + 1, 0, 1, texHeigh, PixelFormat.Alpha, PixelType.UnsignedByte, texDataRow2);
                    err = GL.GetError();
                    if (err != ErrorCode.NoError)
                    {
                        throw new Exception(err.ToString());
                    }
                }

            }
            
            return true;
        }

        /// <summary>
        /// Sets a new display size from the normalised metrics. Glyphs without a texture have
        /// no quad.
        /// </summary>
        private void Resize(float size)
        {
            // Only metrics and coords are recomputed. The texture keeps its BaseFontSize
            // rasterisation and is stretched to the new size.
            this.size = size;
            this.originalMetrics.CopyTo(this.metrics);
            this.metrics.Scale(size);   // 大きさを設定
            if (this.texture == null) return;


            float left = this.metrics.originX;
            float right = left + this.metrics.blackBoxX;
            float bottom = this.metrics.originY - this.metrics.blackBoxY;
            float top = this.metrics.originY;

            this.coords = new float[4][];
            this.coords[0] = new float[] { left, bottom };
            this.coords[1] = new float[] { right, bottom };
            this.coords[2] = new float[] { right, top };
            this.coords[3] = new float[] { left, top };
        }

        #endregion

        #region property
        /// <summary>(Static) フォントテクスチャを作る時に使用するフォント高さ(px)を取得または設定します。
        /// 設定可能な値は、0.0以上です。
        /// 初期値は128.0です。
        /// </summary>
        public static float BaseFontSize
        {
            get { return TextureCharGlyph.baseFontSize; }
            set { TextureCharGlyph.baseFontSize = value; }
        }

        /// <summary>(Static) MipMapフィルタリングの使用を取得または設定します。初期値はtrueです。
        /// </summary>
        public static bool UseMipmap
        {
            get { return TextureCharGlyph.useMipmap; }
            set { TextureCharGlyph.useMipmap = value; }
        }

        /// <summary>(Static) MAGNIFICATION（拡大）フィルタを取得または設定します。初期値はLinearです。
        /// </summary>
        public static OpenTK.Graphics.OpenGL.TextureMagFilter MagFilter
        {
            get { return TextureCharGlyph.magFilter; }
            set { TextureCharGlyph.magFilter = value; }
        }

        /// <summary>(Static) MINIFICATION（縮小）フィルタを取得および設定します。初期値はLinearMipmapNearestです。
        /// </summary>
        public static OpenTK.Graphics.OpenGL.TextureMinFilter MinFilter
        {
            get { return TextureCharGlyph.minFilter; }
            set 
            {
                switch (value)
                {
                    case TextureMinFilter.NearestMipmapNearest:
                    case TextureMinFilter.NearestMipmapLinear:
                        // Mipmap filters are downgraded if mipmaps are off at the moment of
                        // setting. Initialize downgrades again when the context cannot use
                        // mipmaps.
                        if (!TextureCharGlyph.useMipmap) value = TextureMinFilter.Nearest;
                        break;
                    case TextureMinFilter.LinearMipmapNearest:
                    case TextureMinFilter.LinearMipmapLinear:
                        if (!TextureCharGlyph.useMipmap) value = TextureMinFilter.Linear;
                        break;
                }
                TextureCharGlyph.minFilter = value;
            }
        }

        /// <summary>(Static) 異方性フィルタリングを行う場合の設定パラメータ値を取得または設定します。初期値は4.0です。
        /// </summary>
        public static float UseAnisotropicFilter
        {
            get { return TextureCharGlyph.anisotropicFilterParam; }
            set { TextureCharGlyph.anisotropicFilterParam = value; }
        }

        /// <summary>グリフの文字サイズを取得または設定します。</summary>
        public float Size
        {
            get { return this.size; }
            // Rescales the glyph without rasterising it again.
            set { this.Resize(value); }
        }

        /// <summary>文字の縦横比が1.0の場合における一文字の高さを取得します。</summary>
        public override float CellHeight
        {
            get { return this.size; }
        }

        /// <summary>文字のテクスチャを取得します。</summary>
        public Texture2D Texture { get { return this.texture; } }

        #endregion

        #region Method

        
        /// <summary>
        /// Draws in the current modelview space and then translates by cellX, cellY, so the next
        /// glyph starts at the advanced pen position. The caller's matrix stays moved.
        /// </summary>
        public override void Draw()
        {
            if (this.texture == null)
            {
                GL.Translate(this.metrics.cellX, this.metrics.cellY, 0.0f);
            }
            else
            {
                this.texture.Bind(true);
                // Start Drawing
                GL.Begin(BeginMode.Quads);
                // A +Z normal so lit scenes shade the flat quad consistently.
                GL.Normal3(0.0f, 0.0f, 1.0f);
                GL.TexCoord2(this.texCoords[0]);
                GL.Vertex2(this.coords[0]);
                GL.TexCoord2(this.texCoords[1]);
                GL.Vertex2(this.coords[1]);
                GL.TexCoord2(this.texCoords[2]);
                GL.Vertex2(this.coords[2]);
                GL.TexCoord2(this.texCoords[3]);
                GL.Vertex2(this.coords[3]);
                GL.End();

                // Pass back
                GL.Translate(this.metrics.cellX, this.metrics.cellY, 0.0f);
            }
        }


        #endregion

           #region ICharGlypyMethod メンバ


        /// <summary>このインスタンスの完全な複製を作成し、その複製を返します。</summary>
        public override object Clone()
        {
            // The clone shares this glyph's texture and raises its reference count.
            return new TextureCharGlyph(this, this.size);
        }

        /// <summary>
        /// Restores metrics from the normalised values at the current size. coords are not
        /// recomputed here.
        /// </summary>
        public override void ResetMetrics()
        {
            this.originalMetrics.CopyTo(this.metrics);
            this.metrics.Scale(this.size);
            if (this.texture == null) return;
        }

        #endregion

        #region IDisposable メンバ
        /// <summary>アンマネージリソースを解放するメソッドへの呼び出しを扱うためのメソッドです。</summary>
        public override void Dispose()
        {
            // Only the holder that brings the count to zero disposes the shared texture. Setting
            // textureRefs to null afterwards stops a second Dispose from decrementing again.
            base.Dispose();
            if (this.texture != null && this.textureRefs != null && --this.textureRefs[0] == 0) this.texture.Dispose();
            this.textureRefs = null;
        }

        #endregion
    }
}
