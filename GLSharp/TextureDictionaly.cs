namespace GLSharp
{
	using System.Collections.Generic;
	using OpenTK.Graphics.OpenGL;

	/// <summary>
	/// テクスチャをファイルパスで管理する辞書。
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class TextureDictionaly
	{
		/// <summary>
		/// The key is either a file path or a manifest resource name, depending on which indexer
		/// added the entry.
		/// </summary>
		private Dictionary<string, Texture2D> dictionary = new Dictionary<string, Texture2D>();  


		/// <summary> テクスチャを構築するときにミップマップを構築するかどうかを取得・設定するプロパティ </summary>
		public bool buildMipMaps = true;

		/// <summary> anisotropicフィルタリング可能ならば行うかどうかを取得・設定するプロパティ </summary>
		public bool useAnisotropicFilter = true;

		/// <summary> anisotropicフィルタリング時にanisotropicのドットの広げ具合。 </summary>
		public float anisotropicFilterParram = 4;

		/// <summary> テクスチャ <see cref="Dictionary{TKey, TValue}"/> オブジェクトを取得します。 </summary>
		public Dictionary<string, Texture2D> Dictionary
		{
			get{return dictionary;}
		}

		/// <summary> テクスチャをメソッド外部から作成するための<see cref="Dictionary{TKey, TValue}"/>オブジェクト </summary>
		public Texture2D this[string fileName]
    	{	

			get 
        	{   
				// A name already in the cache returns the same instance, so every caller shares
				// one texture per key.
				if(dictionary.ContainsKey(fileName))
				{
					return dictionary[fileName];
				}
				else
				{
					Texture2D texture = null;
						 
					// Any load failure returns null and nothing is cached, so the next lookup for
					// the same name tries to load again.
					try
					{
						texture = new Texture2D(fileName, buildMipMaps);
						if(useAnisotropicFilter)
						{
							// The extension check queries the current rendering context, so this
							// indexer must run with a context current.
							if(RenderingContext.GetContext(wgl.GetCurrentContext()).SupportsExtension("GL_EXT_texture_filter_anisotropic"))
							{
								// Trilinear minification is set together with the anisotropy
								// level when mipmaps are built, and both act on the texture
								// currently bound to Texture2D.
								if(buildMipMaps)
									GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter,  (int)TextureMinFilter.LinearMipmapLinear); 
								GL.TexParameter(TextureTarget.Texture2D, (TextureParameterName)ExtTextureFilterAnisotropic.TextureMaxAnisotropyExt,  anisotropicFilterParram);
							}
						}
					}
					catch
					{
						return null;
					}

					dictionary.Add(fileName, texture);

					return texture;
				}
			}
		} 

		/// <summary> テクスチャをメソッド外部から作成するための<see cref="Dictionary{TKey, TValue}"/>オブジェクト </summary>
		public Texture2D this[string fileName, System.Reflection.Assembly assembly]
    	{	

			get 
        	{   
				if(dictionary.ContainsKey(fileName))
				{
					return dictionary[fileName];
				}
				else
				{	
					Texture2D texture = null;
						 
					try
					{
						// The resource name is the full manifest name. The texture's own name is
						// that name with the extension removed.
						texture = new Texture2D(new System.Drawing.Bitmap(assembly.GetManifestResourceStream(fileName)), System.IO.Path.GetFileNameWithoutExtension(fileName), buildMipMaps);
					}
					catch
					{
						return null;
					}

					dictionary.Add(fileName, texture);

					return texture;
				}
			}
		} 
	}
}
