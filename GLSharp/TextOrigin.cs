/*
 * Picks the origin point of drawn text: a point on the first or last baseline, or a corner, edge
 * midpoint or the center of the black box.
 */
namespace GLSharp {
	/// <summary>
	/// 描画した文字列のどの点を原点にするか。BaseLine はセルの送り、それ以外はブラックボックスが基準。
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public enum TextOrigin
	{
		LastBaseLineLeft,
		LastBaseLineCenter,
		LastBaseLineRight,
		FirstBaseLineLeft,
		FirstBaseLineCenter,
		FirstBaseLineRight,
		TopLeft,
		TopCenter,
		TopRight,
		CenterLeft,
		Center,
		CenterRight,
		BottomLeft,
		BottomCenter,
		BottomRight
	};

}
