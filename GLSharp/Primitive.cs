#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using OpenTK.Graphics;

#endregion

namespace GLSharp
{
	/// <summary>
	/// Description of Primitive.
	/// </summary>
	[ComVisible(false)]
	public class Primitive : ICloneable
	{
		/// <summary>
		/// Array indicating the vertex indexes for the primitive.
		/// Array size is 3 for triangles, 4 for quads, etc.
		/// </summary>
		public int[]			vertexIndex;
		/// <summary>
		/// Array indicating the normal.
		/// </summary>
		public float[]			faceNormal;
		/// <summary>
		/// Material index for the primitive.
		/// </summary>
		public int				material;
		/// <summary>
		/// Array indicating each vertex's UV coordinate.
		/// </summary>
		public float[][]		uv;
		
		public float[][]		vertexNormal;
		public float[][]		vertexColor;

		public Primitive()
		{
			
		}
		
		public Primitive(int[] vertexIndex, float[][] uv, int materialIndex)
		{
			this.vertexIndex = vertexIndex;
			this.uv = uv;
			this.material = materialIndex;
		}
		
		public Primitive(int[] vertexIndex, float[] faceNormal, float[][] uv, int materialIndex)
		{
			this.vertexIndex = vertexIndex;
			this.faceNormal = faceNormal;
			this.uv = uv;
			this.material = materialIndex;
		}
		
		/// <summary>
		/// The arrays are stored by reference, not copied, so the caller must not reuse them for
		/// other primitives if those primitives need to change independently.
		/// </summary>
		public Primitive(int[] vertexIndex, float[] faceNormal, float[][] vertexNormal, float[][] uv, int materialIndex)
		{
			this.vertexIndex = vertexIndex;
			this.faceNormal = faceNormal;
			this.material = materialIndex;
			this.vertexNormal = vertexNormal;
			this.uv = uv;
		}
		
		/// <summary>
		/// A deep copy is made. The index and normal arrays are cloned only when present, so null
		/// fields stay null in the copy.
		/// </summary>
		public object Clone()
		{
			Primitive retVal = new Primitive();
			if(this.vertexIndex != null) retVal.vertexIndex = (int[])this.vertexIndex.Clone();
			if(this.faceNormal != null) retVal.faceNormal = (float[])this.faceNormal.Clone();
			retVal.material = this.material;
			// UV, vertex normal and vertex color arrays are copied through ArrayCloner, so the
			// clone does not share these arrays with the source.
			retVal.uv = ArrayCloner.Clone(this.uv);
			retVal.vertexNormal = ArrayCloner.Clone(this.vertexNormal);
			retVal.vertexColor = ArrayCloner.Clone(this.vertexColor);
			
			return retVal;
		}
	}
}
