/*
 * Creates a depth-component 2D texture for depth comparison and sets up eye-linear texture
 * coordinate generation for it. The constructor rounds the size down to powers of two, binds the
 * texture and allocates empty storage. It then sets filtering, wrapping, compare state and the
 * generation planes. Depth values arrive later through CopyFromBuffer, which copies from the
 * current read framebuffer. EnableTexGen and DisableTexGen switch coordinate generation on and off
 * around the drawing that samples this texture.
 */
namespace GLSharp
{
	using System;
	using OpenTK.Graphics.OpenGL;

	/// <summary>
	/// 深度テクスチャを表します。
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DepthTexture : Texture
	{
		#region Fields

		#region Public

		#endregion

		#region Private

		/// <summary> テクスチャの幅 </summary>
		private int width = 256;
		/// <summary> テクスチャの高さ </summary>
		private int height = 256;

		private TextureCompairFunc compariFunction = TextureCompairFunc.LEqual;
		private DepthTexureMode compairMode = DepthTexureMode.Luminance;

		// TexGen用の値
		private double[] texGenFuncS = {1, 0, 0, 0};
		/// <summary>
		/// With the S row above, these rows form an identity, so eye-linear generation yields the
		/// eye-space x, y, z and w relative to the modelview matrix current when the planes are
		/// set.
		/// </summary>
		private double[] texGenFuncT = {0, 1, 0, 0};
		private double[] texGenFuncR = {0, 0, 1, 0};
		private double[] texGenFuncQ = {0, 0, 0, 1};
		#endregion

		#endregion



		#region Properties


		/// <summary> テクスチャの幅を取得します。 </summary>
		public int Width
		{
			get{return width;}
		}

		/// <summary> テクスチャの高さを取得します。 </summary>
		public int Height
		{
			get{return height;}
		}

		#endregion

		#region Constructors and Destructor

		/// <summary>
		/// 深度テクスチャを初期化します。
		/// </summary>
		/// <param name="width"> テクスチャの幅。 </param>
		/// <param name="height"> テクスチャの高さ。 </param>
		public DepthTexture(int width, int height, TextureCompairFunc compairFunc, DepthTexureMode compairMode)
		{
			// Non-positive sizes are rejected before Math.Log, which would return negative
			// infinity or NaN for them.
			if(width <= 0)
				throw new ArgumentException("テクスチャのサイズを 0 以下にすることはできません。", "width");
			if(height <= 0)
				throw new ArgumentException("テクスチャのサイズを 0 以下にすることはできません。", "height");
	
			// テクスチャサイズが 2の累乗になっているか調べる。
			float temp = (float)Math.Log(width, 2);
			float temp2 = (float)Math.Log(height, 2);
			// The fractional part of each logarithm is zero only for an exact power of two; for
			// example, a width of 300 gives about 8.23, a fraction of 0.23.
			float temp3 = temp - (int)(temp);
			float temp4 = temp2 - (int)(temp2);
			this.width = width;
			this.height = height;
			if(temp3 > 0 || temp4 > 0)
			{
				// いずれかの値が、2の累乗ではないので、テクスチャサイズを修正する。
				if(temp3 > 0)
				{
					// Rounds down, never up, to the largest power of two not above the request:
					// 300 becomes 2^8 = 256.
					this.width = (int)Math.Pow(2, (int)temp);
				}
				if(temp4 > 0)
				{
					this.height = (int)Math.Pow(2, (int)temp2);
				}
			}
			else
			{

				this.width = width;
				this.height = height;
			}
			// Binding comes first because TexImage2D and every TexParameter call below act on
			// whatever texture is bound to Texture2D.
			Bind();
			// IntPtr.Zero allocates storage of the final size with no pixel data; the contents
			// stay undefined until CopyFromBuffer fills them.
			GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.DepthComponent, this.width, this.height, 0, PixelFormat.DepthComponent, PixelType.UnsignedShort, IntPtr.Zero);

			// テクスチャ描画方法を定義
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Clamp);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Clamp);

			//デプスバッファの比較モードを設定
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureCompareMode, (int)TextureCompareMode.CompareRToTexture);
			// With CompareRToTexture set just above, sampling compares each fragment's R
			// coordinate with the stored depth using this function and returns the pass or fail
			// result instead of the raw depth.
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureCompareFunc, (int)compairFunc);
			compariFunction = compairFunc;
       
			// デプスバッファの読み出し方を定義
			GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.DepthTextureMode, (int)compairMode);
			this.compairMode = compairMode; 

			// テクスチャ座標系の生成方法を定義
			GL.TexGen(TextureCoordName.S,		TextureGenParameter.TextureGenMode,	(int)TextureGenMode.EyeLinear);
			// Generation mode and planes belong to the active texture unit, not to this texture
			// object, so these calls also affect other textures sampled on that unit.
			GL.TexGen(TextureCoordName.T,		TextureGenParameter.TextureGenMode,	(int)TextureGenMode.EyeLinear);
			GL.TexGen(TextureCoordName.R,		TextureGenParameter.TextureGenMode,	(int)TextureGenMode.EyeLinear);
			GL.TexGen(TextureCoordName.Q,		TextureGenParameter.TextureGenMode,	(int)TextureGenMode.EyeLinear);

			// TexCoord = ModelView * TexGenFunc  になる
			GL.TexGen(TextureCoordName.S,    TextureGenParameter.EyePlane, texGenFuncS);
			// OpenGL stores each eye plane transformed by the inverse of the modelview matrix
			// current at this moment, so that matrix decides the frame the generated coordinates
			// are measured in.
			GL.TexGen(TextureCoordName.T,    TextureGenParameter.EyePlane, texGenFuncT);
			GL.TexGen(TextureCoordName.R,    TextureGenParameter.EyePlane, texGenFuncR);
			GL.TexGen(TextureCoordName.Q,    TextureGenParameter.EyePlane, texGenFuncQ);

			// テクスチャを検索できるようにするためにテクスチャ名を生成
			name = "Depth Texture";
		}
		#endregion

		#region MethodS

		#region Public


		/// <summary> テクスチャ座標の自動生成を開始します。 </summary>
		public void EnableTexGen()
		{
			// This only toggles generation and re-sets the eye-linear mode; the planes from the
			// constructor are not specified again and keep the frame captured then.
			GL.Enable(EnableCap.TextureGenS);
			GL.Enable(EnableCap.TextureGenT);
			GL.Enable(EnableCap.TextureGenR);
			GL.Enable(EnableCap.TextureGenQ);

			// テクスチャ座標系の生成方法を定義
			GL.TexGen(TextureCoordName.S,		TextureGenParameter.TextureGenMode,	(int)TextureGenMode.EyeLinear);
			GL.TexGen(TextureCoordName.T,		TextureGenParameter.TextureGenMode,	(int)TextureGenMode.EyeLinear);
			GL.TexGen(TextureCoordName.R,		TextureGenParameter.TextureGenMode,	(int)TextureGenMode.EyeLinear);
			GL.TexGen(TextureCoordName.Q,		TextureGenParameter.TextureGenMode,	(int)TextureGenMode.EyeLinear);
		}


		/// <summary> テクスチャ座標の自動生成を止めます。 </summary>
		public void DisableTexGen()
		{

			// Needed after drawing, because these enables are unit-wide state that would otherwise
			// apply to later draws.
			GL.Disable(EnableCap.TextureGenS);
			GL.Disable(EnableCap.TextureGenT);
			GL.Disable(EnableCap.TextureGenR);
			GL.Disable(EnableCap.TextureGenQ);
		}

		/// <summary>
		/// フレームバッファからテクスチャを作る。
		/// </summary>
		public void CopyFromBuffer()
		{
			// Copies a width-by-height block from the lower-left of the read framebuffer into
			// level 0 at offset 0. Using the stored, possibly rounded size keeps the copy inside
			// the allocated storage.
			this.Bind();
			GL.CopyTexSubImage2D(TextureTarget.Texture2D, 0 , 0, 0, 0, 0, width, height);
		}
	
		/// <summary>
		/// フレームバッファからテクスチャを部分的に作る。
		/// </summary>
		/// <param name="xOffset"> xオフセット値 </param>
		/// <param name="yOffset"> yオフセット値 </param>
		/// <param name="x"> コピーするフレームバッファの左下隅の位置 </param>
		/// <param name="y"> コピーするフレームバッファの左下隅の位置 </param>
		/// <param name="width"> コピーする幅 </param>
		/// <param name="height"> コピーする高さ </param>
		public void CopyFromBuffer(int xOffset, int yOffset, int x, int y, int width, int height)
		{
			// The width and height parameters hide the fields, so the caller's region is used as
			// given and must fit inside the texture from its offsets.
			this.Bind();
			GL.CopyTexSubImage2D(TextureTarget.Texture2D, 0 , xOffset, yOffset, x, y, width, height);
		}

		#endregion

		#region Private

		#endregion

		#endregion
	}
}
