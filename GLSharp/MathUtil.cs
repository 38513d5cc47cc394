/*
 * Plane and space geometry helpers on float arrays, where points are Single[] of two or three
 * coordinates and a 2D line is the slope a and intercept b of y = a*x + b.
 * IntersectionOfLineSegments builds both line equations with CalcLineParams2D and solves them with
 * IntersectionOfLines. It keeps the point only if IsCoordInRegion places it within both segments,
 * and it handles vertical segments separately because they have no slope. The 3D methods share one
 * pattern: a normal from Vector.FaceNormal, a signed offset of each point from the plane through
 * p0, an interpolated crossing point and, for polygons, a side test against each counterclockwise
 * edge.
 */
using System;

namespace GLSharp
{
	/// <summary>
	/// 数学演算用の拡張メソッドを提供するクラス。
	/// </summary>
	public static class MathUtil
	{
		/// <summary>
		/// 指定した正の整数に最も近い2のn乗値を返す。
		/// </summary>
		/// <param name="val">2のn乗値を求める対象の正の整数。</param>
		/// <returns>パラメータvalに最も近い2のn乗値</returns>
		public static Int32 NearestPow2( Int32 val )
		{
			// Doubling stops once ubound reaches val, leaving lbound and ubound as the powers of
			// two just below and at or above it; val = 6 ends with lbound 4 and ubound 8, and for
			// val of 1 or less the loop never runs, leaving 0 and 1.
			Int32 lbound = 0;
			Int32 ubound = 1;
			
			while( ubound < val ){
				lbound = ubound;
				ubound = ubound * 2;
			}
			// Ties go to the larger power: for 6 both gaps are 2, so 8 is returned, while 5 has
			// gaps 1 and 3 and returns 4; val = 0 returns 0 and val = 1 returns 1.
			if( val - lbound >= ubound - val ) return ubound;
			else return lbound;
		}
		
		/// <summary>
		/// 2交線の交点を返す。
		/// </summary>
		/// <param name="a1">1つめの交線の方程式のaパラメータ</param>
		/// <param name="b1">1つめの交線の方程式のbパラメータ</param>
		/// <param name="a2">2つめの交線の方程式のaパラメータ</param>
		/// <param name="b2">2つめの交線の方程式のbパラメータ</param>
		/// <returns>2交線の交点。</returns>
		public static Single[] IntersectionOfLines( Single a1, Single b1, Single a2, Single b2 )
		{
			if( a1 == a2 ) return null;	// 同じ傾きのため交点なし
			Single[] result = new Single[2];
			// Setting a1*x + b1 equal to a2*x + b2 gives this x; y = x and y = -x + 2 yield x = 2
			// / 2 = 1 and y = 1. Coincident lines share a slope, so they also return null above.
			result[0] = ( b2 - b1 ) / ( a1 - a2 );
			result[1] = a1 * result[0] + b1;
			return result;
		}
		
		/// <summary>
		/// 2次元ベクトルから直線の方程式を立てる。
		/// </summary>
		public static void CalcLineParams2D( Single[] start, Single[] end, out Single a, out Single b )
		{
			// A vertical segment makes the denominator zero, and float division then yields an
			// infinite or NaN slope instead of an exception, so callers handle vertical segments
			// first; (0,1) to (2,5) gives a = 2 and b = 1.
			a = (end[1]-start[1]) / (end[0]-start[0]);
			b = start[1] - a * start[0];
		}
		
		/// <summary>
		/// Tells whether p lies strictly between b1 and b2 in either order, with equal also
		/// accepting p at either bound; b1 = 3, b2 = 1, p = 2 gives true, and p = 3 gives true only
		/// when equal is set.
		/// </summary>
		public static Boolean IsCoordInRegion( Single b1, Single b2, Single p, Boolean equal )
		{
			if(equal){
				if(p==b1) return true;
				if(p==b2) return true;
			}
			if( b1==b2 ) return false;
			
			if( b1<b2) return b1<p && p<b2;
			else return b2<p && p<b1;
		}
		
