/*
 * Works on column-major 4x4 float[16] matrices as OpenGL stores them: GetMultiplied returns a new
 * product, while Multiply, Translate, Scale and TransformCoord change their first argument.
 * GetRotationHPB chains GetRotation results, and HPBAngleOfRotation reads those angles back.
 */
using System;

namespace GLSharp
{
	/// <summary>
	/// OpenGLと同じ列優先の4x4行列 float[16]（要素(行r,列c)は[c*4+r]）の演算を提供するクラス。
	/// 破壊的なメソッドは glMultMatrix と同じく右から掛ける。
	/// </summary>
	public static class Matrix
	{
		/// <summary>
		/// 新しい単位行列を返す。
		/// </summary>
		public static Single[] IdentityF
		{
			get { return new Single[]{ 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }; }
		}

		/// <summary>
		/// a × b を返す。
		/// </summary>
		public static Single[] GetMultiplied( Single[] a, Single[] b )
		{
			Single[] result = new Single[16];
			for( int c = 0; c < 4; c++ )
			{
				for( int r = 0; r < 4; r++ )
				{
					// Element (r, c) is row r of a, read at a[r], a[4+r], a[8+r], a[12+r], times
					// column c of b, stored contiguously at b[c*4] to b[c*4+3].
					result[c * 4 + r] = a[r] * b[c * 4] + a[4 + r] * b[c * 4 + 1] + a[8 + r] * b[c * 4 + 2] + a[12 + r] * b[c * 4 + 3];
				}
			}
			return result;
		}

		/// <summary>
		/// aを a × b にする。
		/// </summary>
		public static void Multiply( Single[] a, Single[] b )
		{
			// Computing into a new array first lets b be a itself.
			GetMultiplied( a, b ).CopyTo( a, 0 );
		}

		/// <summary>
		/// mを m × 平行移動(t) にする。
		/// </summary>
		public static void Translate( Single[] m, Single[] t )
		{
			for( int r = 0; r < 4; r++ )
			{
				// Only column 3 changes, because m × T(t) adds the t-weighted columns 0 to 2 to
				// it. With m the identity and t = {2, 3, 4}, m[12], m[13], m[14] become 2, 3, 4.
				m[12 + r] += m[r] * t[0] + m[4 + r] * t[1] + m[8 + r] * t[2];
			}
		}

		/// <summary>
		/// mを m × 拡大(s) にする。
		/// </summary>
		public static void Scale( Single[] m, Single[] s )
		{
			for( int r = 0; r < 4; r++ )
			{
				m[r] *= s[0];
				m[4 + r] *= s[1];
				m[8 + r] *= s[2];
			}
		}

		/// <summary>
		/// 軸(x, y, z)回りにangle度回転する行列を返す（glRotateと同じ）。
		/// </summary>
		public static Single[] GetRotation( Single angle, Single x, Single y, Single z )
		{
			Single[] axis = { x, y, z };
			Vector.Normalize( axis );
			x = axis[0]; y = axis[1]; z = axis[2];
			double rad = angle * Math.PI / 180.0;
			Single c = (Single)Math.Cos( rad );
			Single s = (Single)Math.Sin( rad );
			Single t = 1 - c;
			// Listed column by column. For 90 degrees about (0, 0, 1), c is about 0, s = 1 and t
			// is about 1, so column 0 is (0, 1, 0) and X turns into Y.
			return new Single[]{
				x * x * t + c,     y * x * t + z * s, x * z * t - y * s, 0,
				x * y * t - z * s, y * y * t + c,     y * z * t + x * s, 0,
				x * z * t + y * s, y * z * t - x * s, z * z * t + c,     0,
				0, 0, 0, 1 };
		}

		/// <summary>
		/// ヘッド(Y軸)h度、ピッチ(X軸)p度、バンク(Z軸)b度の回転行列 Ry(h) × Rx(p) × Rz(b) を返す。
		/// </summary>
		public static Single[] GetRotationHPB( Single h, Single p, Single b )
		{
			Single[] m = GetRotation( h, 0, 1, 0 );
			Multiply( m, GetRotation( p, 1, 0, 0 ) );
			Multiply( m, GetRotation( b, 0, 0, 1 ) );
			return m;
		}

		/// <summary>
		/// 回転行列 Ry(h) × Rx(p) × Rz(b) から角度{h, p, b}（度）を求める。GetRotationHPBの逆。
		/// </summary>
		public static Single[] HPBAngleOfRotation( Single[] m )
		{
			// For Ry(h) × Rx(p) × Rz(b), m[9] (row 1, column 2) is minus sin p; clamping keeps
			// rounding past plus or minus 1 from making Asin return NaN.
			double p = Math.Asin( Math.Max( -1.0, Math.Min( 1.0, -m[9] ) ) );
			double h, b;
			if( Math.Abs( Math.Cos( p ) ) > 1e-6 )
			{
				// Here m[8] and m[10] are sin h·cos p and cos h·cos p, and m[1] and m[5] are cos
				// p·sin b and cos p·cos b; cos p is positive, so it cancels in Atan2.
				h = Math.Atan2( m[8], m[10] );
				b = Math.Atan2( m[1], m[5] );
			}
			else
			{
				// ジンバルロックではバンクを0とする
				h = Math.Atan2( -m[2], m[0] );
				b = 0;
			}
			double deg = 180.0 / Math.PI;
			return new Single[]{ (Single)( h * deg ), (Single)( p * deg ), (Single)( b * deg ) };
		}

		/// <summary>
		/// 座標vをmで変換する（w=1として変換し、wで割る）。
		/// </summary>
		public static void TransformCoord( Single[] v, Single[] m )
		{
			GetTransformedCoord( v, m ).CopyTo( v, 0 );
		}

		/// <summary>
		/// 座標vをmで変換した座標を返す（w=1として変換し、wで割る）。
		/// </summary>
		public static Single[] GetTransformedCoord( Single[] v, Single[] m )
		{
			Single w = m[3] * v[0] + m[7] * v[1] + m[11] * v[2] + m[15];
			return new Single[]{
				( m[0] * v[0] + m[4] * v[1] + m[8] * v[2] + m[12] ) / w,
				( m[1] * v[0] + m[5] * v[1] + m[9] * v[2] + m[13] ) / w,
				( m[2] * v[0] + m[6] * v[1] + m[10] * v[2] + m[14] ) / w };
		}

		/// <summary>
		/// 座標vをmで変換する（w=1として変換し、wで割る）。
		/// </summary>
		public static void TransformCoord( Double[] v, Double[] m )
		{
			Double w = m[3] * v[0] + m[7] * v[1] + m[11] * v[2] + m[15];
			Double x = ( m[0] * v[0] + m[4] * v[1] + m[8] * v[2] + m[12] ) / w;
			Double y = ( m[1] * v[0] + m[5] * v[1] + m[9] * v[2] + m[13] ) / w;
			// x and y wait in locals because v[0] and v[1] are still read for z.
			v[2] = ( m[2] * v[0] + m[6] * v[1] + m[10] * v[2] + m[14] ) / w;
			v[0] = x;
			v[1] = y;
		}
	}
}
