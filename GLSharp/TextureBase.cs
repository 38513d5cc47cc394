/*
 * Base class for textures that keeps a TextureID, a bind target that defaults to Texture2D and a
 * callback that sets texture coordinates for vertices. Bind binds the ID's value to the target.
 * Dispose passes disposal on to the ID. Subclasses fill in the texture data and may set another
 * target before Bind is called.
 */
using System;
using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// テクスチャオブジェクトの基底クラスです。
    /// </summary>
    [ComVisible(false)]
    public abstract class Texture : IDisposable
    {
        #region Static Members

        /// <summary>
        /// ハードウェアが2のべき乗でないサイズのテクスチャをサポートしているかどうかを取得します。現在のコンテキストが必要です。
        /// </summary>
        public static bool SizeNonPowerOfTwoSupported
        {
            // Reads the extension string again on every get and tests it with a substring search,
            // not by splitting it into names.
            get { return GL.GetString(StringName.Extensions).Contains("GL_ARB_texture_non_power_of_two"); }
        }

        #endregion

        #region Fields

        /// <summary>
        /// テクスチャID。
        /// </summary>
        protected TextureID id;

        /// <summary>
        /// テクスチャの名前。
        /// </summary>
        protected string name;

        /// <summary>
        /// バインド先。
        /// </summary>
        protected TextureTarget target = TextureTarget.Texture2D;

        #endregion

        #region Public Property

        /// <summary>
        /// 頂点のテクスチャ座標を指定する関数を取得または設定します。初期値は GL.TexCoord2 です。
        /// </summary>
        public TexCoordFunc TexCoordFunc { get; set; } = GL.TexCoord2;

        #endregion

        #region Contractor

        /// <summary>
        /// 新しいテクスチャIDでテクスチャを作成します。現在のコンテキストが必要です。
        /// </summary>
        protected Texture()
        {
            this.id = new TextureID();
        }

        /// <summary>
        /// 指定したテクスチャIDでテクスチャを作成します。
        /// </summary>
        protected Texture(TextureID id)
        {
            // The given ID is used as it is, and Dispose on this texture disposes that ID.
            this.id = id;
        }

        #endregion

        #region Method(public)

        /// <summary>
        /// このテクスチャをバインドします。
        /// </summary>
        public virtual void Bind()
        {
            // Uses whatever target holds at call time, so a subclass that sets target must do so
            // before the first Bind.
            GL.BindTexture(this.target, this.id.id);
        }

        /// <summary>
        /// テクスチャIDを破棄します。
        /// </summary>
        public void Dispose()
        {
            // Has no guard of its own, so each call is passed on to the ID.
            this.id.Dispose();
        }

        #endregion
    }
}
