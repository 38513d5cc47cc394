namespace GLSharp {
	/// <summary>
	/// wglUseFontOutlines の出力形式。値は WGL_FONT_LINES, WGL_FONT_POLYGONS。
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public enum OutlineFontFormat
	{
		LINES = 0,
		POLYGONS = 1
	};

}
