/*
 * Caches texture glyphs per font and character, creating each one at unit size. The indexer
 * returns a glyph built from the cached one at the font's size, and DrawText lays text out with
 * OpenGL transforms and restores the matrix afterwards.
 */
using System;

using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// 텍스처 글리프를 글꼴과 문자별로 만들어 보관하는 사전입니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public class TextureGlyphDictionary : GlyphDictionary<TextureGlyph, TextureGlyphFont>
    {
        /// <summary>
        /// Glyphs are created and measured at unit size; DrawText applies the font size through
        /// GL.Scale instead.
        /// </summary>
        private const float size = 1f;

        public TextureGlyphDictionary( IntPtr hDC )
            : base( hDC )
        {
        }

        protected override TextureGlyph CreateGlyph( char c, TextureGlyphFont glyphFont, IntPtr hDC )
        {
            return new TextureCharGlyph( hDC, c, glyphFont.font, size, glyphFont.antiAliasFormat );
        }

        public override TextureGlyph this[ TextureGlyphFont glyphFont, char c ]
        {
            get
            {
                // The cached glyph is not returned directly: a new TextureCharGlyph is built from
                // it and glyphFont.size.
                TextureCharGlyph glyph = (TextureCharGlyph)GetGlyph( glyphFont, c );
                return new TextureCharGlyph( glyph, glyphFont.size );
            }
        }

        /// <summary>
        /// Returns 0 for null or empty text without touching GL state. Otherwise it returns the
        /// width of the last line only, in unscaled units: for "ab\ncd" the line-break glyph moves
        /// back by the width of "ab" and down one cell height, and the result is the width of "cd".
        /// A '\r' is skipped, so "\r\n" breaks one line.
        /// </summary>
        public override float DrawText( string text, TextureGlyphFont glyphFont )
        {
            if ( String.IsNullOrEmpty( text ) )
            {
                return 0f;
            }
            float lineWidth = 0f;
            double[] matrix = glp.CurrentMatrixDouble;
            float scale = glyphFont.size;
            GL.Scale( scale, scale, 1f );
            for ( int i = 0; i < text.Length; ++i )
            {
                if ( text[ i ] == '\r' )
                {
                    continue;
                }
                TextureGlyph glyph = GetGlyph( glyphFont, text[ i ] );
                if ( glyph.BreakLine )
                {
                    GL.Translate( -lineWidth, -glyph.CellHeight, 0f );
                    lineWidth = 0f;
                }
                else
                {
                    lineWidth += glyph.Metrics.cellX * size;
                    glyph.Draw();
                }
            }
            // Loads the matrix saved at entry rather than using push and pop, undoing the scale
            // and line-break translations in the current matrix mode.
            GL.LoadMatrix( matrix );
            return lineWidth;
        }
    }
}
