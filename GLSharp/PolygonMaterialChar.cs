/*
 * A zero-size control glyph that applies a Material when drawn, with Mode choosing which part is
 * applied, so material changes can be placed inside a label's glyph sequence. Its Draw does not
 * translate, so it takes no space in the line.
 */
using Gdi = System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace GLSharp {
    /// <summary>
    /// マテリアルを適用する制御用のグリフ（文字）。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PolygonMaterialChar : PolygonGlyph {

        public Material material;

        public PolygonMaterialChar(Material m, Mode mode)
            : base('\0', 0, false, 0, false, true) {
            this.material = m;
            this.mode = mode;
        }

        public enum Mode {
            MaterialAndTexture = 0,
            MaterialOnly = 1,
            TextureOnly = 2,
            MaterialParams = 3,
            Color = 4
        }

        public Mode mode = Mode.MaterialAndTexture;

        public override void Draw() {
            // With no material set, nothing is applied and the GL state is left as it is.
            if (material == null)
                return;
            switch (mode) {
                case Mode.MaterialOnly:
                    material.Apply(false);
                    break;
                case Mode.TextureOnly:
                    material.BindTexture();
                    break;
                case Mode.MaterialParams:
                    material.ApplyMaterialParams();
                    break;
                case Mode.Color:
                    material.ApplyColor();
                    break;
                // Any value outside the listed modes is treated like MaterialAndTexture.
                case Mode.MaterialAndTexture:
                default:
                    material.Apply(true);
                    break;

            }
        }

        /// <summary>
        /// このインスタンスのコピーを返す。
        /// </summary>
        public override object Clone() {
            // The copy shares the same Material instance.
            return MemberwiseClone();
        }
    }
}
