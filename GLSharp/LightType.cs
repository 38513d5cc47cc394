namespace GLSharp {
	/// <summary>
	/// 光源の種類。
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public enum LightType
	{
		/// <summary>
		/// 点光源。
		/// </summary>
		LightPoint,
		/// <summary>
		/// スポットライト。
		/// </summary>
		SpotLight,
		/// <summary>
		/// 平行光源。
		/// </summary>
		DirectionalLight
	};

}
