/*
 * Loads a tree of mesh models from the text MQO format, either from a file on disk or from an
 * embedded assembly resource, and writes model trees back out in the same format. Loading reads
 * the Material chunk into one shared array that ends with a white default material. Each Object
 * chunk then becomes a MeshModel that is attached by its depth value, and its scale, translation
 * and rotation are baked into its vertices. Afterwards the local position, rotation and scale of
 * every loaded node are reset. Saving collects the distinct materials of the given models, walks
 * their flattened trees with a stack of accumulated matrices, and writes each non-carrier mesh
 * with transformed vertices. The remaining public methods push display settings down the child
 * tree, or clone a model with or without its children and its mesh.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;

using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
	[ComVisible(false)]
	public partial class MeshModel : Model, ICloneable
	{
		// Private constant -----
		private const string MQOChunkMaterial = "Material";
		/// <summary>
		/// Material and Object are top-level chunk names, compared with the first space-separated
		/// token of each trimmed line in LoadMqoOnConstruction. The keys below are compared the
		/// same way inside one Object block by ReadMQObjectFromFile.
		/// </summary>
		private const string MQOChunkObject = "Object";
		private const string MQObjChunkVisible = "visible";
		private const string MQObjChunkFacet = "facet";
		private const string MQObjChunkShading = "shading";
		private const string MQObjChunkScale = "scale";
		private const string MQObjChunkRotation = "rotation";
		private const string MQObjChunkTranslation = "translation";
		private const string MQObjChunkDepth = "depth";
		private const string MQObjChunkMirror = "mirror";
		private const string MQObjChunkMirrorAxis = "mirror_axis";
		private const string MQObjChunkMirrorDistance = "mirror_dis";
		private const string MQObjChunkVertex = "vertex";
		private const string MQObjChunkFace = "face";
		private const string MQObjChunkBVertex = "BVertex";
		/// <summary>
		/// Unlike the other keys, a Vector chunk is followed by raw binary float triples rather
		/// than text lines, so ReadMQObjectFromFile has to step around the StreamReader's buffering
		/// to read it.
		/// </summary>
		private const string MQObjChunkVector = "Vector";

		// Public property -----
		public Mesh mesh = null;
		/// <summary>
		/// Reports the protected selectable flag, which defaults to true.
		/// </summary>
		public override bool Selectable
		{
			get
			{
				return this.selectable;
			}
		}

		/// <summary>
		/// Returns a clone of the mesh's bounding box and measures the box first if the mesh has
		/// none yet. A model without a mesh gets a fresh AABB instead of null.
		/// </summary>
		public override AABB AABB
		{
			get
			{
				if (this.mesh == null) return new AABB();
				AABB a = this.mesh.AABB;
				if (a == null)
				{
					mesh.MeasureAABB();
					a = this.mesh.AABB;
				}
				return (AABB)a.Clone();
			}
		}

		/// <summary>
		/// Texture settings that are copied into each TextureDictionaly built during loading:
		/// mipmap generation, anisotropic filtering, and the filtering parameter. A null options
		/// argument is replaced by an instance with these defaults.
		/// </summary>
		public class MQOLoadingParams
		{
			public bool TextureMipmap = true;
			public bool TexturerAnisotropicFilte = true;
			public float AnisotropicFilterParam = 4.0f;
		}

		/// <summary>
		/// Values of the mirror key inside an Object block. The file's integer is cast straight to
		/// this enum, and any value other than None makes ReadMQObjectFromFile call Mesh.Mirror;
		/// only Connect passes true for its second argument.
		/// </summary>
		private enum MQOMirrorType
		{
			None = 0,
			Separate = 1,
			Connect = 2,
		}

		// Public static property -----
		private static bool ignoreTextureFileException = false;
		/// <summary>
		/// Process-wide switch read by ParseMaterial. When true, any exception raised while a
		/// material's texture is loaded is swallowed and the material is built without a texture.
		/// When false, the exception propagates and ends the whole load.
		/// </summary>
		public static bool IgnoreMQOTextureFileLoadException
		{
			get { return MeshModel.ignoreTextureFileException; }
			set { MeshModel.ignoreTextureFileException = value; }
		}

		// Protected member -----
		protected bool selectable = true;

		// Constructer -----
		public MeshModel()
		{
			// Leaves mesh null, so Draw, CallList and the WithChildren setters skip this node's
			// own mesh.
			this.mesh = null;
			this.Name = "no_name";
		}

		/// <summary>
		/// mqoファイル(*.mqo)から、新しいMeshModelオブジェクトを作成します。
		/// </summary>
		/// <param name="mqoFilePath">読み込むmqoファイルを表す文字列。</param>
		/// <param name="name">
		///			読み込んだ基準モデルにつける名前。
		///			読み込まれる他のオブジェクト(子供、孫...モデル)は、mqoファイルから読み取った名前が
		///			付けらます。
		///	</param>
		/// <param name="scale">
		///			頂点を拡大するスケール。mqoファイルがCG-Platformより読み込まれるファイルである場合、
		///			これを0.0001fに設定する必要があります。しかし、DirectX等で使用の際はそのまま0.0001fでは
		///			使用できないと思います...
		///	</param>
		/// <param name="displayListEnabled">ディスプレイ・リストを使用可能にするか否かを指定するbool値。</param>
		/// <param name="options">mqoファイルの読込にオプションを指定する場合の値。</param>
		public MeshModel(string mqoFilePath, string name, float scale, bool displayListEnabled, MQOLoadingParams options)
		{
			// A null assembly tells LoadMqoOnConstruction to read from the file system.
			LoadMqoOnConstruction(null, mqoFilePath, name, scale, displayListEnabled, options);
		}

		/// <summary>
		/// mqoファイル(*.mqo)から、新しいMeshModelオブジェクトを作成します。この場合はリソースから読み込みます。
		/// </summary>
		/// <param name="assembly">mqoリソースがあるアセンブリを表すAssembryオブジェクト。</param>
		/// <param name="mqoFilePath">読み込むmqoファイルを表す文字列。</param>
		/// <param name="name">
		///			読み込んだ基準モデルにつける名前。
		///			読み込まれる他のオブジェクト(子供、孫...モデル)は、mqoファイルから読み取った名前が
		///			付けらます。
		///	</param>
		/// <param name="scale">
		///			頂点を拡大するスケール。mqoファイルがCG-Platformより読み込まれるファイルである場合、
		///			これを0.0001fに設定する必要があります。しかし、DirectX等で使用の際はそのまま0.0001fでは
		///			使用できないと思います...
		///	</param>
		/// <param name="displayListEnabled">ディスプレイ・リストを使用可能にするか否かを指定するbool値。</param>
		/// <param name="options">mqoファイルの読込にオプションを指定する場合の値。</param>
		public MeshModel(Assembly assembly, string mqoFilePath, string name, float scale,
			bool displayListEnabled, MQOLoadingParams options)
		{
			// The check matters because a null assembly would silently switch
			// LoadMqoOnConstruction to reading from disk.
			if (assembly == null)
				throw new ArgumentNullException("assembly");
			LoadMqoOnConstruction(assembly, mqoFilePath, name, scale, displayListEnabled, options);
		}

		/// <summary>
		/// Reads a whole MQO stream into this model, which acts as the root. The root is marked as
		/// a carrier and gets no mesh assigned here, and each Object chunk becomes one of its
		/// descendants.
		/// </summary>
		private void LoadMqoOnConstruction(Assembly assembly, string mqoFilePath, string name, float scale,
			bool displayListEnabled, MQOLoadingParams options)
		{
			// 例外を確認
			if (string.IsNullOrEmpty(mqoFilePath))
				throw new ArgumentNullException("mqoFilePath");
			// A null options argument falls back to the default texture settings.
			if (options == null)
				options = new MQOLoadingParams();

			// 相対パス、絶対パス問題。読み込み中のみ、テンポラリに一時的にカレントディレクトリを変更する。
			string bkCurrent = null;
			// Only disk loading touches the current directory. The saved value is restored in the
			// finally block, so relative paths resolve against the MQO file's folder only while
			// loading runs.
			if (assembly == null)
			{
				bkCurrent = Environment.CurrentDirectory;
				// The existence check runs before the directory changes, so the path is resolved
				// against the caller's current directory.
				if (!File.Exists(mqoFilePath))
				{
					Environment.CurrentDirectory = bkCurrent;
					throw new FileNotFoundException(
						"ファイルが見つかりません。 : " + mqoFilePath, mqoFilePath);
				}
			}

			// 初期化
			this.Name = name;
			// Carriers are written to an MQO file only as nesting and never as an Object, so this
			// root adds no object of its own on a later save.
			this.Carrier = true;
			this.DisplayListEnabled = displayListEnabled;
			StreamReader sr = null;
			Material[] mt = null;
			// basicMesh follows the most recently attached object and moves up and down the tree
			// as the depths change. It starts at the root.
			MeshModel basicMesh = this;

			try
			{
			// ファイルを開く
			if (assembly != null)
			{
				// 目的のリソースを探す
				string asmName = assembly.GetName().Name;
				// Resource names are the assembly's simple name, a dot, then the given path. For
				// example, models.car.mqo in an assembly named App becomes App.models.car.mqo.
				string resName = asmName + "." + mqoFilePath;
				Stream resStream = assembly.GetManifestResourceStream(resName);
				if (resStream == null)
					throw new ArgumentException("指定したファイルが見つかりません。", "mqoFilePath");

				sr = new StreamReader(assembly.GetManifestResourceStream(resName), Encoding.Default);
			}
			else
			{
				// FileShare.Read lets other readers open the same file while it is being loaded.
				FileStream fs = new FileStream(mqoFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
				sr = new StreamReader(fs, Encoding.Default, true, 1024);
				string dir = Path.GetDirectoryName(Path.GetFullPath(mqoFilePath));
				// After this change, relative tex() paths in the materials resolve against the MQO
				// file's own folder, both for File.Exists and for texture loading.
				Environment.CurrentDirectory = dir;
			}

			string line = sr.ReadLine();
			// The first line must match the MQO header exactly. Otherwise the reader is closed and
			// loading fails before any model is created.
			if (line != "Metasequoia Document")
			{
				sr.Close();
				throw new Exception("This file is not mqo file.");
			}
			// Only lines whose first token is Material or Object are acted on. Lines of other
			// top-level chunks, such as Scene, are read past one at a time.
			while ((line = sr.ReadLine()) != null)
			{
				line = line.Trim();
				string[] buffer = line.Split(' ');
				// A new dictionary is built on every iteration. Only the Material branch uses it,
				// and that branch reads its whole chunk within one iteration.
				TextureDictionaly texDict = new TextureDictionaly();
				texDict.buildMipMaps = options.TextureMipmap;
				texDict.useAnisotropicFilter = options.TexturerAnisotropicFilte;
				texDict.anisotropicFilterParram = options.AnisotropicFilterParam;

				if (buffer[0] == MQOChunkMaterial)
				{
					// The Material line has the form Material N {, so the second token is the
					// count. The array gets one extra slot: with N = 3, indices 0 to 2 hold the
					// parsed materials and index 3 holds the white default. ParsePrimitiveLine
					// falls back to that default for faces that have no M() entry.
					int length = Convert.ToInt32(line.Split(' ')[1]);
					mt = new Material[length + 1];

					for (int j = 0; j < length; j++)
					{
						line = sr.ReadLine();
						mt[j] = ParseMaterial(line, texDict, assembly);
					}
					mt[length] = Material.GetWhiteDefaultMaterial();
					// Skips the closing brace of the Material chunk.
					sr.ReadLine();
				}
				else if (buffer[0] == MQOChunkObject)
				{
					// A file with no Material chunk before its objects still gets a one-element
					// array holding the white default, so face parsing always has a fallback at
					// the last index.
					if (mt == null) mt = new Material[] { Material.GetWhiteDefaultMaterial() };

					//Objectから取り出した文字列から、ダブルクォーテーションを取り除く
					string newName = line.Trim().Split('"')[1];

					// Meshオブジェクトを作成して読み取る
					MeshModel newModel = ReadMQObjectFromFile(sr, newName,
						OpenTK.Graphics.OpenGL.ShadingModel.Smooth, mt, scale);
					// Every object inherits the constructor's display-list choice. The object name
					// is the text between the first pair of double quotes on the Object line.
					newModel.DisplayListEnabled = displayListEnabled;

					//Depthによる扱い方の分岐
					if (newModel.depth == -1)
					{
						// depth stays -1 only when the object had no depth key. Such objects are
						// placed directly under the root and treated as depth 0.
						newModel.depth = 0;
						this.Children.Add(newModel);
					}
					else if (newModel.depth == basicMesh.depth)
					{
						// The same depth as the previous object makes a sibling: the new object
						// joins the previous object's parent and becomes the new reference point.
						basicMesh.Parent.Children.Add(newModel);
						basicMesh = newModel;
					}
					else if (newModel.depth == basicMesh.depth + 1)
					{
						// One level deeper makes the new object a child of the previous one.
						basicMesh.Children.Add(newModel);
						basicMesh = newModel;
					}
					else if (newModel.depth < basicMesh.depth)
					{
						// A shallower object walks up popCount parents and then attaches as a
						// sibling of the node it reaches. For example, going from depth 3 to depth
						// 1 climbs two levels to a depth-1 node and joins that node's parent.
						int popCount = basicMesh.depth - newModel.depth;
						for (int i = 0; i < popCount; i++)
							basicMesh = (MeshModel)basicMesh.Parent;
						basicMesh.Parent.Children.Add(newModel);
						basicMesh = newModel;
					}

					// 法線を生成する
					newModel.mesh.GenNormals();

					// scale に従ってスケーリング
					if (scale != 1)
					{
						// Vertices and both stored positions are multiplied by the load scale
						// together, so geometry and offsets stay consistent. With a scale of 1
						// this step is skipped.
						newModel.mesh.ScaleVertexes(scale, scale, scale);
						newModel.Position.PositionWorld = Vector.GetScaled(newModel.Position.PositionWorld, scale);
						newModel.Position.PositionLocal = Vector.GetScaled(newModel.Position.PositionLocal, scale);
					}

					// Keeps the scaled world position before it is multiplied by the parent's
					// scale below, so the difference can be moved into the local matrix.
					float[] bkPos = newModel.Position.PositionWorld; // 直ぐに戻すから、別に退避

					// スケールを乗算 さらに、親スケールを乗算
					newModel.Position.Scale = Vector.GetScaled(
						newModel.Position.Scale, newModel.Parent.Position.Scale);

					// 直ぐに戻すから、わざわざ退避しないでも、メモリー使いすぎにはなってのけど、
					// スケール値は、メッシュに反映しているので、ここでスケール済みの位置に戻す必要がある
					newModel.Position.PositionWorld = Vector.GetScaled(
						newModel.Position.PositionWorld, newModel.Parent.Position.Scale);

					// ローカル平行移動量を算定
					float[] tra = Vector.GetSubed(bkPos, newModel.Position.PositionWorld);
					// ローカルの回転行列 後から、ローカル平行移動量を加算
					float[] mxR = newModel.Position.RotationMatrixLocal;
					// tra is the offset that rescaling the world position by the parent's scale
					// introduced. With bkPos (10,0,0) and a parent scale of 2, the world position
					// becomes (20,0,0) and tra is (-10,0,0). That offset and the negated
					// translation kept in PositionLocal are folded into the local rotation matrix.
					Matrix.Translate(mxR, tra);
					Matrix.Translate(mxR, newModel.Position.PositionLocal);
					// 親の回転量を乗算
					Matrix.Multiply(mxR, newModel.Parent.Position.RotationMatrixLocal);

					// The combined matrix is stored back and then applied to the vertices, which
					// puts them in the object's local frame. This has to happen after the object
					// is attached, because it reads the parent's scale and local rotation.
					newModel.Position.RotationMatrixLocal = mxR;


					// 頂点のローカル位置を確定
					newModel.mesh.TransformVertices(mxR);

					// 後始末
					newModel.mesh.SortPrimitives();
					// Bounds are measured only after the vertices have reached their final
					// positions.
					newModel.mesh.MeasureAABB();
				}
			}

			}
			finally
			{
			// The reader is closed, and for disk loads the caller's current directory is restored,
			// even when parsing throws.
			if (sr != null) sr.Close();
			if (assembly == null) Environment.CurrentDirectory = bkCurrent;
			}

			// FinalizeLoading runs only when reading finished without an exception.
			FinalizeLoading();

		}	// *** LoadMqoOnConstruction ***

		/// <summary>
		/// Resets local position, local rotation and scale on this node and, recursively, on every
		/// MeshModel descendant, because loading has already baked those values into the vertices.
		/// World position and world rotation keep the values read from the file.
		/// </summary>
		private void FinalizeLoading()
		{
			this.Position.PositionLocal = new float[3];
			this.Position.RotationMatrixLocal = Matrix.IdentityF;
			this.Position.Scale = new float[] { 1.0f, 1.0f, 1.0f };
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.FinalizeLoading();
				}
			}
		}	// *** FinalizeLoading

		/// <summary>
		/// Parses one material line of the form "name" col(r g b a) dif(..) amb(..) emi(..) spc(..)
		/// power(..), optionally with tex(..) and vcol(1). The name is the text between the first
		/// two quotes, so after trimming the line must begin with a quote.
		/// </summary>
		private static Material ParseMaterial(string line, TextureDictionaly texDict, Assembly assembly)
		{
			float[] col = new float[4];
			bool vertexColorEnabled = false;

			line = line.Trim();
			int index = line.IndexOf('"', 1);
			string matName = line.Substring(1, index - 1);
			string texFileName = null;

			texFileName = "vcol(1)";
			// vcol(1) anywhere on the line turns on per-vertex colors for this material.
			vertexColorEnabled = 0 <= (index = line.IndexOf(texFileName));

			// Each key is found by its text and read up to the next closing parenthesis. The
			// leading space in " col(" keeps it from matching inside vcol(.
			float[] rgba = ParseMatValues(line, " col(", ')');
			float diffuseRatio = ParseMatValue(line, "dif(", ')');
			float ambientRatio = ParseMatValue(line, "amb(", ')');
			float specularRatio = ParseMatValue(line, "spc(", ')');
			float emissionRatio = ParseMatValue(line, "emi(", ')');
			float shininess = ParseMatValue(line, "power(", ')');
			// The stored shininess is power times 1.28, so power 5 gives 6.4. WriteMaterial
			// divides by 1.28 to reverse this on save.
			shininess *= 1.28f; // 今ひとつ根拠が分からないけれど、1.28倍すると、Metasequoia の画面上の現れ方と似てくる

			Material newMat = null;
			//テクスチャ
			if ((index = line.IndexOf("tex(")) > 0)
			{
				// Moves past tex( and strips the surrounding quotes from the path.
				index += 4;
				int endIndex = line.IndexOf(")", index);
				string texFile = line.Substring(index, endIndex - index).Trim(new char[] { '"' });

				try
				{
					// Resource textures are looked up with the same assembly-name prefix used for
					// the MQO resource itself.
					if (assembly != null)
					{
						string asmName = assembly.GetName().Name;
						string resName = asmName + "." + texFile;
						newMat = new Material(matName, rgba[0], rgba[1], rgba[2], rgba[3],
							ambientRatio, diffuseRatio, specularRatio, emissionRatio, shininess,
							texDict[resName, assembly]);
					}
					else
					{
						// OnstructerのLoadMqoOnContructionメソッドのターで不要かもしれないけれど
						// ローカルの、テクスチャだけ手前で確認するようにしてある。
						// だから、アセンブルの時は、面倒しくなるけど、いまさら...
						if (!File.Exists(texFile))
						{
							// Disk textures are checked relative to the current directory, which
							// the constructor has moved to the MQO file's folder.
							throw new FileNotFoundException(
								"テクスチャファイルが見つかりません。 : " + texFile, texFile);
						}
						newMat = new Material(matName, rgba[0], rgba[1], rgba[2], rgba[3],
							ambientRatio, diffuseRatio, specularRatio, emissionRatio, shininess,
							texDict[texFile]);
					}
				}
				catch (Exception e)
				{
					// With the ignore flag off, the exception is rethrown. With it on, the
					// material falls back to the untextured form with the same colors and ratios.
					if (!MeshModel.ignoreTextureFileException) throw e;
					newMat = new Material(matName, rgba[0], rgba[1], rgba[2], rgba[3],
						ambientRatio, diffuseRatio, specularRatio, emissionRatio, shininess);
				}
			}
			else
			{
				newMat = new Material(matName, rgba[0], rgba[1], rgba[2], rgba[3],
					ambientRatio, diffuseRatio, specularRatio, emissionRatio, shininess);
			}
			newMat.vertexColor = vertexColorEnabled;

			return newMat;
		}	// *** ParseMaterial ***

		/// <summary>
		/// Finds the key text and parses the characters up to the next endChar as one float. For
		/// example, "dif(0.800)" with the key "dif(" gives 0.8. float.Parse uses the current
		/// culture.
		/// </summary>
		private static float ParseMatValue(string line, string index, char endChar)
		{
			int valueStartIndex = line.IndexOf(index) + index.Length;
			int valueEndIndex = line.IndexOf(endChar, valueStartIndex);

			return float.Parse(line.Substring(valueStartIndex, valueEndIndex - valueStartIndex));
		}

		/// <summary>
		/// Uses the same lookup as ParseMatValue but splits the span on single spaces, so "
		/// col(1.000 0.500 0.000 1.000)" gives four values. Two spaces in a row would produce an
		/// empty token, which float.Parse rejects.
		/// </summary>
		private static float[] ParseMatValues(string line, string index, char endChar)
		{
			int valueStartIndex = line.IndexOf(index) + index.Length;
			int valueEndIndex = line.IndexOf(endChar, valueStartIndex);

			string[] buff = line.Substring(valueStartIndex, valueEndIndex - valueStartIndex).Split(' ');

			float[] vals = new float[buff.Length];
			for (int i = 0; i < buff.Length; i++)
				vals[i] = float.Parse(buff[i]);

			return vals;
		}

		/// <summary>
		/// Reads one Object block, starting on the line after the Object header, until the brace
		/// count drops to zero. It returns a new model whose depth is -1 unless a depth key was
		/// seen. bracketNumber starts at 1 for the header's brace. Nested blocks other than vertex
		/// and face raise and lower it, while vertex and face consume their own closing brace.
		/// </summary>
		private static MeshModel ReadMQObjectFromFile(StreamReader sr, string objName,
				ShadingModel shadingModel, Material[] material, float scale)
		{
			MeshModel model = new MeshModel();
			model.mesh = new Mesh();
			model.Name = objName;
			model.Lighting = true;
			model.mesh.ShadingModel = shadingModel;
			model.depth = -1;
			int bracketNumber = 1;

			MQOMirrorType mirrorType = MQOMirrorType.None;
			Axis mirrorAxis = Axis.X;
			float mirrorDistance = -1.0f;

			// If the stream ends inside a block, ReadLine returns null and Trim throws, so a
			// truncated object ends the load with an exception.
			string line = sr.ReadLine().Trim();
			string[] buffer = line.Split(' ');
			while (bracketNumber > 0)
			{
				// Blank lines are passed over, and the next line is read at the bottom of the
				// loop.
				if (line != string.Empty)
				{
					if (buffer[0] == MQObjChunkVisible)
					{
						// Only an explicit 0 hides the model. Other values, including the 15
						// written by SaveAsMQOFile, leave it visible.
						int visi; bool b = Int32.TryParse(buffer[1], out visi);
						if (b && visi == 0)	model.Visible = false;
					}
					else if (buffer[0] == MQObjChunkFacet) // 滑らかにする メッシュの角度
					{
						float f; bool b = float.TryParse(buffer[1], out f);
						// A facet value that fails to parse is ignored, and the mesh keeps its
						// current smoothing angle.
						if (b) model.mesh.SmoothingAngle = f;
					}
					else if (buffer[0] == MQObjChunkShading)
					{
						int shading;
						// Unlike most keys, shading must parse and must be 0 (flat) or 1 (smooth);
						// anything else throws.
						bool ok = Int32.TryParse(buffer[1], out shading);
						if (!ok)
							throw new Exception(MQObjChunkShading + buffer[1] + " : 値が不正です。");

						if (shading == 0)
						{
							model.mesh.ShadingModel = ShadingModel.Flat;
						}
						else if (shading == 1)
						{
							model.mesh.ShadingModel = ShadingModel.Smooth;
						}
						else
						{
							throw new Exception(MQObjChunkShading + buffer[1] + " : 値が不正です。");
						}
					}
					else if (buffer[0] == MQObjChunkMirror) // ミラーリングの有無と方式
					{
						int m = 0; bool b = Int32.TryParse(buffer[1], out m);
						if (b)
						{
							mirrorType = (MQOMirrorType)m;
						}
					}
					else if (buffer[0] == MQObjChunkMirrorAxis) // ミラーリングの軸
					{
						int m = 0; bool b = Int32.TryParse(buffer[1], out m);
						if (b)
						{
							// The axis integer is cast straight to Axis and used only if mirroring
							// is enabled once the block ends.
							mirrorAxis = (Axis)m;
						}
					}
					else if (buffer[0] == MQObjChunkMirrorDistance) // ミラーリングの反転軸
					{
						float m = 0; bool b = float.TryParse(buffer[1], out m);
						if (b)
						{
							mirrorDistance = m;
						}
					}
					else if (buffer[0] == MQObjChunkScale) // スケール
					{
						// scale uses float.Parse, so a malformed value throws here, whereas
						// rotation and translation fall back to zero.
						model.Position.Scale = new float[] { float.Parse(buffer[1]), float.Parse(buffer[2]), float.Parse(buffer[3]) };
					}
					else if (buffer[0] == MQObjChunkRotation) // 回転
					{
						float[] r;
						bool b = true;
						float h, p, bnk;
						// If any one of heading, pitch and bank fails to parse, all three fall
						// back to zero.
						b &= float.TryParse(buffer[1], out h);
						b &= float.TryParse(buffer[2], out p);
						b &= float.TryParse(buffer[3], out bnk);
						if (b)
						{
							r = new float[] { h, p, bnk };
						}
						else
						{
							r = new float[3];
						}

						// world と local の 回転行列を再構築
						model.Position.MultRotationOnWorld(Matrix.GetRotationHPB(r[0], r[1], r[2]), false);
						float[] mx = Matrix.GetRotation(-r[2], 0, 0, 1f);
						Matrix.Multiply(mx, Matrix.GetRotation(-r[1], 1, 0, 0));
						Matrix.Multiply(mx, Matrix.GetRotation(-r[0], 0, 1, 0));
						model.Position.MultRotationOnLocal(mx, false);
					}
					else if (buffer[0] == MQObjChunkTranslation) // 位置
					{
						float[] tra;
						bool b = true;
						float x, y, z;
						b &= float.TryParse(buffer[1], out x);
						b &= float.TryParse(buffer[2], out y);
						b &= float.TryParse(buffer[3], out z);
						if (b)
						{
							tra = new float[] { x, y, z };
						}
						else
						{
							tra = new float[] { 0f, 0f, 0f}; ;
						}

						// ローカルの移動量 後から、移動量を相殺するように平行移動させる
						model.Position.PositionLocal = new float[] { -tra[0], -tra[1], -tra[2]};
						model.Position.PositionWorld = new float[] { tra[0], tra[1], tra[2] };
					}
					else if (buffer[0] == MQObjChunkDepth) // 深さ
					{
						int d;
						bool b = Int32.TryParse(buffer[1], out d);
						if (b)
						{
							// A file depth d is stored as d + 1 so that -1 can mean that no depth
							// key was seen. File depth 0 becomes 1, one level below the root.
							model.depth = d + 1;
						}
					}
					else if (buffer[0] == MQObjChunkVertex) // 頂点
					{
						int vertexNumber = 0;
						bool b = Int32.TryParse(buffer[1], out vertexNumber);

						if (b)
						{
							// Each of the N lines that follow holds x y z. A line that fails to
							// parse adds no vertex.
							for (int i = 0; i < vertexNumber; i++)
							{
								line = sr.ReadLine().Trim();
								buffer = line.Split(' ');
								float x, y, z;
								b = float.TryParse(buffer[0], out x);
								b &= float.TryParse(buffer[1], out y);
								b &= float.TryParse(buffer[2], out z);
								if (b) model.mesh.Vertexes.Add(new float[] { x, y, z });
							}
						}
						// Consumes the vertex block's closing brace so that it does not lower
						// bracketNumber.
						sr.ReadLine();
					}
					else if (buffer[0] == MQObjChunkFace)
					{
						int faceNumber = 0;
						bool b = Int32.TryParse(buffer[1], out faceNumber);

						if (b)
						{
							// A mesh stores only the materials its faces use. materialsRead and
							// materialNumbers map a file material index to its position in this
							// mesh's list when it is first used. For example, faces using file
							// materials 2, 0, 2 give mesh materials [m2, m0] and face indices 0,
							// 1, 0.
							bool[] materialsRead = new bool[material.Length];
							int[] materialNumbers = new int[material.Length];
							int materialNumber = 0;

							for (int i = 0; i < faceNumber; i++)
							{
								line = sr.ReadLine().Trim();
								Primitive prim = ParsePrimitiveLine(line, material, out materialNumber);
								if (!materialsRead[materialNumber])
								{
									materialsRead[materialNumber] = true;
									materialNumbers[materialNumber] = model.mesh.Materials.Count;
									model.mesh.Materials.Add(material[materialNumber]);
								}

								prim.material = materialNumbers[materialNumber];

								model.mesh.Primitives.Add(prim);
							}
						}
						// Consumes the face block's closing brace.
						line = sr.ReadLine();
					}
					else if (buffer[0] == MQObjChunkVector) // ベクトル
					{
						int length = 0;
						bool ok = Int32.TryParse(buffer[1], out length);
						const int vectorStride = sizeof(float) * 3;
						// The count must be non-negative, small enough that count times 12 bytes
						// fits in an int, and not larger than the whole stream. Otherwise loading
						// stops with a FileLoadException.
						if (!ok || length < 0 || length > int.MaxValue / vectorStride
							|| (long)length * vectorStride > sr.BaseStream.Length)
						{
							throw new System.IO.FileLoadException(objName + " : Vector chunk number of vertexes is invalid.");
						}

						// 読み込むデータ量
						int buffSize = length * (sizeof(float) * 3);

						// 読み込むストリームとデータを準備
						byte[] readBuff = new byte[buffSize];

						// 現在位置を保持
						long currentPos = sr.BaseStream.Position;

						// ストリームのリーダーにキャッシュされたデータを破棄
						sr.DiscardBufferedData();

						// 現在位置から、ちょっと前の位置に再配置
						long newPosition = currentPos - 1024;
						// The StreamReader has read ahead, so BaseStream.Position lies past the
						// Vector line. The reader's buffer is dropped, and the 1024 bytes before
						// that position are read again to find where the line ended and the binary
						// data begins.
						sr.BaseStream.Seek(newPosition, SeekOrigin.Begin);

						// ひとまず、このまま読めるところまで読み込む
						byte[] buff = new byte[1024];
						sr.BaseStream.Read(buff, 0, 1024);

						// 行末の文字列を頼りで、行の終わりルート調べて、
						// とりあえずバイナリーの始まりの場所を探り当てる  場所：index

						// vector文字
						Encoding encoding = Encoding.Default;
						// The Vector line is encoded again with the same default encoding and
						// searched for byte by byte in the 1024-byte window. A mismatched byte
						// resets the match to the start of the pattern.
						byte[] vectorBuff = encoding.GetBytes(line);

						int vectorIndex = 0;
						int index = -1;
						for (int i = 0; i < buff.Length; i++)
						{
							if (buff[i] == vectorBuff[vectorIndex])
							{
								vectorIndex++;
								if (vectorIndex == vectorBuff.Length)
								{
									// vectorチャンクを見つけた！
									byte lineFeed = 10;
									bool isLineFeed = false;
									// After a full match, scans forward to the next line feed. The
									// binary data starts on the byte after it, and index records
									// that offset within the window.
									i++;
									while ((i < buff.Length) && (!isLineFeed))
									{
										isLineFeed = (buff[i++] == lineFeed);
										if (isLineFeed)
										{
											index = i;
										}
									}
									if (!isLineFeed)
									{
										// 改行が見つからずに終わった...
										continue;
									}
									break;
								}
							}
							else
							{
								vectorIndex = 0;
							}
						}
						// If the Vector line was not found in the window, falls back to the byte
						// after the first line feed in the window.
						if (index < 0)
						{
							index = 0;
							byte lineFeed = 10;
							while (buff[index++] != lineFeed) ;
						}

						// バイナリーは読み込んだinbex位置から始まる
						newPosition += index;

						// 読み込んだインデックスの位置に再配置
						sr.BaseStream.Seek(newPosition, SeekOrigin.Begin);

						// 改行は除いて、配置されたストリーム上ののバイナリーを解釈
						int readLength = sr.BaseStream.Read(readBuff, 0, buffSize);
						// Leaves the stream just past the binary data and drops the reader's
						// buffer again, so the next ReadLine resumes after the vectors.
						sr.BaseStream.Seek(newPosition + readLength, SeekOrigin.Begin);
						sr.DiscardBufferedData();

						// A short read means the stream ended inside the vector data.
						if (readLength < buffSize)
						{
							throw new System.IO.FileLoadException(objName + " : Can not read Vector chunk.");
						}

						MemoryStream ms = new MemoryStream(readBuff);
						BinaryReader br = new BinaryReader(ms);

						// Where the vertices go depends on the mesh's VertexDataSource. VertexList
						// appends float[3] entries to Vertexes, and any other mode replaces
						// VertexArray with a length-by-3 array. BinaryReader reads each value as a
						// little-endian 32-bit float, in x, y, z order.
						if (model.mesh.VertexDataSource == Mesh.VertexDataMode.VertexList)
						{
							// 柔軟性重視で、普通に単精度浮動小数点型(Singl32)で既存の配列(List)に格納
							List<float[]> verts = model.mesh.Vertexes;
							for (int i = 0; i < length; i++)
							{
								float[] vert = new float[] { br.ReadSingle(), br.ReadSingle(), br.ReadSingle() };
								verts.Add(vert);
							}
						}
						else
						{
							// 速度重視で、VertexArrayクラスに入れて、多次元配列(float[, 3])に格納
							VertexArray verts = new VertexArray();
							float[,] values = new float[length, 3];
							for (int i = 0; i < length; i++)
							{
								values[i, 0] = br.ReadSingle();
								values[i, 1] = br.ReadSingle();
								values[i, 2] = br.ReadSingle();
							}
							verts.Data = values;
							model.mesh.VertexArray = verts;
						}
					}
					else if (line.IndexOf('{') >= 0)
					{
						// Any other line containing an opening brace opens a nested block, such as
						// BVertex, whose closing brace is counted below.
						bracketNumber++;
					}
					else if (line.IndexOf('}') >= 0)
					{
						// A closing brace returns to the enclosing level. Reaching zero means this
						// was the Object block's own brace, and the loop ends without reading
						// further.
						bracketNumber--;
						if (bracketNumber == 0) break;
					}
				}
				// The next line is read at the bottom of the loop, so buffer stays in step with
				// line after every branch, including those that read extra lines.
				line = sr.ReadLine().Trim();
				buffer = line.Split(' ');
			}

			// Mirroring is applied only once the whole block has been read, so it uses the final
			// vertices, axis and distance regardless of the order of the keys.
			if (mirrorType != MQOMirrorType.None)
			{
				model.mesh.Mirror(mirrorAxis, (mirrorType == MQOMirrorType.Connect), mirrorDistance);
			}

			return model;
		}	// *** ReadMQObjectFromFile ***

		/// <summary>
		/// Parses one face line such as 3 V(0 1 2) M(1) UV(...) by splitting on spaces and
		/// parentheses, which turns keywords and numbers into separate tokens. The leading number
		/// is the vertex count. Vertex, UV and color lists are all stored in reverse, which turns
		/// the file's winding around.
		/// </summary>
		private static Primitive ParsePrimitiveLine(string buff, Material[] matList, out int materialNumber)
		{
			// A face without an M() entry uses the last material, which the loader fills with the
			// white default.
			materialNumber = matList.Length - 1; // 最後のマテリアルはダミー
			Primitive prim = new Primitive();

			// Empty tokens between adjacent separators, such as ')' followed by ' ', match no
			// keyword and are passed over.
			string[] buffer = buff.Split(new char[] { ' ', '(', ')' });
			int index = 0;
			int vertexNumber = int.Parse(buffer[0]);
			for (index = 0; index < buffer.Length; index++)
			{
				if (buffer[index] == "V")
				{
					index++;
					// With 3 V(10 11 12), the tokens after V are 10, 11 and 12, and the stored
					// order is 12, 11, 10. index then moves to the last of them, so the loop's
					// increment lands after the list.
					prim.vertexIndex = new int[vertexNumber];

					int count = 0;
					for (int i = vertexNumber - 1; i >= 0; i--)
						prim.vertexIndex[count++] = int.Parse(buffer[index + i]);

					index += vertexNumber - 1;
				}
				else if (buffer[index] == "M")
				{
					materialNumber = int.Parse(buffer[++index]);
				}
				else if (buffer[index] == "UV")
				{
					// UV pairs are reversed as whole pairs, and v is flipped to 1 - v. For two
					// vertices, UV(0.1 0.2 0.3 0.4) gives [(0.3, 0.6), (0.1, 0.8)].
					index++;
					prim.uv = new float[vertexNumber][];

					int length = vertexNumber * 2;
					int count = 0;
					for (int i = length - 1; i >= 0; i -= 2)
						prim.uv[count++] = new float[] { float.Parse(buffer[index + i - 1]), 1.0f - float.Parse(buffer[index + i]) };

					index += length - 1;
				}
				else if (buffer[index] == "COL")
				{
					index++;
					prim.vertexColor = new float[vertexNumber][];

					// Each color is an unsigned integer with red in the lowest byte, then green,
					// blue and alpha. For example, 4278190335 splits into red 255 and alpha 255,
					// which gives (1, 0, 0, 1).
					uint color = 0;
					int count = 0;
					for (int i = vertexNumber - 1; i >= 0; i--)
					{
						prim.vertexColor[count] = new float[4];
						color = UInt32.Parse(buffer[index + i]);
						prim.vertexColor[count][0] = (float)(color & 0x000000ff) / 255.0f;
						prim.vertexColor[count][1] = (float)((color & 0x0000ff00) >> 8) / 255.0f;
						prim.vertexColor[count][2] = (float)((color & 0x00ff0000) >> 16) / 255.0f;
						prim.vertexColor[count][3] = (float)((color & 0xff000000) >> 24) / 255.0f;
						count++;
					}
					index += vertexNumber - 1;
				}
			}
			prim.material = materialNumber;

			return prim;
		}

		/// <summary>
		/// 既存の3Dデータを、指定したMQOファイルで置き換える形で、新しいオブジェクトを作成する。
		/// </summary>
		/// <param name="mqoFilePath">読み込むmqoファイルを表す文字列。</param>
		/// <param name="name">
		///			読み込んだ基準モデルにつける名前。
		///			読み込まれる他のオブジェクト(子供、孫...モデル)は、mqoファイルから読み取った名前が
		///			付けらます。
		///	</param>
		/// <param name="scale">
		///			頂点を拡大するスケール。mqoファイルがCG-Platformより読み込まれるファイルである場合、
		///			これを0.0001fに設定する必要があります。しかし、DirectX等で使用の際はそのまま0.0001fでは
		///			使用できないと思います...
		///	</param>
		/// <param name="displayListEnabled">ディスプレイ・リストを使用可能にするか否かを指定するbool値。</param>
		/// <param name="opotions">mqoファイルの読込にオプションを指定する場合の値。</param>
		/// <param name="position">作成するモデルの座標。</param>
		public MeshModel(string mqoFilePath, string name, float scale,
			bool displayListEnabled, MQOLoadingParams opotions, float[] position)
			: this(mqoFilePath, name, scale, displayListEnabled, opotions)
		{
			// Loading never changes the root's world position, so the given array becomes the
			// root's placement.
			this.Position.PositionWorld = position;
		}
		
		/// <summary>
		/// 既存の3Dデータを、指定したMQOファイルで置き換える形で、新しいオブジェクトを作成する。
		/// </summary>
		/// <param name="mqoFilePath">3Dデータ/MQOファイルを格納するストリームを表す文字列。</param>
		/// <param name="name">
		///			読み込んだ基準モデルにつける名前。
		///			読み込まれる他のオブジェクト(子供、孫...モデル)は、mqoファイルから読み取った名前が
		///			付けらます。
		///	</param>
		/// <param name="scale">
		///			頂点を拡大するスケール。mqoファイルがCG-Platformより読み込まれるファイルである場合、
		///			これを0.0001fに設定する必要があります。しかし、DirectX等で使用の際はそのまま0.0001fでは
		///			使用できないと思います...
		///	</param>
		/// <param name="displayListEnabled">ディスプレイ・リストを使用可能にするか否かを指定するbool値。</param>
		/// <param name="opotions">mqoファイルの読込にオプションを指定する場合の値。</param>
		/// <param name="position">作成するモデルの座標。</param>
		public MeshModel(string mqoFilePath, string name, float scale,
			bool displayListEnabled, MQOLoadingParams opotions, Position position)
			: this(mqoFilePath, name, scale, displayListEnabled, opotions)
		{
			// Replaces the whole Position object, including the local values that FinalizeLoading
			// reset.
			this.Position = position;
		}

		/// <summary>
		/// 新しく指定したプリミティブ・メッシュから、新しいオブジェクトを作成する。
		/// </summary>
		/// <param name="mesh">使用するメッシュを表すMashオブジェクト。</param>
		/// <param name="name">新しく作成するモデルにつける名前。</param>
		/// <param name="shadingMode">シェーディング形式を指定する、ShadingModel値。</param>
		/// <param name="visible">表示するか否かを指定するbool値。</param>
		/// <param name="displayListEnabled">ディスプレイ・リストを使用可能にするか否かを指定するbool値。</param>
		public MeshModel(Mesh mesh, string name, ShadingModel shadingModel, bool visible, bool displayListEnabled)
		{
			// The mesh is used as given rather than copied. It must not be null, because its
			// shading model is set next.
			this.mesh = mesh;
			this.Name = name;
			this.mesh.ShadingModel = shadingModel;
			this.Visible = visible;
			this.DisplayListEnabled = displayListEnabled;
			this.Lighting = true;
		}

		/// <summary>
		/// 新しく指定したプリミティブ・メッシュから、新しいオブジェクトを作成する。
		/// </summary>
		/// <param name="mesh">使用するメッシュを表すMashオブジェクト。</param>
		/// <param name="name">新しく作成するモデルにつける名前。</param>
		/// <param name="shadingMode">シェーディング形式を指定する、ShadingModel値。</param>
		/// <param name="visible">表示するか否かを指定するbool値。</param>
		/// <param name="displayListEnabled">ディスプレイ・リストを使用可能にするか否かを指定するbool値。</param>
		/// <param name="position">作成するモデルの座標。</param>
		public MeshModel(Mesh mesh, string name, ShadingModel shadingModel, 
			bool visible, bool displayListEnabled, float[] position)
			: this(mesh, name, shadingModel, visible, displayListEnabled)
		{
			this.Position.PositionWorld = position;
			this.Lighting = true;
		}

		/// <summary>
		/// 新しく指定したプリミティブ・メッシュから、新しいオブジェクトを作成する。
		/// </summary>
		/// <param name="mesh">使用するメッシュを表すMashオブジェクト。</param>
		/// <param name="name">新しく作成するモデルにつける名前。</param>
		/// <param name="shadingMode">シェーディング形式を指定する、ShadingModel値。</param>
		/// <param name="visible">表示するか否かを指定するbool値。</param>
		/// <param name="displayListEnabled">ディスプレイ・リストを使用可能にするか否かを指定するbool値。</param>
		/// <param name="position">作成するモデルの座標。</param>
		public MeshModel(Mesh mesh, string name, ShadingModel shadingModel, 
			bool visible, bool displayListEnabled, Position position)
			: this(mesh, name, shadingModel, visible, displayListEnabled)
		{
			this.Position = position;
			this.Lighting = true;
		}

		// Public method -----
		/// <summary>
		/// モデルを描画します。
		/// </summary>
		public override void Draw(IRenderingParams renderingParams)
		{
			// Nodes without a mesh, such as the carrier root of a loaded file, draw nothing
			// themselves.
			if (this.mesh == null)
				return;

			this.mesh.Draw(renderingParams);
		}

		public override void CallList()
		{
			if (this.mesh == null) return;
			// In pointer and buffer modes, the vertex array's client state is enabled and its
			// pointer or buffer is set before base.CallList runs, then undone afterwards. Buffer
			// mode also resets the array-buffer binding to 0, so later drawing does not read from
			// this buffer.
			switch (this.mesh.VertexDataSource)
			{
				case Mesh.VertexDataMode.VertexPointer:
					{
						this.mesh.VertexArray.EnableClientState();
						this.mesh.VertexArray.SetPointer();
						base.CallList();
						this.mesh.VertexArray.DisableClientState();
						break;
					}
				case Mesh.VertexDataMode.VertexBuffer:
					{
						this.mesh.VertexArray.EnableClientState();
						this.mesh.VertexArray.SetBuffer();
						base.CallList();
						GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
						this.mesh.VertexArray.DisableClientState();
						break;
					}
				default: // VertexArrayMode.VertexList
					{
						base.CallList();
						break;
					}
			}
		}

		/// <summary>
		/// 2Dモデルを描画します。
		/// </summary>
		/// <param name="renderingParams"></param>
		public override void Draw2D(IRenderingParams renderingParams)
		{
		}

		/// <summary>
		/// すべての子供モデルを含めて、3Dオブジェクトのスケールを変更します。
		/// </summary>
		/// <param name="scale_x">X方向のスケール値。</param>
		/// <param name="scale_y">Y方向のスケール値。</param>
		/// <param name="scale_z">Z方向のスケール値。</param>
		public void ScaleVertexesWithChildren(float scale_x, float scale_y, float scale_z)
		{
			// Scales this node's mesh and then recurses into its MeshModel children. Children of
			// other Model types are passed over.
			this.mesh.ScaleVertexes(scale_x, scale_y, scale_z);
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.ScaleVertexesWithChildren(scale_x, scale_y, scale_z);
				}
			}
		}

		/// <summary>
		/// Copies every wireframe setting to this mesh and to each MeshModel descendant. A node
		/// without a mesh is passed over, but its children are still visited, so the call works
		/// from a carrier root.
		/// </summary>
		public void SetShowWireFrameWithChildren(bool showWireFrame,
			float lineWidth, bool useFaseMaterials, bool lighting, bool hiddenByFaces)
		{
			if (this.mesh != null)
			{
				this.mesh.showWireFrame = showWireFrame;
				this.mesh.wireframeUseFaceMaterial = useFaseMaterials;
				this.mesh.wireframeLighting = lighting;
				this.mesh.wireframeLineWidth = lineWidth;
				this.mesh.hiddenByFaces = hiddenByFaces;
			}

			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShowWireFrameWithChildren(showWireFrame,
						lineWidth, useFaseMaterials, lighting, hiddenByFaces);
				}
			}
		}

		/// <summary>
		/// Changes only the wireframe flag down the tree and keeps each mesh's width, material and
		/// lighting settings.
		/// </summary>
		public void SetShowWireFrameWithChildren(bool showWireFrame)
		{
			if (this.mesh != null) this.mesh.showWireFrame = showWireFrame;
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShowWireFrameWithChildren(showWireFrame);
				}
			}
		}

		/// <summary>
		/// Sets face visibility, shading model and hidden-by-faces on every mesh in the MeshModel
		/// subtree.
		/// </summary>
		public void SetShowFaceWithChildren(bool showFace, ShadingModel shadingModel, bool hiddenByFaces)
		{
			if (this.mesh != null)
			{
				this.mesh.showFaces = showFace;
				this.mesh.ShadingModel = shadingModel;
				this.mesh.hiddenByFaces = hiddenByFaces;
			}
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShowFaceWithChildren(showFace, shadingModel, hiddenByFaces);
				}
			}
		}

		/// <summary>
		/// Changes only the face flag and leaves each mesh's shading model untouched.
		/// </summary>
		public void SetShowFaceWithChildren(bool showFace)
		{
			if (this.mesh != null) this.mesh.showFaces = showFace;
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShowFaceWithChildren(showFace);
				}
			}
		}

		/// <summary>
		/// Sets the shading model on every mesh in the MeshModel subtree and skips nodes without a
		/// mesh.
		/// </summary>
		public void SetShadingModelWithChildren(ShadingModel shadingModel)
		{
			if (this.mesh != null) this.mesh.ShadingModel = shadingModel;
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShadingModelWithChildren(shadingModel);
				}
			}
		}

		/// <summary>
		/// Sets the vertex-normal flag, length and width on every mesh in the subtree.
		/// </summary>
		public void SetShowVertexNormalsWithChildren(bool showNormals, float width, float lenth)
		{
			if (this.mesh != null)
			{
				this.mesh.showVertexNormals = showNormals;
				this.mesh.vertexNormalLength = lenth;
				this.mesh.vertexNormalWidth = width;
			}
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShowVertexNormalsWithChildren(showNormals, width, lenth);
				}
			}
		}

		/// <summary>
		/// Changes only the vertex-normal flag down the tree and keeps each mesh's length and
		/// width.
		/// </summary>
		public void SetShowVertexNormalsWithChildren(bool showNormals)
		{
			if (this.mesh != null) this.mesh.showVertexNormals = showNormals;
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShowVertexNormalsWithChildren(showNormals);
				}
			}
		}

		/// <summary>
		/// Changes only the face-normal flag down the tree and keeps each mesh's length and width.
		/// </summary>
		public void SetShowFaceNormalsWithChildren(bool showNormals)
		{
			if (this.mesh != null) this.mesh.showFaceNormals = showNormals;
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShowFaceNormalsWithChildren(showNormals);
				}
			}
		}
		/// <summary>
		/// Sets the face-normal flag, length and width on every mesh in the subtree.
		/// </summary>
		public void SetShowFaceNormalsWithChildren(bool showNormals, float width, float lenth)
		{
			if (this.mesh != null)
			{
				this.mesh.showFaceNormals = showNormals;
				this.mesh.faceNormalLength = lenth;
				this.mesh.faceNormalWidth = width;
			}
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShowFaceNormalsWithChildren(showNormals, width, lenth);
				}
			}
		}


		/// <summary>
		/// Copies every vertex-point setting to each mesh in the subtree. Nodes without a mesh are
		/// passed over, but their children are still visited.
		/// </summary>
		public void SetShowVertexPointsWithChildren(bool showVertexes, float pointSize,
			bool useFaseMaterials, bool lighting, bool hiddenByFaces)
		{
			if (this.mesh != null)
			{
				this.mesh.showVertexPoints = showVertexes;
				this.mesh.pointSize = pointSize;
				this.mesh.vertexPointsUseFaceMaterial = useFaseMaterials;
				this.mesh.vertexPointsLighting = lighting;
				this.mesh.hiddenByFaces = hiddenByFaces;
			}

			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShowVertexPointsWithChildren(showVertexes, pointSize,
						useFaseMaterials, lighting, hiddenByFaces);
				}
			}
		}

		/// <summary>
		/// Changes only the vertex-point flag down the tree.
		/// </summary>
		public void SetShowVertexPointsWithChildren(bool showVertexes)
		{
			if (this.mesh != null) this.mesh.showVertexPoints = showVertexes;
			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetShowVertexPointsWithChildren(showVertexes);
				}
			}
		}

		/// <summary>
		/// Visibility and display-list settings apply to every MeshModel node, including those
		/// without a mesh; shading applies only where a mesh exists.
		/// </summary>
		public void SetOptionsWithChildren(bool visible, ShadingModel shadingModel, bool displayListEnabled)
		{
			this.Visible = visible;
			this.DisplayListEnabled = displayListEnabled;
			if (this.mesh != null) this.mesh.ShadingModel = shadingModel;

			for (int i = 0; i < this.Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];
					model.SetOptionsWithChildren(visible, shadingModel, displayListEnabled);
				}
			}
		}

		/// <summary>
		/// Writes the given models as one MQO file: a fixed header and Scene block, one Material
		/// chunk holding each distinct material once, then one Object block per non-carrier
		/// MeshModel in flattened tree order. The path must be rooted because texture images may be
		/// written beside it.
		/// </summary>
		public static void SaveAsMQOFile(IList<Model> models, string fileName, float scale, bool genTextureImages)
		{
			StreamWriter sw = null;
			if (!Path.IsPathRooted(fileName))
				throw new ArgumentException("有効なファイル名ではありません。", "fileName");

			try
			{
				// Overwrites any existing file. The writer is closed in the finally block, even on
				// error.
				sw = new StreamWriter(fileName, false, Encoding.Default);

				sw.WriteLine("Metasequoia Document");
				sw.WriteLine("Format Text Ver 1.0");
				sw.WriteLine("");

				sw.WriteLine("Scene {");
				sw.WriteLine("\tpos 0.0000 0.0000 1500.0000");
				sw.WriteLine("\tlookat 0.0000 0.0000 0.0000");
				sw.WriteLine("\thead -0.5236");
				sw.WriteLine("\tpich 0.5236");
				sw.WriteLine("\tortho 0");
				sw.WriteLine("\tzoom2 5.0000");
				sw.WriteLine("\tamb 0.250 0.250 0.250");
				sw.WriteLine("}");

				// 素材を収集
				List<Material> materialsList = new List<Material>();
				// Materials are deduplicated with List.Contains. A material's position in this
				// list becomes the M() index that WriteFaces writes for faces using it.
				for (int i = 0; i < models.Count; i++)
				{
					if ((models[i] != null) && (models[i] is MeshModel))
					{
						List<Material> mats = ((MeshModel)models[i]).GetAllMaterials();
						for (int j = 0; j < mats.Count; j++)
						{
							if (!materialsList.Contains(mats[j]))
							{
								materialsList.Add(mats[j]);
							}
						}
					}
				}
				sw.WriteLine("Material " + materialsList.Count + " {");
				WriteMaterials(sw, materialsList, fileName, genTextureImages);
				sw.WriteLine("}");


				// オブジェクトを列挙
				List<Model> Models = new List<Model>();
				// The loop below reads the nesting from the GetDepth difference between
				// neighbouring entries of this flattened list.
				for (int i = 0; i < models.Count; i++)
				{
					List<Model> modelList = models[i].ToModelList();
					Models.AddRange(modelList);
				}

				// ジオメトリ情報をテキスト形式で格納
				Stack<float[]> matrixStac = new Stack<float[]>();
				// matrixStac holds one accumulated transform per open level, starting from
				// identity. depthStac holds the depth value written for each level; carriers do
				// not add a level.
				matrixStac.Push(Matrix.IdentityF);
				Stack<int> depthStac = new Stack<int>();
				depthStac.Push(0);
				int depth1 = 0;
				int depth2 = 0;
				int depthCount = 0;
				int sameName = 0;
				for (int i = 0; i < Models.Count; i++)
				{
					string name = Models[i].Name;
					string nameLower = name.ToLower();

					depth1 = Models[i].GetDepth();

					// Each model starts from a copy of its parent's accumulated matrix, which
					// WriteMQObject then extends with this model's own transform.
					matrixStac.Push((float[])matrixStac.Peek().Clone());

					// carrier(主にグループ用の空気)はデータに入れずに、そのスタックだけ残す
					if ((Models[i] != null) && (Models[i] is MeshModel) && (!Models[i].Carrier))
					{
						// Names are compared case-insensitively with every earlier entry. The
						// second box is renamed box_2, and a third Box becomes Box_3.
						sameName = 0;
						for (int j = 0; j < i; j++)
						{
							if (Models[j].Name.ToLower() == nameLower)
							{
								sameName++;
							}
						}
						if (sameName > 0)
						{
							name = name + "_" + (sameName + 1);
						}
						WriteMQObject(sw, Models[i], scale, materialsList, name, matrixStac.Peek(), depthCount);
					}

					// The last model has no next model to compare its depth with.
					if (i == Models.Count - 1)
						break;

					depth2 = Models[i + 1].GetDepth();
					// If the next model is deeper, this model's matrix stays on the stack as its
					// children's base. The written depth goes up unless this model is a carrier,
					// so carrier groups collapse out of the file's hierarchy.
					if (depth2 > depth1)
					{
						if (!Models[i].Carrier)
						{
							depthCount++;
						}
						depthStac.Push(depthCount);
					}
					else if (depth2 == depth1)
					{
						// If the next model is a sibling, this model's matrix is discarded so the
						// sibling starts from the shared parent matrix.
						matrixStac.Pop();
					}
					else if (depth2 < depth1)
					{
						// If the next model is shallower, the stack pops this model's matrix plus
						// one per level climbed. Going from depth 3 to depth 1 pops three matrices
						// and two depth entries, and the written depth then resumes from the level
						// reached.
						int count = depth1 - depth2 + 1;
						for (int j = 0; j < count; j++)
						{
							matrixStac.Pop();
							if (j > 0) depthStac.Pop();
						}
						depthCount = depthStac.Peek();
					}
				}
			}
			finally
			{
				if (sw != null) sw.Close();
			}
		}	// *** SaveAsMQOFile ***
		
		/// <summary>
		/// Saves this model and its descendants as a file of their own.
		/// </summary>
		public void SaveAsMQOFile(string fileName, float scale, bool genTextureImages)
		{
			SaveAsMQOFile(new Model[] {this}, fileName, scale, genTextureImages);
		}	// *** SaveAsMQOFile ***


		/// <summary>
		/// When images are requested, each distinct texture gets one PNG beside the MQO file, named
		/// after the file with a running number. For example, scene.mqo gives scene_0.png,
		/// scene_1.png. Materials keyed to the same Texture2D point to the same image.
		/// </summary>
		private static void WriteMaterials(StreamWriter sw, List<Material> materials,
			string saveFilePath, bool genTexImageFile)
		{
			// テクスチャ画像は、mqoファイルと同じフォルダに「mqoファイル名_番号.png」で保存する
			// 同じテクスチャは同じ画像ファイルを指す
			Dictionary<Texture2D, string> texturePath = new Dictionary<Texture2D, string>();
			string dir = Path.GetDirectoryName(saveFilePath);
			string baseName = Path.GetFileNameWithoutExtension(saveFilePath);

			for (int i = 0; i < materials.Count; i++)
			{
				Texture2D tex = materials[i].texture;
				if (genTexImageFile && tex != null && !texturePath.ContainsKey(tex))
					texturePath.Add(tex, Path.Combine(dir, baseName + "_" + texturePath.Count + ".png"));

				// 1行に1マテリアル。Material チャンクの行数はマテリアル数と一致する
				WriteMaterial(sw, materials[i], materials[i].name, saveFilePath, genTexImageFile, texturePath);
			}
		}	// *** WriteMaterials ***

		private static void WriteMaterial(StreamWriter sw, Material mat, string materialName,
			string saveFilePath, bool genTexImageFile, Dictionary<Texture2D, string> texturePath)
		{
			// Writes the same fields that ParseMaterial reads, and power is divided by 1.28 to
			// undo the factor applied on load. Numbers are formatted with the writer's current
			// culture.
			sw.Write("\t{0} col({1} {2} {3} {4}) dif({5}) amb({6}) emi({7}) spc({8}) power({9})",
			                        "\"" + materialName + "\"",
			                        mat.Color[0], mat.Color[1], mat.Color[2], mat.Color[3],
			                        mat.DiffuseRatio,
			                        mat.AmbientRatio,
									mat.EmissionRatio,
									mat.SpecularRatio,
									mat.shininess / 1.28f
            );

			if (mat.texture != null)
			{
				string texPath = null;
				if (genTexImageFile)
				{
					// The path was assigned by WriteMaterials. The texture is read back as 32-bit
					// BGRA and saved as a PNG, overwriting any file with that name.
					texPath = texturePath[mat.texture];
					sw.Write(" tex(\"{0}\")\r\n", texPath);

					Bitmap bmp = mat.texture.ToBitmap(
						OpenTK.Graphics.OpenGL.PixelFormat.Bgra, 4,
						System.Drawing.Imaging.PixelFormat.Format32bppArgb
					);
					
					bmp.Save(texPath, System.Drawing.Imaging.ImageFormat.Png);
				}
				else
				{
					// Without image generation, the texture's source path is reused if it is
					// known. Otherwise the tex() entry is left out and the material is written
					// untextured.
					if (mat.texture.OriginalImageFilePath != null)
					{
						texPath = mat.texture.OriginalImageFilePath;
						sw.Write(" tex(\"{0}\")\r\n", texPath);
					}
					else
					{
						sw.Write("\r\n");
					}
				}
			}
			else
			{
				sw.Write("\r\n");
			}
		}	// *** WriteMaterial ***

		/// <summary>
		/// Writes one Object block. The translation written is the world position plus the local
		/// position rotated by the world rotation, times the save scale. The rotation is the
		/// combined world and local rotation, expressed as heading, pitch and bank. The matrix
		/// argument, a copy owned by the caller's stack, is extended in place with this model's
		/// transform so that children pushed later inherit it.
		/// </summary>
		private static void WriteMQObject(StreamWriter sw, Model model, float scale,
			List<Material> allMaterials, string objName, float[] matrix, int depth)
		{
			// MeshModel は、Positionの情報は、履歴を保持しない場合は、そのまま上書き保存が可能なはずだけれど
			// それは、将来的には、バージョン情報なんかを載せるかもしれないので、ここはゆとってます。
			Position position = model.Position;
			float[] loc = Vector.GetAdded(position.PositionWorld, 
				Matrix.GetTransformedCoord(position.PositionLocal, position.RotationMatrixWorld));
			Vector.Scale(loc, scale, scale, scale);
			float[] rot = Matrix.GetMultiplied(position.RotationMatrixWorld, position.RotationMatrixLocal);
			float[] hpb = Matrix.HPBAngleOfRotation(rot);
			float[] scl = position.Scale;

			Matrix.Translate(matrix, position.PositionWorld);
			Matrix.Multiply(matrix, position.RotationMatrixWorld);
			Matrix.Translate(matrix, position.PositionLocal);
			Matrix.Multiply(matrix, position.RotationMatrixLocal);
			Matrix.Scale(matrix, scl);

			// Line breaks are removed from the name so the Object header stays on one line.
			sw.WriteLine("Object \"" + objName.Replace("\n", null) + "\" {");
			sw.WriteLine("\tdepth " + depth);
			sw.WriteLine("\tscale {0} {1} {2}", scl[0], scl[1], scl[2]);
			sw.WriteLine("\trotation {0} {1} {2}", hpb[0], hpb[1], hpb[2]);
			sw.WriteLine("\ttranslation {0} {1} {2}", loc[0], loc[1], loc[2]);
			// Visible models are written as 15 and hidden ones as 0. The loader hides a model only
			// on 0.
			sw.WriteLine("\tvisible {0}", (model.Visible ? 0xf : 0x0));

			if (model is MeshModel)
			{
				MeshModel mesh = (MeshModel)model;
				if (mesh.mesh != null)
				{
					sw.WriteLine("\tshading {0}",
						(mesh.mesh.ShadingModel == ShadingModel.Flat ? 0 : 1));
				}
				if (mesh.mesh != null) sw.WriteLine("\tfacet {0}", mesh.mesh.SmoothingAngle);

				// Vertices are written after being transformed by the accumulated matrix and
				// multiplied by the save scale. Faces refer to the shared material list.
				WriteVertexes(sw, mesh.mesh, matrix, scale);
				WriteFaces(sw, mesh.mesh, allMaterials);
			}

			sw.WriteLine("}");
		}


		/// <summary>
		/// An absent or empty mesh still produces an empty vertex block. For example, with a scale
		/// of 0.5 and an identity matrix, the vertex (2, 4, 6) is written as 1 2 3.
		/// </summary>
		private static void WriteVertexes(StreamWriter sw, Mesh mesh, float[] matrixStac, float scale)
		{
			if (mesh == null || mesh.Vertexes.Count == 0)
			{
				sw.WriteLine("\tvertex 0 {");
				sw.WriteLine("\t}");
				return;
			}

			sw.WriteLine("\tvertex " + mesh.Vertexes.Count + " {");
			for (int i = 0; i < mesh.Vertexes.Count; i++)
			{
				float[] pos = Matrix.GetTransformedCoord(
					mesh.Vertexes[i], matrixStac);

				sw.WriteLine("\t\t {0} {1} {2}", pos[0] * scale, pos[1] * scale, pos[2] * scale);
			}
			sw.WriteLine("\t}");
		}	// *** WriteVertexes ***

		private static void WriteFaces(StreamWriter sw, Mesh mesh, List<Material> materials)
		{
			// A null mesh or a null primitive list produces an empty face block.
			if (mesh == null || mesh.Primitives == null)
			{
				sw.WriteLine("\tface 0 {");
				sw.WriteLine("\t}");
				return;
			}

			sw.WriteLine("\tface " + mesh.Primitives.Count + " {");
			// materialIndexes maps each mesh-local material index to its position in the file's
			// Material chunk, so a face's M() refers to the shared list.
			int[] materialIndexes = new int[mesh.Materials.Count];
			for (int i = 0; i < mesh.Materials.Count; i++)
				materialIndexes[i] = materials.IndexOf(mesh.Materials[i]);

			for (int i = 0; i < mesh.Primitives.Count; i++)
			{
				Primitive prim = mesh.Primitives[i];

				int matCount = materials.Count;
				int vertCount = prim.vertexIndex.Length;

				// Vertex order is reversed on output, which undoes the reversal ParsePrimitiveLine
				// applies on input. Only faces with one to four vertices get V() and M() entries.
				switch (vertCount)
				{
					case 1:
						sw.Write("\t\t{0} V({1}) M({2})",
							prim.vertexIndex.Length,
							prim.vertexIndex[0],
							materialIndexes[prim.material]);
						break;

					case 2:
						sw.Write("\t\t{0} V({1} {2}) M({3})",
							prim.vertexIndex.Length,
							prim.vertexIndex[1], prim.vertexIndex[0],
							materialIndexes[prim.material]);
						break;

					case 3:
						sw.Write("\t\t{0} V({1} {2} {3}) M({4})",
							prim.vertexIndex.Length,
							prim.vertexIndex[2], prim.vertexIndex[1], prim.vertexIndex[0],
							materialIndexes[prim.material]);
						break;

					case 4:
						sw.Write("\t\t{0} V({1} {2} {3} {4}) M({5})",
							prim.vertexIndex.Length,
							prim.vertexIndex[3], prim.vertexIndex[2], prim.vertexIndex[1], prim.vertexIndex[0],
							materialIndexes[prim.material]);
						break;
				}

				// UV pairs are written from last to first with v flipped back to 1 - v, the
				// reverse of the conversion used when loading.
				if (prim.uv != null)
				{
					sw.Write(" UV({0} {1}", prim.uv[prim.uv.Length - 1][0],
						(1.0f - prim.uv[prim.uv.Length - 1][1]));
					for (int u = prim.uv.Length - 2; u >= 0; u--)
					{
						sw.Write(" {0} {1}", prim.uv[u][0], (1.0f - prim.uv[u][1]));
					}
					sw.Write(")");
				}

				if (prim.vertexColor != null)
				{
					// Colors are packed back with red in the low byte. Each component is scaled to
					// the 0 to 255 range and truncated, so 0.5 becomes 127.
					UInt32 rgba = (UInt32)(prim.vertexColor[prim.vertexColor.Length - 1][0] * 255) +
						((UInt32)(prim.vertexColor[prim.vertexColor.Length - 1][1] * 255) << 8) +
						((UInt32)(prim.vertexColor[prim.vertexColor.Length - 1][2] * 255) << 16) +
						((UInt32)(prim.vertexColor[prim.vertexColor.Length - 1][3] * 255) << 24);

					sw.Write(" COL(" + rgba);
					for (int u = prim.vertexColor.Length - 2; u >= 0; u--)
					{
						rgba = (UInt32)(prim.vertexColor[u][0] * 255) +
							((UInt32)(prim.vertexColor[u][1] * 255) << 8) +
							((UInt32)(prim.vertexColor[u][2] * 255) << 16) +
							((UInt32)(prim.vertexColor[u][3] * 255) << 24);
						sw.Write(" " + rgba);
					}
					sw.Write(")");
				}
				sw.Write("\r\n");
			}
			sw.WriteLine("\t}");
		}	// *** WriteFaces ***

		/// <summary>
		/// Collects this mesh's materials, then each MeshModel child's collection, skipping child
		/// materials already present when compared with ==. Duplicates within this node's own list
		/// are kept.
		/// </summary>
		public List<Material> GetAllMaterials()
		{
			List<Material> matList = new List<Material>();

			if (this.mesh != null && this.mesh.Materials != null)
				matList.AddRange(this.mesh.Materials);

			for (int i = 0; i < Children.Count; i++)
			{
				if (this.Children[i] is MeshModel)
				{
					MeshModel model = (MeshModel)this.Children[i];

					List<Material> mts = model.GetAllMaterials();
					for (int j = 0; j < mts.Count; j++)
					{
						bool isDup = false;
						for (int k = 0; k < matList.Count; k++)
						{
							if (mts[j] == matList[k])
							{
								isDup = true;
								break;
							}
						}
						if (!isDup)
						{
							matList.Add(mts[j]);
						}
					}
				}
			}

			return matList;
		}

		/// <summary>
		/// Returns the distinct textures of all materials in the tree, in first-seen order.
		/// Untextured materials are passed over.
		/// </summary>
		public List<Texture2D> GetAllTextures()
		{
			List<Material> allMats = this.GetAllMaterials();
			List<Texture2D> texList = new List<Texture2D>();

			foreach (Material mat in allMats)
			{
				if (mat.texture != null && (!texList.Contains(mat.texture)))
				{
					texList.Add(mat.texture);
				}
			}

			return texList;
		}


		/// <summary>
		/// Clones through the base class and then gives the copy its own cloned mesh. A null mesh
		/// stays null.
		/// </summary>
		public override object Clone()
		{
			MeshModel model = (MeshModel)base.Clone();

			if (this.mesh != null)
			{
				model.mesh = (Mesh)this.mesh.Clone();
			}

			return model;
		}

		/// <summary>
		/// Lets the base class decide whether children are cloned, then replaces the copy's mesh
		/// with a clone of this one.
		/// </summary>
		public override Model Clone(bool cloneChildren)
		{
			MeshModel model = (MeshModel)base.Clone(cloneChildren);
			if (this.mesh != null)
				model.mesh = (Mesh)this.mesh.Clone();

			return model;
		}

		/// <summary>
		/// モデルを複製します。
		/// </summary>
		/// <param name="cloneChildren">子オブジェクトも複製するか否かを指定する値。</param>
		/// <param name="cloneMesh">メッシュを複製するか否かを指定する値。</param>
		/// <returns>複製されたオブジェクト。</returns>
		public Model Clone(bool cloneChildren, bool cloneMesh)
		{
			// With cloneChildren, the base is cloned without children, and each Children entry of
			// the copy at the same index is set to a clone of the matching child. MeshModel
			// children recurse through this overload, so cloneMesh applies at every level. With
			// cloneMesh false, the copy shares this model's Mesh instance, so geometry and display
			// settings changed through one show in both.
			MeshModel model;

			if (cloneChildren)
			{
				model = (MeshModel)base.Clone(false);
				for (int i = 0; i < this.Children.Count; i++)
				{
					if (this.Children[i] is MeshModel)
						model.Children[i] = ((MeshModel)this.Children[i]).Clone(cloneChildren, cloneMesh);
					else
						model.Children[i] = this.Children[i].Clone(cloneChildren);
				}
			}
			else
			{
				model = (MeshModel)base.Clone(cloneChildren);
			}

			if (cloneMesh)
			{
				if (this.mesh != null)
					model.mesh = (Mesh)this.mesh.Clone();
			}
			else
			{
				model.mesh = this.mesh;
			}

			return model;
		}
	}
}