		/// <summary>
		/// 2線分の交点を返す。
		/// 線分の端同士の接触点は交点として扱わないので注意。
		/// </summary>
		/// <param name="s1Start">1つめの線分の始点</param>
		/// <param name="s1End">1つめの線分の終点</param>
		/// <param name="s2Start">2つめの線分の始点</param>
		/// <param name="s2End">2つめの線分の終点</param>
		/// <param name="equal">図形端の等しさを判定するならtrue。スルーするならfalse。</param>
		/// <returns>2つの線分の交点。存在しない場合はnullが返る。</returns>
		public static Single[] IntersectionOfLineSegments( Single[] s1Start, Single[] s1End, Single[] s2Start, Single[] s2End, Boolean equal )
		{
			Single[] p = null;
			Single a1;
			Single b1;
			
			// A vertical segment fixes x directly, and the other segment's equation supplies y at
			// that x.
			if( s1Start[0] == s1End[0] ){	// 線分1が縦線
				// Two vertical segments return null even when they overlap on the same x.
				if( s2Start[0] == s2End[0] ) return null;	// 線分1と線分2は平行
				
				// 線分2の方程式を立てる
				CalcLineParams2D( s2Start, s2End, out a1, out b1 );
				
				// 線分2方程式を使って交点を求める
				p = new Single[]{ s1Start[0], a1 * s1Start[0] + b1 };
				// The point has segment 1's x by construction, so segment 1 is checked on y and
				// segment 2 on x.
				if( IsCoordInRegion( s1Start[1], s1End[1], p[1], equal )
				   && IsCoordInRegion( s2Start[0], s2End[0], p[0], equal ))
					return p;
				else
					return null;
			}else if( s2Start[0] == s2End[0] ){	// 線分1は縦線ではなく線分2が縦線
				if( s1Start[0] == s1End[0] ) return null;	// 線分1と線分2は平行
				
				// 線分1の方程式を立てる
				CalcLineParams2D( s1Start, s1End, out a1, out b1 );
				
				// 線分1方程式を使って交点を求める
				p = new Single[]{ s2Start[0], a1 * s2Start[0] + b1 };
				// Mirror of the branch above: segment 2 fixes x, so it is checked on y and segment
				// 1 on x.
				if( IsCoordInRegion( s1Start[0], s1End[0], p[0], equal )
				   && IsCoordInRegion( s2Start[1], s2End[1], p[1], equal ))
					return p;
				else
					return null;
			}
			
			Single a2;
			Single b2;
			
			// 方程式を立てる
			CalcLineParams2D( s1Start, s1End, out a1, out b1 );
			CalcLineParams2D( s2Start, s2End, out a2, out b2 );
			
			// 方程式を使って交点を求める
			p = IntersectionOfLines( a1, b1, a2, b2 );
			if( p == null ) return null;	// 2直線は同じ傾き。
			
			Boolean hit = false;
			// Neither segment is vertical here, so a point on a line lies on its segment exactly
			// when its x falls in the segment's x range; the horizontal branches test the other,
			// sloped segment on y, which for a sloped line is the same condition.
			if( a1 == 0 ){	// 線分1は横線
				hit = IsCoordInRegion( s1Start[0], s1End[0], p[0], equal ) && IsCoordInRegion( s2Start[1], s2End[1], p[1], equal );
			}else if( a2 == 0 ){	// 線分2は横線
				hit = IsCoordInRegion( s1Start[1], s1End[1], p[1], equal ) && IsCoordInRegion( s2Start[0], s2End[0], p[0], equal );
			}else{
				hit = IsCoordInRegion( s1Start[0], s1End[0], p[0], equal ) && IsCoordInRegion( s2Start[0], s2End[0], p[0], equal );
			}
			if(hit)
				return p;
			else
				return null;
		}
		
		/// <summary>
		/// 3次元座標点と平面の距離を返す。
		/// p0-p1-p2は反時計回りの順に指定する。
		/// 戻り値が正なら3次元座標点は表面側に、負なら裏面側に、0なら平面上にある。
		/// </summary>
		/// <param name="point">3次元座標点。</param>
		/// <param name="p0">3角形の頂点座標</param>
		/// <param name="p1">3角形の頂点座標</param>
		/// <param name="p2">3角形の頂点座標</param>
		/// <returns>3次元座標点と平面の距離</returns>
		public static Single DistanceOfPointAndPlane( Single[] point, Single[] p0, Single[] p1, Single[] p2 )
		{
			// The dot product of the normal with the vector from p0 to point: its sign gives the
			// side, decided by the winding of p0, p1 and p2, and its size scales with the length
			// of the normal Vector.FaceNormal returns.
			Single[] normal = Vector.FaceNormal( p0, p1, p2 );
			Single[] subedPoint = Vector.GetSubed( point, p0 );
			return Vector.Dot( normal, subedPoint );
		}
		
