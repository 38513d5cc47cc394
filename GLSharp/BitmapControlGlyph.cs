using System;
using System.Runtime.InteropServices;

using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// 汎用ビットマップの描画を行う BitmapGlyph クラスを表します。
    /// </summary>
    [ComVisible(false)]
    public class BitmapControlGlyph<T> : BitmapGlyph
    {
        /// <summary>
        /// 描画の引数になる汎用フィールド。
        /// </summary>
        public T args;

        /// <summary>
        /// 描画処理を行うときに発生します。
        /// </summary>
        private event DrawGlyphEventHandler DrawGlyph;

        /// <summary>
        /// 破棄された時に発生します。
        /// </summary>
        private event EventHandler Disposed;


        /// <summary>
        /// <see cref="GLSharp.BitmapControlGlyph&lt;T&gt;"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public BitmapControlGlyph()
            : base(char.MinValue, 0, false, false, true)
        {
        }

        /// <summary>
        /// <see cref="GLSharp.BitmapControlGlyph&lt;T&gt;"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="drawGlyph">グリフの描画を行うメソッド。</param>
        /// <param name="args">描画の引数になる汎用オブジェクト。</param>
        public BitmapControlGlyph(DrawGlyphEventHandler drawGlyph, T args)
            : base(char.MinValue, 0, false, false, true)
        {
            // Adds to the private event; a null handler leaves nothing to call, and Draw then
            // draws nothing.
            this.DrawGlyph += drawGlyph;
            this.args = args;
        }

        /// <summary>
        /// グリフを描画します。
        /// </summary>
        public override void Draw()
        {
            this.OnDrawGlyph();
        }

        /// <summary>
        /// <see cref="DrawGlyph"/> イベントを発生させます。
        /// </summary>
        public virtual void OnDrawGlyph()
        {
            if (DrawGlyph != null)
            {
                DrawGlyph(this, args);
            }
        }

        /// <summary>
        /// 現在の <see cref="GLSharp.BitmapControlGlyph&lt;T&gt;"/> のコピーを作成します。
        /// </summary>
        /// <returns>コピーとして作成された <see cref="GLSharp.BitmapControlGlyph&lt;T&gt;"/> のインスタンス。</returns>
        public override object Clone()
        {
            // Shallow copy: the copy keeps the same args reference and the same event subscribers.
            return this.MemberwiseClone();
        }

        public override void Dispose()
        {
            // Disposed is raised after base.Dispose has run.
            base.Dispose();
            OnDisposed();
        }

        /// <summary>
        /// <see cref="Disposed"/> イベントを発生させます。
        /// </summary>
        public virtual void OnDisposed()
        {
            if (Disposed != null)
            {
                Disposed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// DrawGlyphEvent を処理するメソッドのためのデリゲートを表します。 
        /// </summary>
        /// <param name="sender">イベントの発生元。</param>
        /// <param name="args">汎用オブジェクト。</param>
        public delegate void DrawGlyphEventHandler(BitmapControlGlyph<T> sender, T args);
    }
}
