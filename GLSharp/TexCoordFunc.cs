namespace GLSharp {
	/// <summary>
	/// 頂点のテクスチャ座標を指定する関数。
	/// </summary>
	/// <param name="uv">テクスチャ座標。</param>
	public delegate void TexCoordFunc(float[] uv);
}
