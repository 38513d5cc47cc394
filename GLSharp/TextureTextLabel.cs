/*
 * Text label made of texture glyphs. Its constructors and AddText overloads wrap a Font, size and
 * anti-aliasing format into a TextureGlyphFont and take the vertical layout from the font's
 * GdiVerticalFont. Draw sets up the texturing and matrix state, draws the glyphs in order, and
 * restores that state.
 */
using System.Collections.Generic;
using System.Drawing;

using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// 텍스처 글리프로 이루어진 텍스트 레이블입니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public class TextureTextLabel : TextLabel<TextureGlyph, TextureGlyphFont>
    {
        public TextureTextLabel( TextLayout layout, float charSpace, float lineSpace )
            : base( layout, charSpace, lineSpace )
        {
        }

        /// <summary>
        /// The label's vertical flag comes from the glyph font's Font.GdiVerticalFont.
        /// </summary>
        public TextureTextLabel( string text, TextureGlyphFont glyphFont, TextLayout layout, float charSpace, float lineSpace, TextureGlyphDictionary dictionary )
            : base( text, glyphFont, layout, glyphFont.font.GdiVerticalFont, charSpace, lineSpace, dictionary )
        {
        }

        public TextureTextLabel( string text, Font font, float size, AntiAliasFormat aaFormat, TextLayout layout, float charSpace, float lineSpace, TextureGlyphDictionary dictionary )
            : base( text, new TextureGlyphFont( font, size, aaFormat ), layout, font.GdiVerticalFont, charSpace, lineSpace, dictionary )
        {
        }

        /// <summary>
        /// Builds a new TextureGlyphFont on each call before delegating to the base AddText.
        /// </summary>
        public void AddText( string text, Font font, float size, AntiAliasFormat aaFormat, TextureGlyphDictionary dictionary )
        {
            TextureGlyphFont glyphFont = new TextureGlyphFont( font, size, aaFormat );
            AddText( text, glyphFont, dictionary );
        }

        public void AddText( char c, Font font, float size, AntiAliasFormat aaFormat, TextureGlyphDictionary dictionary )
        {
            TextureGlyphFont glyphFont = new TextureGlyphFont( font, size, aaFormat );
            AddText( c, glyphFont, dictionary );
        }

        /// <summary>
        /// An empty label returns before any GL state is queried or changed.
        /// </summary>
        public override void Draw()
        {
            IList<TextureGlyph> chars = CharList;
            if ( chars.Count == 0 )
            {
                return;
            }
            bool textureEnabled;
            // Queried first so that texturing is turned off again only if this method turned it
            // on.
            GL.GetBoolean( GetPName.Texture2D, out textureEnabled );
            if ( !textureEnabled )
            {
                GL.Enable( EnableCap.Texture2D );
            }
            GL.PushMatrix();
            if ( VerticalText )
            {
                // A -90 degree turn about z makes lines that run along +x run downward.
                GL.Rotate( -90f, 0f, 0f, 1f );
            }
            float[] firstPos = FirstCharPosition;
            float[] offset = OffsetToOrigin;
            // For example, a first position of (1, 2, 0) and an origin offset of (-5, 0, 0)
            // translate by (-4, 2, 0) before the first glyph is drawn.
            GL.Translate( firstPos[ 0 ] + offset[ 0 ], firstPos[ 1 ] + offset[ 1 ], firstPos[ 2 ] + offset[ 2 ] );
            for ( int i = 0; i < chars.Count; ++i )
            {
                chars[ i ].Draw();
            }
            GL.PopMatrix();
            if ( !textureEnabled )
            {
                GL.Disable( EnableCap.Texture2D );
            }
        }
    }
}
