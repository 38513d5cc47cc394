/*
 * Describes the font, size and anti-aliasing used to build texture glyphs. Equality and the hash
 * look only at the font family, GdiVerticalFont, style and anti-aliasing format, so instances that
 * differ only in size or em size compare equal.
 */
using System;
using System.Drawing;

namespace GLSharp
{
    /// <summary>
    /// 텍스처 글리프를 만들 때 사용할 글꼴, 크기, 안티앨리어싱 형식을 나타냅니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public class TextureGlyphFont : IGlyphFont, IEquatable<TextureGlyphFont>
    {
        public Font font;
        public AntiAliasFormat antiAliasFormat;
        public float size;

        public TextureGlyphFont( Font font, float size, AntiAliasFormat format )
        {
            this.font = font;
            this.size = size;
            antiAliasFormat = format;
        }

        public override string ToString()
        {
            return font.Name + ", " + font.Style.ToString() + ", AntiArias=" + antiAliasFormat.ToString();
        }

        /// <summary>
        /// Size and font em size are left out of the comparison; only family, vertical flag, style
        /// and anti-aliasing decide equality.
        /// </summary>
        public bool Equals( TextureGlyphFont other )
        {
            if ( Object.ReferenceEquals( this, other ) )
            {
                return true;
            }
            if ( other == null )
            {
                return false;
            }
            if ( antiAliasFormat != other.antiAliasFormat )
            {
                return false;
            }
            Font thisFont = font;
            Font otherFont = other.font;
            if ( !thisFont.FontFamily.Equals( otherFont.FontFamily ) )
            {
                return false;
            }
            if ( thisFont.GdiVerticalFont != otherFont.GdiVerticalFont )
            {
                return false;
            }
            if ( thisFont.Style != otherFont.Style )
            {
                return false;
            }
            return true;
        }

        public override bool Equals( object obj )
        {
            if ( obj is TextureGlyphFont )
            {
                return Equals( (TextureGlyphFont)obj );
            }
            // Any other type, including null, falls back to Object.Equals, which compares
            // references.
            return base.Equals( obj );
        }

        /// <summary>
        /// XORs the hashes of the fields Equals compares. The vertical flag adds 15 when set, and
        /// the anti-aliasing hash is bit-inverted before mixing.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = font.FontFamily.Name.GetHashCode();
            hash ^= font.GdiVerticalFont ? 15 : 0;
            hash ^= font.Style.GetHashCode();
            hash ^= ~antiAliasFormat.GetHashCode();
            return hash;
        }
    }
}
