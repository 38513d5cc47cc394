/*
 * A glyph that draws nothing itself: Draw raises the DrawGlyph event with the stored args, so a
 * handler can run its own OpenGL or layout code at this point in a glyph sequence. It reports a
 * CellHeight of zero. Dispose raises a Disposed event after the base disposal. DrawGlyph handlers
 * are attached in the constructor, because the event is private.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace GLSharp
{
    /// <summary>
    /// <b>TextureControlGlyph</b> は、グリフを制御するためのクラスです。<br />
    /// 描画される事はありません。
    /// </summary>
    [ComVisibleAttribute(false)]
    public class TextureControlGlyph<T> : TextureGlyph
    {
        #region field
        public T args;
        #endregion

        /// <summary>デフォルト コンストラクタ</summary>
        public TextureControlGlyph()
            : base('\0', false, false, true)
        {
        }

        /// <summary>コンストラクタ</summary>
        public TextureControlGlyph(TextureControlGlyph<T>.DrawGlyphEventHandler drawGlyph, T args)
            : base('\0', false, false, true)
        {
            // The only place in this class where a DrawGlyph handler is attached.
            this.DrawGlyph += drawGlyph;
            this.args = args;
        }

        #region ICharGlypyMethod メンバ
        #region  変数
        /// <summary>文字の縦横比が1.0の場合における一文字の高さを取得します。</summary>
        public override float CellHeight
        {
            get { return 0.0f; }
        }

        #endregion

        #region 描画メソッド
        public override void Draw()
        {
            this.OnDrawGlyph();
        }

        #endregion

        #region イベント

        private event DrawGlyphEventHandler DrawGlyph;

        public delegate void DrawGlyphEventHandler(TextureControlGlyph<T> sender, T args);

        /// <summary>DrawGlyphイベントを発生させます。</summary>
        public virtual void OnDrawGlyph()
        {
            // Copying the delegate first means the null check and the call see the same handler
            // list.
            TextureControlGlyph<T>.DrawGlyphEventHandler handler1 = this.DrawGlyph;
            if (handler1 != null) handler1(this, this.args);
        }


        #endregion

        /// <summary>このインスタンスの完全な複製を作成し、その複製を返します。</summary>
        public override object Clone()
        {
            // The shallow copy shares the event's delegate and the args value, so for a reference
            // type T the clone calls the same handlers with the same args object.
            return this.MemberwiseClone();
        }

        #endregion


        #region IDisposable メンバ
        /// <summary>アンマネージリソースを解放するメソッドへの呼び出しを扱うためのメソッドです。</summary>
        public override void Dispose()
        {
            base.Dispose();
            // Raised after base.Dispose, so handlers see a glyph that is already disposed.
            this.OnDisposed();
        }
        #endregion

        #region イベント

        /// <summary>Disposedイベント</summary>
        private event System.EventHandler Disposed;

        /// <summary>Disposedイベントを発生させます。</summary>
        public virtual void OnDisposed()
        {
            System.EventHandler handler = this.Disposed;
            if (handler != null) handler(this, System.EventArgs.Empty);
        }

        #endregion
    }
}
