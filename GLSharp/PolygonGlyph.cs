/*
 * Base for glyphs drawn as polygons. It holds a size and an extrusion ratio and keeps the current
 * metrics scaled to that size, while originalMetrics stay at the unit size of 1.0. ResetMetrics
 * and Layout rebuild the current metrics from the originals, whereas the Size setter rescales the
 * current ones in place.
 */
using System;
using OpenTK.Graphics.OpenGL;

namespace GLSharp {
    /// <summary>
    /// ポリゴンを使って表現する文字。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class PolygonGlyph : GlyphBase {
        /// <summary>
        /// サイズ。
        /// </summary>
        private float size = 1;
        /// <summary>
        /// 押し出し量。
        /// </summary>
        private float extrusion;
        /// <summary>
        /// フォントのサイズ。<br />
        /// 標準値は1.0。
        /// </summary>
        public float Size {
            get {
                return size;
            }
            set {
                // Rescales by the ratio of the new size to the old one rather than working from
                // the originals, so earlier changes to the metrics are kept; for example, going
                // from size 1 to 2 turns a cellX of 0.6 into 1.2. Z values are left to Extrusion.
                float b = value / this.size;
                this.metrics.blackBoxX *= b;
                this.metrics.blackBoxY *= b;
                this.metrics.cellX *= b;
                this.metrics.cellY *= b;
                this.metrics.originX *= b;
                this.metrics.originY *= b;
                this.size = value;
            }
        }
        /// <summary>
        /// 押し出し量（フォントサイズに対する比率）。
        /// </summary>
        public float Extrusion {
            get {
                return extrusion;
            }
            set {
                // Only blackBoxZ follows the extrusion; cellZ and originZ are left untouched.
                extrusion = value;
                this.metrics.blackBoxZ = extrusion;
            }
        }

        /// <summary>
        /// 文字の高さを取得する。
        /// </summary>
        public override float CellHeight {
            get {
                return size;
            }
        }

        /// <summary>
        /// PolygonGlyphの初期化。
        /// <para />メトリクスは1.0倍の大きさとして初期化する。初期確保処理。
        /// </summary>
        /// <param name="c">文字。</param>
        /// <param name="size">サイズ。</param>
        /// <param name="vertical">縦向きにすべきかどうか。</param>
        /// <param name="extrusion">押し出し量。</param>
        /// <param name="isBreakLine">改行するかどうか。trueのとき改行する。</param>
        /// <param name="isControl">制御文字かどうか。trueのとき制御文字として処理する。</param>
        protected PolygonGlyph(char c, float size, bool vertical, float extrusion, bool isBreakLine, bool isControl)
            : base(c, vertical, isBreakLine, isControl) {
            this.character = c;
            this.size = size;
            this.extrusion = extrusion;
        }

        /// <summary>
        /// このIGlyphの標準状態のメトリクスに戻す。
        /// </summary>
        public override void ResetMetrics() {
            // Starts again from the unit-size originals, so repeated calls do not compound the
            // scaling; with size 3, an original cellX of 0.5 becomes 1.5.
            originalMetrics.CopyTo(metrics);
            this.metrics.blackBoxX *= size;
            this.metrics.blackBoxY *= size;
            this.metrics.cellX *= size;
            this.metrics.cellY *= size;
            this.metrics.originX *= size;
            this.metrics.originY *= size;
            this.metrics.blackBoxZ = extrusion;
        }
        /// <summary>
        /// 文字を設定した値でそれぞれ描画できるようなデータに変更する。
        /// </summary>
        public override void Layout() {
            // Layout does no more than reset the metrics to the current size and extrusion.
            ResetMetrics();
        }
    }
}
