using System;
using Gdi = System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace GLSharp {
    /// <summary>
    /// <see cref="IGlyph"/>の実装。<br></br>
    /// 指定された文字・形式に対応するディスプレイリストからメトリクスを作成することにより<br></br>
    /// スムーズなポリゴン描画を行う図形文字。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PolygonCharGlyph : PolygonGlyph {
        /// <summary>
        /// ポリゴンを構成するディスプレイリスト。
        /// </summary>
        private DisplayList displayList;
        /// <summary>
        /// ディスプレイリストを共有しているインスタンスの数。
        /// </summary>
        private int[] shareCount;
        /// <summary>
        /// 文字のポリゴン化の際の精度。文字がポリゴン化される際、与えられた精度でウエイブ（図形輪郭線）が近似される。<br></br>
        /// 指定できる精度は x = (0 &lt;= x &lt;= 0.275) 。<br></br>
        /// これは曲線の曲率の境界にある輪郭線の最大距離を計測する単位である（単位はデバイスユニット）。<br></br>
        /// 小さなフォントサイズの文字を表示するとき、大きな数字がより正確に表示できるようになる（しかし同時にデータ量も増える）。
        /// </summary>
        private float deviation;
        /// <summary>
        /// 出力形式。
        /// </summary>
        private OutlineFontFormat format;
        /// <summary>
        /// ポリゴンを構成するディスプレイリスト。
        /// </summary>
        public DisplayList DisplayList {
            get {
                return displayList;
            }
        }
        /// <summary>
        /// 文字のポリゴン化の際の精度。文字がポリゴン化される際、与えられた精度でウエイブ（図形輪郭線）が近似される。<br></br>
        /// 指定できる精度は x = (0 &lt;= x &lt;= 0.275) 。<br></br>
        /// これは曲線の曲率の境界にある輪郭線の最大距離を計測する単位である（単位はデバイスユニット）。<br></br>
        /// 小さなフォントサイズの文字を表示するとき、大きな数字がより正確に表示できるようになる（しかし同時にデータ量も増える）。
        /// </summary>
        public float Deviation {
            get {
                return deviation;
            }
        }
        /// <summary>
        /// 出力形式。
        /// </summary>
        public OutlineFontFormat Format {
            get {
                return format;
            }
        }
        /// <summary>
        /// ディスプレイリストを作成。
        /// </summary>
        /// <param name="hDC">LPGLFONTに出力表示する対象に関係するデバイスコンテクストハンドル。</param>
        /// <param name="character">文字。</param>
        /// <param name="font">フォント。</param>
        /// <param name="size">フォントサイズ。</param>
        /// <param name="deviation">偏差。精度を変更するのに使用する。 小さいほど精度は高い。 0は最高。</param>
        /// <param name="extrusion">押し出し量（フォントのサイズに対する比率）。</param>
        /// <param name="format">出力形式。</param>
        public PolygonCharGlyph(IntPtr hDC, char character, Gdi.Font font, float size, float deviation, float extrusion, OutlineFontFormat format)
            : base(character, size, font.GdiVerticalFont, extrusion, character == '\n', char.IsControl(character)) {
            Initialize(hDC, character, font, size, extrusion, deviation, format);
        }

        /// <summary>
        /// 文字を作成する。
        /// </summary>
        /// <param name="c">指定した文字。</param>
        /// <param name="glyphFont">フォント情報。</param>
        /// <param name="hDC">LPGLFONTに出力表示する対象に関係するデバイスコンテクストハンドル。</param>
        public PolygonCharGlyph(char c, PolygonGlyphFont glyphFont, IntPtr hDC)
            : base(c, glyphFont.size, glyphFont.font.GdiVerticalFont, glyphFont.extrusion, c == '\n', char.IsControl(c)) {
            Initialize(hDC, c, glyphFont.font, glyphFont.size, glyphFont.extrusion, glyphFont.deviation, glyphFont.format);
        }

        /// <summary>
        /// ディスプレイリストを作成。
        /// </summary>
        /// <param name="hDC">LPGLFONTに出力表示する対象に関係するデバイスコンテクストハンドル。</param>
        /// <param name="character">文字。</param>
        /// <param name="font">フォント。</param>
        /// <param name="size">フォントサイズ。</param>
        /// <param name="extrusion">押し出し量（フォントのサイズに対する比率）。</param>
        /// <param name="deviation">偏差。精度を変更するのに使用する。 小さいほど精度は高い。 0は最高。</param>
        /// <param name="format">出力形式。</param>
        private void Initialize(IntPtr hDC, char character, Gdi.Font font, float size, float extrusion, float deviation, OutlineFontFormat format) {
            this.deviation = deviation;
            this.format = format;
            // The name comes from this.character, which the base constructor has already set.
            displayList = new DisplayList(this.character.ToString());
            shareCount = new int[] { 1 };

            IntPtr font2 = font.ToHfont();
            // The font is selected into the device context only for the outline call and then
            // restored and deleted, even if that call fails.
            IntPtr beforeFont = win32.SelectObject(hDC, font2);
            GlyphMetricsFloat gmf = new GlyphMetricsFloat();
            // Outlines are generated for exactly one character, straight into this glyph's display
            // list.
            bool flag = wgl.UseFontOutlines(hDC, character, 1, displayList.DisplayListNumber, deviation, extrusion, format, ref gmf);

            win32.SelectObject(hDC, beforeFont);
            win32.DeleteObject(font2);

            if (!flag) {
                throw new Exception("wgl.UseFontOutlines : ディスプレイリストの作成に失敗しました。: '" + character + "' " + font.Name);
            }

            // A line break has no ink. Its only metric is a downward cellY of one unit, which
            // becomes -size after the scaling below.
            if (this.BreakLine) {
                originalMetrics.Reset();
                originalMetrics.cellY = -this.Size;
            } else if (this.IsControl) {
                originalMetrics.Reset();
            } else {
                Metrics tmpMetrics = new Metrics(gmf);
                tmpMetrics.CopyTo(originalMetrics);
                originalMetrics.blackBoxZ = extrusion;
                originalMetrics.cellZ = 0;
                originalMetrics.originZ = 0;
            }
            this.originalMetrics.CopyTo(this.metrics);
            // The metrics are still at unit scale, but size was already set by the base
            // constructor. This assignment therefore scales by size divided by size, which is 1,
            // so the metrics stay at unit size until ResetMetrics is called.
            this.Size = size;
        }

        /// <summary>
        /// 指定したインスタンスを元に、サイズと押し出し量を変更したコピーを作成する。
        /// </summary>
        /// <param name="pg">元となるインスタンス。</param>
        /// <param name="size">サイズ。</param>
        /// <param name="extrusion">押し出し量。</param>
        public PolygonCharGlyph(PolygonCharGlyph pg, float size, float extrusion)
            : base(pg.Character, size, pg.Vertical, extrusion, pg.BreakLine, pg.IsControl) {
            if (pg.IsDisposed)
                throw new ArgumentException("元となるインスタンスが既に破棄されています。");
            this.deviation = pg.deviation;
            this.format = pg.format;
            // The display list is shared with the source glyph; it is deleted when the last
            // copy sharing it is disposed.
            this.displayList = pg.displayList; // DLは共有とすることでメモリ節約
            this.shareCount = pg.shareCount;
            this.shareCount[0]++;
            this.originalMetrics = (Metrics)pg.originalMetrics.Clone();
            this.metrics = (Metrics)pg.metrics.Clone();
        }

        public override void Draw() {
            if (!BreakLine && displayList != null) {
                GL.PushMatrix();
                // The outlines are unit sized, so scaling here applies size to x and y and
                // extrusion to z.
                GL.Scale(Size, Size, Extrusion);
                displayList.CallList();
                GL.PopMatrix();
            }
            // The pen always advances, even for a line break, so the next glyph starts at the next
            // position.
            GL.Translate(metrics.cellX, metrics.cellY, 0);
        }

        /// <summary>
        /// このインスタンスのコピーを返す。
        /// </summary>
        public override object Clone() {
            PolygonCharGlyph pcg = new PolygonCharGlyph(this, Size, Extrusion);
            return pcg;
        }

        public override void Dispose() {
            // The shared display list is disposed only when no other copy still uses it.
            if (!IsDisposed && --shareCount[0] == 0)
                displayList.Dispose();
            base.Dispose();
        }
    }
}
