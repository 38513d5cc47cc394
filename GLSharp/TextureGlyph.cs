/*
 * Base class for glyphs drawn with textures; its Layout only restores the base metrics.
 */
using System;

namespace GLSharp
{
    /// <summary>
    /// テクスチャで描画するグリフの基底クラス。描画は派生クラスが行う（テクスチャを貼った四角形など）。
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public abstract class TextureGlyph : GlyphBase
    {
        /// <summary>
        /// 文字から改行・制御文字かどうかを決めて初期化します。
        /// </summary>
        protected TextureGlyph(char c, bool vertical)
            : base(c, vertical, c == '\n', char.IsControl(c))
        {
        }

        /// <summary>
        /// Lets a subclass set the break and control flags itself; the other constructor treats
        /// only '\n' as a line break, so '\r' counts as a control character but not as a break.
        /// </summary>
        protected TextureGlyph(char c, bool vertical, bool isBreakLine, bool isControl)
            : base(c, vertical, isBreakLine, isControl)
        {
        }

        /// <summary>
        /// メトリクスを標準状態に戻します（レイアウトの字送り倍率が重ねて掛からないように）。
        /// </summary>
        public override void Layout()
        {
            ResetMetrics();
        }
    }
}
