using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// 이 클래스는 3D 모델의 표면에 렌더링하기 위하여 텍스처 이미지를 칠하는 마티리얼(클래스)를 이용해 글리프를 만듭니다.
    /// 그래서 그려지는 글자는 특별한 처리가 없으면 직선입니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public class TextureMaterialChar : TextureGlyph
    {
        /// <summary>
        /// 글리프를 그릴 때 사용할 재질을 나타냅니다.
        /// </summary>
        public Material material;

        /// <summary>
        /// The glyph carries no character and only applies a material, so the characters drawn
        /// after it pick up its texture state.
        /// </summary>
        public TextureMaterialChar( Material m )
            : base( '\0', false, false, true )
        {
            material = m;
        }

        /// <summary>
        /// Only state is set here and no geometry is drawn; with a null material the current GL
        /// state is left as it is.
        /// </summary>
        public override void Draw()
        {
            // 직선글자에 한해서는 Rotation 은 무시하고 무조건 기본방향으로만 그린다. 또한 vertical 여부도 묻지 않는다.
            if ( this.material == null )
            {
                return;
            }
            material.ApplyMaterialParams();
            // 배경을 없애려면 alpha test 를 해야 한다.
            if ( material.alphaTestEnabled )
            {
                GL.Enable( EnableCap.AlphaTest );
            }
            else
            {
                GL.Disable( EnableCap.AlphaTest );
            }
        }

        public override object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// A zero height means a line break on this glyph would not move the pen down.
        /// </summary>
        public override float CellHeight
        {
            get
            {
                return 0f;
            }
        }
    }
}
