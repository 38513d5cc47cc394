/*
 * Pseudo-glyphs that change OpenGL colour state instead of drawing anything.
 * TextureColorMaterialChar sets the current colour with GL.Color4. BeginChar enables colour
 * material for a chosen face and parameter, and EndChar disables it. While colour material is
 * enabled, the colour set by TextureColorMaterialChar also drives the chosen material parameters
 * of the glyphs drawn after it. Each of these is built as a '\0' control glyph and reports a
 * CellHeight of zero.
 */
using System;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class TextureColorMaterialChar : TextureGlyph
    {
        #region サブクラス
        public class BeginChar : TextureGlyph
        {
            #region field
            /// <summary>
            /// Defaults match the usual ColorMaterial setting. The constructor always overwrites
            /// them.
            /// </summary>
            public OpenTK.Graphics.OpenGL.MaterialFace face = OpenTK.Graphics.OpenGL.MaterialFace.FrontAndBack;
            public OpenTK.Graphics.OpenGL.ColorMaterialParameter param = OpenTK.Graphics.OpenGL.ColorMaterialParameter.AmbientAndDiffuse;
            #endregion

            /// <summary> 使用するパラメータを指定して、<b>TextureColorMaterialChar.BeginChar</b> の新しいインスタンスを初期化します。このコンストラクタの方が最も高速に動作します。</summary>
            /// <param name="face">[in] グリフの色に関係する面を指定します。</param>
            /// <param name="param">[in] グリフの色に関係する面のパラメータを指定します。</param>
            public BeginChar(OpenTK.Graphics.OpenGL.MaterialFace face, OpenTK.Graphics.OpenGL.ColorMaterialParameter param)
                : base('\0', false, false, true)
            {
                this.face = face;
                this.param = param;
            }

            #region ICharGlypyMethod メンバ

            public override void Draw()
            {
                // Enables colour material first, then selects which face and material parameter
                // follow the current colour.
                GL.Enable(OpenTK.Graphics.OpenGL.EnableCap.ColorMaterial);
                GL.ColorMaterial(this.face, this.param);
            }

            public override object  Clone()
            {
                return new TextureColorMaterialChar.BeginChar(this.face, this.param);
            }
            #endregion

            /// <summary>文字の縦横比が1.0の場合における一文字の高さを取得します。</summary>
            public override float CellHeight
            {
                get { return 0.0f; }
            }
        }

        public class EndChar : TextureGlyph
        {
            /// <summary>デフォルト コンストラクタ</summary>
            public EndChar()
                : base('\0', false, false, true) { }

            #region ICharGlypyMethod メンバ

            /// <summary>カラーマテリアルを無効にします。</summary>
            public override void Draw()
            {
                GL.Disable(OpenTK.Graphics.OpenGL.EnableCap.ColorMaterial);
            }

            /// <summary>このインスタンスの完全な複製を作成し、その複製を返します。</summary>
            public override object Clone()
            {
                return new TextureColorMaterialChar.EndChar();
            }

            #endregion

            /// <summary>文字の縦横比が1.0の場合における一文字の高さを取得します。</summary>
            public override float CellHeight
            {
                get { return 0.0f; }
            }
        }
        #endregion

        #region コンストラクタ

        public TextureColorMaterialChar(float[] color)
            : base('\0', false, false, true)
        {
            // Set through the property so the null and length checks apply.
            this.Color = color;
        }
        #endregion

        /// <summary>文字の色を設定します。</summary>
        public float[] Color
        {
            get { return this.color; }
            set 
            {
                if (value == null) throw new ArgumentNullException();
                // Exactly four components are needed because Draw passes the array to GL.Color4 as
                // RGBA.
                if (value.Length != 4) throw new ArgumentException("Length of value must be 4 (R,G,B,A).");
                // The array is stored by reference, so later changes by the caller show up in
                // Draw.
                this.color = value;
            }
        }

        private float[] color;

        public override void Draw()
        {
            OpenTK.Graphics.OpenGL.GL.Color4(this.color);
        }

        public override object Clone()
        {
            // The clone shares the same colour array.
            return new TextureColorMaterialChar(this.color);
        }

        /// <summary>文字の縦横比が1.0の場合における一文字の高さを取得します。</summary>
        public override float CellHeight
        {
            get { return 0.0f; }
        }
    }
}
