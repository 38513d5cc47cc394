/*
 * Vector math on float arrays read as {x,y,z}, where only the first three elements are used. Add,
 * Scale and Normalize change their first argument in place, while the Get methods, Dot, Cross,
 * Average and FaceNormal return new values. FaceNormal combines GetSubed, Cross and Normalize, and
 * its double overload does the same quad computation inline.
 */
using System;

namespace GLSharp
{
	/// <summary>
	/// 3次元ベクトル{x,y,z}の演算を提供するクラス。
	/// </summary>
	public static class Vector
	{
		/// <summary>
		/// aにbを加える。
		/// </summary>
		public static void Add( Single[] a, Single[] b )
		{
			a[0] += b[0]; a[1] += b[1]; a[2] += b[2];
		}

		/// <summary>
		/// a + b を返す。
		/// </summary>
		public static Single[] GetAdded( Single[] a, Single[] b )
		{
			return new Single[]{ a[0] + b[0], a[1] + b[1], a[2] + b[2] };
		}

		/// <summary>
		/// a - b を返す。
		/// </summary>
		public static Single[] GetSubed( Single[] a, Single[] b )
		{
			return new Single[]{ a[0] - b[0], a[1] - b[1], a[2] - b[2] };
		}

		/// <summary>
		/// vの各成分をs倍する。
		/// </summary>
		public static void Scale( Single[] v, Single s )
		{
			Scale( v, s, s, s );
		}

		/// <summary>
		/// vの各成分をそれぞれx, y, z倍する。
		/// </summary>
		public static void Scale( Single[] v, Single x, Single y, Single z )
		{
			v[0] *= x; v[1] *= y; v[2] *= z;
		}

		/// <summary>
		/// vをs倍したベクトルを返す。
		/// </summary>
		public static Single[] GetScaled( Single[] v, Single s )
		{
			return new Single[]{ v[0] * s, v[1] * s, v[2] * s };
		}

		/// <summary>
		/// vの各成分をsの各成分倍したベクトルを返す。
		/// </summary>
		public static Single[] GetScaled( Single[] v, Single[] s )
		{
			return new Single[]{ v[0] * s[0], v[1] * s[1], v[2] * s[2] };
		}

		/// <summary>
		/// 内積を返す。
		/// </summary>
		public static Single Dot( Single[] a, Single[] b )
		{
			return a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
		}

		/// <summary>
		/// 外積 a × b を返す。
		/// </summary>
		public static Single[] Cross( Single[] a, Single[] b )
		{
			// Right-handed: Cross({1,0,0},{0,1,0}) gives {0,0,1}.
			return new Single[]{ a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
		}

		/// <summary>
		/// 長さの2乗を返す。
		/// </summary>
		public static Single Length2( Single[] v )
		{
			return Dot( v, v );
		}

		/// <summary>
		/// vを長さ1にする。長さ0のベクトルはそのまま。
		/// </summary>
		public static void Normalize( Single[] v )
		{
			Single length = (Single)Math.Sqrt( Length2( v ) );
			// The zero vector is returned unchanged, because dividing by zero would fill it with
			// NaN. Example: {3,4,0} has length 5 and becomes {0.6,0.8,0}.
			if( length == 0 ) return;
			Scale( v, 1 / length );
		}

		/// <summary>
		/// 点の平均（重心）を返す。
		/// </summary>
		public static Single[] Average( params Single[][] points )
		{
			Single[] result = new Single[3];
			for( int i = 0; i < points.Length; i++ )
			{
				Add( result, points[i] );
			}
			// Example: {0,0,0} and {2,4,6} sum to {2,4,6}, and scaling by 0.5 gives {1,2,3}. With
			// no points, 1f/0 is infinity and 0 times infinity gives NaN in every component.
			Scale( result, 1f / points.Length );
			return result;
		}

		/// <summary>
		/// 反時計回りの3角形p0-p1-p2の単位法線ベクトルを返す。
		/// </summary>
		public static Single[] FaceNormal( Single[] p0, Single[] p1, Single[] p2 )
		{
			// Crossing the edges from p0 gives a normal facing the viewer when the points run
			// counter-clockwise: {0,0,0},{1,0,0},{0,1,0} gives {0,0,1}. Collinear points give the
			// zero vector.
			Single[] normal = Cross( GetSubed( p1, p0 ), GetSubed( p2, p0 ) );
			Normalize( normal );
			return normal;
		}

		/// <summary>
		/// 反時計回りの4角形p0-p1-p2-p3の単位法線ベクトルを返す（対角線の外積）。
		/// </summary>
		public static Single[] FaceNormal( Single[] p0, Single[] p1, Single[] p2, Single[] p3 )
		{
			// The two diagonals use all four corners. For the unit square
			// {0,0,0},{1,0,0},{1,1,0},{0,1,0}, {1,1,0}×{-1,1,0} = {0,0,2}, which normalizes to
			// {0,0,1}.
			Single[] normal = Cross( GetSubed( p2, p0 ), GetSubed( p3, p1 ) );
			Normalize( normal );
			return normal;
		}

		/// <summary>
		/// 反時計回りの4角形p0-p1-p2-p3の単位法線ベクトルを返す（対角線の外積）。
		/// </summary>
		public static Double[] FaceNormal( Double[] p0, Double[] p1, Double[] p2, Double[] p3 )
		{
			Double[] a = { p2[0] - p0[0], p2[1] - p0[1], p2[2] - p0[2] };
			Double[] b = { p3[0] - p1[0], p3[1] - p1[1], p3[2] - p1[2] };
			Double[] normal = { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
			Double length = Math.Sqrt( normal[0] * normal[0] + normal[1] * normal[1] + normal[2] * normal[2] );
			// A degenerate quad leaves the zero vector, as Normalize does in the float version.
			if( length != 0 )
			{
				normal[0] /= length; normal[1] /= length; normal[2] /= length;
			}
			return normal;
		}
	}
}
