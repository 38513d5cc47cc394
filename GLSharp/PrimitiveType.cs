/*
 * Point, line and polygon drawing modes, combinable as flags.
 */
namespace GLSharp {
	/// <summary>
	/// 表示方法。ビットフラグとして組み合わせられる。
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	[global::System.Flags]
	public enum PrimitiveType
	{
		Point = 1,
		Line = 2,
		Polygon = 4
	};

}
