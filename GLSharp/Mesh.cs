/*
 * Stores a polygon mesh as a shared vertex list plus a list of primitives that index into it, and
 * draws it with immediate-mode OpenGL. Each primitive has one to four corners (point, line,
 * triangle or quad), a material index, and optional per-corner normals, UVs and colours that stay
 * aligned with its corner order. GenNormals fills the face and corner normals that DrawFlat and
 * DrawSmooth later read. The editing methods (flip, back face, mirror, translate, scale,
 * transform) rewrite vertices and primitives in place. Draw chooses among face, depth-only,
 * wireframe, point and normal passes from the public flags, and the wireframe and point passes
 * reuse the face drawers under a different polygon mode. Vertex positions reach OpenGL either from
 * the list, one glVertex per corner, or through glArrayElement on a VertexArray whose data is a
 * snapshot that must be rebuilt after list edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using GL = OpenTK.Graphics.OpenGL.GL;
using OpenTK;

namespace GLSharp
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Mesh : ICloneable
    {
        /// <summary>
        /// Each entry is one vertex, and code here reads its components 0, 1 and 2 as x, y and z.
        /// Primitives refer to vertices by their position in this list, so inserting, removing or
        /// reordering entries changes the meaning of every stored index. The Vertexes getter hands
        /// out this same list, so callers fill and edit it directly.
        /// </summary>
        private List<float[]> vertexes = new List<float[]>();
        public List<float[]> Vertexes
        {
            get { return vertexes; }
        }
        /// <summary>
        /// Null until CreateVertexArray, CreateVertexBuffer or the setter supplies one. The face
        /// drawers use it whenever useVertexArray is set, and Mirror reads and replaces its Data in
        /// pointer mode.
        /// </summary>
        private VertexArray vertexArray;
        public VertexArray VertexArray
        {
            get { return vertexArray; }
            set { vertexArray = value; }
        }

        /// <summary>
        /// VertexList feeds positions from the vertexes list. VertexPointer and VertexBuffer both
        /// draw through glArrayElement and differ only in whether the drawers call SetPointer or
        /// SetBuffer on vertexArray before drawing.
        /// </summary>
        public enum VertexDataMode { VertexList, VertexPointer, VertexBuffer };
        /// <summary>
        /// Changed only through VertexDataSource, which keeps useVertexArray in step. The initial
        /// VertexList value matches the initial false of useVertexArray.
        /// </summary>
        VertexDataMode vertexDataMode = VertexDataMode.VertexList;
        /// <summary>
        /// Pointer and buffer modes draw through glArrayElement on vertexArray. List mode calls
        /// glVertex per index from the vertex list.
        /// </summary>
        public VertexDataMode VertexDataSource
        {
            get { return vertexDataMode; }
            set
            {
                vertexDataMode = value;
                // Any value other than the two array modes, including VertexList, turns the array
                // path off.
                switch (vertexDataMode)
                {
                    case VertexDataMode.VertexPointer:
                    case VertexDataMode.VertexBuffer:
                        useVertexArray = true;
                        break;
                    case VertexDataMode.VertexList:
                    default:
                        useVertexArray = false;
                        break;
                }
            }
        }
        /// <summary>
        /// Derived from vertexDataMode and never set on its own. Every face drawer reads it once at
        /// the start to pick glArrayElement or the list-reading glVertex as its per-corner position
        /// call.
        /// </summary>
        private bool useVertexArray = false;
        /// <summary>
        /// Primitives refer to entries here by index. An index outside 0..Count-1, for example a
        /// negative one, resolves to no material in _CheckMaterial, and such primitives draw with
        /// whatever GL material state is current.
        /// </summary>
        private List<Material> materials = new List<Material>();
        public List<Material> Materials
        {
            get { return materials; }
        }

        /// <summary>
        /// Drawing order follows list order. The face drawers put consecutive primitives with the
        /// same material and corner count into one Begin/End batch, so sorting with SortPrimitives
        /// reduces state changes and batches.
        /// </summary>
        private List<Primitive> primitives = new List<Primitive>();
        public List<Primitive> Primitives
        {
            get { return primitives; }
        }

        // smoothingAngle : degree
        float smoothingAngle = 59.5f;
        /// <summary>
        /// Precomputed cosine of the default 59.5 degree smoothing angle, about 0.5075. It must
        /// stay equal to Math.Cos of smoothingAngle, because GenNormals compares against this bound
        /// and never reads the angle itself.
        /// </summary>
        float smoothingBound = (float)Math.Cos(59.5 * Math.PI / 180.0);
        public float SmoothingAngle
        {
            get { return smoothingAngle; }
            set
            {
                smoothingAngle = value;
                // Both fields are updated together so the bound always matches the angle. Example:
                // 90 degrees gives a bound of about 0, so faces meeting at less than a right angle
                // are smoothed; 0 degrees gives 1, so no pair is ever smoothed.
                smoothingBound = (float)Math.Cos(value * Math.PI / 180.0);
            }
        }
        /// <summary>
        /// Read-only, so the cosine can change only through SmoothingAngle. GenNormals reads it
        /// once per call.
        /// </summary>
        public float SmoothingBound { get { return smoothingBound; } }

        /// <summary>
        /// Draw, DrawWireFrame and DrawVertexes pick the smooth drawers when this is Smooth and the
        /// flat drawers for any other value. With the default Flat, every triangle and quad needs a
        /// face normal before drawing.
        /// </summary>
        ShadingModel shadingModel = ShadingModel.Flat;
        public ShadingModel ShadingModel
        {
            get { return shadingModel; }
            set { shadingModel = value; }
        }

        /// <summary>
        /// Not kept current automatically. Vertex edits here leave it unchanged, and only
        /// MeasureAABB rebuilds it from the list. MemberwiseClone in Clone copies the reference, so
        /// a clone starts with the same AABB object.
        /// </summary>
        AABB aabb = new AABB();
        public AABB AABB
        {
            get { return aabb; }
            set { aabb = value; }
        }

        /// <summary>
        /// lineWidth is applied to two-corner primitives in the face drawers and
        /// wireframe-with-lines drawers. pointSize is applied to one-corner primitives and to lines
        /// drawn as points.
        /// </summary>
        public float lineWidth = 1.0f;
        public float pointSize = 4f;

        /// <summary>
        /// Read only by Draw, which calls DrawWireFrame after the face pass when this is true and
        /// also enables polygon offset for the faces.
        /// </summary>
        public bool showWireFrame = false;
        public float wireframeLineWidth = 1.0f;
        /// <summary>
        /// Starts as the shared static default, so changing this material's properties changes
        /// every mesh still using it. Clone gives each clone its own copy of the material. The
        /// static field is initialised before any instance exists, so this initialiser never sees
        /// null.
        /// </summary>
        public Material wireframeMaterial = DefaultWireframeMaterial;
        public bool wireframeLighting = false;
        public static Material DefaultWireframeMaterial = new Material("Default wireframe material", 0.0f, 1.0f, 0.0f, 1.0f);
        /// <summary>
        /// Used three ways. In Draw, with showFaces off, it triggers a depth-only pass so overlays
        /// behind the surface are hidden. In DrawWireFrame and DrawVertexes it turns on back-face
        /// culling.
        /// </summary>
        public bool hiddenByFaces = false;
        /// <summary>
        /// True draws the wireframe through DrawSmooth or DrawFlat, each primitive with its own
        /// material. False uses wireframeMaterial for all primitives through the WithAMaterial
        /// drawers.
        /// </summary>
        public bool wireframeUseFaceMaterial = false;

        /// <summary>
        /// Read by Draw, which calls DrawVertexes after the face and wireframe passes.
        /// vertexPointSize is set as the GL point size before the faces are drawn in Point polygon
        /// mode.
        /// </summary>
        public bool showVertexPoints = false;
        public float vertexPointSize = 4f;

        /// <summary>
        /// Starts as the shared static default, like wireframeMaterial. It is used when
        /// vertexPointsUseFaceMaterial is false.
        /// </summary>
        public Material vertexMaterial = DefaultVertexMaterial;
        public static Material DefaultVertexMaterial = new Material("Vertex", Color.Blue, 1.0f);
        /// <summary>
        /// Chooses between the per-primitive material drawers and the single vertexMaterial
        /// drawers, like wireframeUseFaceMaterial does for the wireframe.
        /// </summary>
        public bool vertexPointsUseFaceMaterial = false;
        /// <summary>
        /// DrawVertexes enables or disables GL lighting from this flag under a pushed LightingBit,
        /// so the setting ends with the call.
        /// </summary>
        public bool vertexPointsLighting = false;

        /// <summary>
        /// vertexNormalLength scales each drawn normal segment and vertexNormalWidth is the GL line
        /// width for them. Both are used only in DrawVertexNormals.
        /// </summary>
        public bool showVertexNormals = false;
        public float vertexNormalLength = 1f;
        public float vertexNormalWidth = 1f;
        /// <summary>
        /// Applied once before all vertex normal segments are drawn.
        /// </summary>
        public Material vertexNormalMaterial = DefaultVertexNormalMaterial;
        public static Material DefaultVertexNormalMaterial = new Material("VertexNormal", Color.Orange, 1.0f);


        /// <summary>
        /// faceNormalLength scales the segment drawn from each face's start point, and
        /// faceNormalWidth is the line width used in DrawFaceNormals.
        /// </summary>
        public bool showFaceNormals = false;
        public float faceNormalLength = 1.0f;
        public float faceNormalWidth = 1.0f;
        /// <summary>
        /// Unlike the other overlay materials, this one is created per instance rather than shared
        /// through a static default.
        /// </summary>
        public Material faceNormalMaterial = new Material("FaceNormal", Color.Crimson, 1.0f);

        /// <summary>
        /// When false, Draw skips the lit face pass. It may still draw a depth-only pass when
        /// hiddenByFaces is set.
        /// </summary>
        public bool showFaces = true;

        /// <summary>
        /// Passed to GL.PolygonOffset in Draw as factor first, then units, only while the wireframe
        /// or vertex points will also be drawn.
        /// </summary>
        public float polygonOffsetUnits = 0.5f;
        public float polygonOffsetFactor = 0.5f;

        /// <summary>
        /// True only for the duration of DrawVertexes. The face drawers check it to emit two-corner
        /// primitives as GL points instead of lines.
        /// </summary>
        private bool lineAsPoints = false;

        /// <summary>
        /// Used only for the depth-only pass in Draw. Its colour values never reach the image,
        /// because colour writes are masked during that pass.
        /// </summary>
        private static readonly Material clearMaterial = new Material("Dummy Clear", 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 1f);

        // 頂点配列内の要素を使用して図形プリミティブを描画する関数
        delegate void VertexArrayElementFunc(int index);
        /// <summary>
        /// Wraps GL.ArrayElement so the drawers can call array positions and list positions through
        /// one delegate type.
        /// </summary>
        VertexArrayElementFunc glArrayElement = new VertexArrayElementFunc(GL.ArrayElement);

        /// <summary>
        /// The list-mode drawer reads vertexes[index] directly, so it needs no array sized to the
        /// vertex count.
        /// </summary>
        public Mesh() 
        {
            // 配列ではなく頂点の配列(リスト)から描画する時のメソッド
            // 使用しない頂点の配列は頂点数が配列の長さになっていないので、
            // 配列であると想定した描画を行うと配列外アクセスでエラーがでる。
            glVertex3fvFunc = new VertexArrayElementFunc(glVertex);
        }

        /// <summary>
        /// Copies only the first three components of each vertex into an N by 3 array. Later edits
        /// to the list are not reflected in the result.
        /// </summary>
        private float[,] VertexListToVertexArray()
        {
            // An empty list gives a 0 by 3 array.
            int nVertex = vertexes.Count;
            // Only components 0 to 2 are copied, so extra values in a vertex array are dropped. A
            // vertex with fewer than three values throws an index exception here.
            float[,] arr = new float[nVertex, 3];
            for (int i = 0; i < nVertex; i++)
            {
                float[] vertex = vertexes[i];
                arr[i, 0] = vertex[0];
                arr[i, 1] = vertex[1];
                arr[i, 2] = vertex[2];
            }
            return arr;
        }

        /// <summary>
        /// Replaces the array data with a snapshot of the current vertex list. The snapshot must be
        /// taken again after any vertex changes.
        /// </summary>
        public void CreateVertexArray()
        {
            int nVertex = vertexes.Count;
            // An existing VertexArray object is reused and only its Data is replaced, so other
            // references to this object see the new snapshot.
            if (vertexArray == null)
            {
                vertexArray = new VertexArray();
            }
            vertexArray.Data = VertexListToVertexArray();
        }

        /// <summary>
        /// Uploads the existing array data when present, otherwise a fresh snapshot of the list.
        /// </summary>
        public void CreateVertexBuffer(BufferUsageHint usage)
        {
            if(vertexArray == null){
                vertexArray = new VertexArray();
            }
            // Existing Data is uploaded as it is, even if the list changed after the last
            // CreateVertexArray. Call CreateVertexArray first to upload the current list.
            if (vertexArray.Data != null)
            {
                vertexArray.CreateBufferObject(usage);
            }
            else
            {
                vertexArray.CreateBufferObject(VertexListToVertexArray(), usage);
            }
            // The array buffer is unbound afterwards so later client-side array calls do not read
            // from this buffer.
            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
        }

        //***************function  Mesh::GenNormals****************************
        // *description: 面法線と頂点法線を計算する。
        //               隣合う三角ポリゴンのうち面法線同士の内積の角度が
        //               smoothingAngle以下ならば法線ベクトルを平均したものを
        //               頂点法線ベクトルにする
        // ![nVertex]  nVertex = number of vertex;
        // ![nPrimitive] nPrimitive = number of primitive;
        //*********************************************************************
        public void GenNormals()
        {
            // With an empty primitive list this passes 0..-1, and the range overload returns early
            // anyway.
            GenNormals(0, primitives.Count - 1);
        }
        /// <summary>
        /// Computes face and vertex normals for primitives from..to, both ends inclusive. Only
        /// primitives in that range are counted as neighbours when averaging, so faces outside the
        /// range never blend into it.
        /// </summary>
        public void GenNormals(int from, int to)
        {
            // The bound is read once, so a change to SmoothingAngle during the run has no effect
            // until the next call.
            float smoothingBound = this.SmoothingBound;
            // With no vertices or no primitives there is nothing to index, and the method returns
            // before any primitive is touched.
            if (vertexes.Count == 0) return;
            if (primitives.Count == 0) return;
            // These counters are reused across all the passes below: face normals, connection
            // counting, connection filling, neighbour blending and normalisation.
            int s, v, k;
            // 面法線を計算する。
            for (s = from; s <= to; s++)
            {
                if (primitives[s].vertexIndex.Length == 3)
                {
                    // A triangle gets its face normal from its three corners and a fresh zeroed
                    // vertex normal per corner. The zeros are needed because the averaging below
                    // adds into these arrays.
                    primitives[s].faceNormal = Vector.FaceNormal(
                        vertexes[primitives[s].vertexIndex[0]],
                        vertexes[primitives[s].vertexIndex[1]],
                        vertexes[primitives[s].vertexIndex[2]]);
                    // フラットで描画してスムースで描画しない場合メモリが無駄
                    primitives[s].vertexNormal = new float[3][];
                    for (v = 0; v < 3; v++)
                    {
                        primitives[s].vertexNormal[v] = new float[] { 0, 0, 0 };
                    }
                }
                else if (primitives[s].vertexIndex.Length == 4)
                {
                    // A quad's face normal is taken from all four corners. Its vertex normals are
                    // reset to zero like a triangle's.
                    primitives[s].faceNormal = Vector.FaceNormal(
                        vertexes[primitives[s].vertexIndex[0]],
                        vertexes[primitives[s].vertexIndex[1]],
                        vertexes[primitives[s].vertexIndex[2]],
                        vertexes[primitives[s].vertexIndex[3]]);
                    primitives[s].vertexNormal = new float[4][];
                    for (v = 0; v < 4; v++)
                    {
                        primitives[s].vertexNormal[v] = new float[] { 0, 0, 0 };
                    }
                }
                else
                {
                    // Points, lines and polygons with more than four corners get a zero face
                    // normal. Their vertexNormal arrays are left as they were.
                    primitives[s].faceNormal = new float[] { 0, 0, 0 };
                }
            }
            // 頂点が使われているプリミティブのリストを用意する。
            // 配列の配列
            int[][] vpConnect = new int[vertexes.Count][];
            // 配列の長さ
            int[] vpConnectLen = new int[vertexes.Count];
            // The next two passes build, for each vertex, the list of primitives in the range that
            // use it. Example: triangles 0 = (0,1,2) and 1 = (2,1,3) give counts [1,2,2,1], and
            // vertex 1's list becomes {0,1}.
            int vertex;

            // appendPosにアクセスする配列の長さを得る。
            for (s = from; s <= to; s++)
                for (k = 0; k < primitives[s].vertexIndex.Length; k++)
                {
                    // Every index must be a valid position in vertexes, or the counting array
                    // access throws. Points and lines are skipped by the test that follows, so
                    // they never act as neighbours.
                    vertex = primitives[s].vertexIndex[k];
                    // A vertex used twice in one primitive is counted twice here, and it is stored
                    // twice in the fill pass, so the counts stay consistent.
                    if (primitives[s].vertexIndex.Length >= 3) vpConnectLen[vertex]++;
                }
            // 配列の長さを確保する。
            for (v = 0; v < vpConnect.Length; v++)
            {
                // 配列を確保する。vertexには配列番号が入る
                vpConnect[v] = new int[vpConnectLen[v]];
                // The count is reset to zero so it can serve as the write cursor for the fill
                // pass. Without the reset, the fill would start at the end of each array.
                vpConnectLen[v] = 0;
            }
            // 使用頂点のリストを記録する配列の用意が出来たら今度は
            // それに頂点情報を入れる。
            // 予め配列を確保する作業が必要なのが手間だけど、
            // 軽い処理だと思って書いたコードでは実行速度に差が出なかった。
            int p, vpIndex, j, lastIndex;
            // After this pass, vpConnectLen[v] again equals the count from the counting pass, and
            // each vertex's list holds primitive indices in ascending order.
            for (p = from; p <= to; p++)
            {
                vpIndex = primitives[p].vertexIndex.Length;
                // Like the counting pass above, only primitives with three or more corners are
                // stored, so every slot is filled.
                if (vpIndex >= 3)
                {
                    for (k = 0; k < vpIndex; k++)
                    {
                        j = primitives[p].vertexIndex[k];
                        vpConnect[j][vpConnectLen[j]++] = p;
                    }
                }
            }

            // 面法線のなす角が閾値以下ならば法線ベクトルを平均する。
            // ここでは面法線同士のなす角で判定しているが、
            // 面法線と頂点法線で判定する方が良い結果が出るかも知れない。

            int index;
            // The dot product of two face normals is compared with the cosine bound. For unit
            // normals it is the cosine of the angle between the faces. Example: faces 45 degrees
            // apart give about 0.707, which exceeds the default bound of about 0.5075, so they are
            // blended.
            float prod;
            Primitive prim1, prim2;
            int p1, p2;
            // 頂点が使われているプリミティブについてループ
            for (v = 0; v < vpConnect.Length; v++)
            {
                // ある頂点が使われているプリミティブごとに法線の比較を行う
                for (s = 0; s < vpConnect[v].Length; s++)
                {
                    // 現在注目している法線ベクトルが属するプリミティブ
                    index = vpConnect[v][s];
                    prim1 = primitives[index];
                    // p starts after s, so each unordered pair sharing vertex v is compared once,
                    // and both sides receive the other's normal. Example: three faces around v
                    // give the pairs (0,1), (0,2) and (1,2).
                    for (p = s + 1; p < vpConnect[v].Length; p++)
                    {
                        // 比較に用いるプリミティブ
                        prim2 = primitives[vpConnect[v][p]];
                        // 面法線のなす角を計算する。
                        prod = Vector.Dot(prim1.faceNormal, prim2.faceNormal);
                        // 面法線のなす角が閾値以下ならば法線とベクトルを平均する。
                        if (prod > smoothingBound)
                        {
                            // 法線ベクトルを平均する。
                            // prim1側
                            for (p1 = 0; p1 < prim1.vertexIndex.Length; p1++)
                            {
                                // A primitive may use the same vertex at more than one corner, so
                                // every matching corner receives the neighbour's normal.
                                if (prim1.vertexIndex[p1] == v)
                                {
                                    // Only the corners that sit at v receive the neighbour's
                                    // normal. A face's other corners are handled when the outer
                                    // loop reaches their own vertices.
                                    prim1.vertexNormal[p1][0] += prim2.faceNormal[0];
                                    prim1.vertexNormal[p1][1] += prim2.faceNormal[1];
                                    prim1.vertexNormal[p1][2] += prim2.faceNormal[2];
                                }
                            }
                            // prim2側
                            for (p2 = 0; p2 < prim2.vertexIndex.Length; p2++)
                            {
                                // The same rule as for prim1, in the other direction, keeps the
                                // blend symmetric.
                                if (prim2.vertexIndex[p2] == v)
                                {
                                    prim2.vertexNormal[p2][0] += prim1.faceNormal[0];
                                    prim2.vertexNormal[p2][1] += prim1.faceNormal[1];
                                    prim2.vertexNormal[p2][2] += prim1.faceNormal[2];
                                }
                            }
                        }// if (prod > smth_cos)
                    }// for (p=s+1;p<vp_connect_len[j];p++)
                }// for(i = 0;i<vp_connect_len[j]-1;i++)
            }// for(j=0;j<v_num;j++)
            // 頂点法線ベクトルの正規化
            for (s = from; s <= to; s++)
            {
                if (primitives[s].vertexIndex.Length >= 3)
                {
                    prim1 = primitives[s];
                    for (v = 0; v < prim1.vertexNormal.Length; v++)
                    {
                        // The length is measured before the primitive's own face normal is added.
                        // When no neighbour contributed, it is 0 and normalising is skipped, so
                        // the result is exactly the face normal.
                        prod = Vector.Length2(prim1.vertexNormal[v]);
                        // The own face normal is always added, so every corner normal includes its
                        // own face plus the blended neighbours.
                        prim1.vertexNormal[v][0] += prim1.faceNormal[0];
                        prim1.vertexNormal[v][1] += prim1.faceNormal[1];
                        prim1.vertexNormal[v][2] += prim1.faceNormal[2];
                        if (prod != 0)
                        {
                            // Example with SmoothingAngle 100 (bound about -0.17): faces with
                            // normals (0,0,1) and (0,1,0) have dot 0, so they are blended. The
                            // shared corner of the first face sums to (0,1,0), then (0,1,1) after
                            // its own normal is added, and normalises to about (0, 0.707, 0.707).
                            Vector.Normalize(prim1.vertexNormal[v]);
                        }
                    }
                }
            }
        }// end of function Mesh::GenNormals

        //***************function  Mesh::FlipFaces ****************************
        // *description: primitiveの頂点のインデックスをすべて逆順にし、面法線も反転する。
        //               頂点法線は守らない。子供の座標系でこのメソッドを使うと、
        //               不整合が生じるので使わない方が良い。
        //*********************************************************************
        public void FlipFaces(int from, int to)
        {
            // Unlike the overload that takes a direction, this flips every primitive in the range
            // without any test. from and to are both inclusive.
            if (vertexes.Count == 0) return;
            if (primitives.Count == 0) return;
            for (int p = from; p <= to; p++)
            {
                switch (primitives[p].vertexIndex.Length)
                {
                    // Only triangles and quads match a case. Points, lines and larger polygons
                    // pass through the switch unchanged.
                    case 3:
                        // 頂点インデックス
                        Array.Reverse(primitives[p].vertexIndex);

                        // 面法線
                        if (primitives[p].faceNormal != null)
                        {
                            // The stored face normal is negated in place, not recomputed. A
                            // primitive without one keeps null.
                            Vector.Scale(primitives[p].faceNormal, -1);
                        }
                        // 頂点法線
                        if (primitives[p].vertexNormal != null)
                        {
                            // Vertex normals are reordered to follow their corners and negated to
                            // point to the new front side.
                            Array.Reverse(primitives[p].vertexNormal);
                            for (int j = 0; j < 3; j++)
                            {
                                Vector.Scale(primitives[p].vertexNormal[j], -1);
                            }
                        }
                        // テクスチャマッピング座標
                        if (primitives[p].uv != null)
                        {
                            // uv and vertexColor are jagged per-corner arrays, so Array.Reverse
                            // moves whole corners and keeps each corner's values together, aligned
                            // with the reversed indices.
                            Array.Reverse(primitives[p].uv);
                        }
                        // 各頂点色
                        if (primitives[p].vertexColor != null)
                        {
                            Array.Reverse(primitives[p].vertexColor);
                        }
                        break;
                    // The same steps as for triangles, applied to four corners.
                    case 4:
                        // 頂点インデックス
                        Array.Reverse(primitives[p].vertexIndex);

                        // 面法線
                        if (primitives[p].faceNormal != null)
                        {
                            Vector.Scale(primitives[p].faceNormal, -1);
                        }
                        // 頂点法線
                        if (primitives[p].vertexNormal != null)
                        {
                            Array.Reverse(primitives[p].vertexNormal);
                            for (int j = 0; j < 4; j++)
                            {
                                Vector.Scale(primitives[p].vertexNormal[j], -1);
                            }
                        }
                        // テクスチャマッピング座標
                        if (primitives[p].uv != null)
                        {
                            Array.Reverse(primitives[p].uv);
                        }
                        // 各頂点色
                        if (primitives[p].vertexColor != null)
                        {
                            Array.Reverse(primitives[p].vertexColor);
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Flips every primitive. With an empty list the range is 0..-1 and nothing happens.
        /// </summary>
        public void FlipFaces()
        {
            // The range is from 0 to the last index, both inclusive.
            FlipFaces(0, primitives.Count - 1);
        }
        // 2007/9/18 方向として与えたベクトルに面法線ベクトルが向いていない場合に
        // 裏返すメソッド
        public void FlipFaces(int from, int to, float[] direction)
        {
            // Normalises the caller's array in place, so the caller sees direction changed to unit
            // length.
            Vector.Normalize(direction);
            // Only reassigned for triangles and quads below. Other corner counts never read it.
            float[] faceNormal = null;
            if (vertexes.Count == 0) return;
            if (primitives.Count == 0) return;
            // from and to are inclusive and must lie within the primitive list.
            for (int p = from; p <= to; p++)
            {
                switch (primitives[p].vertexIndex.Length)
                {
                    case 3:
                        // The test uses a normal recomputed from the vertex positions, not the
                        // stored faceNormal. It works even before GenNormals has run or when the
                        // stored normal is stale.
                        faceNormal = Vector.FaceNormal(
                            vertexes[primitives[p].vertexIndex[0]],
                            vertexes[primitives[p].vertexIndex[1]],
                            vertexes[primitives[p].vertexIndex[2]]
                        );
                        // A negative dot product means the face points more than 90 degrees away
                        // from direction. Perpendicular faces (dot 0) are not flipped.
                        if (Vector.Dot(direction, faceNormal) < 0)
                        {
                            // 頂点インデックス
                            Array.Reverse(primitives[p].vertexIndex);

                            // 面法線
                            if (primitives[p].faceNormal != null)
                            {
                                Vector.Scale(primitives[p].faceNormal, -1);
                            }
                            // 頂点法線
                            if (primitives[p].vertexNormal != null)
                            {
                                Array.Reverse(primitives[p].vertexNormal);
                                for (int j = 0; j < 3; j++)
                                {
                                    Vector.Scale(primitives[p].vertexNormal[j], -1);
                                }
                            }
                            // テクスチャマッピング座標
                            if (primitives[p].uv != null)
                            {
                                Array.Reverse(primitives[p].uv);
                            }
                            // 各頂点色
                            if (primitives[p].vertexColor != null)
                            {
                                Array.Reverse(primitives[p].vertexColor);
                            }
                        }
                        break;
                    case 4:
                        // The quad's test normal is computed from all four corners, like
                        // GenNormals does for quads.
                        faceNormal = Vector.FaceNormal(
                            vertexes[primitives[p].vertexIndex[0]],
                            vertexes[primitives[p].vertexIndex[1]],
                            vertexes[primitives[p].vertexIndex[2]],
                            vertexes[primitives[p].vertexIndex[3]]
                        );
                        // Example: with direction (0,0,1), a face normal (0,0,-1) gives -1 and is
                        // flipped, while (1,0,0) gives 0 and is left alone.
                        if (Vector.Dot(direction, faceNormal) < 0)
                        {
                            // 頂点インデックス
                            Array.Reverse(primitives[p].vertexIndex);

                            // 面法線
                            if (primitives[p].faceNormal != null)
                            {
                                Vector.Scale(primitives[p].faceNormal, -1);
                            }
                            // 頂点法線
                            if (primitives[p].vertexNormal != null)
                            {
                                Array.Reverse(primitives[p].vertexNormal);
                                for (int j = 0; j < 4; j++)
                                {
                                    Vector.Scale(primitives[p].vertexNormal[j], -1);
                                }
                            }
                            // テクスチャマッピング座標
                            if (primitives[p].uv != null)
                            {
                                Array.Reverse(primitives[p].uv);
                            }
                            // 各頂点色
                            if (primitives[p].vertexColor != null)
                            {
                                Array.Reverse(primitives[p].vertexColor);
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Applies the direction test to every primitive in the mesh.
        /// </summary>
        public void FlipFaces(float[] direction)
        {
            // The primitive range is taken when the call is made.
            FlipFaces(0, primitives.Count - 1, direction);
        }
        // primitiveから裏面を作成する
        public void CreateBackFace(int from, int to)
        {
            if (vertexes.Count == 0) return;
            if (primitives.Count == 0) return;

            // Each eligible primitive gets one copy. Points and lines are skipped by the corner
            // count test.
            Primitive originalPrim = null;
            // The loop runs only up to the given to. Copies appended at the end of the list are
            // not processed again in the same call.
            for (int p = from; p <= to; p++)
            {
                originalPrim = primitives[p];
                if (originalPrim.vertexIndex.Length >= 3)
                {
                    Primitive newPrim = new Primitive();
                    // The copy shares the original's material index rather than a copy of the
                    // material.
                    newPrim.material = originalPrim.material;

                    // インデックス確保
                    newPrim.vertexIndex = new int[originalPrim.vertexIndex.Length];
                    // Corners are copied in reverse order so the copy has the opposite winding
                    // from the original.
                    int j = originalPrim.vertexIndex.Length - 1;
                    // j walks the source backwards while k walks the copy forwards. Example:
                    // corners (0,1,2,3) become (3,2,1,0).
                    int k = 0;
                    while (j >= 0)
                    {
                        newPrim.vertexIndex[k] = originalPrim.vertexIndex[j];
                        j--;
                        k++;
                    }

                    if (originalPrim.faceNormal != null)
                    {
                        // The face normal is negated into a new array, so the original primitive
                        // is not modified.
                        newPrim.faceNormal = Vector.GetScaled(primitives[p].faceNormal, -1);
                    }
                    if (originalPrim.vertexNormal != null)
                    {
                        // Vertex normals, UVs and colours are copied only when the source has
                        // them, so a missing array stays null on the copy.
                        newPrim.vertexNormal = new float[originalPrim.vertexNormal.Length][];
                        j = originalPrim.vertexNormal.Length - 1;
                        k = 0;
                        while (j >= 0)
                        {
                            // Vertex normals are both reordered and negated, to match the reversed
                            // corners and the opposite front side.
                            newPrim.vertexNormal[k] = Vector.GetScaled(originalPrim.vertexNormal[j], -1);
                            j--;
                            k++;
                        }
                    }
                    if (originalPrim.uv != null)
                    {
                        // Each UV pair is cloned, so editing the back face's UVs later leaves the
                        // front face unchanged.
                        newPrim.uv = new float[originalPrim.uv.Length][];
                        j = originalPrim.uv.Length - 1;
                        k = 0;
                        while (j >= 0)
                        {
                            // UVs and colours are cloned in reversed order so they stay attached
                            // to the same vertex.
                            newPrim.uv[k] = (float[])originalPrim.uv[j].Clone();
                            j--;
                            k++;
                        }
                    }
                    if (originalPrim.vertexColor != null)
                    {
                        newPrim.vertexColor = new float[originalPrim.vertexColor.Length][];
                        j = originalPrim.vertexColor.Length - 1;
                        k = 0;
                        while (j >= 0)
                        {
                            newPrim.vertexColor[k] = (float[])originalPrim.vertexColor[j].Clone();
                            j--;
                            k++;
                        }
                    }
                    // Each copy goes to the end of the list in the same order as its original.
                    // Example: five triangles and no points or lines give ten primitives, with
                    // copy k at index 5 + k.
                    this.Primitives.Add(newPrim);
                }
            }

        }
        /// <summary>
        /// Creates back faces for every primitive present at the time of the call.
        /// </summary>
        public void CreateBackFace()
        {
            // Primitives appended by this call are not processed again, because the range is fixed
            // before the loop starts.
            this.CreateBackFace(0, this.Primitives.Count - 1);
        }

        /// <summary>
        /// メッシュを鏡写しにする
        /// </summary>
        /// <param name="mirrorAxis">鏡写しにするベクトル</param>
        public void Mirror(Axis mirrorAxis, bool connect, float connectionDistance)
        {
            // mirrorAxis is read as a bit set, so any combination of X, Y and Z can be passed, and
            // each selected axis is mirrored in turn.
            bool mirX = (mirrorAxis & Axis.X) == Axis.X;
            bool mirY = (mirrorAxis & Axis.Y) == Axis.Y;
            bool mirZ = (mirrorAxis & Axis.Z) == Axis.Z;
            // With no axis bit set, the mesh is returned unchanged.
            if (!mirX && !mirY && !mirZ) return;

            // A negative connectionDistance turns the near-plane filter off, and every open edge
            // is a joining candidate. Zero or more limits joining to edges whose endpoints lie
            // within that distance of the plane on an axis.
            bool useRange
                = connectionDistance >= 0f;

            // Stays 0 for an empty list or empty array data. It becomes the first index offset
            // given to MirrorPrimitives.
            int orgNVertex = 0;
            // Captured before any copies are added, so the edge scan below sees only the
            // primitives that existed before mirroring.
            int orgNPrim = primitives.Count;
            int vIndexOffsetX = -1;
            int vIndexOffsetY = -1;
            int vIndexOffsetZ = -1;

            // Vertices are stored according to the current data source. The VertexBuffer mode
            // throws before any vertex or primitive has been changed.
            VertexDataMode vertexDataType = VertexDataSource;
            // Only one of the vertex stores is mirrored. List mode leaves vertexArray alone, and
            // pointer mode leaves the vertexes list alone.
            switch (vertexDataType)
            {
                case VertexDataMode.VertexList:
                    // An empty list adds nothing and leaves the offsets at -1.
                    orgNVertex = vertexes.Count;
                    if (orgNVertex != 0)
                    {
                        // 予め必要な領域を確保しておく
                        int newCapacity = orgNVertex;
                        if (mirX) newCapacity *= 2;
                        if (mirY) newCapacity *= 2;
                        if (mirZ) newCapacity *= 2;
                        // The capacity is reserved for the final count up front: orgNVertex times
                        // 2 for each selected axis.
                        vertexes.Capacity = newCapacity;

                        // Each axis mirrors every vertex present at that point, including copies
                        // made for an earlier axis. Example with 10 original vertices and X and Y
                        // selected: X copies 0..9 to 10..19, then Y copies 0..19 to 20..39. This
                        // gives offsets of 10 for X and 20 for Y.
                        if (mirX)
                        {
                            // 各軸座標の負値の鏡像を作る
                            int length = vertexes.Count;
                            // This offset is the start index of the X copies. The connect step
                            // adds it to an original vertex index to find that vertex's mirror.
                            vIndexOffsetX = length;
                            float[][] add = new float[length][];
                            for (int i = 0; i < length; i++)
                            {
                                float[] p = vertexes[i];
                                // A new array is created for each copy, so later edits to a
                                // mirrored vertex leave its source unchanged. Only three
                                // components are carried over.
                                add[i] = new float[] { p[0] * -1, p[1], p[2] };
                            }
                            // The copies go in with one AddRange after the loop, so the loop's
                            // bound of length never includes vertices added in this step.
                            vertexes.AddRange(add);
                        }

                        if (mirY)
                        {
                            int length = vertexes.Count;
                            vIndexOffsetY = length;
                            float[][] add = new float[length][];
                            for (int i = 0; i < length; i++)
                            {
                                float[] p = vertexes[i];
                                add[i] = new float[] { p[0], p[1] * -1, p[2] };
                            }
                            vertexes.AddRange(add);
                        }
                        if (mirZ)
                        {
                            int length = vertexes.Count;
                            vIndexOffsetZ = length;
                            float[][] add = new float[length][];
                            for (int i = 0; i < length; i++)
                            {
                                float[] p = vertexes[i];
                                add[i] = new float[] { p[0], p[1], p[2] * -1 };
                            }
                            vertexes.AddRange(add);
                        }
                    }
                    break;

                case VertexDataMode.VertexPointer:
                    // Assumes vertexArray is already set, since this mode draws through it.
                    float[,] vArray = vertexArray.Data;
                    if (vArray != null)
                    {
                        // The data is held as a 2D array of N rows by 3 columns.
                        orgNVertex = vArray.GetLength(0);

                        int newLength = orgNVertex;
                        if (mirX) newLength *= 2;
                        if (mirY) newLength *= 2;
                        if (mirZ) newLength *= 2;
                        float[,] resized = new float[newLength, 3];
                        // Array.Copy on two rectangular arrays copies in row-major order, so the
                        // first orgNVertex rows keep their coordinates and the new rows start as
                        // zero.
                        Array.Copy(vArray, resized, vArray.Length);
                        // From here the code writes into the enlarged copy, and the original array
                        // is replaced only at the end of the branch.
                        vArray = resized;

                        int copiedLength = orgNVertex;

                        if (mirX)
                        {
                            for (int i = 0, j = copiedLength; i < copiedLength; i++, j++)
                            {
                                // Rows i and j = i + copiedLength pair an original row with its
                                // mirror. Example: with 10 rows, row 3 goes to row 13 with x
                                // negated.
                                vArray[j, 0] = vArray[i, 0] * -1;
                                vArray[j, 1] = vArray[i, 1];
                                vArray[j, 2] = vArray[i, 2];
                            }
                            // The doubling of copiedLength follows the same rule as the list
                            // branch. Each later axis mirrors all rows written so far.
                            copiedLength *= 2;
                        }

                        if (mirY)
                        {
                            for (int i = 0, j = copiedLength; i < copiedLength; i++, j++)
                            {
                                vArray[j, 0] = vArray[i, 0];
                                vArray[j, 1] = vArray[i, 1] * -1;
                                vArray[j, 2] = vArray[i, 2];
                            }
                            copiedLength *= 2;
                        }
                        if (mirZ)
                        {
                            for (int i = 0, j = copiedLength; i < copiedLength; i++, j++)
                            {
                                vArray[j, 0] = vArray[i, 0];
                                vArray[j, 1] = vArray[i, 1];
                                vArray[j, 2] = vArray[i, 2] * -1;
                            }
                            copiedLength *= 2;
                        }
                        // The array is written back only when there was data. With no data,
                        // orgNVertex stays 0.
                        vertexArray.Data = vArray;
                    }
                    break;

                case VertexDataMode.VertexBuffer:
                    throw new NotImplementedException("Not implemented : Mirroring vertex buffer data of mesh");

            }

            // Starts from the current primitive count, which equals orgNPrim at this point.
            int capacity = primitives.Count;
            if (mirX)
            {
                capacity *= 2;
            }
            if (mirY)
            {
                capacity *= 2;
            }
            if (mirZ)
            {
                capacity *= 2;
            }
            // The primitive capacity is reserved for the final count, which doubles once per
            // selected axis.
            primitives.Capacity = capacity;

            // The offset starts at the original vertex count and is doubled by each
            // MirrorPrimitives call. This reproduces the offsets used for the vertex copies, 10
            // and then 20 in the example above.
            int vertexIndexOffset = orgNVertex;

            // Primitives are mirrored only after all vertex copies exist, because the copies index
            // into the enlarged vertex store.
            if (mirX)
            {
                // The order X, then Y, then Z must match the order used for the vertex copies, or
                // the primitive indices would point to the wrong mirrored vertices.
                MirrorPrimitives(Axis.X, ref vertexIndexOffset);
            }
            // By now vertexIndexOffset has been doubled if X was mirrored, so the Y copies index
            // the second block.
            if (mirY)
            {
                MirrorPrimitives(Axis.Y, ref vertexIndexOffset);
            }
            if (mirZ)
            {
                MirrorPrimitives(Axis.Z, ref vertexIndexOffset);
            }

            // Joining adds quads that bridge each open edge of the original mesh to its mirrored
            // copy, so a half model and its mirror form one closed surface.
            if (connect)
            {
                // 新たに接続を確認した方向軸を調べるためのビット値テーブル
                // 各インデックスが頂点インデックスに対応
                byte[] vertexAxis = null;
                // vertexAxis exists only in range mode. In all mode it stays null and is never
                // indexed, because all short-circuits each test that would read it.
                if (useRange)
                {
                    // One byte of axis bits per original vertex. Only indices below orgNVertex are
                    // ever used to look it up.
                    vertexAxis = new byte[orgNVertex];

                    // ベクトル距離の方向軸チェック
                    float min = -connectionDistance;
                    float max = connectionDistance;
                    if (mirX)
                    {
                        for (int i = 0; i < orgNVertex; i++)
                        {
                            float x = vertexes[i][0];
                            // The test is inclusive. A vertex at exactly plus or minus the
                            // distance counts as near the plane.
                            if (min <= x && x <= max)
                            {
                                vertexAxis[i] |= (byte)Axis.X;
                            }
                        }
                    }
                    if (mirY)
                    {
                        for (int i = 0; i < orgNVertex; i++)
                        {
                            float y = vertexes[i][1];
                            if (min <= y && y <= max)
                            {
                                vertexAxis[i] |= (byte)Axis.Y;
                            }
                        }
                    }
                    if (mirZ)
                    {
                        for (int i = 0; i < orgNVertex; i++)
                        {
                            float z = vertexes[i][2];
                            if (min <= z && z <= max)
                            {
                                vertexAxis[i] |= (byte)Axis.Z;
                            }
                        }
                    }
                }

                // 稜線の接続チェック処理表
                // キー：検索用ポイント、データ：stride[ストライドカウント], connectibleWay[0:0->1、0以外:1->0の方向で接続可能＋2:接続したもの, 接続界面のPrimitiveインデックス, 接続部の頂点インデックス=p1, 接続部の頂点インデックス=p2]
                Dictionary<Point, int[]> chkEdgeCntTbl = new Dictionary<Point, int[]>();
                // True when no distance filter applies. Every triangle and quad then contributes
                // its edges, and every selected axis is tried for each open edge.
                bool all = !useRange;

                // Only the original primitives are scanned. Mirrored copies and new joining quads
                // are appended after orgNPrim and are never inspected here.
                for (int i = 0; i < orgNPrim; i++)
                {
                    // Mirrored copies start at orgNPrim, so only originals are read here.
                    Primitive prim = primitives[i];
                    int[] vIndices = prim.vertexIndex;
                    int vCnt = vIndices.Length;
                    // Points and lines have no closed outline and add no edges.
                    if (vCnt >= 3)
                    {
                        // In range mode, a primitive's edges are collected only when its first two
                        // corners share at least one near-plane axis bit.
                        if (all ||
                            (vertexAxis[vIndices[0]] & vertexAxis[vIndices[1]]) != 0)
                        {
                            // Point is used only as a pair of ints for the unordered edge key
                            // (smaller index, larger index).
                            Point edgeSearchIndex;
                            int vIdx0 = vIndices[0];
                            int vIdx1 = vIndices[1];
                            int connectibleWay;
                            int[] edgeTrackingValues;

                            // The sorted key makes an edge and its reverse match. The direction
                            // flag records which order this primitive used.
                            if (vIdx0 < vIdx1)
                            {
                                edgeSearchIndex = new Point(vIdx0, vIdx1);
                                connectibleWay = 1;
                            }
                            else
                            {
                                edgeSearchIndex = new Point(vIdx1, vIdx0);
                                connectibleWay = -1;
                            }

                            // A later primitive using the same edge, in either direction, only
                            // increments the count at index 0. The first primitive's index and
                            // corner positions are the ones kept.
                            if (chkEdgeCntTbl.TryGetValue(edgeSearchIndex, out edgeTrackingValues))
                            {
                                edgeTrackingValues[0]++; // 通過数設定
                            }
                            else
                            {
                                // キーの生成
                                chkEdgeCntTbl.Add(edgeSearchIndex, new int[] { 
                                    1,              // 通過数  
                                    connectibleWay, // 連結向き
                                    i,              // primitiveインデックス
                                    0,              // vIdx0
                                    1,              // vIdx1
                                });
                            }


                            // 内外の入れ替えは逆に鏡像作った頂点では接続しない方が良くなる
                            vIdx0 = vIndices[1];
                            // The second edge runs from corner 1 to corner 2. The same key and
                            // counting rule apply.
                            vIdx1 = vIndices[2];
                            if (vIdx0 < vIdx1)
                            {
                                edgeSearchIndex = new Point(vIdx0, vIdx1);
                                connectibleWay = 1;
                            }
                            else
                            {
                                edgeSearchIndex = new Point(vIdx1, vIdx0);
                                connectibleWay = -1;
                            }

                            if (chkEdgeCntTbl.TryGetValue(edgeSearchIndex, out edgeTrackingValues))
                            {
                                edgeTrackingValues[0]++; // 通過数設定
                            }
                            else
                            {
                                // キーの生成
                                chkEdgeCntTbl.Add(edgeSearchIndex, new int[] { 
                                    1,              // 通過数  
                                    connectibleWay, // 連結向き
                                    i,              // primitiveインデックス
                                    1,         // vIdx0
                                    2,         // vIdx1
                                });
                            }

                            // A triangle closes with edge 2-0. A quad adds edges 2-3 and 3-0.
                            // Together with 0-1 and 1-2 recorded above, this covers every edge of
                            // the primitive.
                            if (vCnt == 3)
                            {
                                // The closing edge of a triangle runs from corner 2 back to corner
                                // 0.
                                vIdx0 = vIndices[2];
                                vIdx1 = vIndices[0];
                                if (vIdx0 < vIdx1)
                                {
                                    edgeSearchIndex = new Point(vIdx0, vIdx1);
                                }
                                else
                                {
                                    edgeSearchIndex = new Point(vIdx1, vIdx0);
                                }

                                if (chkEdgeCntTbl.TryGetValue(edgeSearchIndex, out edgeTrackingValues))
                                {
                                    edgeTrackingValues[0]++; // 通過数設定
                                }
                                else
                                {
                                    // キーの生成
                                    chkEdgeCntTbl.Add(edgeSearchIndex, new int[] { 
                                    1,              // 通過数  
                                    connectibleWay, // 連結向き
                                    i,              // primitiveインデックス
                                    2,              // vIdx0
                                    0,              // vIdx1
                                });
                                }
                            }
                            else
                            {
                                // Quads have two more edges: corner 2 to 3 here, then 3 back to 0.
                                vIdx0 = vIndices[2];
                                vIdx1 = vIndices[3];
                                if (vIdx0 < vIdx1)
                                {
                                    edgeSearchIndex = new Point(vIdx0, vIdx1);
                                }
                                else
                                {
                                    edgeSearchIndex = new Point(vIdx1, vIdx0);
                                }

                                if (chkEdgeCntTbl.TryGetValue(edgeSearchIndex, out edgeTrackingValues))
                                {
                                    edgeTrackingValues[0]++; // 通過数設定
                                }
                                else
                                {
                                    // キーの生成
                                    chkEdgeCntTbl.Add(edgeSearchIndex, new int[] { 
                                    1,              // 通過数  
                                    connectibleWay, // 連結向き
                                    i,              // primitiveインデックス
                                    2,              // vIdx0
                                    3,              // vIdx1
                                });
                                }


                                // The closing edge of a quad.
                                vIdx0 = vIndices[3];
                                vIdx1 = vIndices[0];
                                if (vIdx0 < vIdx1)
                                {
                                    edgeSearchIndex = new Point(vIdx0, vIdx1);
                                }
                                else
                                {
                                    edgeSearchIndex = new Point(vIdx1, vIdx0);
                                }

                                if (chkEdgeCntTbl.TryGetValue(edgeSearchIndex, out edgeTrackingValues))
                                {
                                    edgeTrackingValues[0]++; // 通過数設定
                                }
                                else
                                {
                                    // キーの生成
                                    chkEdgeCntTbl.Add(edgeSearchIndex, new int[] { 
                                    1,              // 通過数  
                                    connectibleWay, // 連結向き
                                    i,              // primitiveインデックス
                                    3,              // vIdx0
                                    0,              // vIdx1
                                });
                                }
                            }
                        }
                    }
                }

                // Each entry describes one distinct edge of the scanned primitives, with its use
                // count and the first primitive that used it.
                foreach (KeyValuePair<Point, int[]> pair in chkEdgeCntTbl)
                {
                    // Layout: [0] use count, [1] direction flag, [2] primitive index, [3] and [4]
                    // corner positions of the edge's endpoints within that primitive.
                    int[] connTrkGrp = pair.Value;
                    // An edge used by only one collected primitive is an open boundary, and only
                    // these are joined to their mirror image.
                    if (connTrkGrp[0] < 2)
                    {
                        // 値に設定していた元のプリミティブ情報
                        Primitive orgPrim = primitives[connTrkGrp[2]];    // primitive

                        // The corner positions stored in the table are turned back into vertex
                        // indices through the first primitive that used the edge.
                        int[] orgPrimVertexIndex = orgPrim.vertexIndex;
                        // These are corner positions in orgPrim, not vertex indices. The same
                        // positions select that primitive's UVs and colours below.
                        int p0 = connTrkGrp[3];
                        int p1 = connTrkGrp[4];
                            // とりあえず線の接続部は変更されない等しい値を検索キーにしている
                            // 検索キーの座標値を変更しないと変更するかも知れない
                            // Normal,UVのフレームをする前の座標値のまま接続して面が出てくるかどうか調べると良いと思う
                            float[] p0Vertex = vertexes[orgPrimVertexIndex[p0]];
                            float[] p1Vertex = vertexes[orgPrimVertexIndex[p1]];

                            // 面を作る：接続部(p0,p1)、前後の頂点は反転している
                            int cw;
                            // In all mode every selected axis is tried. Otherwise only the axes
                            // whose plane both endpoints are near are tried.
                            if (all)
                                cw = (int)(Axis.X | Axis.Y | Axis.Z);
                            else
                                cw = vertexAxis[orgPrimVertexIndex[p0]] & vertexAxis[orgPrimVertexIndex[p1]];

                            // newPrim is rebuilt for each axis, so one open edge can produce up to
                            // three joining quads, one for each axis that passes its test.
                            Primitive newPrim;
                            float[][] texUVs, vertexColors;
                            // An edge with an endpoint whose coordinate on the mirror axis is
                            // exactly 0 lies partly on the plane, where the mirrored vertex has
                            // the same position. No quad is built for it.
                            if ((mirX) && ((cw & (int)Axis.X) == (int)Axis.X) && p0Vertex[0] != 0 && p1Vertex[0] != 0)
                            {
                                // 面の生成（平面の外と比較しない。回転もさせないほうが良い気がする）
                                newPrim = new Primitive();

                                // The quad runs p1, then p0 on the original side, and then back
                                // along the mirrored copies of p0 and p1. The order is reversed
                                // relative to the original edge, and vIndexOffsetX is the start of
                                // the X copies.
                                newPrim.vertexIndex = new int[]{ 
                                    orgPrimVertexIndex[p1], 
                                    orgPrimVertexIndex[p0], 
                                    vIndexOffsetX + orgPrimVertexIndex[p0],
                                    vIndexOffsetX + orgPrimVertexIndex[p1] 
                                };
                                // New joining quads receive the material, UVs and colours of the
                                // edge's source primitive, but no face or vertex normals. Flat
                                // drawing throws on a null face normal, so GenNormals has to run
                                // before these quads are drawn.
                                newPrim.material = orgPrim.material;
                                // uv is per-corner data in the source primitive, which is why the
                                // table stores corner positions p0 and p1 instead of only vertex
                                // indices.
                                texUVs = orgPrim.uv;
                                if (texUVs != null)
                                {
                                    // The UVs and colours of the mirrored corners repeat those of
                                    // the original corners, because a mirrored vertex shares its
                                    // source's attributes.
                                    newPrim.uv = new float[][]{
                                        (float[])texUVs[p1].Clone(),
                                        (float[])texUVs[p0].Clone(),
                                        (float[])texUVs[p0].Clone(),
                                        (float[])texUVs[p1].Clone()
                                    };
                                }

                                vertexColors = orgPrim.vertexColor;
                                if (vertexColors != null)
                                {
                                    newPrim.vertexColor = new float[][]{
                                        (float[])vertexColors[p1].Clone(),
                                        (float[])vertexColors[p0].Clone(),
                                        (float[])vertexColors[p0].Clone(),
                                        (float[])vertexColors[p1].Clone()
                                    };
                                }

                                // Appended after all mirrored primitives. The original and
                                // mirrored primitives keep their indices.
                                primitives.Add(newPrim);
                            }
                            if (mirY && ((cw & (int)Axis.Y) == (int)Axis.Y) && p0Vertex[1] != 0 && p1Vertex[1] != 0)
                            {
                                newPrim = new Primitive();

                                // Example with 10 originals and X and Y mirrored: vIndexOffsetY is
                                // 20, so an open edge between vertices 3 and 4 is joined to their
                                // Y copies 23 and 24.
                                newPrim.vertexIndex = new int[]{ 
                                    orgPrimVertexIndex[p1], 
                                    orgPrimVertexIndex[p0],
                                    vIndexOffsetY + orgPrimVertexIndex[p0],
                                    vIndexOffsetY + orgPrimVertexIndex[p1] 
                                };
                                newPrim.material = orgPrim.material;
                                texUVs = orgPrim.uv;
                                if (texUVs != null)
                                {
                                    newPrim.uv = new float[][]{
                                        (float[])texUVs[p1].Clone(),
                                        (float[])texUVs[p0].Clone(),
                                        (float[])texUVs[p0].Clone(),
                                        (float[])texUVs[p1].Clone()
                                    };
                                }

                                vertexColors = orgPrim.vertexColor;
                                if (vertexColors != null)
                                {
                                    newPrim.vertexColor = new float[][]{
                                        (float[])vertexColors[p1].Clone(),
                                        (float[])vertexColors[p0].Clone(),
                                        (float[])vertexColors[p0].Clone(),
                                        (float[])vertexColors[p1].Clone()
                                    };
                                }

                                primitives.Add(newPrim);
                            }

                            if (mirZ && ((cw & (int)Axis.Z) == (int)Axis.Z) && p0Vertex[2] != 0 && p1Vertex[2] != 0)
                            {
                                newPrim = new Primitive();

                                // With all three axes and 10 originals, vIndexOffsetZ is 40, after
                                // the 10 X copies and the 20 Y copies.
                                newPrim.vertexIndex = new int[]{ 
                                    orgPrimVertexIndex[p1], 
                                    orgPrimVertexIndex[p0],
                                    vIndexOffsetZ + orgPrimVertexIndex[p0],
                                    vIndexOffsetZ + orgPrimVertexIndex[p1] 
                                };
                                newPrim.material = orgPrim.material;
                                texUVs = orgPrim.uv;
                                if (texUVs != null)
                                {
                                    newPrim.uv = new float[][]{
                                        (float[])texUVs[p1].Clone(),
                                        (float[])texUVs[p0].Clone(),
                                        (float[])texUVs[p0].Clone(),
                                        (float[])texUVs[p1].Clone()
                                    };
                                }

                                vertexColors = orgPrim.vertexColor;
                                if (vertexColors != null)
                                {
                                    newPrim.vertexColor = new float[][]{
                                        (float[])vertexColors[p1].Clone(),
                                        (float[])vertexColors[p0].Clone(),
                                        (float[])vertexColors[p0].Clone(),
                                        (float[])vertexColors[p1].Clone()
                                    };
                                }

                                primitives.Add(newPrim);
                            }
                    }

                }
            }

        }// end of function Mesh::Mirror



        //***************function  Mesh::MirrorPrimitives***********************
        // *description:Precondition  : 頂点リストvertex,プリミティブリスト
        //                primitiveはメンバとして定義されているものとする
        //               Postcondition : 頂点リストvertexとプリミティブリスト
        //                primitiveから鏡像変換した頂点リストvertexとプリミティブ
        //                リストprimitiveが付与される
        //*********************************************************************
        private void MirrorPrimitives(Axis axis, ref int vIndexOffset)
        {
            // vIndex is the coordinate component that the mirror negates in normals: 0 for X, 1
            // for Y, 2 for Z.
            int vIndex;
            switch (axis)
            {
                case Axis.X:
                    vIndex = 0;
                    break;
                case Axis.Y:
                    vIndex = 1;
                    break;
                case Axis.Z:
                    vIndex = 2;
                    break;
                default:
                    // Only single axis values are accepted. A combined flag value throws.
                    throw new ArgumentException("Invalid value.","axis");
            }

            // 変更前の長さ
            int nPrimitive = primitives.Count;

            // 一時的に新しいプリミティブを格納しておく
            Primitive[] addPrimitives = new Primitive[primitives.Count];

            // Copy i goes into addPrimitives[i] and is later appended at nPrimitive + i. Copies
            // from an earlier axis are already in the list, so they are mirrored again here,
            // matching the vertex doubling.
            for (int i = 0, j = nPrimitive; i < nPrimitive; i++, j++)
            {
                // The source primitive is only read. All changes are made on the clone.
                Primitive orgPrim = primitives[i];

                // Each copy is a clone, so the index and normal arrays changed below belong to the
                // copy and not to the original.
                Primitive newPrim = (Primitive)orgPrim.Clone();

                int[]       newVertexNodes  = newPrim.vertexIndex;
                int         numNodes        = newVertexNodes.Length;
                // Normals are adjusted only when the clone has vertex normals. UVs and colours are
                // only reordered.
                bool        haveNormal  = (newPrim.vertexNormal != null);
                switch (numNodes)
                {
                    // Adding the offset moves each corner to the mirrored copy of its vertex.
                    // Example: offset 10 turns vertex 3 into 13, the X copy of vertex 3.
                    case 1:
                        newVertexNodes[0] = newVertexNodes[0] + vIndexOffset;
                        if (haveNormal)
                        {
                            // Mirroring negates only the component along the mirror axis. Example
                            // for X: the normal (0.6, 0.8, 0) becomes (-0.6, 0.8, 0).
                            newPrim.vertexNormal[0][vIndex] = newPrim.vertexNormal[0][vIndex] * -1;
                        }
                        break;
                    case 2:
                        newVertexNodes[0] = newVertexNodes[0] + vIndexOffset;
                        newVertexNodes[1] = newVertexNodes[1] + vIndexOffset;
                        if (haveNormal)
                        {
                            float[][] vertexNormal = newPrim.vertexNormal;
                            vertexNormal[0][vIndex] = vertexNormal[0][vIndex] * -1;
                            vertexNormal[1][vIndex] = vertexNormal[1][vIndex] * -1;
                        }
                        break;
                    case 3:
                        newVertexNodes[0] = newVertexNodes[0] + vIndexOffset;
                        newVertexNodes[1] = newVertexNodes[1] + vIndexOffset;
                        newVertexNodes[2] = newVertexNodes[2] + vIndexOffset;
                        if (haveNormal)
                        {
                            float[][] vertexNormal = newPrim.vertexNormal;
                            vertexNormal[0][vIndex] = vertexNormal[0][vIndex] * -1;
                            vertexNormal[1][vIndex] = vertexNormal[1][vIndex] * -1;
                            vertexNormal[2][vIndex] = vertexNormal[2][vIndex] * -1;
                        }
                        break;
                    case 4:
                        newVertexNodes[0] = newVertexNodes[0] + vIndexOffset;
                        newVertexNodes[1] = newVertexNodes[1] + vIndexOffset;
                        newVertexNodes[2] = newVertexNodes[2] + vIndexOffset;
                        newVertexNodes[3] = newVertexNodes[3] + vIndexOffset;
                        if (haveNormal)
                        {
                            float[][] vertexNormal = newPrim.vertexNormal;
                            vertexNormal[0][vIndex] = vertexNormal[0][vIndex] * -1;
                            vertexNormal[1][vIndex] = vertexNormal[1][vIndex] * -1;
                            vertexNormal[2][vIndex] = vertexNormal[2][vIndex] * -1;
                            vertexNormal[3][vIndex] = vertexNormal[3][vIndex] * -1;
                        }
                        break;
                    // Polygons with more than four corners are handled by the same steps in loops.
                    default:
                        for (int j2 = 0; j2 < numNodes; j2++)
                        {
                            newVertexNodes[j2] = newVertexNodes[j2] + vIndexOffset;
                        }
                        if (haveNormal)
                        {
                            float[][] vertexNormal = newPrim.vertexNormal;
                            for (int j2 = 0; j2 < vertexNormal.Length; j2++)
                            {
                                vertexNormal[j2][vIndex] = vertexNormal[j2][vIndex] * -1;
                            }
                        }
                        break;
                }

                // Example for Y: a face normal of (0,1,0) becomes (0,-1,0).
                if (newPrim.faceNormal != null)
                {
                    newPrim.faceNormal[vIndex] = newPrim.faceNormal[vIndex] * -1;
                }
                // A reflection reverses handedness, so the corner order is reversed to keep the
                // same side as front. All per-corner arrays are reversed with it to stay aligned.
                Array.Reverse(newPrim.vertexIndex);
                // Normals are reversed in step with the indices, so each corner keeps its own
                // normal.
                if (haveNormal)
                {
                    Array.Reverse(newPrim.vertexNormal);
                }
                if (newPrim.uv != null)
                {
                    Array.Reverse(newPrim.uv);
                }
                if (newPrim.vertexColor != null)
                {
                    Array.Reverse(newPrim.vertexColor);
                }

                // Collected into an array first and appended once, so the list does not grow while
                // the loop still reads it.
                addPrimitives[i] = newPrim;
            }// end of for(i=0;i<nVertex;i++,j++)


            // まとめて挿入
            primitives.AddRange(addPrimitives);

            // After the copy, the mesh holds twice as many vertices, so the next axis's copies
            // start at double this offset.
            vIndexOffset = vIndexOffset * 2;

        }// end of function Mesh::MirrorPrimitives()


        /// <summary>
        /// Adds translation to every vertex in place. Stored normals, the AABB and any vertex array
        /// or buffer are not updated.
        /// </summary>
        public void TranslateVertices(float[] translation)
        {
            // Each vertex array is changed in place, so every reference to it, including any
            // shared with a clone's list, sees the move.
            for (int i = 0; i < vertexes.Count; i++)
            {
                Vector.Add(vertexes[i], translation);
            }
        }
        /// <summary>
        /// Scales each axis independently. With unequal or negative factors, existing normals and
        /// winding no longer match the geometry until normals are rebuilt.
        /// </summary>
        public void ScaleVertexes(float scale_x, float scale_y,float scale_z)
        {
            // Only components 0 to 2 are scaled. Example: a scale of (2,1,1) turns (1,1,1) into
            // (2,1,1).
            for (int i = 0; i < vertexes.Count; i++)
            {
                vertexes[i][0] *= scale_x;
                vertexes[i][1] *= scale_y;
                vertexes[i][2] *= scale_z;
            }
        }
        /// <summary>
        /// Transforms every vertex in place through Matrix.TransformCoord. Normals are not
        /// transformed.
        /// </summary>
        public void TransformVertices(float[] rotationMatrix)
        {
            // No assignment back into the list is made, so the transform takes effect only through
            // Matrix.TransformCoord writing into the array it is given.
            for (int i = 0; i < vertexes.Count; i++)
            {
                Matrix.TransformCoord(vertexes[i], rotationMatrix);
            }

        }
        //***************function  Mesh::SortPrimitives*************************
        // *description:この関数は入力として頂点とプリミティブを
        //              読み込み、プリミティブを描画する際に必要なソート処理を行う
        //              ソートの基準はOpenGLでは描画時のcomand呼び出し回数を
        //              減らすことが描画の効率につながるので、材質->面(ベクトル)の数
        //              の順でクイックソートを行う。
        //*********************************************************************
        public void SortPrimitives()
        {
            // The comparison puts equal material indices next to each other, which the face
            // drawers need for long batches. List.Sort is not stable, so primitives that compare
            // equal may change their relative order.
            primitives.Sort(
                delegate(Primitive prim1, Primitive prim2)
                {
                    // 材質
                    int mat1 = (prim1.material < 0) ? -1 : prim1.material;
                    int mat2 = (prim2.material < 0) ? -1 : prim2.material;

                    // Vectorのセットで使用するループ内のサイクル数。(4->"0", 3->"1"...)
                    if (mat1 != mat2) return mat1.CompareTo(mat2);
                    // Within one material, fewer corners come first: points, then lines, triangles
                    // and quads.
                    return prim1.vertexIndex.Length.CompareTo(prim2.vertexIndex.Length);
                });
        }// end of function Mesh::SortPrimitives

        //***************function  void Mesh::Draw_Smooth**********************
        // *description:
        //               Goraud陰影を適用しながら書く。
        //*********************************************************************
        // 頂点座標取得用：glVertex3fv関数を使用しても良いがそうすると関数を呼ぶ回数が増えてしまうので
        // 取得専用の関数を作ってループ内でデリゲートする。
        private VertexArrayElementFunc glVertex3fvFunc;
        /// <summary>
        /// Resolves a material index. An index outside the list gives a null mat, with texturing
        /// and vertex colour turned off. When the material has no texture, texCoordFunc is left
        /// unchanged, so callers must check hasTex before using it.
        /// </summary>
        private void _CheckMaterial(int matIndex, ref Material mat,ref TexCoordFunc texCoordFunc, ref bool vCol, ref bool hasTex)
        {
            // The bounds check makes any negative or too-large index mean no material, rather than
            // an exception.
            if (0 <= matIndex && matIndex < materials.Count)
            {
                mat = materials[matIndex];
            }
            else
            {
                mat = null;
            }

            // With no material, texturing and vertex colour are off for the following batch. The
            // GL colour-material switch is not changed here.
            if (mat == null)
            {
                hasTex = false;
                vCol = false;
            }
            else
            {
                hasTex = (mat.texture != null);
                if (hasTex)
                {
                    // The material's texture supplies how a UV pair is sent to GL. texCoordFunc
                    // keeps its old value when the texture is absent.
                    texCoordFunc = mat.texture.TexCoordFunc;
                }

                // Each primitive's vertexColor is used only when the material enables vertex
                // colour. Otherwise stored colours are ignored.
                vCol = mat.vertexColor;
                // With vertex colours, glColor drives the ambient and diffuse material for both
                // faces. Otherwise colour tracking is switched off so a previous material's
                // setting does not carry over.
                if (vCol)
                {
                    GL.Enable(EnableCap.ColorMaterial);
                    GL.ColorMaterial(MaterialFace.FrontAndBack, ColorMaterialParameter.AmbientAndDiffuse);
                }
                else
                {
                    GL.Disable(EnableCap.ColorMaterial);
                }
            }
        }
        /// <summary>
        /// Reads the position straight from the list each time, so list edits appear on the next
        /// draw without rebuilding any array.
        /// </summary>
        private void glVertex(int index)
        {
            OpenTK.Graphics.OpenGL.GL.Vertex3(vertexes[index]);
        }
        /// <summary>
        /// Draws with per-corner vertex normals. Every triangle and quad must already have
        /// vertexNormal, for example from GenNormals.
        /// </summary>
        public void DrawSmooth(IRenderingParams renderingParams)
        {
            // An empty mesh returns before any GL state is changed.
            if (primitives.Count == 0) return;
            // In array mode with no array, or with the array disabled, nothing is drawn.
            if (useVertexArray && (vertexArray == null || !vertexArray.Enabled)) return;

            bool hasTexUv = false;
            bool hasVertexColor = false;
            bool vCol = false;
            TexCoordFunc texCoordFunc = null;
            VertexArrayElementFunc vertexFunc = null;
            bool hasTexture = false;

            // Starts at -1, so the first primitive triggers _CheckMaterial unless its index is
            // also -1. In that case no material is looked up, and mat, vCol and hasTexture keep
            // their initial off values.
            int primmatIndex = -1;
            Material mat = null;
            int i = 0; // primitivesの頂点のインデックスを入れる
            // Smooth shading interpolates colours and lighting between the per-corner normals sent
            // below.
            GL.ShadeModel(ShadingModel.Smooth);

            // Client state is enabled before the loop and disabled after it. The whole mesh is
            // drawn with one array binding.
            if (useVertexArray)
            {
                vertexFunc = glArrayElement;
                vertexArray.EnableClientState();
                switch (vertexDataMode)
                {
                    // In VertexList mode with a vertex array in use, no pointer or buffer is bound
                    // here. glArrayElement then reads whatever array is currently bound.
                    case VertexDataMode.VertexList:
                        // 配列の用意はしていたが、配列にプリミティブから参照できるようにしていなかった
                        // 可能性がある。
                        break;
                    case VertexDataMode.VertexPointer:
                        vertexArray.SetPointer();
                        break;
                    case VertexDataMode.VertexBuffer:
                        vertexArray.SetBuffer();
                        break;
                }
            }
            else
            {
                vertexFunc = glVertex3fvFunc;
            }

            // Captured once. The loop body does not add primitives.
            int nPrimitive = primitives.Count;
            for (int s = 0; s < nPrimitive; s++)
            {
                // The material is applied only when the index changes. This relies on runs of
                // equal material, as produced by SortPrimitives.
                if (primitives[s].material != primmatIndex)
                {
                    primmatIndex = primitives[s].material;
                    // マテリアル用インデックスに変化があったので
                    // マテリアルを適用する
                    _CheckMaterial(primmatIndex, ref mat, ref texCoordFunc,ref vCol, ref hasTexture);
                    if (mat != null)
                    {
                        mat.Apply(true);
                    }
                }

                // GetLength(0) on a one-dimensional array equals its Length, so this is the corner
                // count.
                int nVertex = primitives[s].vertexIndex.GetLength(0);
                // Primitives with zero or more than four corners match no case and are skipped by
                // this method.
                switch (nVertex)
                {
                    case 4:
                        GL.Begin(BeginMode.Quads);
                        // The inner loop advances s itself while the next primitive has the same
                        // material and corner count. After the break, the outer for's s++ moves on
                        // to the first primitive that did not fit.
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            // Evaluated for each primitive, so a batch can mix primitives with and
                            // without UVs or colours under one material.
                            hasTexUv = hasTexture && prim.uv != null;
                            hasVertexColor = vCol && prim.vertexColor != null;
                            // 4角形はその頂点数の分処理する
                            for (i = 0; i < 4; i++)
                            {
                                if (hasVertexColor)
                                {
                                    GL.Color4(prim.vertexColor[i]);
                                }
                                // texCoordFunc is called only when hasTexture is true, which is
                                // exactly when _CheckMaterial assigned it.
                                if (hasTexUv) texCoordFunc(prim.uv[i]);
                                // A normal must precede each vertex, because OpenGL attaches the
                                // current normal to the next vertex.
                                GL.Normal3(prim.vertexNormal[i]);
                                vertexFunc(prim.vertexIndex[i]);
                            }
                            // Example: sorted primitives [quad, quad, triangle] with one material.
                            // The first run draws both quads in one Begin/End and leaves s at 1,
                            // and the outer s++ then moves on to the triangle.
                            if (s < nPrimitive - 1
                                && primitives[s + 1].material == primmatIndex
                                && primitives[s + 1].vertexIndex.Length == 4)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                break;
                            }
                        }
                        break;
                    case 3:
                        GL.Begin(BeginMode.Triangles);
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            hasTexUv = hasTexture && prim.uv != null;
                            hasVertexColor = vCol && prim.vertexColor != null;
                            // 三角形はその頂点数の分処理する
                            for (i = 0; i < 3; i++)
                            {
                                if (hasVertexColor)
                                {
                                    GL.Color4(prim.vertexColor[i]);
                                }
                                if (hasTexUv) texCoordFunc(prim.uv[i]);
                                GL.Normal3(prim.vertexNormal[i]);
                                vertexFunc(prim.vertexIndex[i]);
                            }
                            if (s < nPrimitive - 1
                                && primitives[s + 1].material == primmatIndex
                                && primitives[s + 1].vertexIndex.Length == 3)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                break;
                            }
                        }
                        break;
                    // Lines and points send no normals, because lighting is turned off for them
                    // under the pushed LightingBit.
                    case 2:
                        // Lines are drawn as points while DrawVertexes is running. The attributes
                        // are pushed here and popped when the run ends, so line width, point size
                        // and lighting are restored.
                        if (lineAsPoints)
                        {
                            GL.PushAttrib(AttribMask.PointBit | AttribMask.LightingBit);
                            GL.PointSize(pointSize);
                            GL.Disable(EnableCap.Lighting);
                            GL.Begin(BeginMode.Points);
                        }
                        else
                        {
                            GL.PushAttrib(AttribMask.LineBit | AttribMask.LightingBit);
                            GL.LineWidth(lineWidth);
                            GL.Disable(EnableCap.Lighting);
                            GL.Begin(BeginMode.Lines);
                        }
                        // The same batching rule as for faces: consecutive lines with the same
                        // material share one Begin/End and one attribute push.
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            hasTexUv = hasTexture && prim.uv != null;
                            hasVertexColor = vCol && prim.vertexColor != null;
                            if (hasVertexColor)
                            {
                                GL.Color4(prim.vertexColor[0]);
                            }
                            if (hasTexUv) texCoordFunc(prim.uv[0]);
                            // Each line sends its two corners in order. Under Points mode they
                            // become two separate points.
                            vertexFunc(prim.vertexIndex[0]);
                            if (hasVertexColor)
                            {
                                GL.Color4(prim.vertexColor[1]);
                            }
                            if (hasTexUv) texCoordFunc(prim.uv[1]);
                            vertexFunc(prim.vertexIndex[1]);
                            if (s < nPrimitive - 1 && primitives[s + 1].material == primmatIndex && primitives[s + 1].vertexIndex.GetLength(0) == 2)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                GL.PopAttrib();
                                break;
                            }
                        }
                        break;
                    // Points always push PointBit and LightingBit together, so one pop at the end
                    // of the run is enough.
                    case 1:
                        GL.PushAttrib(AttribMask.PointBit | AttribMask.LightingBit);
                        GL.Disable(EnableCap.Lighting);
                        GL.PointSize(pointSize);
                        GL.Begin(BeginMode.Points);
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            hasTexUv = hasTexture && prim.uv != null;
                            hasVertexColor = vCol && prim.vertexColor != null;
                            // 点はその頂点数の分処理する
                            if (hasVertexColor)
                            {
                                GL.Color4(prim.vertexColor[0]);
                            }
                            if (hasTexUv) texCoordFunc(prim.uv[0]);
                            vertexFunc(prim.vertexIndex[0]);
                            if (s < nPrimitive - 1
                                && primitives[s + 1].material == primmatIndex
                                && primitives[s + 1].vertexIndex.GetLength(0) == 1)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                GL.PopAttrib();
                                break;
                            }
                        }
                        break;
                }

            }
            // The array buffer is unbound and the client state disabled, so later client-side
            // calls do not read this mesh's arrays.
            if (useVertexArray)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                vertexArray.DisableClientState();
            }
            // vCol holds the setting of the last material applied in the loop.
            if (vCol)
            {
                GL.Disable(EnableCap.ColorMaterial);
            }

        }// end of function Mesh::Draw_Smooth

        /// <summary>
        /// Like DrawSmooth, but draws every primitive with the given material. Runs therefore break
        /// only on a change of corner count.
        /// </summary>
        public void DrawSmoothWithAMaterial(IRenderingParams renderingParams, Material material)
        {
            // Like DrawSmooth, but without the check for a missing or disabled vertexArray.
            if (primitives.Count == 0) return;

            bool hasTextureUV = false;
            bool hasTexture = false;
            bool hasVertexColor = false;
            bool vColMat = false;
            TexCoordFunc texCoordFunc = null;
            int i = 0; // primitivesの頂点のインデックスを入れる
            VertexArrayElementFunc elemFunc = null;

            // The same delegate choice as DrawSmooth. The positions come from the array or from
            // the list.
            if (useVertexArray)
            {
                elemFunc = glArrayElement;
                vertexArray.EnableClientState();
                switch (vertexDataMode)
                {
                    case VertexDataMode.VertexList:
                        // 配列の用意はしていたが、配列にプリミティブから参照できるようにしていなかった
                        // 可能性がある。
                        break;
                    case VertexDataMode.VertexPointer:
                        vertexArray.SetPointer();
                        break;
                    case VertexDataMode.VertexBuffer:
                        vertexArray.SetBuffer();
                        break;
                }
            }
            else
            {
                elemFunc = glVertex3fvFunc;
            }
            
            // Smooth shading is set before any material state, matching DrawSmooth.
            GL.ShadeModel(ShadingModel.Smooth);

            // A null material disables texturing and vertex colour. The material is not applied
            // here, so the current GL material stays in effect.
            if (material == null)
            {
                hasTexture = false;
                vColMat = false;
            }
            else
            {
                hasTexture = (material.texture != null);
                if (hasTexture)
                {
                    texCoordFunc = material.texture.TexCoordFunc;
                }
                vColMat = material.vertexColor;
                if (vColMat)
                {
                    GL.Enable(EnableCap.ColorMaterial);
                    GL.ColorMaterial(MaterialFace.FrontAndBack, ColorMaterialParameter.AmbientAndDiffuse);
                }
                else
                {
                    GL.Disable(EnableCap.ColorMaterial);
                }
            }
            // No per-primitive material lookup follows, so the batches below depend only on corner
            // count.
            int nPrimitive = primitives.Count;



            for (int s = 0; s < nPrimitive; s++)
            {
                // prim is reassigned at the top of every batch loop, so this initial value only
                // serves the switch.
                int nVertex = primitives[s].vertexIndex.GetLength(0);
                Primitive prim = primitives[s];
                switch (nVertex)
                {
                    case 4:
                        GL.Begin(BeginMode.Quads);
                        for (; true; s++)
                        {
                            prim = primitives[s];
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;
                            // 4角形はその頂点数の分だけ処理する
                            for (i = 0; i < 4; i++)
                            {
                                if (hasVertexColor)
                                {
                                    GL.Color4(prim.vertexColor[i]);
                                }
                                if (hasTextureUV) texCoordFunc(prim.uv[i]);
                                GL.Normal3(prim.vertexNormal[i]);
                                elemFunc.Invoke(prim.vertexIndex[i]);
                            }
                            // Example: [triangle, quad, quad] draws as two batches, one triangle
                            // and then two quads, whatever their material indices.
                            if (s < nPrimitive - 1 && primitives[s + 1].vertexIndex.Length == 4)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                break;
                            }
                        }
                        break;
                    case 3:
                        GL.Begin(BeginMode.Triangles);
                        for (; true; s++)
                        {
                            prim = primitives[s];
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;
                            // 三角形はその頂点数の分処理する
                            for (i = 0; i < 3; i++)
                            {
                                if (hasVertexColor)
                                {
                                    GL.Color4(prim.vertexColor[i]);
                                }
                                if (hasTextureUV) texCoordFunc(prim.uv[i]);
                                GL.Normal3(prim.vertexNormal[i]);
                                elemFunc.Invoke(prim.vertexIndex[i]);
                            }
                            if (s < nPrimitive - 1
                                && primitives[s + 1].vertexIndex.Length == 3)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                break;
                            }
                        }
                        break;
                    case 2:
                        // This method pushes LightingBit once here and once more with the line or
                        // point bits. The run end below pops twice so the attribute stack stays
                        // balanced.
                        GL.PushAttrib(AttribMask.LightingBit);
                        if (lineAsPoints)
                        {
                            GL.PushAttrib(AttribMask.PointBit | AttribMask.LightingBit);
                            GL.PointSize(pointSize);
                            GL.Disable(EnableCap.Lighting);
                            GL.Begin(BeginMode.Points);
                        }
                        else
                        {
                            GL.PushAttrib(AttribMask.LineBit | AttribMask.LightingBit);
                            GL.LineWidth(lineWidth);
                            GL.Disable(EnableCap.Lighting);
                            GL.Begin(BeginMode.Lines);
                        }
                        for (; true; s++)
                        {
                            prim = primitives[s];
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;

                            if (hasVertexColor)
                            {
                                GL.Color4(prim.vertexColor[0]);
                            }
                            if (hasTextureUV) texCoordFunc(prim.uv[0]);
                            elemFunc.Invoke(prim.vertexIndex[0]);
                            if (hasVertexColor)
                            {
                                GL.Color4(prim.vertexColor[1]);
                            }
                            if (hasTextureUV) texCoordFunc(prim.uv[1]);
                            elemFunc.Invoke(prim.vertexIndex[1]);
                            // The run of lines ends at the first primitive that is not a line, or
                            // at the end of the list.
                            if (s < nPrimitive - 1 && primitives[s + 1].vertexIndex.GetLength(0) == 2)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                GL.PopAttrib();
                                GL.PopAttrib();
                                break;
                            }
                        }
                        break;
                    // Points push PointBit and LightingBit in one call and pop once.
                    case 1:
                        GL.PushAttrib(AttribMask.PointBit | AttribMask.LightingBit);
                        GL.Disable(EnableCap.Lighting);
                        GL.PointSize(pointSize);
                        GL.Begin(BeginMode.Points);
                        for (; true; s++)
                        {
                            prim = primitives[s];
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;

                            if (hasVertexColor)
                            {
                                GL.Color4(prim.vertexColor[0]);
                            }
                            if (hasTextureUV) texCoordFunc(prim.uv[0]);
                            elemFunc.Invoke(prim.vertexIndex[0]);
                            if (s < nPrimitive - 1 && primitives[s + 1].vertexIndex.GetLength(0) == 1)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                GL.PopAttrib();
                                break;
                            }
                        }
                        break;
                }
            }
            // The same cleanup as DrawSmooth, so array state does not leak into later drawing.
            if (useVertexArray)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                vertexArray.DisableClientState();
            }

            // Only set when the given material enabled vertex colour.
            if (vColMat)
            {
                GL.Disable(EnableCap.ColorMaterial);
            }
        }// end of function Draw_Smooth_With_A_Material


        //***************function  Mesh::Draw_Flat******************************
        // *description:
        //               Flat陰影を適用しながら書く。
        //*********************************************************************
        public void DrawFlat(IRenderingParams renderingParams)
        {
            // Unlike DrawSmooth, this does not check for a missing or disabled vertexArray.
            if (primitives.Count == 0) return;

            bool hasTextureUV = false;
            bool hasTexture = false;
            bool hasVertexColor = false;
            bool vColMat = false;
            TexCoordFunc texCoordFunc = null;
            int i;


            int primmatIndex = -1;
            Material mat = null;

            VertexArrayElementFunc elemFunc = null;
            // The same choice as DrawSmooth between glArrayElement and list positions.
            if (useVertexArray)
            {
                elemFunc = glArrayElement;
                vertexArray.EnableClientState();
                switch (vertexDataMode)
                {
                    case VertexDataMode.VertexList:
                        // 配列の用意はしていたが、配列にプリミティブから参照できるようにしていなかった
                        // 可能性がある。
                        break;
                    case VertexDataMode.VertexPointer:
                        vertexArray.SetPointer();
                        break;
                    case VertexDataMode.VertexBuffer:
                        vertexArray.SetBuffer();
                        break;
                }
            }
            else
            {
                elemFunc = glVertex3fvFunc;
            }

            // Captured once and used for the batch end tests below.
            int nPrimitive = primitives.Count;
            GL.ShadeModel(ShadingModel.Smooth);
            for (int s = 0; s < nPrimitive; s++)
            {
                // As in DrawSmooth, a change of material index ends the current batch and applies
                // the new material.
                if (primitives[s].material != primmatIndex)
                {
                    primmatIndex = primitives[s].material;
                    // マテリアル用インデックスに変化があったので
                    // マテリアルを適用する
                    _CheckMaterial(primmatIndex, ref mat, ref texCoordFunc, ref vColMat, ref hasTexture);
                    if (mat != null)
                    {
                        mat.Apply(true);
                    }
                }
                


                // Corner count picks the GL primitive mode for the batch that starts here.
                int nVertex = primitives[s].vertexIndex.GetLength(0);
                switch (nVertex)
                {
                    case 4:
                        GL.Begin(BeginMode.Quads);
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            // Flat shading needs a face normal. A primitive without one stops the
                            // whole draw with an exception naming its index.
                            if (prim.faceNormal == null)
                            {
                                throw new Exception("面法線がnullです。 : primitive[" + s.ToString() + "]");
                            }
                            else
                            {
                                // The normal is set once before the corners, so all corners of the
                                // face share it.
                                GL.Normal3(prim.faceNormal);
                            }
                            // The face normal was sent before this point, so the per-corner colour
                            // and UV calls that follow do not replace it.
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;
                            // 4角形はその頂点数の分処理する
                            for (i = 0; i < 4; i++)
                            {
                                if (hasVertexColor)
                                {
                                    GL.Color4(prim.vertexColor[i]);
                                }
                                if (hasTextureUV) texCoordFunc.Invoke(prim.uv[i]);
                                elemFunc.Invoke(prim.vertexIndex[i]);
                            }
                            // A batch ends on a change of material, a change of corner count, or
                            // the end of the list.
                            if (s < nPrimitive - 1
                                && primitives[s + 1].material == primmatIndex
                                && primitives[s + 1].vertexIndex.Length == 4)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                break;
                            }
                        }
                        break;
                    case 3:
                        GL.Begin(BeginMode.Triangles);
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            if (prim.faceNormal == null)
                            {
                                throw new Exception("面法線がnullです。 : primitive[" + s.ToString() + "]");
                            }
                            else
                            {
                                GL.Normal3(prim.faceNormal);
                            }
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;
                            // 三角形はその頂点数の分処理する
                            for (i = 0; i < 3; i++)
                            {
                                if (hasVertexColor)
                                {
                                    GL.Color4(prim.vertexColor[i]);
                                }
                                if (hasTextureUV) texCoordFunc(prim.uv[i]);
                                elemFunc.Invoke(prim.vertexIndex[i]);
                            }
                            if (s < nPrimitive - 1
                                && primitives[s + 1].material == primmatIndex
                                && primitives[s + 1].vertexIndex.Length == 3)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                break;
                            }
                        }
                        break;
                    // Lines need no face normal, so the null check applies only to triangles and
                    // quads.
                    case 2:
                        if (lineAsPoints)
                        {
                            GL.PushAttrib(AttribMask.PointBit | AttribMask.LightingBit);
                            GL.PointSize(pointSize);
                            GL.Disable(EnableCap.Lighting);
                            GL.Begin(BeginMode.Points);
                        }
                        else
                        {
                            GL.PushAttrib(AttribMask.LineBit | AttribMask.LightingBit);
                            GL.LineWidth(lineWidth);
                            GL.Disable(EnableCap.Lighting);
                            GL.Begin(BeginMode.Lines);
                        }
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;
                            for (i = 0; i < 2; i++)
                            {
                                if (hasVertexColor)
                                {
                                    GL.Color4(prim.vertexColor[i]);
                                }
                                if (hasTextureUV) texCoordFunc(prim.uv[i]);
                                elemFunc.Invoke(prim.vertexIndex[i]);
                            }
                            if (s < nPrimitive - 1 && primitives[s + 1].material == primmatIndex && primitives[s + 1].vertexIndex.GetLength(0) == 2)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                GL.PopAttrib();
                                break;
                            }
                        }
                        break;
                    // Points need no normal either. Their run ends like every other batch.
                    case 1:
                        GL.PushAttrib(AttribMask.PointBit | AttribMask.LightingBit);
                        GL.Disable(EnableCap.Lighting);
                        GL.PointSize(pointSize);
                        int vIndex = primitives[s].vertexIndex[0];
                        GL.Begin(BeginMode.Points);
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;
                            if (hasVertexColor)
                            {
                                GL.Color4(prim.vertexColor[0]);
                            }
                            if (hasTextureUV) texCoordFunc(prim.uv[0]);
                            elemFunc.Invoke(prim.vertexIndex[0]);
                            if (s < nPrimitive - 1 && primitives[s + 1].material == primmatIndex && primitives[s + 1].vertexIndex.GetLength(0) == 1)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                GL.PopAttrib();
                                break;
                            }
                        }
                        break;
                }
            }
            // The same cleanup as the other drawers.
            if (useVertexArray)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                vertexArray.DisableClientState();
            }

            // vColMat reflects the last material applied in the loop.
            if (vColMat)
            {
                GL.Disable(EnableCap.ColorMaterial);
            }
        }// end of function Mesh::Draw_Flat


        //***************function  Mesh::Draw_Flat_With_A_Material*************
        // *description:
        //               フラット陰影を適用しながら書く。面全体を指定した材質で塗る
        //*********************************************************************
        public void DrawFlatWithAMaterial(IRenderingParams renderingParams, Material mat)
        {
            // Used by the wireframe, vertex point and depth-only passes to draw every primitive
            // with one material.
            if (primitives.Count == 0) return;

            bool hasTextureUV = false;
            bool hasTexture = false;
            bool hasVertexColor = false;
            bool vColMat = false;
            TexCoordFunc texCoordFunc = null;
            int i;

            VertexArrayElementFunc elemFunc = null;
            if (useVertexArray)
            {
                elemFunc = glArrayElement;
                vertexArray.EnableClientState();
                switch (vertexDataMode)
                {
                    case VertexDataMode.VertexList:
                        // 配列の用意はしていたが、配列にプリミティブから参照できるようにしていなかった
                        // 可能性がある。
                        break;
                    case VertexDataMode.VertexPointer:
                        vertexArray.SetPointer();
                        break;
                    case VertexDataMode.VertexBuffer:
                        vertexArray.SetBuffer();
                        break;
                }
            }
            else
            {
                elemFunc = glVertex3fvFunc;
            }

            GL.ShadeModel(ShadingModel.Smooth);

            // As in DrawSmoothWithAMaterial, the material only supplies texture and vertex colour
            // settings. Apply is not called, so the colour comes from the current GL state.
            if (mat == null)
            {
                hasTexture = false;
                vColMat = false;
            }
            else
            {
                hasTexture = (mat.texture != null);
                if (hasTexture)
                {
                    texCoordFunc = mat.texture.TexCoordFunc;
                }
                
                vColMat = mat.vertexColor;
                if (vColMat)
                {
                    GL.Enable(EnableCap.ColorMaterial);
                    GL.ColorMaterial(MaterialFace.FrontAndBack, ColorMaterialParameter.AmbientAndDiffuse);
                }
                else
                {
                    GL.Disable(EnableCap.ColorMaterial);
                }
            }



            int nPrimitive = primitives.Count;

            // Batches break only on corner count, since every primitive shares the given material.
            for (int s = 0; s < nPrimitive; s++)
            {
                int nVertex = primitives[s].vertexIndex.GetLength(0);

                switch (nVertex)
                {
                    case 4:
                        GL.Begin(BeginMode.Quads);
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            if (prim.faceNormal == null)
                            {
                                throw new Exception("面法線がnullです。 : primitive[" + s.ToString() + "]");
                            }
                            else
                            {
                                GL.Normal3(prim.faceNormal);
                            }
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;
                            // 4角形はその頂点数の分だけ処理する
                            for (i = 0; i < 4; i++)
                            {
                                if (hasVertexColor)
                                {
                                    GL.Color4(prim.vertexColor[i]);
                                }
                                if (hasTextureUV) texCoordFunc.Invoke(prim.uv[i]);
                                elemFunc.Invoke(prim.vertexIndex[i]);
                            }
                            // The same batching rule as DrawSmoothWithAMaterial.
                            if (s < nPrimitive - 1 && primitives[s + 1].vertexIndex.Length == 4)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                break;
                            }
                        }
                        break;

                    case 3:
                        GL.Begin(BeginMode.Triangles);
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            if (prim.faceNormal == null)
                            {
                                throw new Exception("面法線がnullです。 : primitive[" + s.ToString() + "]");
                            }
                            else
                            {
                                GL.Normal3(prim.faceNormal);
                            }
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;
                            // 三角形はその頂点数の分だけ処理する
                            for (i = 0; i < 3; i++)
                            {
                                if (hasVertexColor)
                                {
                                    GL.Color4(prim.vertexColor[i]);
                                }
                                if (hasTextureUV) texCoordFunc.Invoke(prim.uv[i]);
                                elemFunc.Invoke(prim.vertexIndex[i]);
                            }
                            if (s < nPrimitive - 1
                                && primitives[s + 1].vertexIndex.Length == 3)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                break;
                            }
                        }
                        break;
                    case 2:
                        // The lighting and line or point attributes are pushed separately here.
                        // That is why the run end pops twice.
                        GL.PushAttrib(AttribMask.LightingBit);
                        GL.Disable(EnableCap.Lighting);
                        if(lineAsPoints){
                            GL.PushAttrib(AttribMask.PointBit);
                            GL.PointSize(pointSize);
                            GL.Begin(BeginMode.Points);
                        }else{
                            GL.PushAttrib(AttribMask.LineBit);
                            GL.LineWidth(lineWidth);
                            GL.Begin(BeginMode.Lines);
                        }

                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;

                            for (i = 0; i < 2; i++)
                            {
                                if (hasVertexColor)
                                {
                                    GL.Color4(prim.vertexColor[i]);
                                }
                                if (hasTextureUV) texCoordFunc.Invoke(prim.uv[i]);
                                elemFunc.Invoke(prim.vertexIndex[i]);
                            }
                            if (s < nPrimitive - 1
                                && primitives[s + 1].vertexIndex.GetLength(0) == 2)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                GL.PopAttrib();
                                GL.PopAttrib();
                                break;
                            }
                        }
                        break;
                    // Lighting and point state are pushed as two separate entries, matching the
                    // two pops at the end of the run.
                    case 1:
                        GL.PushAttrib(AttribMask.LightingBit);
                        GL.Disable(EnableCap.Lighting);
                        GL.PushAttrib(AttribMask.PointBit);
                        GL.PointSize(pointSize);
                        int vIndex = primitives[s].vertexIndex[0];
                        
                        GL.Begin(BeginMode.Points);
                        for (; true; s++)
                        {
                            Primitive prim = primitives[s];
                            hasTextureUV = hasTexture && prim.uv != null;
                            hasVertexColor = vColMat && prim.vertexColor != null;

                            if (hasVertexColor)
                            {
                                GL.Color4(prim.vertexColor[0]);
                            }
                            if (hasTextureUV) texCoordFunc.Invoke(prim.uv[0]);
                            elemFunc.Invoke(prim.vertexIndex[0]);
                            if (s < nPrimitive - 1
                                && primitives[s + 1].vertexIndex.GetLength(0) == 1)
                            {
                                // まだ描画できる
                            }
                            else
                            {
                                GL.End();
                                GL.PopAttrib();
                                GL.PopAttrib();
                                break;
                            }
                        }
                        break;
                }
            }
            // The same cleanup as the other drawers.
            if (useVertexArray)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                vertexArray.DisableClientState();
            }

            if (vColMat)
            {
                GL.Disable(EnableCap.ColorMaterial);
            }
        }// end of function Mesh::Draw_Flat_With_A_Material

        //***************function  Mesh::Draw_Vertexes  ***********************
        // *description:この関数は入力として頂点とプリミティブを
        //              読み込んで頂点のみを描画する
        //*********************************************************************
        public void DrawVertexes(IRenderingParams renderingParams)
        {
            // Set before any drawing, so every face drawer called below emits two-corner
            // primitives as points. It is reset to false at the end.
            lineAsPoints = true;
            // The point size, polygon mode, cull face and lighting changes below all fall under
            // these three bits, and the single PopAttrib at the end restores them.
            GL.PushAttrib(AttribMask.PointBit | AttribMask.PolygonBit | AttribMask.LightingBit);
            if (vertexPointsLighting)
            {
                GL.Enable(EnableCap.Lighting);
            }
            else
            {
                GL.Disable(EnableCap.Lighting);
            }

            if (hiddenByFaces)
            {
                // With hiddenByFaces, back-facing polygons are culled, so points on faces turned
                // away are not drawn.
                GL.Enable(EnableCap.CullFace);
                GL.CullFace(CullFaceMode.Back);
            }
            else
            {
                GL.Disable(EnableCap.CullFace);
            }

            // In Point mode, triangles and quads are rasterised as their corner points, so the
            // face drawers draw vertices instead of filled faces.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Point);
            // One-corner primitives set their own pointSize inside the face drawers. This size
            // applies to the corners of faces drawn in Point mode.
            GL.PointSize(vertexPointSize);
            // The drawer is chosen the same way as in DrawWireFrame: the shading model picks
            // smooth or flat, and the flag picks face materials or vertexMaterial.
            if (shadingModel == ShadingModel.Smooth)
            {
                if (vertexPointsUseFaceMaterial)
                {
                    DrawSmooth(renderingParams);
                }
                else
                {
                    DrawSmoothWithAMaterial(renderingParams, vertexMaterial);
                }
            }
            else
            {
                if (vertexPointsUseFaceMaterial)
                {
                    DrawFlat(renderingParams);
                }
                else
                {
                    DrawFlatWithAMaterial(renderingParams, vertexMaterial);
                }
            }
            // This restores the point, polygon and lighting state pushed at the start, so the
            // Point polygon mode does not leak into later drawing.
            GL.PopAttrib();
            // Cleared after the pop, so any later face drawing draws lines as lines again.
            lineAsPoints = false;
        }// end of function Mesh::Draw_Vertexes


        //***************function  Mesh::Draw_Vertex_Normals******************
        // *description:この関数は入力として頂点とプリミティブを
        //              読み込んで頂点の法線描画を行う。
        //*********************************************************************
        public void DrawVertexNormals()
        {
            // Lighting and line width are pushed as two entries and popped twice at the end.
            GL.PushAttrib(AttribMask.LightingBit);
            GL.Disable(EnableCap.Lighting);
            GL.PushAttrib(AttribMask.LineBit);
            GL.LineWidth(vertexNormalWidth);
            // The material is applied after lighting is disabled, so only the parts of its state
            // that act without lighting affect the segments.
            vertexNormalMaterial.Apply();
            // One Lines batch holds every normal segment, two vertices per corner.
            GL.Begin(BeginMode.Lines);
            for (int p = 0; p < primitives.Count; p++)
            {
                Primitive prim = primitives[p];
                // Only primitives with three or more corners are drawn, and each needs
                // vertexNormal.
                if (prim.vertexIndex.Length >= 3)
                {
                    for (int v = 0; v < prim.vertexNormal.Length; v++)
                    {
                        float[] vertex = vertexes[prim.vertexIndex[v]];
                        float[] normal = primitives[p].vertexNormal[v];
                        GL.Vertex3(vertex);
                        // The segment ends at vertex + normal * vertexNormalLength. Example:
                        // vertex (1,0,0), normal (0,1,0) and length 2 give an end point of
                        // (1,2,0).
                        GL.Vertex3(vertex[0] + normal[0] * this.vertexNormalLength, vertex[1] + normal[1] * vertexNormalLength, vertex[2] + normal[2] * vertexNormalLength);
                    }
                }
            }
            // End and the two pops run only after all primitives have been visited.
            GL.End();
            GL.PopAttrib();
            GL.PopAttrib();
        }// end of function Mesh::Draw_Vertex_Normals

        //***************function  Mesh::Draw_Face_Normals*********************
        // *description:この関数は入力として頂点とプリミティブを
        //              読み込んで面の法線描画を行う。
        //*********************************************************************
        public void DrawFaceNormals()
        {
            // An empty or null list draws nothing and pushes no attributes.
            if (primitives != null && primitives.Count > 0)
            {
                Primitive prim = null;
                // Starts at the origin and keeps its last value between primitives whose corner
                // count computes no new start point.
                float[] average = new float[3];

                faceNormalMaterial.Apply(false);

                GL.PushAttrib(AttribMask.LightingBit);
                GL.Disable(EnableCap.Lighting);

                GL.PushAttrib(AttribMask.LineBit);
                GL.LineWidth(faceNormalWidth);

                // p holds the count and i the index. The list does not change while drawing.
                for (int p = primitives.Count, i = 0; i < p; i++)
                {
                    prim = primitives[i];

                    // 法線描画の開始座標設定
                    int numVert = prim.vertexIndex.GetLength(0);
                    // Only triangles and quads compute a start point. For other sizes the previous
                    // start point, or the origin for the first, is reused.
                    if (numVert == 4)
                    {
                        average = Vector.Average(
                            vertexes[prim.vertexIndex[0]],
                            vertexes[prim.vertexIndex[1]],
                            vertexes[prim.vertexIndex[2]],
                            vertexes[prim.vertexIndex[3]]
                        );
                    }
                    else if (numVert == 3)
                    {
                        average = Vector.Average(
                            vertexes[prim.vertexIndex[0]],
                            vertexes[prim.vertexIndex[1]],
                            vertexes[prim.vertexIndex[2]]
                        );
                    }


                    // Each face normal gets its own Begin/End pair with one segment.
                    GL.Begin(BeginMode.Lines);

                    GL.Vertex3(average);
                    // Every primitive must have a face normal. After GenNormals, points and lines
                    // have (0,0,0), which gives a zero-length segment.
                    GL.Vertex3(average[0] + prim.faceNormal[0] * this.faceNormalLength,
                                average[1] + prim.faceNormal[1] * this.faceNormalLength,
                                average[2] + prim.faceNormal[2] * this.faceNormalLength
                            );


                    GL.End();
                }
                GL.PopAttrib();
                GL.PopAttrib();

            }
        }// end of function Draw_Face_Normals

        /// <summary>
        /// Draws the faces again in polygon mode Line with the wireframe settings. The three pushes
        /// are undone by the three pops at the end.
        /// </summary>
        public void DrawWireFrame(IRenderingParams renderingParams)
        {
            // Lines, lighting and polygon state are pushed as three entries, so the wireframe
            // settings below do not outlast this call.
            GL.PushAttrib(AttribMask.LineBit);
            GL.PushAttrib(AttribMask.LightingBit);
            GL.PushAttrib(AttribMask.PolygonBit);
            if (wireframeLighting)
            {
                GL.Enable(EnableCap.Lighting);
            }
            else
            {
                GL.Disable(EnableCap.Lighting);
            }

            // With culling on, back-facing outlines are skipped, so the far side of a closed mesh
            // does not show through.
            if (hiddenByFaces)
            {
                GL.Enable(EnableCap.CullFace);
                GL.CullFace(CullFaceMode.Back);
            }
            else
            {
                GL.Disable(EnableCap.CullFace);
            }


            GL.LineWidth(wireframeLineWidth);
            // In Line mode every triangle and quad sent by the face drawers is outlined instead of
            // filled.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            // The drawer is chosen the same way as in DrawVertexes, using wireframeUseFaceMaterial
            // and wireframeMaterial.
            if (shadingModel == ShadingModel.Smooth)
            {
                if (wireframeUseFaceMaterial)
                {
                    DrawSmooth(renderingParams);
                }
                else
                {
                    DrawSmoothWithAMaterial(renderingParams, wireframeMaterial);
                }
            }
            else
            {
                if (wireframeUseFaceMaterial)
                {
                    DrawFlat(renderingParams);
                }
                else
                {
                    DrawFlatWithAMaterial(renderingParams, wireframeMaterial);
                }
            }
            // Pops in reverse order of the pushes, restoring polygon, lighting and line state.
            GL.PopAttrib();
            GL.PopAttrib();
            GL.PopAttrib();
        }// end of function Mesh::Draw_Wire_Frame


        //***************function  Mesh::Draw_Smooth_Wire_Frame****************
        // *description:この関数は入力として頂点とプリミティブを
        //              読み込んで'Smooth'に'Flat'で書く。その時のlightingをORで指定
        //*********************************************************************
        public void DrawSmoothWireframeWithLines()
        {
            // An empty or null list draws nothing.
            if (primitives != null && primitives.Count > 0)
            {
                GL.ShadeModel(ShadingModel.Smooth);
                // The wireframe material is applied once for the whole mesh. There is no
                // per-primitive material handling here.
                wireframeMaterial.Apply();

                int nPrimitive = primitives.Count;
                for (int s = 0; s < nPrimitive; s++)
                {
                    int nVertex = primitives[s].vertexIndex.Length;
                    int i;
                    // Triangles and quads share one case, and the loop reads each primitive's
                    // corner count again as it goes.
                    switch (nVertex)
                    {
                        case 3:
                        case 4:
                            // Outlines are drawn as explicit line pairs rather than in Line
                            // polygon mode, so this works without changing polygon state.
                            GL.Begin(BeginMode.Lines);
                            for (; true; )
                            {
                                int vIndex;
                                // The segments run from corner i to corner i+1. The two calls
                                // after the loop close the outline from the last corner back to
                                // corner 0.
                                for (i = 0; i < nVertex - 1; i++)
                                {
                                    vIndex = primitives[s].vertexIndex[i];
                                    GL.Normal3(primitives[s].vertexNormal[i]);
                                    GL.Vertex3(vertexes[vIndex]);
                                    vIndex = primitives[s].vertexIndex[i + 1];
                                    GL.Normal3(primitives[s].vertexNormal[i + 1]);
                                    GL.Vertex3(vertexes[vIndex]);
                                }
                                // After the loop i equals nVertex - 1, so these two vertices form
                                // the closing segment. Example: a quad emits 0-1, 1-2 and 2-3,
                                // then 3-0, eight vertices in all.
                                vIndex = primitives[s].vertexIndex[i];
                                GL.Normal3(primitives[s].vertexNormal[i]);
                                GL.Vertex3(vertexes[vIndex]);

                                vIndex = primitives[s].vertexIndex[0];
                                GL.Normal3(primitives[s].vertexNormal[0]);
                                GL.Vertex3(vertexes[vIndex]);

                                // The batch stops at the end of the list or before a primitive
                                // that is not a triangle or a quad.
                                if (s >= nPrimitive - 1) break;
                                int next = primitives[s + 1].vertexIndex.Length;
                                // Triangles and quads are mixed within one Lines batch, so nVertex
                                // is refreshed for each primitive.
                                if (next != 4 && next != 3) break;
                                // s is advanced inside the batch, so the outer for's s++ moves
                                // past the last primitive drawn here.
                                s++;
                                nVertex = primitives[s].vertexIndex.Length;
                            }
                            GL.End();
                            break;
                        case 2:

                            // Lighting and line width are pushed as two entries and popped twice
                            // after the run.
                            GL.PushAttrib(AttribMask.LightingBit);
                            GL.Disable(EnableCap.Lighting);
                            GL.PushAttrib(AttribMask.LineBit);
                            GL.LineWidth(lineWidth);

                            GL.Begin(BeginMode.Lines);
                            for (; true; )
                            {
                                for (i = 0; i < 2; i++)
                                {
                                    int vIndex = primitives[s].vertexIndex[i];
                                    GL.Vertex3(vertexes[vIndex]);
                                }
                                if (s >= nPrimitive - 1) break;
                                int next = primitives[s + 1].vertexIndex.GetLength(0);
                                if (next != 2) break;
                                s++;
                            }
                            GL.End();

                            GL.PopAttrib();
                            GL.PopAttrib();
                            break;
                        // Points follow the same batching as lines, with two pushes and two pops.
                        case 1:
                            GL.PushAttrib(AttribMask.LightingBit);
                            GL.Disable(EnableCap.Lighting);
                            GL.PushAttrib(AttribMask.PointBit);
                            GL.PointSize(pointSize);
                            GL.Begin(BeginMode.Points);
                            for (; true; )
                            {
                                int vIndex1 = primitives[s].vertexIndex[0];
                                GL.Vertex3(vertexes[vIndex1]);
                                if (s >= nPrimitive - 1) break;
                                int next = primitives[s + 1].vertexIndex.GetLength(0);
                                if (next != 1) break;
                                s++;
                            }
                            GL.End();
                            GL.PopAttrib();
                            GL.PopAttrib();
                            break;
                    }
                }
                
            }
        }// end of function Draw_Smooth_Wire_Frame

        //***************function  Mesh::Draw_Flat_Wire_Frame******************
        // *description:この関数は入力として頂点とプリミティブを
        //              読み込んで'Smooth'に'Flat'で書く。
        //*********************************************************************
        public void DrawFlatWireframeWithLines()
        {
            // An empty or null list draws nothing.
            if (primitives != null && primitives.Count > 0)
            {
                GL.ShadeModel(ShadingModel.Smooth);
                wireframeMaterial.Apply();
                int nPrimitive = primitives.Count;
                for (int s = 0; s < nPrimitive; s++)
                {
                    int nVertex = primitives[s].vertexIndex.Length;
                    int i;
                    switch (nVertex)
                    {
                        case 3:
                        case 4:
                            GL.Begin(BeginMode.Lines);
                            for (; true; )
                            {
                                int vIndex;
                                // OpenGL keeps the current normal until it is replaced, so this
                                // one face normal applies to every outline vertex of the face. The
                                // second call before corner 0 sets the same value.
                                GL.Normal3(primitives[s].faceNormal);
                                for (i = 0; i < nVertex - 1; i++)
                                {
                                    vIndex = primitives[s].vertexIndex[i];
                                    GL.Vertex3(vertexes[vIndex]);
                                    vIndex = primitives[s].vertexIndex[i + 1];
                                    GL.Vertex3(vertexes[vIndex]);
                                }
                                // i equals nVertex - 1 here, so this vertex and corner 0 close the
                                // outline.
                                vIndex = primitives[s].vertexIndex[i];
                                GL.Vertex3(vertexes[vIndex]);

                                vIndex = primitives[s].vertexIndex[0];
                                GL.Normal3(primitives[s].faceNormal);
                                GL.Vertex3(vertexes[vIndex]);

                                if (s >= nPrimitive - 1) break;
                                int next = primitives[s + 1].vertexIndex.Length;
                                if (next != 4 && next != 3) break;
                                s++;
                                nVertex = primitives[s].vertexIndex.Length;
                            }
                            GL.End();
                            break;
                        // Lines carry no normal and are drawn with lighting off and lineWidth
                        // applied.
                        case 2:
                            GL.PushAttrib(AttribMask.LightingBit);
                            GL.Disable(EnableCap.Lighting);
                            GL.PushAttrib(AttribMask.LineBit);
                            GL.LineWidth(lineWidth);

                            GL.Begin(BeginMode.Lines);
                            for (; true; )
                            {
                                for (i = 0; i < 2; i++)
                                {
                                    int vIndex = primitives[s].vertexIndex[i];
                                    GL.Vertex3(vertexes[vIndex]);
                                }
                                if (s >= nPrimitive - 1) break;
                                int next = primitives[s + 1].vertexIndex.GetLength(0);
                                if (next != 2) break;
                                s++;
                            }
                            GL.End();

                            GL.PopAttrib();
                            GL.PopAttrib();
                            break;
                        // Points carry no normal and are drawn with lighting off and pointSize
                        // applied.
                        case 1:
                            GL.PushAttrib(AttribMask.LightingBit);
                            GL.Disable(EnableCap.Lighting);
                            GL.PushAttrib(AttribMask.PointBit);
                            GL.PointSize(pointSize);
                            GL.Begin(BeginMode.Points);
                            for (; true; )
                            {
                                int vIndex1 = primitives[s].vertexIndex[0];
                                GL.Vertex3(vertexes[vIndex1]);
                                if (s >= nPrimitive - 1) break;
                                int next = primitives[s + 1].vertexIndex.GetLength(0);
                                if (next != 1) break;
                                s++;
                            }
                            GL.End();
                            
                            GL.PopAttrib();
                            GL.PopAttrib();
                            break;
                    }
                }
            }
        }// end of function Draw_Flat_Wire_Frame

        //***************function  Mesh::Draw**********************************
        // *description:この関数は入力として頂点とプリミティブを
        //              読み込んでDrawするかどうかを判定して描画を行う関数
        //*********************************************************************
        public void Draw(IRenderingParams renderingParams)
        {
            // Read once, so all face passes in this call use the same shading model.
            ShadingModel sm = shadingModel;

            // Order of passes: faces, or the depth-only pass when faces are hidden, then
            // wireframe, vertex points, vertex normals and face normals. The overlays depend on
            // the depth written first.
            if (showFaces)
            {
                if (showWireFrame || showVertexPoints)
                {
                    // Polygon offset pushes the filled faces slightly back in depth, so wire lines
                    // and points drawn afterwards at the same depth show on top instead of
                    // flickering.
                    GL.PushAttrib(AttribMask.PolygonBit);
                    GL.Enable(EnableCap.PolygonOffsetFill);
                    GL.PolygonOffset(polygonOffsetFactor, polygonOffsetUnits);
                }

                // Smooth uses the per-corner normals and any other value the face normals, so the
                // matching normals must exist before drawing.
                if (sm == ShadingModel.Smooth)
                {
                    DrawSmooth(renderingParams);
                }
                else
                {
                    DrawFlat(renderingParams);
                }

                if (showWireFrame || showVertexPoints)
                {
                    GL.PopAttrib();
                }
            }
            else if(hiddenByFaces){

                // The depth-only pass runs only when something will be drawn over it.
                if (showWireFrame || showVertexPoints || showVertexNormals || showFaceNormals)
                {
                    // The outer push covers culling, polygon mode, lighting and the colour mask
                    // changed below. A second PolygonBit push follows when polygon offset is
                    // needed, and the two pops below undo them in reverse order.
                    GL.PushAttrib(AttribMask.PolygonBit | AttribMask.LightingBit | AttribMask.ColorBufferBit);
                    if (showWireFrame || showVertexPoints)
                    {
                        GL.PushAttrib(AttribMask.PolygonBit);
                        GL.Enable(EnableCap.PolygonOffsetFill);
                        GL.PolygonOffset(polygonOffsetFactor, polygonOffsetUnits);
                    }
                    
                    // Lighting is off for the depth pass, since nothing it computes reaches the
                    // colour buffer.
                    GL.Disable(EnableCap.Lighting);
                    GL.Enable(EnableCap.CullFace);
                    GL.CullFace(CullFaceMode.Back);
                    // Only front faces are filled. Back faces are culled just before this.
                    GL.PolygonMode(MaterialFace.Front, PolygonMode.Fill);
                    // With all colour writes off, this pass fills depth but leaves the image
                    // unchanged, so later overlays behind the surface fail the depth test.
                    GL.ColorMask(false, false, false, false);
                    // The pass uses clearMaterial and front faces only. Back faces are culled, so
                    // the far side of the mesh does not block overlays.
                    DrawFlatWithAMaterial(renderingParams, clearMaterial);
                    if (showWireFrame || showVertexPoints)
                    {
                        GL.PopAttrib();
                    }
                    GL.PopAttrib();
                }
            }

            // Drawn after the faces so that depth testing against them hides lines behind the
            // surface.
            if (showWireFrame)
            {
                DrawWireFrame(renderingParams);
            }

            // Drawn after faces and wireframe, with its own point state pushed and popped inside.
            if (showVertexPoints)
            {
                DrawVertexes(renderingParams);
            }

            // Needs vertexNormal on every triangle and quad, as GenNormals provides.
            if (showVertexNormals)
            {
                DrawVertexNormals();
            }

            // Needs a face normal on every primitive.
            if (showFaceNormals)
            {
                DrawFaceNormals();
            }

        }//end of function Mesh::Draw

        
        
        //***************function  Mesh::Measure_AABB*******************************
        // *description:この関数は頂点リストから
        //              軸に平行な境界ボックスを計算する関数
        //*********************************************************************
        public void MeasureAABB()
        {
            // An empty or null list resets the box to a default AABB instead of leaving the old
            // one.
            if (vertexes == null || vertexes.Count == 0)
            {
                aabb = new AABB();
                return;
            }

            // The starts are the extreme float values, so the first vertex always replaces them.
            // Example: vertices (1,2,3) and (-1,5,0) give min (-1,2,0) and max (1,5,3).
            float[] min = new float[]{
                float.MaxValue,
                float.MaxValue,
                float.MaxValue};
            float[] max = new float[]{
                float.MinValue,
                float.MinValue,
                float.MinValue};

            // Each axis is tracked on its own, so min and max can come from different vertices.
            for (int i = 0; i < vertexes.Count; i++)
            {
                if (vertexes[i][0] > max[0]) max[0] = vertexes[i][0];
                if (vertexes[i][0] < min[0]) min[0] = vertexes[i][0];

                if (vertexes[i][1] > max[1]) max[1] = vertexes[i][1];
                if (vertexes[i][1] < min[1]) min[1] = vertexes[i][1];

                if (vertexes[i][2] > max[2]) max[2] = vertexes[i][2];
                if (vertexes[i][2] < min[2]) min[2] = vertexes[i][2];
            }
            // A new AABB object replaces the old one, so a box obtained earlier keeps its previous
            // values.
            aabb = new AABB(min, max);
        }
        // 2007/10/1 メッシュを複製する。
        public object Clone()
        {
            // MemberwiseClone copies every field by reference, so the materials list, vertexArray
            // and aabb stay shared with the source. vertexes, primitives and the four overlay
            // materials are replaced with copies below.
            Mesh mesh = (Mesh)MemberwiseClone();
            mesh.vertexes = ArrayCloner.CloneCloneable(this.vertexes);
            mesh.primitives = ArrayCloner.CloneCloneable(this.primitives);
            mesh.faceNormalMaterial = (Material)this.faceNormalMaterial.Clone();
            mesh.vertexNormalMaterial = (Material)this.vertexNormalMaterial.Clone();
            mesh.vertexMaterial = (Material)this.vertexMaterial.Clone();
            mesh.wireframeMaterial = (Material)this.wireframeMaterial.Clone();
            // The result must be cast back to Mesh by the caller.
            return mesh;
        }
        /// <summary>
        /// Like Clone(), but the materials list is either deep-copied or copied as a new list
        /// holding the same Material objects.
        /// </summary>
        public object Clone(bool cloneMaterials)
        {
            // The same start as Clone(): all fields are shallow-copied first, and selected ones
            // are then replaced.
            Mesh mesh = (Mesh)MemberwiseClone();
            mesh.vertexes = ArrayCloner.CloneCloneable(this.vertexes);
            mesh.primitives = ArrayCloner.CloneCloneable(this.primitives);
            // Either branch gives the clone its own list, unlike Clone(), which keeps the source's
            // list.
            if (cloneMaterials)
            {
                mesh.materials = ArrayCloner.CloneCloneable(this.materials);
            }
            else
            {
                // The list is new, so adding or removing materials does not affect the source. The
                // Material objects are still shared.
                mesh.materials = new List<Material>(this.materials);
            }
            mesh.faceNormalMaterial = (Material)this.faceNormalMaterial.Clone();
            mesh.vertexNormalMaterial = (Material)this.vertexNormalMaterial.Clone();
            mesh.vertexMaterial = (Material)this.vertexMaterial.Clone();
            mesh.wireframeMaterial = (Material)this.wireframeMaterial.Clone();
            return mesh;
        }
        // 2007/10/24 不要になったメッシュの解放
        public void Dispose()
        {
            // Disposes every Material in the materials list. The overlay materials, the vertex
            // data and vertexArray are not touched here.
            int mCount = materials.Count;
            for (int i = 0; i < mCount; i++)
            {
                materials[i].Dispose();
            }
        }


    } // end of Mesh
}
