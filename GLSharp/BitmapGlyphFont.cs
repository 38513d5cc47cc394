/*
 * Describes a glyph font setup: a GDI font, an anti-alias format and a color. Equality and the
 * hash code both ignore the color when the format is None, so keys that differ only in an unused
 * color compare equal and hash alike.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace GLSharp
{
    /// <summary>
    /// ビットマップフォントの情報を表します。
    /// </summary>
    [ComVisible(false)]
    public class BitmapGlyphFont : IGlyphFont, IEquatable<BitmapGlyphFont>
    {
        /// <summary>
        /// フォント。
        /// </summary>
        public Font font;

        /// <summary>
        /// アンチエイリアスの形式。
        /// </summary>
        public AntiAliasFormat antiAliasFormat;

        /// <summary>
        /// アンチエイリアスの色。
        /// </summary>
        public Color color;


        /// <summary>
        /// <see cref="GLSharp.BitmapGlyphFont"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="font">フォント。</param>
        public BitmapGlyphFont(Font font)
        {
            this.font = font;
            this.antiAliasFormat = AntiAliasFormat.None;
            // None with Color.Empty selects the plain bitmap path in BitmapCharGlyph.
            this.color = Color.Empty;
        }

        /// <summary>
        /// <see cref="GLSharp.BitmapGlyphFont"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="font">フォント。</param>
        /// <param name="format">アンチエイリアス形式。</param>
        /// <param name="color">アンチエイリアスの色。</param>
        public BitmapGlyphFont(Font font, AntiAliasFormat format, Color color)
        {
            this.font = font;
            this.antiAliasFormat = format;
            this.color = color;
        }

        /// <summary>
        /// このインスタンスの値をそれに相当する String 表現に変換します。
        /// </summary>
        /// <returns>このインスタンスの String 表現。</returns>
        public override string ToString()
        {
            return
                font.Name + ", " + font.SizeInPoints.ToString() + "Point, " +
                font.Style.ToString() + ", AntiArias=" + antiAliasFormat.ToString();
        }

        public bool Equals(BitmapGlyphFont other)
        {
            if (object.ReferenceEquals(this, other))
                return true;
            if (antiAliasFormat != other.antiAliasFormat)
                return false;
            // Color affects rendering only when anti-aliased, so it is compared only then.
            if (antiAliasFormat != AntiAliasFormat.None)
            {
                if (!color.Equals(other.color)) return false;
            }
            return font.Equals(other.font);
        }

        public override bool Equals(Object obj)
        {
            if (obj is BitmapGlyphFont)
                return this.Equals((BitmapGlyphFont)obj);
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            int code = font.GetHashCode();
            // Shifting the format's hash before XOR keeps it from cancelling matching low bits of
            // the font hash.
            code ^= antiAliasFormat.GetHashCode() << 2;
            if (antiAliasFormat != AntiAliasFormat.None)
            {
                // Color is folded in only when anti-aliased, matching Equals so equal instances
                // get equal hashes.
                code ^= color.ToArgb();
            }
            return code;
        }
    }
}
