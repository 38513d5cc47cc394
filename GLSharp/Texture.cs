/*
 * Wraps OpenGL 2D textures through OpenTK. TextureID holds one texture name generated on
 * construction and deleted on Dispose, and Texture2D binds, fills, partly replaces and reads back
 * the texture behind such a name. Image data comes in either as a System.Drawing Bitmap, turned by
 * ConvertBitmapToByteArrayRGBA into bottom-up RGBA bytes, or as a caller-supplied array. The
 * loading constructors and CreateTexture2D all end in a TextureImage overload, which records the
 * format fields, binds, then either builds mipmaps with GLU or scales to power-of-two sizes, runs
 * a proxy check and uploads. The static SizeNonPowerOfTwoEnabled flag, shared by every instance,
 * decides whether that scaling runs. A full Bind also pushes the instance's texgen settings and
 * texture matrix into global GL state, so a GL context must be current, and each call that sets
 * parameters or uploads data binds first.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// テクスチャを識別するIDを表します。
    /// </summary>
    [ComVisible(false)]
    public class TextureID : IDisposable
    {
        /// <summary>
        /// テクスチャIDを表します。
        /// </summary>
        public readonly uint id = 0;

        /// <summary>
        /// このテクスチャIDが破棄されているかどうかを示す値を取得します。
        /// </summary>
        public bool Disposed
        {
            get { return disposed; }
        }

        /// <summary>
        /// 新しいテクスチャIDを作成します。
        /// </summary>
        public TextureID()
        {
            // Asks the current GL context for one unused texture name and writes it straight into
            // the readonly field, so a context must be current whenever an instance is
            // constructed.
            GL.GenTextures(1, out this.id);
        }

        /// <summary>
        /// Set only after a non-zero name has been deleted, so an instance whose id is zero still
        /// reports Disposed as false after Dispose.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// テクスチャIDが使用しているすべてのメモリ=を破棄し、テクスチャIDを無効化します。
        /// </summary>
        public void Dispose()
        {
            // Repeated Dispose calls return here, so a name is handed to glDeleteTextures at most
            // once.
            if (disposed) return;

            if (this.id != 0)
            {
                // glDeleteTextures takes an array of names, so the single name is wrapped in a
                // one-element array.
                GL.DeleteTextures(1, new uint[] { this.id });
                disposed = true;
                
            }

        }

    }

    /// <summary>
    /// Holds one 2D texture together with its recorded size and format, plus per-instance texgen
    /// and texture-matrix settings that are applied on each full Bind. Width and Height describe
    /// the data actually uploaded, which after power-of-two scaling or mipmap building can differ
    /// from the source image size.
    /// </summary>
    [ComVisible(false)]
    public class Texture2D : Texture, ICloneable
    {

        #region Static Members

        //
        // static members
        //
        private static bool sizeNpotEnabled;

        /// <summary>
        /// テクスチャサイズが2のべき乗でない場合に、2のべき乗サイズに自動的に拡大または縮小したイメージを作成することができるプロパティです。
        /// ハードウェアがサポートしていない場合は、setでエラーが発生します。
        /// </summary>
        public static bool SizeNonPowerOfTwoEnabled
        {
            get
            {
                return sizeNpotEnabled;
            }
            set
            {
                // Assigning the value already held does nothing and touches no GL state.
                if (sizeNpotEnabled == value) return;

                // Turning the flag on needs both a true value and support reported by
                // Texture.SizeNonPowerOfTwoSupported. Without support the else branch stores
                // false, no exception is raised, and later uploads keep being scaled to powers of
                // two.
                if (value && Texture.SizeNonPowerOfTwoSupported)
                {
                    if (value)
                    {
                        sizeNpotEnabled = true;
                    }


                }
                else
                {
                    sizeNpotEnabled = false;
                }
            }
        }

        #endregion

        #region Fields

        // private fields
        private string imageFilePath;
        /// <summary>
        /// Format of the client data last uploaded; the Bitmap paths always record Rgba because
        /// ConvertBitmapToByteArrayRGBA has already reordered the channels.
        /// </summary>
        private PixelFormat pixelFormat;
        
        /// <summary>
        /// Mip level passed to the proxy check and the plain upload; nothing in this class assigns
        /// it, so it stays 0.
        /// </summary>
        private int level;
        /// <summary>
        /// Width and height hold the size of the uploaded level 0 and are overwritten after
        /// power-of-two scaling or mipmap building.
        /// </summary>
        private int width;
        private int height;
        private int border;
        private PixelInternalFormat internalFormat;
        /// <summary>
        /// Components per pixel that the source array was described with; CheckSizeAndScale uses it
        /// to size the scaled copy.
        /// </summary>
        private int numCompornents;
        /// <summary>
        /// Set only by BuildMipMaps after GLU reports success; the UseMipmap setter refuses true
        /// while this is false.
        /// </summary>
        private bool mipmapGened;
        
        private bool useMipmap;

        /// <summary>
        /// Element type passed to every GL upload, proxy and scale call; the Bitmap paths always
        /// use unsigned bytes.
        /// </summary>
        private PixelType pixelType = OpenTK.Graphics.OpenGL.PixelType.UnsignedByte;

        /// <summary>
        /// Element type of the last non-null image array handed to SetPrivateFields.
        /// </summary>
        private Type pixelArrayElementDataType = typeof(Byte);

        // 行列
        // Textureのプロパティで同じものがあるが、派生クラスのBindメソッドで必要となるので残しておく
        public Position textureMatirx = new Position();
        /// <summary>
        /// When false, a full Bind leaves the texture matrix at identity; when true, textureMatirx
        /// is applied on top of the identity.
        /// </summary>
        public bool textureMatrixEnabled;

        // TexGen
        // Textureのプロパティで同じものがあるが、派生クラスのBindメソッドで必要となるので残しておく
        private TextureGenMode texGenMode = OpenTK.Graphics.OpenGL.TextureGenMode.ObjectLinear;
        /// <summary>
        /// Each flag turns automatic generation on for one texture coordinate during a full Bind;
        /// every enabled coordinate uses the same texGenMode.
        /// </summary>
        private bool texGen_S;
        private bool texGen_T;
        private bool texGen_R;
        private bool texGen_Q;

        #endregion

        #region Public Property

        /// <summary>
        /// ファイルを指定してテクスチャを作成した場合に、画像が元々格納されていたファイルパスです。
        /// 指定していない場合はnullです。
        /// </summary>
        public string OriginalImageFilePath
        {
            get { return this.imageFilePath; }
        }

        /// <summary>
        /// テクスチャに変換する前の、元の画像のピクセルフォーマットを取得します。
        /// </summary>
        public PixelFormat OriginalImagePixelFormat
        {
            get { return this.pixelFormat; }
        }

        /// <summary>
        /// pixelが保持しているデータの要素型を取得または設定します＊＊＊＊＊＊＊＊＊＊＊
        /// </summary>    
        public PixelType PixelType
        {
            get { return this.pixelType; }
            // Only the stored value changes; data already uploaded is not converted, so the new
            // type takes effect at the next upload.
            set { this.pixelType = value; }
        }

        /// <summary>
        /// LOD番号を取得します。
        /// </summary>
        public int Level
        {
            get { return level; }
        }

        /// <summary>
        /// 幅を取得します。
        /// </summary>
        public int Width
        {
            get { return width; }
        }

        /// <summary>
        /// 高さを取得します。
        /// </summary>
        public int Height
        {
            get { return height; }
        }

        /// <summary>
        /// ボーダーの大きさを取得します。
        /// </summary>
        public int Border
        {
            get { return border; }
        }

        /// <summary>
        /// 内部フォーマットを取得します。
        /// </summary>
        public PixelInternalFormat InternalFormat
        {
            get { return internalFormat; }
        }

        /// <summary>
        /// 内部フォーマットの成分数を取得します。
        /// </summary>
        public int NumCompornents
        {
            get { return numCompornents; }
        }

        /// <summary>
        /// このテクスチャオブジェクトが有効かどうかを示す値を取得します。
        /// テクスチャが一度も作成されていない場合や、Disposeメソッドでテクスチャが破棄されている場合はfalseを返します。
        /// </summary>
        public bool TextureGened
        {
            get
            {
                // id comes from the base class; a texture built without one counts as not
                // generated.
                if (id == null) return false;
                return !id.Disposed;
            }
        }

        /// <summary>
        /// このテクスチャのMipMapが正常に作成されているかどうかを示す値を取得します。
        /// </summary>
        public bool MipmapGened
        {
            get { return mipmapGened; }
        }

        /// <summary>
        /// このテクスチャを使用する際に、ミップマップを使用するかどうかを示す値を取得または設定します。
        /// ミップマップが正常に作成されていない状態でtrueを設定すると、例外が発生します。
        /// </summary>
        public bool UseMipmap
        {
            get { return useMipmap; }
            set 
            {
                // Checked before anything is stored or bound, so a refused request leaves the flag
                // and the filter state unchanged.
                if (value && !mipmapGened) throw new Exception("ミップマップが作成されていません。");

                useMipmap = value;

                // A full Bind makes this texture current so the filters below land on it; as a
                // side effect it also reapplies texgen state and resets the texture matrix.
                this.Bind();

                // LinearMipmapLinear blends between the two nearest mip levels; with mipmaps off
                // the minifying filter drops to plain Linear so that only level 0 is sampled.
                if (value)
                {
                    GL.TexParameter( TextureTarget.Texture2D, TextureParameterName.TextureMinFilter,
                        (int)TextureMinFilter.LinearMipmapLinear);
                    GL.TexParameter( TextureTarget.Texture2D, TextureParameterName.TextureMagFilter,
                        (int)TextureMagFilter.Linear);
                }
                else
                {
                    GL.TexParameter( TextureTarget.Texture2D, TextureParameterName.TextureMinFilter,
                        (int)TextureMinFilter.Linear);
                    GL.TexParameter( TextureTarget.Texture2D, TextureParameterName.TextureMagFilter,
                        (int)TextureMagFilter.Linear);
                }

            }
        }

        #endregion


        #region Extend Property

        //
        // extend property
        //

        /// <summary>
        /// テクスチャ座標生成のモードを使用します。
        /// </summary>
        public OpenTK.Graphics.OpenGL.TextureGenMode TexGenMode
        {
            get { return texGenMode; }
            // The value is only stored here and reaches GL at the next full Bind through
            // ApplyTexGenMode; the same holds for the four coordinate flags below.
            set { texGenMode = value; }
        }

        /// <summary>
        /// テクスチャのＳ成分において、自動テクスチャ座標生成を使用します。
        /// </summary>
        public bool TexGenS_Enabled
        {
            get { return texGen_S; }
            set { texGen_S = value; }
        }

        /// <summary>
        /// テクスチャのＴ成分において、自動テクスチャ座標生成を使用します。
        /// </summary>
        public bool TexGenT_Enabled
        {
            get { return texGen_T; }
            set { texGen_T = value; }
        }

        /// <summary>
        /// テクスチャのＲ成分において、自動テクスチャ座標生成を使用します。
        /// </summary>
        public bool TexGenR_Enabled
        {
            get { return texGen_R; }
            set { texGen_R = value; }
        }

        /// <summary>
        /// テクスチャのＱ成分において、自動テクスチャ座標生成を使用します。
        /// </summary>
        public bool TexGenQ_Enabled
        {
            get { return texGen_Q; }
            set { texGen_Q = value; }
        }

        #endregion

        #region Contractor

        /// <summary>
        /// 指定したファイルから、BitmapクラスとSytem.Drawingを経由して取得した画像を使用して、テクスチャを作成します。1以外のLODを使用する場合、ただ単純にリサンプリングによって拡大または縮小されます。
        /// </summary>
        /// <param name="textureImageFilePath">テクスチャの作成に使用したファイルへのパスです。</param>
        /// <param name="buildMipmaps">ミップマップを作成するかどうか</param>
        public Texture2D(string textureImageFilePath, bool buildMipmaps)
        {
            // Checked before the try block, so a missing file surfaces as FileNotFoundException
            // rather than as the wrapped exception below.
            if (!System.IO.File.Exists(textureImageFilePath))
            {
                throw new System.IO.FileNotFoundException("ファイルが見つかりません。",
                    textureImageFilePath);
            }

            System.Drawing.Bitmap bmp = null;
            try
            {
                // The name is the file name without its extension, e.g. a path ending in wall.png
                // gives wall.
                this.imageFilePath = textureImageFilePath;
                this.name = System.IO.Path.GetFileNameWithoutExtension(textureImageFilePath);
                bmp = new System.Drawing.Bitmap(textureImageFilePath);
                this.TextureImage(bmp, buildMipmaps);
            }
            catch (Exception ex)
            {
                // Any failure while decoding the file or creating the texture, including the
                // exceptions thrown by the proxy check and BuildMipMaps, is rethrown with the
                // original kept as InnerException.
                throw new System.Exception("テクスチャの作成に失敗しました。", ex);
            }
            finally
            {
                // The bitmap is needed only until its pixels are copied into a byte array, so it
                // is released whether loading succeeded or failed.
                if (bmp != null) bmp.Dispose();
            }   
            
            

        }

        /// <summary>
        /// 指定したファイルから、BitmapクラスとSytem.Drawingを経由して取得した画像を使用して、テクスチャを作成します。
        /// </summary>        
        public Texture2D(Bitmap texture, string name, bool buildMipmaps)
        {
            // The caller keeps ownership of the bitmap: it is read but not disposed here, and
            // OriginalImageFilePath stays null.
            this.name = name;
            this.TextureImage(texture, buildMipmaps);

        }

        private Texture2D(string name)
        {
            // Sets only the name and leaves every image field at its default, so that
            // CreateTexture2D can fill them through the generic TextureImage.
            this.name = name;
        }

        /// <summary>
        /// 指定した画像データから新しいテクスチャを作成します。
        /// 画像データはBCGかRGBA形式の画像を使用できます。成分数はそれぞれ3または4です。
        /// </summary>
        /// <param name="image">イメージデータ。</param>
        /// <param name="imageFormat">指定した画像データのピクセルフォーマット。</param>
        /// <param name="width">イメージの幅。</param>
        /// <param name="height">イメージの高さ。</param>
        /// <param name="border">ボーダーの大きさ。</param>
        /// <param name="internalFormat">生成するテクスチャの内部フォーマット。imageFormatに指定したPixelFormat.Bgraはサポートしていませんので、ここではBgraをしてしないでください。</param>
        /// <param name="numCompornents">生成するテクスチャの成分数。</param>
        /// <param name="buildMipmaps">ミップマップを生成するかどうか</param>
        public static Texture2D CreateTexture2D<T>(string name, T[] image, PixelType pixelType, PixelFormat imageFormat,
            int width, int height, int border, PixelInternalFormat internalFormat, int numCompornents, bool buildMipmaps)
            where T : struct
        {
            // The new texture follows the class-wide SizeNonPowerOfTwoEnabled setting, so a
            // non-power-of-two image may be replaced by a scaled copy before upload. The copy is
            // assigned only to TextureImage's own parameter, so the caller's array reference is
            // left as it was. numCompornents must match imageFormat because it sizes that copy.
            Texture2D tex2D = new Texture2D(name);
            tex2D.TextureImage<T>(image, pixelType, internalFormat, numCompornents, width, height, border, imageFormat, buildMipmaps);

            return tex2D;
        }

        /// <summary>
        /// 指定した情報からテクスチャを作成します。
        /// </summary>
        public Texture2D(string name, TextureID id, PixelInternalFormat internalFormat, int numCompornents, int width, int height, int border)
            : base(id)
        {
            // Wraps an existing texture name without uploading anything; the given size and format
            // are stored as they are and are not checked against GL, while level and pixel format
            // keep their defaults.
            this.name = name;
            this.internalFormat = internalFormat;
            this.numCompornents = numCompornents;
            this.width = width;
            this.height = height;
            this.border = border;            
        }

        #endregion


        #region Method(private)

        //
        // method(private)
        //

        private void TextureImage(System.Drawing.Bitmap bmp, bool buildMipmap)
        {
            // Bitmap data is always converted to four-byte RGBA, so format, internal format and
            // component count are fixed here instead of being taken from the bitmap's own pixel
            // format.
            this.pixelFormat = PixelFormat.Rgba;
            this.width = bmp.Width;
            this.height = bmp.Height;
            this.border = 0;
            this.internalFormat = PixelInternalFormat.Rgba;
            this.numCompornents = 4;

            // ビットマップからデータを取得する
            byte[] texImage = ConvertBitmapToByteArrayRGBA(bmp);
                        

            // Mipmap building, scaling and the proxy check all happen in the generic overload;
            // since the fields are passed back in, SetPrivateFields rewrites them with the same
            // values.
            this.TextureImage<byte>(texImage, PixelType.UnsignedByte, this.internalFormat, this.numCompornents, this.width, this.height, this.border, this.pixelFormat, buildMipmap);


        }

        /// <summary>
        /// Sets filters on whatever texture is bound to the 2D target, so it must run after a Bind;
        /// it names TextureTarget.Texture2D directly instead of the instance's target.
        /// </summary>
        private static void SetDefaultTexParams(bool buildMipmaps)
        {
            // テクスチャパラメータを設定します。
            if (buildMipmaps)
            {
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter,
                    (int)TextureMinFilter.LinearMipmapLinear);
                GL.TexParameter(TextureTarget.Texture2D,TextureParameterName.TextureMagFilter,
                    (int)TextureMagFilter.Linear);
            }
            else
            {
                // Plain Linear minification is needed when no mipmaps exist, because a mipmap
                // filter on a texture that has only level 0 leaves it incomplete for sampling.
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter,
                    (int)TextureMinFilter.Linear);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter,
                    (int)TextureMagFilter.Linear);
            }
        }

        private void SetPrivateFields(Array image, PixelType pixelType, PixelInternalFormat internalFormat,
            int numCompornents, int width, int height, int border, PixelFormat format)
        {
            this.pixelType = pixelType;
            // A null image, which carries no element type, keeps the element type recorded
            // earlier.
            if (image != null)
            {
                this.pixelArrayElementDataType = image.GetType().GetElementType();
            }            
            this.internalFormat = internalFormat;
            this.numCompornents = numCompornents;
            this.width = width;
            this.height = height;
            this.border = border;
            this.pixelFormat = format;
        }

        /// <summary>
        /// Nothing is uploaded: a proxy TexImage2D with the same level, size, formats and type only
        /// asks the driver whether such a texture could be created.
        /// </summary>
        private int ProxyTexture2D()
        {
            // 作成可能かどうか確認します。----------------
            GL.TexImage2D(TextureTarget.ProxyTexture2D, level, internalFormat, width, height,
                border, pixelFormat, pixelType, IntPtr.Zero);

            // 作成できないならコンポーネント数は0になります。
            int proxyWidth;
            // The proxy reports zero components when the request cannot be met; level 0 is queried
            // whatever the level field holds.
            GL.GetTexLevelParameter(TextureTarget.ProxyTexture2D, 0,
                GetTextureParameter.TextureComponents, out proxyWidth);

            // Despite the variable name, the value is the component count, and any non-zero value
            // means the real upload is expected to fit.
            return proxyWidth;
        }

        #endregion

        #region TextureImage Method

        //
        // TextureImage メソッド
        //


        /// <summary>
        /// 指定した画像データから新しいテクスチャを作成します。
        /// 画像データはBCGかRGBA形式の画像を使用できます。成分数はそれぞれ3または4です。
        /// </summary>
        /// <param name="image">イメージデータ。</param>
        /// <param name="format">指定した画像データのピクセルフォーマット。</param>
        /// <param name="width">イメージの幅。</param>
        /// <param name="height">イメージの高さ。</param>
        /// <param name="border">ボーダーの大きさ。</param>
        /// <param name="internalFormat">生成するテクスチャの内部フォーマット。imageFormatに指定したPixelFormat.Bgraはサポートしていませんので、ここではBgraをしてしないでください。</param>
        /// <param name="numCompornents">生成するテクスチャの成分数。</param>
        /// <param name="buildMipmaps">ミップマップを生成するかどうか</param>
        private void TextureImage<T>(T[] image, PixelType pixelType, PixelInternalFormat internalFormat,int numCompornents,
            int width, int height, int border, PixelFormat format, bool buildMipmaps) where T : struct
        {
            // Fields are written first because the mipmap, scaling and proxy steps below read the
            // fields rather than the parameters.
            SetPrivateFields(image, pixelType, internalFormat, numCompornents,
            width, height, border, format);

            // Bind-only, so texgen and texture-matrix state stay untouched while data is uploaded.
            this.Bind(true);

            //
            // ミップマップ画像を作成
            //
            if (buildMipmaps)
            {
                // Mipmaps cannot be built from a null array; in the plain branch below
                // CheckSizeAndScale instead skips resampling when the array is null.
                if (image == null) throw new ArgumentNullException("nullデータのミップマップを作成することはできません。", "imageByteArray");
                // GLU scales non-power-of-two input itself and uploads every level, so this branch
                // runs neither CheckSizeAndScale nor the proxy check.
                BuildMipMaps(this.internalFormat, this.width, this.height, this.pixelFormat, this.pixelType, image);                

                // MipMap作成後はテクスチャの大きさ変数をlevel=0のテクスチャの
                // 大きさに必ず設定する必要があります。
                // OpenGLで再度計算されたものであり、
                // 変な値で作られてしまうからです。
                this.width = MathUtil.NearestPow2(this.width);
                this.height = MathUtil.NearestPow2(this.height);
            }
            else
            {
                //
                // 通常の作成方法
                //
                if (!sizeNpotEnabled)
                {
                    // The scaling call uses the same pixel type as the upload.
                    Texture2D.CheckSizeAndScale<T>(ref image, this.pixelFormat, ref this.width, ref this.height,
                        numCompornents, this.pixelType);
                }

                // 作成可能かどうか確認します。
                int comp = ProxyTexture2D();
                // Runs after scaling, so the proxy is asked about the final size; a rejected size
                // throws here with width, height and internal format in the message before any
                // data is sent to GL.
                if (comp == 0)
                {
                    throw new Exception("リソース不足のため、テクスチャを作成できません。 : "
                        + this.width.ToString() + " x " + this.height.ToString() + this.internalFormat.ToString());
                }

                // target comes from the base class; the possibly replaced array is uploaded with
                // the width and height that CheckSizeAndScale updated alongside it.
                GL.TexImage2D<T>(this.target, this.level, this.internalFormat, this.width, this.height, this.border,
                    this.pixelFormat, this.pixelType, image);

            }

            // テクスチャパラメータを設定します。-------------------------------------------------
            SetDefaultTexParams(buildMipmaps);
            

        }



        /// <summary>
        /// 指定した画像データから新しいテクスチャを作成します。
        /// 画像データはBCGかRGBA形式の画像を使用できます。成分数はそれぞれ3または4です。
        /// </summary>
        /// <param name="image">イメージデータ。</param>
        /// <param name="format">指定した画像データのピクセルフォーマット。</param>
        /// <param name="width">イメージの幅。</param>
        /// <param name="height">イメージの高さ。</param>
        /// <param name="border">ボーダーの大きさ。</param>
        /// <param name="internalFormat">生成するテクスチャの内部フォーマット。imageFormatに指定したPixelFormat.Bgraはサポートしていませんので、ここではBgraをしてしないでください。</param>
        /// <param name="numCompornents">生成するテクスチャの成分数。</param>
        /// <param name="buildMipmaps">ミップマップを生成するかどうか</param>
        private void TextureImage<T>(T[,] image, PixelType pixelType, PixelInternalFormat internalFormat, int numCompornents,
            int width, int height, int border, PixelFormat format, bool buildMipmaps) where T : struct
        {
            // Same steps as the one-dimensional overload; the two-dimensional array is passed on
            // as an Array, and its elements are laid out contiguously in row-major order for GLU
            // and GL to read.
            SetPrivateFields((Array)image, pixelType, internalFormat, numCompornents,
            width, height, border, format);

            // テクスチャを作成
            // テクスチャをバインドして、データの設定
            this.Bind(true);

            //
            // ミップマップ画像を作成
            //
            if (buildMipmaps)
            {
                if (image == null) throw new ArgumentNullException("nullデータのミップマップを作成することはできません。", "imageByteArray");
                BuildMipMaps(this.internalFormat, this.width, this.height, this.pixelFormat, this.pixelType, image);

                // MipMap作成後はテクスチャの大きさ変数をlevel=0のテクスチャの
                // 大きさに必ず設定する必要があります。
                // OpenGLで再度計算されたものであり、
                // 変な値で作られてしまうからです。
                this.width = MathUtil.NearestPow2(this.width);
                this.height = MathUtil.NearestPow2(this.height);
            }
            else
            {
                //
                // 通常の作成方法
                //

                if (!sizeNpotEnabled)
                {
                    // Accepts the three array shapes checked in the matching CheckSizeAndScale
                    // overload and throws ArgumentException for any other shape.
                    Texture2D.CheckSizeAndScale<T>(ref image, this.pixelFormat, ref this.width, ref this.height,
                        numCompornents, this.pixelType);
                }

                // 作成可能かどうか確認します。
                int comp = ProxyTexture2D();
                if (comp == 0)
                {
                    throw new Exception("リソース不足のため、テクスチャを作成できません。 : "
                        + this.width.ToString() + " x " + this.height.ToString() + this.internalFormat.ToString());
                }

                GL.TexImage2D<T>(this.target, this.level, this.internalFormat, this.width, this.height, this.border,
                    this.pixelFormat, this.pixelType, image);

            }

            // テクスチャパラメータを設定します。-------------------------------------------------
            SetDefaultTexParams(buildMipmaps);

        }

        /// <summary>
        /// 指定した画像データから新しいテクスチャを作成します。
        /// 画像データはBCGかRGBA形式の画像を使用できます。成分数はそれぞれ3または4です。
        /// </summary>
        /// <param name="image">イメージデータ。</param>
        /// <param name="format">指定した画像データのピクセルフォーマット。</param>
        /// <param name="width">イメージの幅。</param>
        /// <param name="height">イメージの高さ。</param>
        /// <param name="border">ボーダーの大きさ。</param>
        /// <param name="internalFormat">生成するテクスチャの内部フォーマット。imageFormatに指定したPixelFormat.Bgraはサポートしていませんので、ここではBgraをしてしないでください。</param>
        /// <param name="numCompornents">生成するテクスチャの成分数。</param>
        /// <param name="buildMipmaps">ミップマップを生成するかどうか</param>
        private void TextureImage<T>(T[, ,] image, PixelType pixelType, PixelInternalFormat internalFormat, int numCompornents,
            int width, int height, int border, PixelFormat format, bool buildMipmaps) where T : struct
        {
            // The array must be laid out as [height, width, components], since that is the only
            // shape the matching scaling step accepts.
            SetPrivateFields(image, pixelType, internalFormat, numCompornents,
            width, height, border, format);

            // テクスチャを作成
            // テクスチャをバインドして、データの設定
            this.Bind(true);

            //
            // ミップマップ画像を作成
            //
            if (buildMipmaps)
            {
                if (image == null) throw new ArgumentNullException("nullデータのミップマップを作成することはできません。", "imageByteArray");
                BuildMipMaps(this.internalFormat, this.width, this.height, this.pixelFormat, this.pixelType, image);

                // MipMap作成後はテクスチャの大きさ変数をlevel=0のテクスチャの
                // 大きさに必ず設定する必要があります。
                // OpenGLで再度計算されたものであり、
                // 変な値で作られてしまうからです。
                this.width = MathUtil.NearestPow2(this.width);
                this.height = MathUtil.NearestPow2(this.height);
            }
            else
            {
                //
                // 通常の作成方法
                //
                if (!sizeNpotEnabled)
                {
                    Texture2D.CheckSizeAndScale<T>(ref image, this.pixelFormat, ref this.width, ref this.height,
                        numCompornents, this.pixelType);
                }
                

                // 作成可能かどうか確認します。
                int comp = ProxyTexture2D();
                if (comp == 0)
                {
                    throw new Exception("リソース不足のため、テクスチャを作成できません。 : "
                        + this.width.ToString() + " x " + this.height.ToString() + this.internalFormat.ToString());
                }


                GL.TexImage2D<T>(this.target, this.level, this.internalFormat, this.width, this.height, this.border,
                    this.pixelFormat, this.pixelType, image);

            }

            // テクスチャパラメータを設定します。-------------------------------------------------
            SetDefaultTexParams(buildMipmaps);

        }    

        #endregion
        
        #region Method(public)

        //
        // method(public)
        //

        /// <summary>
        /// このテクスチャオブジェクトのテクスチャを有効にします。
        /// </summary>        
        public override void Bind()
        {
            // Refuses to bind a name that has already been deleted through TextureID.Dispose.
            if (id.Disposed) throw new Exception("このテクスチャオブジェクトは、すでに破棄されています。");
            GL.BindTexture(this.target, id.id);

            // Texgen enables are global GL state, so every full bind sets all four coordinates to
            // this instance's choice.
            this.ApplyTexGenMode();

            // 現在の行列モードを保存
            int currentMode;
            // The current matrix mode is saved so that switching to the texture matrix does not
            // redirect the caller's later modelview or projection calls.
            GL.GetInteger(GetPName.MatrixMode, out currentMode);

            // 行列を適応
            GL.MatrixMode(MatrixMode.Texture);
            // Starting from identity keeps the result independent of whatever texture matrix the
            // previously bound texture left behind.
            GL.LoadIdentity();
            if (textureMatrixEnabled)
            {
                textureMatirx.ApplyPosition();
            }
            // Restores the saved mode; without this, matrix calls the renderer makes afterwards
            // would change the texture matrix.
            GL.MatrixMode((MatrixMode)currentMode);

        }

        /// <summary>
        /// Each coordinate is either enabled with the shared texGenMode or explicitly disabled, so
        /// none keeps generation turned on from a texture bound earlier.
        /// </summary>
        private void ApplyTexGenMode()
        {
            if (texGen_S)
            {
                GL.Enable(EnableCap.TextureGenS);
                GL.TexGen(TextureCoordName.S, TextureGenParameter.TextureGenMode, (int)texGenMode);
            }
            else
            {
                GL.Disable(EnableCap.TextureGenS);
            }
            if (texGen_T)
            {

                GL.Enable(EnableCap.TextureGenT);
                GL.TexGen(TextureCoordName.T, TextureGenParameter.TextureGenMode, (int)texGenMode);
            }
            else
            {
                GL.Disable(EnableCap.TextureGenT);
            }
            if (texGen_R)
            {
                GL.Enable(EnableCap.TextureGenR);
                GL.TexGen(TextureCoordName.R, TextureGenParameter.TextureGenMode, (int)texGenMode);
            }
            else
            {
                GL.Disable(EnableCap.TextureGenR);
            }
            if (texGen_Q)
            {
                GL.Enable(EnableCap.TextureGenQ);
                GL.TexGen(TextureCoordName.Q, TextureGenParameter.TextureGenMode, (int)texGenMode);
            }
            else
            {
                GL.Disable(EnableCap.TextureGenQ);
            }
        }

        /// <summary>
        /// このテクスチャを有効にします。(行列の初期化や自動テクスチャ座標の有効化／無効化をしない)
        /// </summary>
        public void Bind(bool bindOnly)
        {
            // Every bind path checks for a deleted name before touching GL.
            if (id.Disposed) throw new Exception("このテクスチャオブジェクトは、すでにDispose()メソッドによって破棄されています。");
            GL.BindTexture(this.target, id.id);

            // bindOnly true is what the uploads use; false does the same work as Bind().
            if (!bindOnly)
            {

                this.ApplyTexGenMode();

                // 現在の行列モードを保存
                int currentMode;
                GL.GetInteger(GetPName.MatrixMode, out currentMode);

                // 行列を適応
                GL.MatrixMode(MatrixMode.Texture);
                GL.LoadIdentity();
                if (textureMatrixEnabled)
                {
                    textureMatirx.ApplyPosition();
                }
                GL.MatrixMode((MatrixMode)currentMode);
            }


        }
        /// <summary>
        /// 部分的にimageに含まれる情報でテクセルを置き換えます。
        /// </summary>
        /// <param name="image"></param>
        /// <param name="xOffset"></param>
        /// <param name="yOffset"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SubImage(System.Drawing.Bitmap image, int xOffset, int yOffset, int width, int height)
        {
            if (image == null) throw new ArgumentNullException("image");

            
            // The whole bitmap is converted and flipped bottom-up, so its rows are bmp.Width
            // pixels long and width should equal image.Width for them to line up; yOffset counts
            // from the bottom of the texture, matching the flipped upload.
            byte[] texImage = ConvertBitmapToByteArrayRGBA(image);


            // テクスチャを作成
            // テクスチャをバインドして、データの設定
            this.Bind();

            // Always writes level 0 as RGBA unsigned bytes, which is the layout
            // ConvertBitmapToByteArrayRGBA produces.
            GL.TexSubImage2D<byte>(this.target, 0, xOffset, yOffset, width, height,
                PixelFormat.Rgba, PixelType.UnsignedByte, texImage);

        }
        /// <summary>
        /// 部分的にimageに含まれる情報でテクセルを置き換えます。
        /// </summary>
        public void SubImage(byte[] image, int xOffset, int yOffset, int width, int height, PixelFormat format)
        {
            if (image == null) throw new ArgumentNullException("image");

            // テクスチャを作成
            // テクスチャをバインドして、データの設定
            this.Bind();

            // The bytes are sent as they are, one byte per component in the given format and with
            // rows in GL's order, to level 0 only; nothing is flipped or reordered.
            GL.TexSubImage2D<byte>(this.target, 0, xOffset, yOffset, width, height,
                format, PixelType.UnsignedByte, image);

        }

        #endregion

        #region Build MipMaps

        //
        // Build MipMap Maps
        //

        private void BuildMipMaps(PixelInternalFormat internalFormat, int width, int height,
            PixelFormat format, PixelType pixelType, Array texImageByteArray)
        {

            // gluBuild2DMipmaps scales the image to a power of two if needed, then uploads level 0
            // and every smaller level down to 1 x 1 into the bound texture; a zero return means
            // success.
            int errcode = Glu.Build2DMipmap(TextureTarget.Texture2D, (int)internalFormat,
                width, height, format, pixelType, texImageByteArray);
            if (errcode != 0)
            {
                throw new Exception(Glu.ErrorString(GL.GetError()));
            }
            this.mipmapGened = true;
            // Successful building also switches mipmap use on, which matches the
            // LinearMipmapLinear filter that SetDefaultTexParams sets right afterwards.
            this.useMipmap = true;
        }

        #endregion


        #region SizeScale

        //
        // CHECK AND ADJUST TEXTURE SIZE
        //

        private static void CheckSizeAndScale<T>(ref T[] texture, PixelFormat format, ref int width,
            ref int height, int compornents, PixelType pixelType)
        {
            // Example: width 200 and height 128; if NearestPow2 returns 256 and 128, gapsizeW is
            // 56 and gapsizeH is 0, so newWidth becomes 256, newHeight stays 128 and tmpArray
            // holds 256*128*compornents elements.
            int nearestSizeW = MathUtil.NearestPow2(width);
            int nearestSizeH = MathUtil.NearestPow2(height);

            int gapsizeW = nearestSizeW - width;
            int gapsizeH = nearestSizeH - height;

            int newWidth = width;
            int newHeight = height;
            // Sizes that are already powers of two leave both the array and the sizes untouched.
            if (gapsizeW == 0 && gapsizeH == 0) return;

            if (gapsizeW != 0) newWidth = nearestSizeW;

            if (gapsizeH != 0) newHeight = nearestSizeH;

            //
            // 2のべき乗サイズの配列を再定義
            //
            if (texture != null)
            {
                // The scaled copy gets one element per component, so compornents must match format
                // for GLU to fill it exactly.
                T[] tmpArray = new T[newWidth * newHeight * compornents];

                // 適切な縦横幅にスケーリングしてTextureWidthに格納
                Glu.ScaleImage(format, width, height, pixelType, texture, newWidth, newHeight, pixelType, tmpArray);

                // オリジナルのテクスチャ配列を新しいものにする
                texture = tmpArray;

            }

            // 最終的なテクスチャのサイズをスケーリング後のサイズに変更
            width = newWidth;
            // The sizes change even when texture is null, so an upload without data still asks for
            // power-of-two dimensions.
            height = newHeight;

        }

        #endregion

        #region Check Size And Scale

        private static void CheckSizeAndScale<T>(ref T[,] texture, PixelFormat format, ref int width,
            ref int height, int compornents, PixelType pixelType)
        {
            int nearestSizeW = MathUtil.NearestPow2(width);
            int nearestSizeH = MathUtil.NearestPow2(height);

            int gapsizeW = nearestSizeW - width;
            int gapsizeH = nearestSizeH - height;

            int newWidth = width;
            int newHeight = height;
            if (gapsizeW == 0 && gapsizeH == 0) return;

            if (gapsizeW != 0) newWidth = nearestSizeW;

            if (gapsizeH != 0) newHeight = nearestSizeH;

            //
            // 2のべき乗サイズの配列を再定義
            //
            if (texture != null)
            {
                int length1 = texture.GetLength(0);
                int length2 = texture.GetLength(1);

                T[,] tmpArray = null;
                // Three shapes are recognized. For width 3, height 2 and 4 components: [6, 4] is
                // one row per pixel, [2, 12] one row per image row, and [2, 3] one element per
                // pixel. The scaled copy keeps the same shape at the new size.
                if (length1 == width * height && length2 == compornents)
                {
                    tmpArray = new T[newWidth * newHeight, compornents];
                }
                else if (length1 == height && length2 == width * compornents)
                {
                    tmpArray = new T[newHeight, newWidth * compornents];
                }
                else if (length1 == height && length2 == width)
                {
                    tmpArray = new T[newHeight, newWidth];
                }
                else
                {
                    throw new ArgumentException("Format of \"texure\" is invalid. It must be T[width*height, components] or T[height, width*components].", "texure");
                }

                // 適切な縦横幅にスケーリングしてTextureWidthに格納
                Glu.ScaleImage(format, width, height, pixelType, texture, newWidth, newHeight, pixelType, tmpArray);

                // オリジナルのテクスチャ配列を新しいものにする
                texture = tmpArray;

            }

            // 最終的なテクスチャのサイズをスケーリング後のサイズに変更
            width = newWidth;
            height = newHeight;

        }

        private static void CheckSizeAndScale<T>(ref T[, ,] texture, PixelFormat format, ref int width,
            ref int height, int compornents, PixelType pixelType)
        {
            int nearestSizeW = MathUtil.NearestPow2(width);
            int nearestSizeH = MathUtil.NearestPow2(height);

            int gapsizeW = nearestSizeW - width;
            int gapsizeH = nearestSizeH - height;

            int newWidth = width;
            int newHeight = height;
            if (gapsizeW == 0 && gapsizeH == 0) return;

            if (gapsizeW != 0) newWidth = nearestSizeW;

            if (gapsizeH != 0) newHeight = nearestSizeH;

            //
            // 2のべき乗サイズの配列を再定義
            //
            if (texture != null)
            {
                int length1 = texture.GetLength(0);
                int length2 = texture.GetLength(1);
                int length3 = texture.GetLength(2);

                T[, ,] tmpArray = null;
                // Only [height, width, components] is accepted; e.g. a 3 x 2 RGBA image is T[2, 3,
                // 4] and becomes T[newHeight, newWidth, 4].
                if (length1 == height && length2 == width && length3 == compornents)
                {
                    tmpArray = new T[newHeight, newWidth, compornents];
                }
                else
                {
                    throw new ArgumentException("Format of \"texure\" is invalid. It must be T[width*height, components] or T[height, width*components].", "texure");
                }

                // 適切な縦横幅にスケーリングしてTextureWidthに格納
                Glu.ScaleImage(format, width, height, pixelType, texture, newWidth, newHeight, pixelType, tmpArray);

                // オリジナルのテクスチャ配列を新しいものにする
                texture = tmpArray;

            }

            // 最終的なテクスチャのサイズをスケーリング後のサイズに変更
            width = newWidth;
            height = newHeight;

        }
        #endregion

        #region Static Methods

        /// <summary>
        /// .NET FrameworkのクラスUtilのメソッドと同じ
        /// </summary>        
        public static byte[] ConvertBitmapToByteArrayRGBA(System.Drawing.Bitmap bmp)
        {
            int width = bmp.Width;
            int height = bmp.Height;
            // The result holds width*height*4 bytes in RGBA order with the rows flipped so that
            // the bitmap's bottom row comes first, which GL takes as texture row 0.
            byte[] byteImg = new byte[width * height * 4];


            // Locking as Format32bppArgb makes GDI+ deliver 32 bits per pixel whatever the source
            // format; each pixel lies in memory as B, G, R, A, and a 32-bit row needs no padding,
            // so one copy treats the rows as packed width*4 bytes.
            System.Drawing.Imaging.BitmapData imgData = bmp.LockBits(
                new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            Marshal.Copy(imgData.Scan0, byteImg, 0, byteImg.Length);
            bmp.UnlockBits(imgData);

            // The loop swaps row y with row height-1-y and exchanges B and R in both, so the flip
            // and the channel reorder happen in one pass. Example: height 5 gives half 2 and hmod
            // 1, so rows 0/4 and 1/3 are swapped and row 2 is handled after the loop.
            int dst = 0, src = 0;
            int srcL = 0;
            int stride = width * 4;
            int half = height / 2;
            int hmod = height % 2;


            for (int y = 0; y < half; y++)
            {
                //bottom row
                srcL = height - 1 - y;

                for (int x = 0; x < width; x++)
                {   // set normal data
                    src = (y * stride) + (x * 4);
                    dst = (srcL * stride) + (x * 4);
                    // B
                    byte tmp0 = byteImg[dst];
                    //G
                    byte tmp1 = byteImg[dst + 1];
                    //R
                    byte tmp2 = byteImg[dst + 2];
                    //A
                    byte tmp3 = byteImg[dst + 3];

                    // The temporaries above hold the bottom pixel before it is overwritten; each
                    // side receives the other's pixel with its first and third bytes exchanged, so
                    // BGRA becomes RGBA.
                    byteImg[dst] = byteImg[src + 2];
                    byteImg[dst + 1] = byteImg[src + 1];
                    byteImg[dst + 2] = byteImg[src];
                    byteImg[dst + 3] = byteImg[src + 3];

                    byteImg[src] = tmp2;
                    byteImg[src + 1] = tmp1;
                    byteImg[src + 2] = tmp0;
                    byteImg[src + 3] = tmp3;
                }
            }

            // With an odd height the middle row maps onto itself, so only its B and R bytes are
            // exchanged while G and A stay in place.
            if (hmod != 0)
            {
                // middle row
                for (int x = 0; x < width; x++)
                {
                    src = (half * stride) + (x * 4);
                    byte tmp = byteImg[src];
                    byteImg[src] = byteImg[src + 2];
                    byteImg[src + 2] = tmp;
                }
            }

            return byteImg;

        }

        #endregion

        #region GetTexImage

        /// <summary>
        /// このテクスチャをBitmapに変換して取得します。
        /// </summary>
        /// <param name="format">ビットマップで使用するフォーマット</param>
        /// <param name="numFormatCompornents">フォーマットに指定するビットマップの成分数</param>
        /// <param name="bitmatFormat">取得するビットマップのフォーマット</param>
        public System.Drawing.Bitmap ToBitmap(PixelFormat format, int numFormatCompornents, 
            System.Drawing.Imaging.PixelFormat bitmatFormat)
        {
            IntPtr hdc = wgl.GetCurrentDC();
            IntPtr hglrc = wgl.GetCurrentContext();
            // The buffer covers level 0 at the recorded size; numFormatCompornents must equal the
            // bytes per pixel that format produces, since GetTexImage fills width*height pixels of
            // that format.
            byte[] imageBytes = new byte[this.width * this.height * numFormatCompornents];

            // テクスチャオブジェクトをバインドしておく
            this.Bind();

            // Reads level 0 back as unsigned bytes; the rows arrive bottom-up and in the channel
            // order named by format, which is not swapped afterwards, so e.g. Bgra pairs with
            // Format32bppArgb to keep the colors right.
            GL.GetTexImage<byte>(this.target, 0, format, PixelType.UnsignedByte, imageBytes);

            //
            // データをビットマップに取り込み
            //
            System.Drawing.Bitmap map = new Bitmap(this.width, this.height);
            System.Drawing.Imaging.BitmapData data = null;

            // The copy below writes the buffer as packed rows, so the stride for bitmatFormat
            // should equal width times numFormatCompornents.
            data = map.LockBits(new Rectangle(0, 0, map.Width, map.Height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                bitmatFormat);

            // 最後にイメージデータをビットマップに設定
            System.Runtime.InteropServices.Marshal.Copy(imageBytes, 0, data.Scan0, imageBytes.Length);
            map.UnlockBits(data);

            // Rotate180FlipX amounts to a vertical flip, turning GL's bottom-up rows back into the
            // top-down order Bitmap uses.
            map.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);

            return map;
        }
        #endregion

        #region ICloneable メンバ

        public object Clone()
        {
            // MemberwiseClone is shallow: the copy shares the same TextureID and textureMatirx
            // objects and no new GL texture is created, so disposing through one clone leaves the
            // other bound to a deleted name.
            Texture2D tex = (Texture2D)this.MemberwiseClone();
            return tex;
        }

        #endregion
    }
}
