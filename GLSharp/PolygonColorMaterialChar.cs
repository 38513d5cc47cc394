/*
 * Control glyphs that change OpenGL color state while a label draws its glyph list in order: the
 * outer class sets the current color, BeginChar turns on color material tracking for a face and
 * parameter, and EndChar turns it off again. All are built as zero-size control glyphs with no
 * character, and none of their Draw methods translate, so they take no space in the line.
 */
using System;
using Gdi = System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace GLSharp {
    /// <summary>
    /// 描画色を設定する制御用のグリフ（文字）。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PolygonColorMaterialChar : PolygonGlyph {
        private float[] color;

        public PolygonColorMaterialChar(float[] color)
            : base('\0', 0, false, 0, false, true) {
            this.Color = color;
        }

        public float[] Color {
            get {
                return color;
            }
            // The setter requires a non-null array of exactly four elements, which GL.Color4 reads
            // as R, G, B, A.
            set {
                if (value == null)
                    throw new ArgumentNullException();
                if (value.Length != 4)
                    throw new ArgumentException("Length of value must be 4 (R,G,B,A).");
                color = value;
            }
        }

        public override void Draw() {
            GL.Color4(color);
        }

        public class BeginChar : PolygonGlyph {
            public MaterialFace face = MaterialFace.FrontAndBack;
            public ColorMaterialParameter param = ColorMaterialParameter.AmbientAndDiffuse;

            public BeginChar(MaterialFace face, ColorMaterialParameter param) : base('\0', 0, false, 0, false, true) {
                this.face = face;
                this.param = param;
            }

            public override void Draw() {
                // While color material is enabled, the colors later set by
                // PolygonColorMaterialChar drive the chosen material parameter of the given face
                // until an EndChar is drawn.
                GL.Enable(EnableCap.ColorMaterial);
                GL.ColorMaterial(face, param);
            }

            public override object Clone() {
                return new BeginChar(face, param);
            }
        }

        public class EndChar : PolygonGlyph {
            public EndChar() : base('\0', 0, false, 0, false, true) {
            }
            public override void Draw() {
                GL.Disable(EnableCap.ColorMaterial);
            }

            public override object Clone() {
                return new EndChar();
            }
        }

        /// <summary>
        /// このインスタンスのコピーを返す。
        /// </summary>
        public override object Clone() {
            // The clone receives the same array rather than a copy, so changing its elements
            // changes both glyphs.
            return new PolygonColorMaterialChar(color);
        }
    }
}