		/// <summary>
		/// 3次元座標点と平面の距離を返す。
		/// p0-p1-p2-p3は反時計回りの順に指定する。
		/// 戻り値が正なら3次元座標点は表面側に、負なら裏面側に、0なら平面上にある。
		/// </summary>
		/// <param name="point">3次元座標点。</param>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="p3"></param>
		/// <returns></returns>
		public static Single DistanceOfPointAndPlane( Single[] point, Single[] p0, Single[] p1, Single[] p2, Single[] p3 )
		{
			// Same measure with a normal taken from four corners; the offset is still measured
			// from p0.
			Single[] normal = Vector.FaceNormal( p0, p1, p2, p3 );
			Single[] subedPoint = Vector.GetSubed( point, p0 );
			return Vector.Dot( normal, subedPoint );
		}
		
		/// <summary>
		/// 3次元線分と3角ポリゴンのヒット判定を行う。
		/// 線分がポリゴンと同一平面上にある場合はヒットとする。
		/// </summary>
		/// <param name="lineStart"></param>
		/// <param name="lineEnd"></param>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <returns></returns>
		public static Boolean IsLineSegmentAndPolygonHit( Single[] lineStart, Single[] lineEnd, Single[] p0, Single[] p1, Single[] p2 )
		{
			// 法線算出
			Single[] normal = Vector.FaceNormal( p0, p1, p2 );
			
			// 線分の各端と平面の距離算出
			Single[] subedPoint = Vector.GetSubed( lineStart, p0 );
			Single distance1 = Vector.Dot( normal, subedPoint );
			subedPoint = Vector.GetSubed( lineEnd, p0 );
			// A product of zero or less means the ends are on opposite sides or one touches the
			// plane; only then does the polygon test run, and it recomputes the normal and
			// distances itself.
			Single distance2 = Vector.Dot( normal, subedPoint );
			
			// 平面に対し別々の方向にあるか平面上にあればtrue
			if( distance1 * distance2 <= 0 ) return IntersectionOfPolygonAndLineSegment( lineStart, lineEnd, p0, p1, p2 ) != null;
			else return false;
		}
		
		/// <summary>
		/// 3次元線分と3角ポリゴンのヒット判定を行う。
		/// 線分がポリゴンと同一平面上にある場合はヒットとする。
		/// </summary>
		/// <param name="lineStart"></param>
		/// <param name="lineEnd"></param>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="p3"></param>
		/// <returns></returns>
		public static Boolean IsLineSegmentAndPolygonHit( Single[] lineStart, Single[] lineEnd, Single[] p0, Single[] p1, Single[] p2, Single[] p3 )
		{
			// 法線算出
			Single[] normal = Vector.FaceNormal( p0, p1, p2, p3 );
			
			// 線分の各端と平面の距離算出
			Single[] subedPoint = Vector.GetSubed( lineStart, p0 );
			Single distance1 = Vector.Dot( normal, subedPoint );
			subedPoint = Vector.GetSubed( lineEnd, p0 );
			// Quad form of the same gate, delegating to the four-corner polygon test.
			Single distance2 = Vector.Dot( normal, subedPoint );
			
			// 平面に対し別々の方向にあるか平面上にあればtrue
			if( distance1 * distance2 <= 0 ) return IntersectionOfPolygonAndLineSegment( lineStart, lineEnd, p0, p1, p2, p3 ) != null;
			else return false;
		}
		
		/// <summary>
		/// 平面と線分の交点を返す。
		/// 返り値の座標のうち、floatで表現できない座標に関しては float.NaN が格納される。
		/// </summary>
		/// <param name="lineStart"></param>
		/// <param name="lineEnd"></param>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <returns></returns>
		public static Single[] IntersectionOfPlaneAndLineSegment( Single[] lineStart, Single[] lineEnd, Single[] p0, Single[] p1, Single[] p2 )
		{
			// 法線算出
			Single[] normal = Vector.FaceNormal( p0, p1, p2 );
			
			// 線分の各端と平面の距離算出
			Single[] subedPoint = Vector.GetSubed( lineStart, p0 );
			Single distance1 = Vector.Dot( normal, subedPoint );
			subedPoint = Vector.GetSubed( lineEnd, p0 );
			Single distance2 = Vector.Dot( normal, subedPoint );
			
			// 平面に対し同じ方向にあれば交点はなし
			if( distance1 * distance2 > 0 ) return null;
			
			if( distance1 < 0 ) distance1 = -distance1;	// 各距離を絶対値に変換
			if( distance2 < 0 ) distance2 = -distance2;
			
			// 端点に近い方に偏った内分点が交点となる
			Single t = distance1 / ( distance1 + distance2 );
			// t is the fraction of the way from lineStart to the crossing: distances 1 and 3 give
			// t = 0.25. A start on the plane gives t = 0 and returns lineStart, an end on the
			// plane with the start off it gives t = 1 and returns lineEnd, and both ends on the
			// plane give 0/0, so every coordinate becomes NaN.
			Single t2 = 1 - t;
			// Linear interpolation start*(1 - t) + end*t, one coordinate at a time.
			Single[] intersectionPoint = new Single[]{ lineStart[0]*t2 + lineEnd[0]*t, lineStart[1]*t2 + lineEnd[1]*t, lineStart[2]*t2 + lineEnd[2]*t };
			
			return intersectionPoint;
		}
		
