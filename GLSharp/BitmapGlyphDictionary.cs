/*
 * Keeps glyphs per font and character through the generic base dictionary, creating
 * BitmapCharGlyph instances on request, and draws strings by replaying each glyph from the current
 * raster position. Line breaks are handled here rather than by the glyphs, so the pen returns to
 * the start of the line.
 */
using System;
using System.Runtime.InteropServices;

using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    [ComVisible(false)]
    public class BitmapGlyphDictionary : GlyphDictionary<BitmapGlyph, BitmapGlyphFont>
    {
        public BitmapGlyphDictionary(IntPtr hDC)
            : base(hDC)
        { }

        protected override BitmapGlyph CreateGlyph(char c, BitmapGlyphFont glyphFont, IntPtr hDC)
        {
            // The constructor chooses the plain or anti-aliased path from the font's format.
            return new BitmapCharGlyph(hDC, c, glyphFont.font, glyphFont.antiAliasFormat, glyphFont.color);
        }

        /// <summary>
        /// 現在の描画位置から指定された文字列を描画します。
        /// </summary>
        /// <param name="text">描画する文字列。</param>
        /// <param name="glyphFont">描画に使用するフォント。</param>
        public override float DrawText(string text, BitmapGlyphFont glyphFont)
        {
            // Null or empty text draws nothing and reports zero width.
            if (String.IsNullOrEmpty(text)) return 0;

            float cellIncX = 0f;

            // 文字列の描画
            for (int i = 0; i < text.Length; i++)
            {
                // CR は出力しない
                if (text[i] == '\r') continue;

                BitmapGlyph g = GetGlyph(glyphFont, text[i]);

                // 改行はBitmap関数を利用し描画位置を移動させる
                if (g.BreakLine)
                {
                    // Moves back by the width drawn on the current line and down one cell: after
                    // 30 pixels with height 16 the move is (-30, -16).
                    GL.Bitmap(0, 0, 0, 0, -cellIncX, -g.CellHeight, (byte[])null);
                    cellIncX = 0f;
                    continue;
                }
                else
                {
                    // Only cellX is summed, so vertical advances are not tracked here.
                    cellIncX += g.Metrics.cellX;
                }

                // グリフの描画
                g.Draw();
            }
            // The result is the width of the last line only, since each newline resets the sum.
            return cellIncX;
        }
    }
}
