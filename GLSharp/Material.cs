namespace GLSharp
{
	using System;
	using System.Collections.Generic;
	using OpenTK.Graphics.OpenGL;

	/// <summary> マテリアルを表すクラス。 </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Material : ICloneable
	{
		#region Fields
		/// <summary> <see cref="Texture2D"/>オブジェクトを取得・設定するフィールド。 </summary>
		public Texture2D texture;

		/// <summary> マテリアルにColorを適用するかどうか </summary>
		public bool vertexColor;

		/// <summary> 	アルファテストを行うかどうか </summary>
		public bool alphaTestEnabled;

		#region Field( Private )
		/// <summary> マテリアルの名前 </summary>
		public string name = "";

		/// <summary> ポリゴンの色 </summary>
		private float[] color = new float[4];

		/// <summary> 環境光反射率 </summary>
		private float ambientRatio = 1.0f;
		/// <summary> 拡散光反射率 </summary>
		private float diffuseRatio = 1.0f;
		/// <summary> 鏡面光反射率 </summary>
		private float specularRatio = 1.0f;
		/// <summary> 放射光反射率 </summary>
		private float emissionRatio = 1.0f;

		/// <summary> 環境光 </summary>
		public float[] ambient = {0.2f, 0.2f, 0.2f, 1.0f};
		/// <summary> 拡散光 </summary>
		public float[] diffuse = {0.7f, 0.7f, 0.7f, 1.0f};
		/// <summary> 鏡面光 </summary>
		public float[] specular = {1.0f, 1.0f, 1.0f, 1.0f};
		/// <summary> 放射光 </summary>
		public float[] emission = {0.0f, 0.0f, 0.0f, 0.0f};

		/// <summary> 鏡面光指数 </summary>
		public float shininess = 30.0f;
		#endregion

		#region Default Params
		/// <summary> デフォルトの環境光反射率 </summary>
		public static float defaultAmbient = 0.5f;
			
		/// <summary> デフォルトの拡散光反射率 </summary>
		public static float defaultDiffuse = 1.0f;
			
		/// <summary> デフォルトの鏡面光反射率 </summary>
		public static float defaultSpecular = 1.0f;
			
		/// <summary> デフォルトの放射光反射率 </summary>
		public static float defaultEmission = 0.0f;
			
		/// <summary> デフォルトの鏡面光指数 </summary>
		public static float defaultShinnes = 50.0f;
		#endregion
		#endregion
		#region Properties

		#region Ratio

		/// <summary>
		/// 環境光反射率
		/// </summary>
		public float AmbientRatio
		{
			// Each ratio scales the base color's RGB into one lighting component and leaves the
			// component's alpha untouched.
			get{return ambientRatio;}
			set
			{
				ambientRatio = value;

				// For example, color {0.8, 0.4, 0.2, 1} with ratio 0.5 gives ambient RGB {0.4,
				// 0.2, 0.1}.
				this.ambient[0] = this.color[0] * value;
				this.ambient[1] = this.color[1] * value;
				this.ambient[2] = this.color[2] * value;
			}
		}
		
		/// <summary>
		/// 拡散光反射率
		/// </summary>
		public float DiffuseRatio
		{
			get{return diffuseRatio;}
			set
			{
				diffuseRatio = value;
				
				this.diffuse[0] = this.color[0] * value;
				this.diffuse[1] = this.color[1] * value;
				this.diffuse[2] = this.color[2] * value;
			}
		}
		
		/// <summary>
		/// 鏡面光反射率
		/// </summary>
		public float SpecularRatio
		{
			get{return specularRatio;}
			set
			{
				specularRatio = value;
				// Specular ignores the base color, so a ratio of 0.6 gives a gray highlight of
				// {0.6, 0.6, 0.6} whatever the color.
				this.specular[0] =  value;
				this.specular[1] = value;
				this.specular[2] = value;
			}
		}
		
		/// <summary>
		/// 放射光反射率
		/// </summary>
		public float EmissionRatio
		{
			get{return emissionRatio;}
			set
			{
				emissionRatio = value;
				// Emission is the base color scaled by the ratio, so the default ratio of 0 gives
				// a non-emitting surface.
				this.emission[0] = this.color[0] * value;
				this.emission[1] = this.color[1] * value;
				this.emission[2] = this.color[2] * value;
			}
		}
		
		
		#endregion
		
		#region Color

		/// <summary>
		/// マテリアルの色を 0.0f 〜 1.0f で取得、または設定する。
		/// </summary>
		public float[] Color
		{
			// The array itself is returned, so writing into it changes the color without
			// recomputing ambient, diffuse or emission.
			get{return color;}
			set
			{
				// The array is stored by reference, not copied, and it must hold at least four
				// elements because index 3 is read for alpha.
				color = value;

				// The ratios are reassigned only to rerun their setters, so that the components
				// are recomputed from the new color.
				AmbientRatio = ambientRatio;
				DiffuseRatio = diffuseRatio;
				SpecularRatio = specularRatio;
				EmissionRatio = emissionRatio;
				
				// Alpha is set last because the component setters leave index 3 alone. It writes
				// the color's alpha into all four components.
				Alpha = value[3];
			}
		}
		
		/// <summary>
		/// マテリアルのアルファ値を 0.0f から 1.0fで 取得、または設定する。
		/// </summary>
		public float Alpha
		{
			get{return color[3];}
			set
			{
				// Alpha is kept identical across the color and all four lighting components.
				color[3] = value;
				ambient[3] = value;
				diffuse[3] = value;
				specular[3] = value;
				emission[3] = value;
			}
		}
		#endregion


		#endregion

		#region Constructors and Destructor

		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="r">  マテリアルの色 ( r, g, b, a は、それぞれ0.0f から 1.0f で定義します。 </param>
		/// <param name="g">  マテリアルの色 ( r, g, b, a は、それぞれ0.0f から 1.0f で定義します。 </param>
		/// <param name="b">  マテリアルの色 ( r, g, b, a は、それぞれ0.0f から 1.0f で定義します。 </param>
		/// <param name="a">  マテリアルの色 ( r, g, b, a は、それぞれ0.0f から 1.0f で定義します。 </param>
		/// <param name="amb"> 環境光反射率 </param>
		/// <param name="diff"> 拡散光反射率 </param>
		/// <param name="spec"> 鏡面光反射率 </param>
		/// <param name="emi"> 放射光反射率 </param>
		/// <param name="shin"> 鏡面光指数 </param>
		public Material(string name, float r, float g, float b, float a, float amb, float diff, float spec, float emi, float shin) 
		{
			// The color must be assigned before the ratio setters run, because they read it.
			// Otherwise they would scale the zero-filled default color.
			this.color = new float[] {r, g, b, a};
			AmbientRatio = amb;
			DiffuseRatio = diff;
			SpecularRatio = spec;
			EmissionRatio = emi;
			// This runs after the ratio setters so that every component ends with the given alpha.
			Alpha = a;
			shininess = shin;
			
			texture = null;
			this.name = name;
		}

		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="color">  マテリアルの色 </param>
		/// <param name="a">  マテリアルのアルファを 0.0f から 1.0fで定義します。 </param>
		/// <param name="amb"> 環境光反射率 </param>
		/// <param name="diff"> 拡散光反射率 </param>
		/// <param name="spec"> 鏡面光反射率 </param>
		/// <param name="emi"> 放射光反射率 </param>
		/// <param name="shin"> 鏡面光指数 </param>
		public Material(string name, System.Drawing.Color color, float a, float amb, float diff, float spec, float emi, float shin) 
			: this(name, ((float)color.R) / 255.0f, ((float)color.G) / 255.0f, ((float)color.B) / 255.0f, a, amb, diff, spec, emi, shin) 
		{}

		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="color">  マテリアルの色 </param>
		/// <param name="a">  マテリアルのアルファを 0.0f から 1.0fで定義します。 </param>
		public Material(string name, System.Drawing.Color color, float a) 
			: this(name, ((float)color.R) / 255.0f, ((float)color.G) / 255.0f, ((float)color.B) / 255.0f, a, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShinnes) 
		{}

		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="r">  マテリアルの色 ( r, g, b, a は、それぞれ0.0f から 1.0f で定義します。 </param>
		/// <param name="g">  マテリアルの色 ( r, g, b, a は、それぞれ0.0f から 1.0f で定義します。 </param>
		/// <param name="b">  マテリアルの色 ( r, g, b, a は、それぞれ0.0f から 1.0f で定義します。 </param>
		/// <param name="a">  マテリアルの色 ( r, g, b, a は、それぞれ0.0f から 1.0f で定義します。 </param>
		/// <param name="amb"> 環境光反射率 </param>
		/// <param name="diff"> 拡散光反射率 </param>
		/// <param name="spec"> 鏡面光反射率 </param>
		/// <param name="emi"> 放射光反射率 </param>
		/// <param name="shin"> 鏡面光指数 </param>
		/// <param name="texture"> テクスチャのファイルパス。 </param>
		public Material(string name, float r, float g, float b, float a, float amb, float diff, float spec, float emi, float shin, Texture2D texture) 
		{
			this.name = name;
			// The same ordering applies here: color first, then ratios, then alpha.
			color = new float[]{r, g, b, a};
			AmbientRatio = amb;
			DiffuseRatio = diff;
			SpecularRatio = spec;
			EmissionRatio = emi;
			Alpha = a;
			shininess = shin;

			this.texture = texture;
		}
		
		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="color">  マテリアルの色。 </param>
		/// <param name="a">  マテリアルのアルファ値を 0.0f から 1.0fで定義します。 </param>
		/// <param name="amb"> 環境光反射率 </param>
		/// <param name="diff"> 拡散光反射率 </param>
		/// <param name="spec"> 鏡面光反射率 </param>
		/// <param name="emi"> 放射光反射率 </param>
		/// <param name="shin"> 鏡面光指数 </param>
		/// <param name="texture"> テクスチャのファイルパス。 </param>
		public Material(string name, System.Drawing.Color color, float a, float amb, float diff, float spec, float emi, float shin, Texture2D texture) 
			: this(name, ((float)color.R) / 255.0f, ((float)color.G) / 255.0f, ((float)color.B) / 255.0f, a, amb, diff, spec, emi, shin, texture) 
		{}
	
		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="color">  マテリアルの色。 </param>
		/// <param name="a">  マテリアルのアルファ値を 0.0f から 1.0fで定義します。 </param>
		/// <param name="texture"> テクスチャのファイルパス。 </param>
		public Material(string name, System.Drawing.Color color, float a, Texture2D texture) 
			: this(name, ((float)color.R) / 255.0f, ((float)color.G) / 255.0f, ((float)color.B) / 255.0f, a, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShinnes, texture) 
		{}

		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="r">  マテリアルの色を 0.0f〜 1.0fで定義します。 </param>
		/// <param name="g">  マテリアルの色を 0.0f〜 1.0fで定義します。 </param>
		/// <param name="b">  マテリアルの色を 0.0f〜 1.0fで定義します。 </param>
		/// <param name="a">  マテリアルのアルファ値を 0.0f から 1.0fで定義します。 </param>
		public Material(string name, float r, float g, float b, float a) 
			: this(name, r,  g,  b,  a, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShinnes) 
		{}

		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="r">  マテリアルの色を 0.0f〜 1.0fで定義します。 </param>
		/// <param name="g">  マテリアルの色を 0.0f〜 1.0fで定義します。 </param>
		/// <param name="b">  マテリアルの色を 0.0f〜 1.0fで定義します。 </param>
		/// <param name="a">  マテリアルのアルファ値を 0.0f から 1.0fで定義します。 </param>
		/// <param name="texture"> テクスチャのファイルパス。 </param>
		public Material(string name, float r, float g, float b, float a, Texture2D texture) 
			: this(name, r,  g,  b,  a, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShinnes, texture) 
		{}

		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="r">  マテリアルの色を 0.0f〜 1.0fで定義します。 </param>
		/// <param name="g">  マテリアルの色を 0.0f〜 1.0fで定義します。 </param>
		/// <param name="b">  マテリアルの色を 0.0f〜 1.0fで定義します。 </param>
		/// <param name="a">  マテリアルのアルファ値を 0.0f から 1.0fで定義します。 </param>
		/// <param name="amb"> 環境光反射率 </param>
		/// <param name="diff"> 拡散光反射率 </param>
		/// <param name="spec"> 鏡面光反射率 </param>
		/// <param name="emi"> 放射光反射率 </param>
		/// <param name="shin"> 鏡面光指数 </param>
		/// <param name="textureFilePath"> テクスチャのファイルパスを指定します。</param> 
		public Material(string name, float r, float g, float b, float a, float amb, float diff, float spec, float emi, float shin, string textureFilePath, bool buildMipmaps)
		{
			this.name = name;
			color = new float[]{r, g, b, a};
			AmbientRatio = amb;
			DiffuseRatio = diff;
			SpecularRatio = spec;
			EmissionRatio = emi;
			Alpha = a;
			shininess = shin;

			// A failed texture load propagates to the caller, so no Material is returned without
			// its texture.
			try
			{
				this.texture = new Texture2D(textureFilePath, buildMipmaps);

			}
			catch(Exception e)
			{

				throw e;
			}
		}

		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="color">  マテリアルの色。 </param>
		/// <param name="a">  マテリアルのアルファ値を 0.0f から 1.0fで定義します。 </param>
		/// <param name="amb"> 環境光反射率 </param>
		/// <param name="diff"> 拡散光反射率 </param>
		/// <param name="spec"> 鏡面光反射率 </param>
		/// <param name="emi"> 放射光反射率 </param>
		/// <param name="shin"> 鏡面光指数 </param>
		/// <param name="textureFilePath"> テクスチャのファイルパスを指定します。</param> 
		public Material(string name, System.Drawing.Color color, float a, float amb, float diff, float spec, float emi, float shin, string textureFilePath, bool buildMipmaps) 
			: this(name, ((float)color.R) / 255.0f, ((float)color.G) / 255.0f, ((float)color.B) / 255.0f, a, amb, diff, spec, emi, shin, textureFilePath, buildMipmaps) 
		{}

		/// <summary>
		/// マテリアルを初期化します。
		/// </summary>
		/// <param name="name"> マテリアルの名前 </param>
		/// <param name="color">  マテリアルの色。 </param>
		/// <param name="a">  マテリアルのアルファを 0.0f から 1.0fで定義します。 </param>
		/// <param name="textureFilePath"> テクスチャのファイルパスを指定します。</param> 
		public Material(string name, System.Drawing.Color color, float a, string textureFilePath, bool buildMipmaps) 
			: this(name, ((float)color.R) / 255.0f, ((float)color.G) / 255.0f, ((float)color.B) / 255.0f, a, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShinnes, textureFilePath, buildMipmaps)
		{}

		/// <summary>
		/// copy用のコンストラクタ。フィールドは使用前にきちんと初期化してください。
		/// </summary>
		internal Material()
		{}
		#endregion

		#region Methods

		#region Public


		/// <summary>
		///  環境光の値を設定します。
		/// </summary>
		/// <param name="ambient">環境光の値(0〜1)</param>
		public void SetAmbient(float r, float g, float b, float a)
		{
			// These setters write components directly and bypass the ratios. A later ratio or
			// Color assignment overwrites them from the base color.
			ambient[0] = r;
			ambient[1] = g;
			ambient[2] = b;
			ambient[3] = a;
		}

		/// <summary>
		///  拡散光の値を設定します。
		/// </summary>
		/// <param name="diffuse">拡散光の値(0〜1)</param>
		public void SetDiffuse(float r, float g, float b, float a)
		{
			diffuse[0] = r;
			diffuse[1] = g;
			diffuse[2] = b;
			diffuse[3] = a;
		}

		/// <summary>
		///  鏡面光光の値を設定します。
		/// </summary>
		/// <param name="specular">鏡面光の値(0〜1)</param>
		public void SetSpecular(float r, float g, float b, float a)
		{
			specular[0] = r;
			specular[1] = g;
			specular[2] = b;
			specular[3] = a;
		}

		/// <summary>
		///  放射光光の値を設定します。
		/// </summary>
		/// <param name="specular">放射光光の値(0〜1)</param>
		public void SetEmision(float r, float g, float b, float a)
		{
			emission[0] = r;
			emission[1] = g;
			emission[2] = b;
			emission[3] = a;
		}

		/// <summary>
		/// マテリアルを描画に適用するメソッド。
		/// </summary>
		public void Apply()
		{
			// テクスチャ
			GL.Disable(EnableCap.Texture2D);
			
			// アルファテスト
			if(alphaTestEnabled)
			{
				// Alpha testing is only switched on or off here. The comparison function and
				// reference value are left as currently set.
				GL.Enable(EnableCap.AlphaTest);
			}
			else
			{
				GL.Disable(EnableCap.AlphaTest);
			}

			// 色
			GL.Color4(color);
			// Texturing is always disabled in this overload, then the vertex color and the stored
			// lighting components are applied.
			ApplyMaterialParams();
		}

		
		/// <summary>
		/// マテリアルを描画に適用するメソッド。
		/// </summary>
		public void Apply(bool bindTexture)
		{
			if(bindTexture)
			{
				// With bindTexture set, texturing is turned on only when a texture is assigned.
				BindTexture();
			}
			else
			{
				GL.Disable(EnableCap.Texture2D);
			}

			
			// アルファテスト
			if(alphaTestEnabled)
			{
				GL.Enable(EnableCap.AlphaTest);
			}
			else
			{
				GL.Disable(EnableCap.AlphaTest);
			}

			// 色
			GL.Color4(color);
			ApplyMaterialParams();
		}
	
		/// <summary>
		/// マテリアルを描画に適用するメソッド。
		/// </summary>
		/// <param name="colorRGBA">テクスチャ表示の色。(0.0〜1.0)</param>
		public void Apply(float[] colorRGBA)
		{
			// The given color replaces the stored one for this call only. Each component is that
			// color scaled by the stored ratios, with its alpha taken unscaled. The array needs at
			// least four elements.
			float[] ambientTex = { colorRGBA[0] * ambientRatio, colorRGBA[1] * ambientRatio, colorRGBA[2] * ambientRatio, colorRGBA[3]};
			float[] diffuseTex = { colorRGBA[0] * diffuseRatio, colorRGBA[1] * diffuseRatio, colorRGBA[2] * diffuseRatio, colorRGBA[3]};
			// Unlike the SpecularRatio setter, this path scales specular by the given color.
			float[] specularTex = { colorRGBA[0] * specularRatio, colorRGBA[1] * specularRatio, colorRGBA[2] * specularRatio, colorRGBA[3]};
			float[] emissionTex = { colorRGBA[0] * emissionRatio, colorRGBA[1] * emissionRatio, colorRGBA[2] * emissionRatio, colorRGBA[3]};

			GL.Color4(colorRGBA);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, ambientTex);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, diffuseTex);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, specularTex);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, emissionTex);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Shininess, shininess);
		}

		/// <summary>
		/// マテリアルのカラーを適用するメソッド。
		/// </summary>
		public void ApplyColor()
		{
			GL.Color4(color);
		}

		/// <summary>
		/// マテリアルの色以外のパラメータを適用するメソッド。
		/// </summary>
		public void ApplyMaterialParams()
		{
			// Both faces receive the same parameters.
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, ambient);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, diffuse);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, specular);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Emission, emission);
			GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Shininess, shininess);

		}

		/// <summary>
		/// テクスチャをバインドするメソッド。
		/// </summary>
		public void BindTexture()
		{
			if(texture != null)
			{
				GL.Enable(EnableCap.Texture2D);
				texture.Bind();
			}
			else
			{
				GL.Disable(EnableCap.Texture2D);
			}
		}

		/// <summary>
		/// Material を別のマテリアルのコピーで上書きする。
		/// </summary>
		/// <param name="target"> 上書きしたいマテリアル。 </param>
		public void CopyTo(Material target)
		{
			// Arrays are copied into the target's existing arrays, so references the target
			// already handed out stay valid. Those arrays need at least four elements.
			target.alphaTestEnabled = alphaTestEnabled;
			ambient.CopyTo(target.ambient, 0);
			target.ambientRatio = ambientRatio;
			color.CopyTo(target.color, 0);
			diffuse.CopyTo(target.diffuse, 0);
			target.diffuseRatio = diffuseRatio;
			emission.CopyTo(target.emission, 0);
			target.emissionRatio = emissionRatio;
			target.name = name;
			target.shininess = shininess;
			specular.CopyTo(target.specular, 0);
			target.specularRatio = specularRatio;
			// The texture is shared by reference, so disposing either material affects both.
			target.texture = texture;
			target.vertexColor = vertexColor;
			
		}

		/// <summary>
		/// RGB から Color に変換する。
		/// </summary>
		public static System.Drawing.Color ToColorRGB(float[] rgb)
		{
			// The byte cast truncates, so 0.5 becomes 127, not 128.
			return System.Drawing.Color.FromArgb((byte)(255 * rgb[0]), (byte)(255 * rgb[1]), (byte)(255 * rgb[2]));
		}

		/// <summary>
		/// RGBAからColorに変換する。
		/// </summary>
		public static System.Drawing.Color ToColorRGBA(float[] rgba)
		{
			// FromArgb takes alpha first, so rgba[3] is moved to the front.
			return System.Drawing.Color.FromArgb((byte)(255 * rgba[3]), (byte)(255 * rgba[0]), (byte)(255 * rgba[1]), (byte)(255 * rgba[2]));
		}

		/// <summary>
		/// Colorから RGBの float の配列に変換する。
		/// </summary>
		public static float[] ToFloatArrayRGB(System.Drawing.Color color)
		{
			// This is the inverse of the constructors' 0 to 255 division. For example, R 51 gives
			// 0.2.
			return new float[]{((float)color.R) / 255, ((float)color.G) / 255, ((float)color.B) / 255};
		}

		/// <summary>
		/// Colorから RGBAの float の配列に変換する。
		/// </summary>
		public static float[] ToFloatArrayRGBA(System.Drawing.Color color)
		{
			return new float[]{((float)color.R) / 255, ((float)color.G) / 255, ((float)color.B) / 255, ((float)color.A) / 255};
		}


		#endregion

		#region From Interface ICloneable

		public object Clone()
		{
			// MemberwiseClone copies the ratios and flags. The arrays are replaced below so the
			// clone does not share them with this material.
			Material clone = (Material)MemberwiseClone();

			clone.name = (string)this.name.Clone();
			clone.diffuse = (float[])diffuse.Clone();
			clone.ambient = (float[])ambient.Clone();
			clone.specular = (float[])specular.Clone();
			clone.emission = (float[])emission.Clone();
			clone.shininess = shininess;
			clone.color = (float[])color.Clone();

			// A null texture stays null in the clone.
			if(texture != null)
				clone.texture = (Texture2D)texture.Clone();
			return clone;
		}
		/// <summary>
		/// clone 用のメソッド。
		/// </summary>
		/// <param name="cloneTexture"> cloneする時に、テクスチャもcloneするかどうか？ </param>
		/// <param name="name"> テクスチャ辞書に登録する名前。 </param>
		public Material Clone(bool cloneTexture, string name)
		{
			Material clone = (Material)MemberwiseClone();
			
			clone.name = (string)this.name.Clone();
			clone.diffuse = (float[])diffuse.Clone();
			clone.ambient = (float[])ambient.Clone();
			clone.specular = (float[])specular.Clone();
			clone.emission = (float[])emission.Clone();
			clone.shininess = shininess;
			clone.color = (float[])color.Clone();

			if(texture != null)
			{
				// When cloneTexture is false, the clone keeps the same texture reference as this
				// material.
				if(cloneTexture)
				{
					clone.texture = (Texture2D)texture.Clone();
				}
			}
			return clone;
		}


		#endregion

		#region From class Object

		public override string ToString()
		{
			return name;
		}

		#endregion


		public void Dispose()
		{

			// Disposing here also affects any material that shares this texture through CopyTo or
			// Clone(false, ...).
			if(texture != null)
				texture.Dispose();
		}

		#region Default MaterialS
		/// <summary>
		/// デフォルトの白色マテリアルを取得する。
		/// </summary>
		public static Material GetWhiteDefaultMaterial()
		{
			// Each default material uses the current static defaults, so changing them alters
			// materials created afterwards.
			return new Material("Default White", 1, 1, 1, 1, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShinnes);
		}

		/// <summary>
		/// デフォルトの赤色マテリアルを取得する。
		/// </summary>
		public static Material GetRedDefaultMaterial()
		{
			return new Material("Default Red", 1, 0, 0, 1, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShinnes);
		}

		/// <summary>
		/// デフォルトの緑色マテリアルを取得する。
		/// </summary>
		public static Material GetGreenDefaultMaterial()
		{
			return new Material("Default Green", 0, 1, 0, 1, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShinnes);
		}

		/// <summary>
		/// デフォルトの青色マテリアルを取得する。
		/// </summary>
		public static Material GetBlueDefaultMaterial()
		{
			return new Material("Default Blue", 0, 0, 1, 1, defaultAmbient, defaultDiffuse, defaultSpecular, defaultEmission, defaultShinnes);
		}
		#endregion


		#endregion

	}
}
