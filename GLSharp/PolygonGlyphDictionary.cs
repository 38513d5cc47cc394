/*
 * Builds polygon glyphs through PolygonCharGlyph and hands out copies that share the cached
 * glyph's display list but carry the requested size and extrusion. DrawText walks a string, laying
 * out and drawing each copy while tracking the width of the current line. It pushes and pops the
 * matrix, so the caller's transform is unchanged.
 */
using System;
using OpenTK.Graphics.OpenGL;

namespace GLSharp {
    /// <summary>
    /// ポリゴン文字をフォント情報と文字ごとに作成して保持する辞書。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PolygonGlyphDictionary : GlyphDictionary<PolygonGlyph, PolygonGlyphFont> {

        public PolygonGlyphDictionary(IntPtr hDC)
            : base(hDC) {
        }

        protected override PolygonGlyph CreateGlyph(char c, PolygonGlyphFont glyphFont, IntPtr hDC) {
            return new PolygonCharGlyph(hDC, c, glyphFont.font, glyphFont.size, glyphFont.deviation, glyphFont.extrusion, glyphFont.format);
        }

        /// <summary>
        /// サイズと押し出し量の違うフォント情報は同じグリフを共有するので、
        /// 指定したサイズと押し出し量のコピーを返す。
        /// </summary>
        public override PolygonGlyph this[PolygonGlyphFont glyphFont, char c] {
            get {
                // Each access makes a new copy, which raises the share count of the cached glyph's
                // display list.
                return new PolygonCharGlyph((PolygonCharGlyph)GetGlyph(glyphFont, c), glyphFont.size, glyphFont.extrusion);
            }
        }

        /// <summary>
        /// 現在の位置から指定された文字列を描画し、最後の行の幅を返す。行列は元に戻す。
        /// </summary>
        /// <param name="text">描画する文字列。</param>
        /// <param name="glyphFont">描画に使用するフォント。</param>
        public override float DrawText(string text, PolygonGlyphFont glyphFont) {
            if (String.IsNullOrEmpty(text)) {
                return 0f;
            }
            float lineWidth = 0f;
            GL.PushMatrix();
            for (int i = 0; i < text.Length; i++) {
                // CR は出力しない
                if (text[i] == '\r') {
                    continue;
                }
                PolygonGlyph glyph = this[glyphFont, text[i]];
                glyph.Layout();
                if (glyph.BreakLine) {
                    // 行頭に戻す。下への移動はグリフの描画で行う
                    GL.Translate(-lineWidth, 0f, 0f);
                    // For example, after glyphs of width 3 and 4, lineWidth is 7, and moving by -7
                    // returns to the line start.
                    lineWidth = 0f;
                } else {
                    lineWidth += glyph.Metrics.cellX;
                }
                glyph.Draw();
            }
            GL.PopMatrix();
            // Only the last line's width is returned; for "ab\nc" it is the cellX of c.
            return lineWidth;
        }
    }
}
