namespace GLSharp {
	/// <summary>
	/// アンチエイリアスの形式。値は GetGlyphOutline の GGO_ 形式 (<see cref="GetGlyphOutlineFormat"/>) にキャストして渡すので変えないこと。
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public enum AntiAliasFormat : uint
	{
		/// <summary>
		/// アンチエイリアスなし (GGO_BITMAP、1ビット)。
		/// </summary>
		None = 0x1,
		/// <summary>
		/// 5階調 (GGO_GRAY2_BITMAP)。
		/// </summary>
		_5 = 0x4,
		/// <summary>
		/// 17階調 (GGO_GRAY4_BITMAP)。
		/// </summary>
		_17 = 0x5,
		/// <summary>
		/// 65階調 (GGO_GRAY8_BITMAP)。
		/// </summary>
		_65 = 0x6
	};

}
