namespace GLSharp {
	/// <summary>
	/// 深度テクスチャの読み出し方 (GL_DEPTH_TEXTURE_MODE の値)。
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public enum DepthTexureMode
	{
		Alpha = 0x1906,
		Luminance = 0x1909,
		Intensity = 0x8049
	};

}
