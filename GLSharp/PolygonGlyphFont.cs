/*
 * Describes the settings used to build polygon glyphs and serves as the key of a glyph dictionary.
 * Equality and the hash code look only at format, deviation, font style, font name and the
 * vertical flag. Fonts that differ only in size, extrusion or GDI point size therefore share one
 * cache entry. The constants give sample deviation values, where a smaller deviation means finer
 * outlines.
 */
using System;
using Gdi = System.Drawing;

namespace GLSharp {
    /// <summary>
    /// ポリゴン文字の作成に使用するフォント情報。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PolygonGlyphFont : IGlyphFont, IEquatable<PolygonGlyphFont> {

        /// <summary>
        /// 偏差値の目安（低品質）。
        /// </summary>
        public const float DeviationQualityLow = 0.1f;
        /// <summary>
        /// 偏差値の目安（中品質）。
        /// </summary>
        public const float DeviationQualityMiddle = 0.013f;
        /// <summary>
        /// 偏差値の目安（高品質、デフォルト）。
        /// </summary>
        public const float DeviationQualityHigh = 0.0f;

        /// <summary>
        /// フォント。
        /// </summary>
        public Gdi.Font font;
        /// <summary>
        /// サイズ。0.0以下の値であってはならない。何も描画されなくなる。
        /// </summary>
        public float size;
        /// <summary>
        /// 偏差。精度を変更するのに使用する。
        /// </summary>
        public float deviation;
        /// <summary>
        /// 押し出し量。（フォントサイズに対する割合）
        /// </summary>
        public float extrusion;
        /// <summary>
        /// 出力形式。
        /// </summary>
        public OutlineFontFormat format;

        /// <summary>
        /// GlyphFontの新しいインスタンスを初期化する。
        /// </summary>
        public PolygonGlyphFont(Gdi.Font font, float size, float deviation, float extrusion, OutlineFontFormat format) {
            // Only the font is checked; size, deviation and extrusion are stored as given.
            if (font == null) {
                throw new ArgumentNullException("font");
            }
            this.font = font;
            this.size = size;
            this.deviation = deviation;
            this.extrusion = extrusion;
            this.format = format;
        }

        public override string ToString() {
            // Shows only the font name and style, not size, deviation or format.
            return this.font.Name + ", " + this.font.Style.ToString();
        }

        public bool Equals(PolygonGlyphFont other) {
            // The same instance returns at once; after that, the checks stop at the first field
            // that differs.
            if(ReferenceEquals(this, other))
                return true;
            if (this.format != other.format)
                return false;
            if (this.deviation != other.deviation)
                return false;
            if (this.font.Style != other.font.Style)
                return false;
            if (this.font.Name != other.font.Name)
                return false;
            if (this.font.GdiVerticalFont != other.font.GdiVerticalFont)
                return false;
            return true;
        }

        public override bool Equals(object obj) {
            // Any other object, including null, falls back to object.Equals, which is reference
            // equality here.
            if (obj is PolygonGlyphFont)
                return Equals((PolygonGlyphFont)obj);
            return base.Equals(obj);
        }

        public override int GetHashCode() {
            // Combines the fields with XOR; the vertical flag contributes 15 in the low four bits,
            // and the format is shifted left by 5 bits so that it lands on bits the flag does not
            // use.
            int hc = this.font.FontFamily.Name.GetHashCode();
            hc ^= this.font.Style.GetHashCode();
            hc ^= this.font.GdiVerticalFont ? 15 : 0;
            // Only the fields compared in Equals are hashed, so equal-comparing fonts hash alike.
            hc ^= this.format.GetHashCode() << 5;
            hc ^= this.deviation.GetHashCode();
            return hc;
        }
    }
}
