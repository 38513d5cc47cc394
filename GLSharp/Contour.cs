/*
 * Holds one closed outline as an ordered list of three-element double points that Tessellator
 * reads directly. ScaleVertices multiplies every coordinate in place, and ToMesh copies the points
 * into a float Mesh joined by two-index edge primitives.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.InteropServices;

using OpenTK.Graphics.OpenGL;

#endregion

namespace GLSharp
{
	/// <summary>
	/// Summary description for Contour.
	/// </summary>
	[ComVisible(false)]
	public class Contour
	{
		public List<double[]> vertexes = new List<double[]>();

		#region public void ScaleVertices(double scale)
		public void ScaleVertices(double scale)
		{
			// Each point must have at least three elements, since indexes 0 to 2 are scaled.
			for (int j = 0; j < this.vertexes.Count; j++)
			{
				this.vertexes[j][0] *= scale;
				this.vertexes[j][1] *= scale;
				this.vertexes[j][2] *= scale;
			}
		}
		#endregion

		#region public Mesh ToMesh(Material material)
		public Mesh ToMesh(Material material)
		{
			Mesh retVal = new Mesh();
			retVal.Materials.Add(material);
			
			// The list must hold at least one point, or this index throws; a single point gives
			// just the closing edge {0, 0}.
			double[] threeVerts = this.vertexes[0];
			retVal.Vertexes.Add(new float[]{(float)threeVerts[0], (float)threeVerts[1], (float)threeVerts[2]});
			int j = 1;
			for ( ; j < this.vertexes.Count; j++)
			{
				threeVerts = this.vertexes[j];
				retVal.Vertexes.Add(new float[]{(float)threeVerts[0], (float)threeVerts[1], (float)threeVerts[2]});
	
				retVal.Primitives.Add(new Primitive(new int[]{j-1, j}, null, 0));
			}
			
			// Closes the loop: three points give the edges {0,1}, {1,2} and {2,0}.
			retVal.Primitives.Add(new Primitive(new int[]{this.vertexes.Count-1, 0}, null, 0));
			
			return retVal;
		}
		#endregion
	}
}
