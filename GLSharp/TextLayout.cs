namespace GLSharp {
	/// <summary>
	/// 文字列のレイアウト形式。
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public enum TextLayout
	{
		/// <summary>
		/// 改行せず1行に並べる。
		/// </summary>
		SingleLine,
		/// <summary>
		/// 左揃え。
		/// </summary>
		Left,
		/// <summary>
		/// 右揃え。
		/// </summary>
		Right,
		/// <summary>
		/// 中央揃え。
		/// </summary>
		Center
	};

}