		/// <summary>
		/// 3角ポリゴンと線分の交点を返す。
		/// ポリゴンと同一平面上にある線分とは交点なしと実行される。
		/// 線分の起点がポリゴンと同一平面上にある場合はそこを交点とするが、
		/// 線分の終点がポリゴンと同一平面上にあるが起点がここにない場合はポリゴンと線分は交点なしと実行される。
		/// 返り値の座標のうち、floatで表現できない座標に関しては float.NaN が格納される。
		/// </summary>
		/// <param name="lineStart"></param>
		/// <param name="lineEnd"></param>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <returns></returns>
		public static Single[] IntersectionOfPolygonAndLineSegment( Single[] lineStart, Single[] lineEnd, Single[] p0, Single[] p1, Single[] p2 )
		{
			// 法線算出
			Single[] normal = Vector.FaceNormal( p0, p1, p2 );
			
			// 線分の各端と平面の距離算出
			Single[] subedPoint = Vector.GetSubed( lineStart, p0 );
			Single distance1 = Vector.Dot( normal, subedPoint );
			subedPoint = Vector.GetSubed( lineEnd, p0 );
			Single distance2 = Vector.Dot( normal, subedPoint );
			
			// 平面に対し同じ方向にあれば交点はなし
			if( distance1 * distance2 > 0 ) return null;
			
			if( distance1 < 0 ) distance1 = -distance1;	// 各距離を絶対値に変換
			if( distance2 < 0 ) distance2 = -distance2;
			
			// 端点に近い方に偏った内分点が交点となる
			Single t = distance1 / ( distance1 + distance2 );
			// Same crossing point as IntersectionOfPlaneAndLineSegment; the edge tests below
			// decide whether it lies inside the triangle.
			Single t2 = 1 - t;
			Single[] intersectionPoint = new Single[]{ lineStart[0]*t2 + lineEnd[0]*t, lineStart[1]*t2 + lineEnd[1]*t, lineStart[2]*t2 + lineEnd[2]*t };
			
			// 交点が3角ポリゴン内にあるか判定する
			Single[] p0p1 = Vector.GetSubed( p1, p0 );	// p0-p1の3角ポリゴンの辺
			Single[] p1p = Vector.GetSubed( intersectionPoint, p1 );	// p1-pのポリゴンの点
			// With counterclockwise vertices, the cross product of an edge with the vector from
			// its end to the point runs along the normal when the point is on the inner side; a
			// point exactly on the edge gives zero and is kept.
			Single[] cross = Vector.Cross( p0p1, p1p );
			if( Vector.Dot( normal, cross ) < 0 ) return null;	// 反時計回りの頂点リストに対し、
																//   p1-pのベクトルが、反時計回りと反対向きなら3角ポリゴン外
			
			Single[] p1p2 = Vector.GetSubed( p2, p1 );	// p1-p2の3角ポリゴンの辺
			Single[] p2p = Vector.GetSubed( intersectionPoint, p2 );	// p2-pのポリゴンの点
			cross = Vector.Cross( p1p2, p2p );
			if( Vector.Dot( normal, cross ) < 0 ) return null;	// 反時計回りの頂点リストに対し、
																//   p2-pのベクトルが、反時計回りと反対向きなら3角ポリゴン外
				
			Single[] p2p0 = Vector.GetSubed( p0, p2 );	// p2-p0の3角ポリゴンの辺
			Single[] p0p = Vector.GetSubed( intersectionPoint, p0 );	// p0-pのポリゴンの点
			cross = Vector.Cross( p2p0, p0p );
			// Passing all three edge tests means the point lies inside the triangle or on its
			// border.
			if( Vector.Dot( normal, cross ) < 0 ) return null;	// 反時計回りの頂点リストに対し、
																//   p0-pのベクトルが、反時計回りと反対向きなら3角ポリゴン外
			
			return intersectionPoint;
		}
		
