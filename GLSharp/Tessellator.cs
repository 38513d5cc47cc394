/*
 * Wraps a native GLU tessellator object to split a set of contours into triangles, building either
 * a Mesh or a compiled OpenGL display list. The static Tessellate overloads create an instance,
 * set the contours, the winding rule and the front direction, then run the matching private
 * Tessellate and dispose the GLU object in a finally block. Each private path installs its own
 * callbacks, then feeds every contour point to GLU with a GCHandle pointer as its vertex data. GLU
 * answers through the Begin, Vertex, Combine and End handlers, which either build primitives into
 * the shared mesh field or issue GL calls. Handles gathered in gchCollection stay pinned until
 * TessEndPolygon has returned and are then freed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using OpenTK.Graphics.OpenGL;

#endregion

namespace GLSharp
{
	/// <summary>
	/// Summary description for Tessellator.
	/// </summary>
	[ComVisible(false)]
	public class Tessellator : IDisposable
	{
		public delegate void TessBeginCallback(int type);
		public delegate void TessBeginDataCallback(int type, [In] IntPtr polygonData);
		public delegate void TessCombineCallback([In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)] double[] coordinates, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 4)] double[] vertexData, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 4)] float[] weight, ref IntPtr outData);
		public delegate void TessCombineDataCallback([In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)] double[] coordinates, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 4)] double[] vertexData, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 4)] float[] weight, ref IntPtr outData, [In] IntPtr polygonData);
		public delegate void TessEdgeFlagCallback(int flag);
		public delegate void TessEdgeFlagDataCallback(int flag, [In] IntPtr polygonData);
		public delegate void TessEndCallback();
		public delegate void TessEndDataCallback(IntPtr polygonData);
		public delegate void TessErrorCallback(int errorCode);
		public delegate void TessErrorDataCallback(int errorCode, [In] IntPtr polygonData);
		public delegate void TessVertexCallback([In] IntPtr vertexData);
		public delegate void TessVertexCallback1([In] double[] vertexData);
		public delegate void TessVertexDataCallback([In] IntPtr vertexData, [In] IntPtr polygonData);
		
		/// <summary>
		/// Input outlines; when null, the mesh path returns an empty mesh and the display-list path
		/// records no geometry.
		/// </summary>
		public Contour[]		contour;
		/// <summary>
		/// When true, Tessellate(Material) calls GenNormals on the finished mesh; the static mesh
		/// overload turns it on exactly when no primitive normal is given.
		/// </summary>
		public bool				autoGenNormals = false;
						
        /// <summary>
        /// Holding each delegate in a field keeps it reachable for as long as GLU keeps its native
        /// function pointer.
        /// </summary>
        private TessBeginCallback callbackBegin;
        private TessEndCallback callbackEnd;
        private TessVertexCallback callbackVertex;
        private TessErrorCallback callbackError;
        private TessCombineCallback callbackCombine;
		
		/// <summary>
		/// The mesh under construction, set only while Tessellate(Material) runs; VertexMesh and
		/// CombineMesh write into it.
		/// </summary>
		private Mesh mesh;
		private IntPtr	tessObj;
		/// <summary>
		/// Handles allocated during one run, both for input points and for points made by the
		/// combine callbacks.
		/// </summary>
		private List<GCHandle> gchCollection;
		
		#region public IntPtr TessObject
		public IntPtr TessObject
		{
			get { return tessObj; }
		}
		#endregion
		
		#region public TessWinding Winding
		public OpenTK.Graphics.OpenGL.TessWinding Winding
		{
			get
			{
				// GLU reports the winding rule as a double, which is cast back to the enum.
				double r = 0d;
					Glu.GetTessProperty(tessObj,
	                                        TessParameter.TessWindingRule,
	                                        out r);
				return (OpenTK.Graphics.OpenGL.TessWinding)r;
			}
			set
			{
				Glu.TessProperty(tessObj,
				                 TessParameter.TessWindingRule,
				                 (int)value);
			}
		}
		#endregion
		
		#region public float[] FaceFrontDirection
		public float[] FaceFrontDirection {
			// Returns a copy, so callers can't change the stored direction through it.
			get { return new float[]{
					tessFaceFrontDirection[0],
                    tessFaceFrontDirection[1],
                    tessFaceFrontDirection[2]};
            }
            set
            {
                // The array is stored before Vector.Normalize runs on the same array.
                this.tessFaceFrontDirection = value;

                // Check for null direction;
                if(value == null)
                {
                    // A zero normal leaves GLU to work out the polygon plane itself.
                    Glu.TessNormal(tessObj, 0.0, 0.0, 0.0);
                    return;
                }

                // Normalize the direction
                Vector.Normalize(value);
				Glu.TessNormal(tessObj, value[0], value[1], value[2]);
            }
        }
		#endregion
		
		#region public TessBeginCallback CallbackBegin
        public TessBeginCallback CallbackBegin
        {
            get { return callbackBegin; }
            // Registers the delegate with GLU at once, so tessObj must already exist; the same
            // holds for the other callback setters.
            set
            {
                this.callbackBegin = value;
                Glu.TessCallback(tessObj, TessCallback.Begin, value);
            }
        }
		#endregion
		#region public TessEndCallback CallbackEnd
        public TessEndCallback CallbackEnd
        {
            get { return callbackEnd; }
            set
            {
                this.callbackEnd = value;
                Glu.TessCallback(tessObj, TessCallback.End, value);
            }
        }
		#endregion
		#region public TessVertexCallback CallbackVertex
        public TessVertexCallback CallbackVertex
        {
            get { return callbackVertex; }
            set
            {
                this.callbackVertex = value;
                Glu.TessCallback(tessObj, TessCallback.Vertex, value);
            }
        }
		#endregion
		#region public TessErrorCallback CallbackError
        public TessErrorCallback CallbackError
        {
            get { return callbackError; }
            set
            {
                this.callbackError = value;
                Glu.TessCallback(tessObj, TessCallback.TessError, value);
            }
        }
		#endregion
		#region public TessCombineCallback CallbackCombine
        public TessCombineCallback CallbackCombine
        {
            get { return callbackCombine; }
            set
            {
                this.callbackCombine = value;
                Glu.TessCallback(tessObj, TessCallback.TessCombine, value);
            }
        }
		#endregion
		
		#region public Tessellator()
		public Tessellator()
		{
			// Creates the native tessellator that every Glu call here uses; Dispose deletes it.
			tessObj = Glu.NewTess();
		}
		#endregion
		
		#region private void Tessellate()
		/// <summary>
		/// Feeds the contours for the display-list path, where each vertex's data is a handle to
		/// its own coordinate array.
		/// </summary>
		private void Tessellate()
		{
			if(contour == null)
			{
				return;
			}
			
			gchCollection = new List<GCHandle>();
			
            Glu.TessBeginPolygon(tessObj, IntPtr.Zero);  // must be called before TessBeginContour
			
			for(int j = 0; j<contour.Length; j++)
			{
	            Glu.TessBeginContour(tessObj);
				for(int i = 0; i< contour[j].vertexes.Count; i++)
				{
					double[] threeVerts = contour[j].vertexes[i];
					// The location is the raw array, and the data pointer is a GCHandle pointer
					// to it, which is the form VertexGLDraw reads.
					GCHandle gch = GCHandle.Alloc(threeVerts, GCHandleType.Pinned);
					gchCollection.Add(gch);
					Glu.TessVertex(tessObj, threeVerts, GCHandle.ToIntPtr(gch));
				}
	    		Glu.TessEndContour(tessObj);
			}
			
			// GLU fires the Begin, Vertex, Combine and End callbacks from inside this call, so the
			// pinned handles must live until it returns.
			Glu.TessEndPolygon(tessObj);
			
            for (int i = 0; i < gchCollection.Count; i++)
            {
                gchCollection[i].Free();
            }
			gchCollection = null;
		}
		#endregion
		
		#region private Mesh Tessellate(Material material)
		/// <summary>
		/// Builds a Mesh by installing the mesh callbacks and passing each point's index in
		/// mesh.Vertexes as its vertex data.
		/// </summary>
		private Mesh Tessellate(Material material)
		{
			this.CallbackBegin = new TessBeginCallback(this.BeginMesh);
			this.CallbackEnd = new TessEndCallback(this.EndMesh);
			this.CallbackVertex = new TessVertexCallback(this.VertexMesh);
			this.CallbackError = new TessErrorCallback(this.Error);
			this.CallbackCombine = new TessCombineCallback(this.CombineMesh);
			
			gchCollection = new List<GCHandle>();

			mesh = new Mesh();
			mesh.Materials.Add(material);
			// Keeps the result, because the mesh field is cleared before returning.
			Mesh returnMesh = mesh;

			// if nothing valid to tessellate, just return blank mesh
			if(contour == null)
			{
				mesh = null;
				return returnMesh;
			}
			
			// Re-sends the stored direction, so a null direction leaves whatever normal was last
			// set on tessObj.
			if(this.tessFaceFrontDirection != null)
			{
				Glu.TessNormal(tessObj, this.tessFaceFrontDirection[0],
				                               this.tessFaceFrontDirection[1],
				                               this.tessFaceFrontDirection[2]);
			}
			 
            Glu.TessBeginPolygon(tessObj, IntPtr.Zero);  // must be called before TessBeginContour
			
			int pIndex = 0;
			for(int j = 0; j<contour.Length; j++)
			{
	    		Glu.TessBeginContour(tessObj);
				for(int i = 0; i< contour[j].vertexes.Count; i++)
				{
					double[] threeVerts = contour[j].vertexes[i];
					mesh.Vertexes.Add(new float[]{(float)threeVerts[0],
					                              (float)threeVerts[1],
					                              (float)threeVerts[2]});
					
					
					// pIndex counts across all contours in the order points are appended: with
					// contours of 4 and 3 points, the second contour's points get 4, 5 and 6.
					GCHandle gch = GCHandle.Alloc(pIndex++, GCHandleType.Pinned);
					this.gchCollection.Add(gch);
					IntPtr holder = GCHandle.ToIntPtr(gch);
					Glu.TessVertex(tessObj, threeVerts, holder);
				}
	    		Glu.TessEndContour(tessObj);
			}
			
			Glu.TessEndPolygon(tessObj);
			
			if(autoGenNormals)
				mesh.GenNormals();
			
			// Clearing the field limits VertexMesh and CombineMesh to working during a run.
			mesh = null;
			
            for (int i = 0; i < gchCollection.Count; i++)
            {
                gchCollection[i].Free();
            }
			gchCollection = null;
			
			return returnMesh;
		}
		#endregion
		
		#region private DisplayList Tessellate(string displaylistName)
		/// <summary>
		/// Records the GL calls made by the draw callbacks into a new display list in Compile mode.
		/// </summary>
		private DisplayList Tessellate(string displaylistName)
		{
			this.CallbackBegin = new TessBeginCallback(this.BeginGLDraw);
			this.CallbackEnd = new TessEndCallback(this.EndGLDraw);
			this.CallbackVertex = new TessVertexCallback(this.VertexGLDraw);
			this.CallbackCombine = new TessCombineCallback(this.CombineGLDraw);
			this.CallbackError = new TessErrorCallback(this.Error);

			DisplayList list = new DisplayList(displaylistName);
			list.NewList(OpenTK.Graphics.OpenGL.ListMode.Compile);
			try
			{
				Tessellate();
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// EndList runs even when the Error callback throws, so the list is always closed.
				list.EndList();
			}
			return list;
		}
		#endregion
		
		#region private void BeginMesh(int mode)
		/// <summary>
		/// Stores the primitive kind GLU chose (fan, strip or separate triangles) and restarts the
		/// vertex count for it.
		/// </summary>
		private void BeginMesh(int mode)
		{
			this.primitiveType = mode;
			this.vCount = 0;
		}
		#endregion
		#region private void EndMesh()
		private void EndMesh()
		{
			this.vCount = 0;
		}
		#endregion

		#region private float[] FaceNormal
		/// <summary>
		/// Returns a fresh copy each time, so no two primitives share one normal array.
		/// </summary>
		private float[] FaceNormal
		{
			get
			{
				if(this.faceNormal == null) return null;
				return new float[]{this.faceNormal[0], this.faceNormal[1], this.faceNormal[2]};
			}
		}
		#endregion

		#region private float[][] VertexNormals
		/// <summary>
		/// Gives one copy of the face normal for each of the three corners of a triangle.
		/// </summary>
		private float[][] VertexNormals
		{
			get
			{
				if(this.FaceNormal == null) return null;
				return new float[][]{this.FaceNormal, this.FaceNormal, this.FaceNormal};
			}
		}
		#endregion
		
		#region private void VertexMesh(IntPtr data)
		private void VertexMesh(IntPtr data)
		{
			GCHandle gch = GCHandle.FromIntPtr(data);
			// In the mesh path the handle target is always a boxed vertex index.
			int vIndex = (int)gch.Target;
			
			BeginMode bm = (BeginMode)primitiveType;
			switch(bm)
			{
				case BeginMode.TriangleFan:
					// A fan's first vertex is the hub; fan vertices a, b, c, d give the triangles
					// (a,b,c) and then (a,c,d), each later triangle reusing the previous one's
					// last corner.
					if(this.vCount == 0)
					{
						this.fanIndex = vIndex;
						mesh.Primitives.Add(new Primitive(new int[]{vIndex, 0, 0}, this.FaceNormal, this.VertexNormals, null, 0));
					}
					else if(this.vCount == 1)
					{
						mesh.Primitives[mesh.Primitives.Count-1].vertexIndex[1] = vIndex;
					}
					else if(this.vCount == 2)
					{
						mesh.Primitives[mesh.Primitives.Count-1].vertexIndex[2] = vIndex;
					}
					else if(this.vCount >= 3)
					{
						Primitive pLast = mesh.Primitives[mesh.Primitives.Count-1];
						mesh.Primitives.Add(new Primitive(new int[]{this.fanIndex, pLast.vertexIndex[2], vIndex}, this.FaceNormal, this.VertexNormals, null, 0));
					}
					
					this.vCount++;
					break;
				case BeginMode.TriangleStrip:
					// The first three vertices fill one triangle; stripIndex1 and stripIndex2
					// trail the two latest vertices.
					if(this.vCount == 0)
					{
						mesh.Primitives.Add(new Primitive(new int[]{vIndex, 0, 0}, this.FaceNormal, this.VertexNormals, null, 0));
					}
					else if(this.vCount == 1)
					{
						mesh.Primitives[mesh.Primitives.Count-1].vertexIndex[1] = vIndex;
					}
					else if(this.vCount == 2)
					{
						mesh.Primitives[mesh.Primitives.Count-1].vertexIndex[2] = vIndex;
					}
					else if(this.vCount >= 3)
					{
						int o;
                      	// Alternating the order keeps the winding consistent: strip vertices a, b,
                      	// c, d, e give (a,b,c), then at count 3 (odd) (c,b,d), then at count 4
                      	// (even) (c,d,e).
                      	Math.DivRem(this.vCount, 2, out o);

						// Even case
						if(o == 0)
							mesh.Primitives.Add(new Primitive(new int[]{this.stripIndex1, this.stripIndex2, vIndex}, this.FaceNormal, this.VertexNormals, null, 0));
						// Odd case
						else
							mesh.Primitives.Add(new Primitive(new int[]{this.stripIndex2, this.stripIndex1, vIndex}, this.FaceNormal, this.VertexNormals, null, 0));
						
					}
					
					this.stripIndex1 = this.stripIndex2;
					this.stripIndex2 = vIndex;
					
					this.vCount++;
					break;
				case BeginMode.Triangles:
					if(this.vCount == 0)
                    {
                        mesh.Primitives.Add(new Primitive(new int[]{vIndex, 0, 0}, this.FaceNormal, this.VertexNormals, null, 0));
                    }
					else if(this.vCount == 1)
					{
						mesh.Primitives[mesh.Primitives.Count-1].vertexIndex[1] = vIndex;
					}
					else if(this.vCount == 2)
					{
						mesh.Primitives[mesh.Primitives.Count-1].vertexIndex[2] = vIndex;
					}
					
					this.vCount++;
					// Resets after every third vertex, so each triple starts a new primitive.
					if(this.vCount == 3)
					{
						this.vCount = 0;
					}
					break;
				// Any other mode adds nothing to the mesh.
				default:
					break;
			}
		}
		#endregion
		#region private void CombineMesh(double[] coordinates, double[] vertexData, float[] weight, IntPtr outData)
		/// <summary>
		/// Called by GLU when contours cross; the new point is appended to mesh.Vertexes, and a
		/// handle to its index is returned as outData, so VertexMesh later reads it like any other
		/// vertex.
		/// </summary>
		private void CombineMesh([In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)] double[] coordinates,
		                                         [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 4)] double[] vertexData,
		                                         [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 4)] float[] weight,
		                                         ref IntPtr outData)
		{
			mesh.Vertexes.Add(new float[]{(float)coordinates[0],
			                              (float)coordinates[1],
			                              (float)coordinates[2]});
			int pIndex = mesh.Vertexes.Count - 1;

			GCHandle gch = GCHandle.Alloc(pIndex, GCHandleType.Pinned);
			gchCollection.Add(gch);
			IntPtr holder = GCHandle.ToIntPtr(gch);
			outData = holder;
		}
		#endregion

		#region public void BeginGLDraw(int mode)
		/// <summary>
		/// Runs while the display list is compiling, so the GL.Begin and GL.End pairs are recorded
		/// into it.
		/// </summary>
		public void BeginGLDraw(int mode)
		{
			GL.Begin((BeginMode)mode);
		}
		#endregion
		#region public void EndGLDraw()
		public void EndGLDraw()
		{
			GL.End();
		}
		#endregion
		#region public void VertexGLDraw(IntPtr data)
		public void VertexGLDraw(IntPtr data)
		{
			GCHandle gch = GCHandle.FromIntPtr(data);
			// Both input points and combined points carry a double array here, so one cast serves
			// both.
			double[] threeVerts = (double[]) gch.Target;
			GL.Vertex3(threeVerts);
		}
		#endregion
		#region private void CombineGLDraw(double[] coordinates, double[] vertexData, float[] weight, IntPtr outData)
		private void CombineGLDraw([In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 3)] double[] coordinates,
		                                         [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 4)] double[] vertexData,
		                                         [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0, SizeConst = 4)] float[] weight,
		                                         ref IntPtr outData)
		{
			// The new point is passed back as outData, and GLU emits it through VertexGLDraw.
			
			GCHandle gch = GCHandle.Alloc(coordinates, GCHandleType.Pinned);
			// Collected so it is freed along with the input handles after the polygon ends.
			gchCollection.Add(gch);
			IntPtr holder = GCHandle.ToIntPtr(gch);
			outData = holder;
		}
		#endregion
		
		#region public void Error(int err)
		public void Error(int err)
		{
			TessError tError = (TessError)err;
			// Turns the GLU error code into an Exception whose message is the TessError name.
			throw new Exception(tError.ToString());
		}
		#endregion
		
		#region public static Mesh Tessellate(Contour[] contour, TessWinding windingRule, float[] faceFrontDirection, Material material, float[] primitiveNormal)
		public static Mesh Tessellate(Contour[] contour, TessWinding windingRule, float[] faceFrontDirection, Material material, float[] primitiveNormal)
		{
			Tessellator t = new Tessellator();
			t.contour = contour;
			t.Winding = windingRule;
			t.FaceFrontDirection = faceFrontDirection;
			// A null primitiveNormal gives primitives null face and vertex normals, and
			// autoGenNormals fills them in afterwards.
			t.faceNormal = primitiveNormal;
			t.autoGenNormals = primitiveNormal == null;
			
			Mesh retVal = null;
			try
			{
				retVal = t.Tessellate(material);
			}
			catch (Exception e)
			{
				retVal = null;
				throw e;
			}
			finally
			{
				// Frees the native tessellator whether tessellation succeeded or threw.
				t.Dispose();
			}
			return retVal;
		}
		#endregion
		
		#region public static DisplayList Tessellate(Contour[] contour, TessWinding windingRule, float[] normal, string displayListName)
		public static DisplayList Tessellate(Contour[] contour, TessWinding windingRule, float[] normal, string displayListName)
		{
			Tessellator t = new Tessellator();
			t.Winding = windingRule;
			t.contour = contour;
			// The normal is stored and sent to GLU here, before the display list is built.
			t.FaceFrontDirection = normal;
			
			DisplayList dList = null;
			try
			{
				dList = t.Tessellate(displayListName);
			}
			catch (Exception e)
			{
				dList = null;
				throw e;
			}
			finally
			{
				t.Dispose();
			}
			return dList;
		}
		#endregion

		#region public bool Disposed
		public bool Disposed
		{
			get { return disposed; }
		}
		#endregion
		
		#region public void Dispose()
		/// <summary>
		/// Errors from DeleteTess are swallowed, and disposed is set regardless, so a second call,
		/// including the one from the finalizer, does nothing.
		/// </summary>
		public void Dispose()
		{
			if (disposed)
				return;

			try
			{
				Glu.DeleteTess(this.tessObj);
				
			}
			catch
			{
			}
			finally
			{
				disposed = true;
			}
		}
		#endregion
		
		#region ~Tessellator()
		~Tessellator()
		{
			Dispose();
		}
		#endregion
		
		#region Vars
		private bool disposed = false;
		/// <summary>
		/// Both default to +Z until a static overload overwrites them.
		/// </summary>
		private float[] tessFaceFrontDirection = new float[]{0.0f, 0.0f, 1.0f};
		private float[] faceNormal = new float[]{0.0f, 0.0f, 1.0f};
		/// <summary>
		/// Primitive type from BeginMesh; with vCount, fanIndex and the two strip indexes, this is
		/// the state VertexMesh keeps between vertices.
		/// </summary>
		private int primitiveType;
		private int fanIndex;
		private int stripIndex1;
		private int stripIndex2;
		private int vCount;
		#endregion
	}
}
