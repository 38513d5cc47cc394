using System;

namespace GLSharp {
    /// <summary>
    /// レイアウトの指定により描画可能な形式に配置されている文字列を構成するリソースで、<br />
    /// 標準のメトリクスを持つ形式。<br />
    /// <see cref="IGlyph"/>インターフェイスの実装例。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class GlyphBase : System.ICloneable, IGlyph {

        /// <summary>
        /// 文字。
        /// </summary>
        protected char character = ' ';
        /// <summary>
        /// メトリクス値。
        /// </summary>
        protected Metrics originalMetrics = new Metrics();
        /// <summary>
        /// メトリクス値（文字列レイアウトで変更されうる）。
        /// </summary>
        protected Metrics metrics = new Metrics();
        /// <summary>
        /// 文字が改行文字かどうか。
        /// </summary>
        private readonly bool br;
        /// <summary>
        /// 文字が制御文字かどうか。
        /// </summary>
        private readonly bool isControl;
        /// <summary>
        /// 縦向きかどうか。
        /// </summary>
        private readonly bool vertical;
        /// <summary>
        /// 文字の高さを返す。
        /// </summary>
        public abstract float CellHeight { get; }
        /// <summary>
        /// 文字を描画する。一般に、ディスプレイリストなど表示形態に必要な要素を使って描画する。<br />
        /// 文字を描画する前にはすでに適切な変換が施されており、<br />
        /// 文字を描画するときに自分でオブジェクト形式の変更又は平行移動（位置）を行ってはならない。<br />
        /// <br />
        /// 描画した後は文字の原点の位置に戻し、<br />
        /// 描画はせず単に次の文字の描画位置に移動する必要がある場合は、<br />
        /// この関数全体を平行移動で終わらせること（回転・拡大要素を含む文字に適用）。
        /// </summary>
        public abstract void Draw();
        /// <summary>
        /// IGlyphのメトリクスを求める前の初期処理（現在の設定で描画可能な形式の作成等）。
        /// </summary>
        public abstract void Layout();
        /// <summary>
        /// 文字。
        /// </summary>
        public char Character {
            get {
                return character;
            }
        }
        /// <summary>
        /// このIGlyphの標準状態のメトリクスを取得する。
        /// </summary>
        public Metrics OriginalMetrics {
            get {
                return originalMetrics;
            }
        }
        /// <summary>
        /// 現在のこのIGlyphのメトリクスを取得および設定する。
        /// </summary>
        public Metrics Metrics {
            get {
                return metrics;
            }
            set {
                metrics = value;
            }
        }
        /// <summary>
        /// 文字が改行文字かどうか。
        /// </summary>
        public bool BreakLine {
            get {
                return br;
            }
        }
        /// <summary>
        /// 文字が制御文字かどうか。
        /// </summary>
        public bool IsControl {
            get {
                return isControl;
            }
        }
        /// <summary>
        /// 縦向きかどうか。
        /// </summary>
        public bool Vertical {
            get {
                return vertical;
            }
        }
        /// <summary>
        /// すでに破棄されているかどうかを判定する。
        /// </summary>
        public bool IsDisposed {
            get {
                return disposed;
            }
        }
        private bool disposed = false;

        /// <summary>
        /// GlyphBaseの初期化。
        /// </summary>
        /// <param name="c">文字。</param>
        /// <param name="vertical">縦向きにすべきかどうか。</param>
        /// <param name="isBreakLine">改行するかどうか。trueのとき改行する。</param>
        /// <param name="isControl">制御文字かどうか。trueのとき制御文字である。</param>
        protected GlyphBase(char c, bool vertical, bool isBreakLine, bool isControl) {
            // A derived constructor may assign character again; the value is the same.
            this.character = c;
            this.vertical = vertical;
            this.br = isBreakLine;
            this.isControl = isControl;
        }
        /// <summary>
        /// メトリクスの初期化。
        /// </summary>
        public virtual void ResetMetrics() {
            // Metrics are copied in place, so outside references to the metrics object stay valid.
            originalMetrics.CopyTo(metrics);
        }
        /// <summary>
        /// このインスタンスの破棄処理。
        /// </summary>
        public virtual void Dispose() {
            disposed = true;
        }

        /// <summary>
        /// このインスタンスのコピーを返す。
        /// </summary>
        public abstract object Clone();
    }
}