		/// <summary>
		/// 四角ポリゴンと線分の交点を返す。
		/// ポリゴンと同一平面上にある線分とは交点なしと実行される。
		/// 線分の起点がポリゴンと同一平面上にある場合はそこを交点とするが、
		/// 線分の終点がポリゴンと同一平面上にあるが起点がここにない場合はポリゴンと線分は交点なしと実行される。
		/// 返り値の座標のうち、floatで表現できない座標に関しては float.NaN が格納される。
		/// </summary>
		/// <param name="lineStart"></param>
		/// <param name="lineEnd"></param>
		/// <param name="p0"></param>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		/// <param name="p3"></param>
		/// <returns></returns>
		public static Single[] IntersectionOfPolygonAndLineSegment( Single[] lineStart, Single[] lineEnd, Single[] p0, Single[] p1, Single[] p2, Single[] p3 )
		{
			// 法線算出
			Single[] normal = Vector.FaceNormal( p0, p1, p2, p3 );
			
			// 線分の各端と平面の距離算出
			Single[] subedPoint = Vector.GetSubed( lineStart, p0 );
			Single distance1 = Vector.Dot( normal, subedPoint );
			subedPoint = Vector.GetSubed( lineEnd, p0 );
			Single distance2 = Vector.Dot( normal, subedPoint );
			
			// 平面に対し同じ方向にあれば交点はなし
			if( distance1 * distance2 > 0 ) return null;
			
			if( distance1 < 0 ) distance1 = -distance1;	// 各距離を絶対値に変換
			if( distance2 < 0 ) distance2 = -distance2;	// 各距離を0除算を防ぐため必要
			
			// 端点に近い方に偏った内分点が交点となる
			Single t = distance1 / ( distance1 + distance2 );
			// Crossing point computed exactly as in the triangle version.
			Single t2 = 1 - t;
			Single[] intersectionPoint = new Single[3]{ lineStart[0]*t2 + lineEnd[0]*t, lineStart[1]*t2 + lineEnd[1]*t, lineStart[2]*t2 + lineEnd[2]*t };
			
			// 交点が4角ポリゴン内にあるか判定する
			Single[] p0p1 = Vector.GetSubed( p1, p0 );	// p0-p1の4角ポリゴンの辺
			Single[] p1p = Vector.GetSubed( intersectionPoint, p1 );	// p1-pのポリゴンの点
			// The same edge test as the triangle version, run once per edge; the four together
			// accept points inside a convex quad whose corners run counterclockwise.
			Single[] cross = Vector.Cross( p0p1, p1p );
			if( Vector.Dot( normal, cross ) < 0 ) return null;	// 反時計回りの頂点リストに対し、
																//   p1-pのベクトルが、反時計回りと反対向きなら4角ポリゴン外
			
			Single[] p1p2 = Vector.GetSubed( p2, p1 );	// p1-p2の4角ポリゴンの辺
			Single[] p2p = Vector.GetSubed( intersectionPoint, p2 );	// p2-pのポリゴンの点
			cross = Vector.Cross( p1p2, p2p );
			if( Vector.Dot( normal, cross ) < 0 ) return null;	// 反時計回りの頂点リストに対し、
																//   p2-pのベクトルが、反時計回りと反対向きなら4角ポリゴン外
			
			Single[] p2p3 = Vector.GetSubed( p3, p2 );	// p2-p3の4角ポリゴンの辺
			Single[] p3p = Vector.GetSubed( intersectionPoint, p3 );	// p3-pのポリゴンの点
			cross = Vector.Cross( p2p3, p3p );
			if( Vector.Dot( normal, cross ) < 0 ) return null;	// 反時計回りの頂点リストに対し、
																//   p3-pのベクトルが、反時計回りと反対向きなら4角ポリゴン外
			
			Single[] p3p0 = Vector.GetSubed( p0, p3 );	// p3-p0の4角ポリゴンの辺
			Single[] p0p = Vector.GetSubed( intersectionPoint, p0 );	// p0-pのポリゴンの点
			// Only a point that passes all four edge tests is returned.
			cross = Vector.Cross( p3p0, p0p );
			if( Vector.Dot( normal, cross ) < 0 ) return null;	// 反時計回りの頂点リストに対し、
																//   p0-pのベクトルが、反時計回りと反対向きなら4角ポリゴン外
			
			return intersectionPoint;
		}
	}
}
