namespace GLSharp {
	/// <summary>
	/// 座標軸。ビットフラグとして組み合わせられる (MQO の mirror_axis と同じ値)。
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	[global::System.Flags]
	public enum Axis
	{
		X = 1,
		Y = 2,
		Z = 4
	};

}
