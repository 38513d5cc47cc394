/*
 * Each value equals OpenGL's own constant, GL_NEVER through GL_ALWAYS, so a member can be cast to
 * int and passed straight to GL.
 */
namespace GLSharp {
	/// <summary>
	/// 深度テクスチャの比較関数 (GL_TEXTURE_COMPARE_FUNC の値)。
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public enum TextureCompairFunc
	{
		Never = 0x0200,
		Less = 0x0201,
		Equal = 0x0202,
		LEqual = 0x0203,
		Greater = 0x0204,
		NotEqual = 0x0205,
		GEqual = 0x0206,
		Always = 0x0207
	};

}
