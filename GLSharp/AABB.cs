// AABBクラス
//
// 位置ベクトル（ローカル座標）で + 演算子をオーバーロードすると、
// AABBベクトルになるので注意すること。float[3] では値の更新に
// ref や out の明示が必要なので AABB を新設した。


using System;
using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL;			// OpenGL

namespace GLSharp
{
	/// <summary>
	/// AABB(Axis Aligned Bounding Box)のクラス。 
    /// BoundingBox(境界ボックス)を作成する場合に利用します。
    /// 軸測投象平面と平行に配置された矩形を表します。
	/// </summary>
	[ComVisible(false)]
	public class AABB : ICloneable
	{
		/// <summary>
		/// 幅(x座標)。
		/// </summary>
		public float width;

		/// <summary>
		/// 高さ(y座標)。
		/// </summary>
		public float height;

		/// <summary>
		/// 奥行(z座標)。
		/// </summary>
		public float depth;

		/// <summary>
		/// 頂点座標を表す要素{x,y,z}.
        /// vertexes[0]...lower left bottom, vertexes[1]...upper left bottom,
        /// vertexes[2]...upper right bottom, vertexes[3]...lower right bottom,
        /// vertexes[4]...lower left top, vertexes[5]...lower right top,
        /// vertexes[6]...upper right top, vertexes[7]...upper left top
		/// </summary>
		public float[][] vertexes;

		/// <summary>
		/// 中心点座標を表す要素{x,y,z}。
		/// </summary>
		public float[] center = new float[3];

		/// <summary>
		/// 最小値座標を表す要素{x,y,z}。
		/// </summary>
		public float[] min = new float[3];

		/// <summary>
		/// 最大値座標を表す要素{x,y,z}。
		/// </summary>
		public float[] max = new float[3];

		/// <summary>
		/// 内部のAABBの配列。
		/// </summary>
		public AABB[] innerAABB;



		/// <summary>
		/// AABBクラスの新しいインスタンスを初期化します。
		/// </summary>
		public AABB() {}


		/// <summary>
		/// AABBクラスの除新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="min">最小値。</param>
		/// <param name="max">最大値。</param>
		public AABB( float[] min, float[] max )
		{
			// Clones the caller's arrays before building, because SetSize stores the arrays it
			// receives by reference; without the copies, later edits to the caller's arrays would
			// silently move this box.
			BuildVertexes( (float[])min.Clone(), (float[])max.Clone() );
		}

		/// <summary>
		/// AABBクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="minX">最小値のx座標。</param>
		/// <param name="minY">最小値のy座標。</param>
		/// <param name="minZ">最小値のz座標。</param>
		/// <param name="maxX">最大値のx座標。</param>
		/// <param name="maxY">最大値のy座標。</param>
		/// <param name="maxZ">最大値のz座標。</param>
		public AABB( float minX, float minY, float minZ, float maxX, float maxY, float maxZ )
		{
			// Fresh arrays are built from the six scalars, so nothing is shared with the caller;
			// BuildVertexes then sets center, width, height, depth and the eight corners.
			BuildVertexes( new float[]{ minX, minY, minZ }, new float[]{ maxX, maxY, maxZ } );
		}

		/// <summary>
		/// AABBクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="vertexes">頂点配列。</param>
		public AABB( float[][] vertexes )
		{
			// The extremes are seeded inverted so that the first vertex replaces both. An empty
			// array runs no iterations and leaves min at float.MaxValue and max at float.MinValue.
			this.max = new float[]{ float.MinValue, float.MinValue, float.MinValue };
			this.min = new float[]{ float.MaxValue, float.MaxValue, float.MaxValue };

			// A null vertex array gives a zero-sized box at the origin: min and max become
			// {0,0,0}, and so do center and every corner.
			if( vertexes == null )
			{
				max[0] = max[1] = max[2] = 0.0f;
				min[0] = min[1] = min[2] = 0.0f;
			}
			else
			{
				// On a jagged array GetLength(0) equals Length, the number of points. Each point
				// must have at least three elements, read as x, y, z.
				int vertexNum = vertexes.GetLength(0);
				for( int i = 0 ; i < vertexNum ; i++ )
				{
					// Each axis is checked independently, so min and max can come from different
					// points. For example, points {1,5,0} and {3,2,4} give min {1,2,0} and max
					// {3,5,4}.
					if( vertexes[i][0] > max[0] )		{ max[0]=vertexes[i][0]; }
					if( vertexes[i][0] < min[0] )		{ min[0]=vertexes[i][0]; }

					if( vertexes[i][1] > max[1] )		{ max[1]=vertexes[i][1]; }
					if( vertexes[i][1] < min[1] )		{ min[1]=vertexes[i][1]; }

					if( vertexes[i][2] > max[2] )		{ max[2]=vertexes[i][2]; }
					if( vertexes[i][2] < min[2] )		{ min[2]=vertexes[i][2]; }
				}
			}

			// The min and max arrays were allocated above and belong to this instance, so handing
			// them to BuildVertexes without cloning is fine.
			BuildVertexes( min, max );
		}

		/// <summary>
		/// AABBクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="aabb">AABB配列。</param>
		public AABB( AABB[] aabb )
		{
			// A null array is rejected here. Null elements inside it are skipped instead.
			if( aabb == null )
			{
				throw new ArgumentNullException("aabb");
			}

			// The first pass only counts the slots needed so the flat array can be sized exactly.
			// Each box with a non-empty vertex array takes one slot, and each box also takes one
			// slot per entry of its inner array.
			int num = 0;
			int aabbLength = aabb.Length;
			for( int i = 0 ; i < aabbLength ; i++ )
			{
				if( aabb[i] == null )
				{
					continue;
				}

				if( aabb[i].vertexes != null && aabb[i].vertexes.Length != 0 )
				{
					num++;
				}

				if( aabb[i].innerAABB != null )
				{
					num += aabb[i].innerAABB.Length;
				}
			}

			// Worked count: box A with vertexes and 2 inner boxes plus box B with vertexes and no
			// inner boxes gives num = 1+2+1 = 4, filled as A, A.inner[0], A.inner[1], B.
			AABB[] newAABB = new AABB[num];
			int j = 0;
			int k = 0;
			for( ; j < aabbLength ; j++ )
			{
				if( aabb[j] == null )
				{
					continue;
				}

				if( aabb[j].vertexes != null && aabb[j].vertexes.Length != 0 )
				{
					// Clone(false) drops the copy's own inner list, so the result holds only one
					// flattened level of children.
					newAABB[k++] = (AABB)aabb[j].Clone(false);
				}

				if( aabb[j].innerAABB != null )
				{
					if( aabb[j].innerAABB.Length == 0 )
					{
						continue;
					}

					for( int l = 0 ; l < aabb[j].innerAABB.Length ; l++ )
					{
						// A null inner entry still advances k, leaving a null slot so the count
						// from the first pass stays matched. Enclose skips null slots.
						if( aabb[j].innerAABB[l] == null )
						{
							k++;
							continue;
						}
						newAABB[k++] = (AABB)aabb[j].innerAABB[l].Clone(false);
					}
				}
			}

			// Enclose runs while this.vertexes is still null, so only the children's corners set
			// the bounds. The flat array becomes innerAABB, and vertexes stays null, so Draw falls
			// back to min and max.
			Enclose( newAABB );
		}


		/// <summary>
		/// オブジェクトを複製します。
		/// </summary>
		/// <returns>コピーされた値。</returns>
		public object Clone()
		{
			// MemberwiseClone copies width, height and depth. Every array field is then replaced
			// with its own copy, so the clone and the source share no mutable state.
			AABB newAABB = (AABB)MemberwiseClone();

			if( min != null )
			{
				newAABB.min = (float[])min.Clone();
			}

			if( max != null )
			{
				newAABB.max = (float[])max.Clone();
			}

			if( center != null )
			{
				newAABB.center = (float[])center.Clone();
			}

			if( vertexes != null )
			{
				newAABB.vertexes = new float[vertexes.Length][];
				for( int i = 0 ; i < vertexes.Length ; i++ )
				{
					newAABB.vertexes[i] = (float[])vertexes[i].Clone();
				}
			}

			if( innerAABB != null )
			{
				newAABB.innerAABB = new AABB[innerAABB.Length];
				for( int i = 0 ; i < innerAABB.Length ; i++ )
				{
					// The copy recurses through Clone(), so nested inner boxes are deep-copied at
					// every level.
					newAABB.innerAABB[i] = (AABB)innerAABB[i].Clone();
				}
			}

			return newAABB;
		}


		/// <summary>
		/// オブジェクトを複製します。
		/// </summary>
		/// <param name="cloneInnerAABB">内部AABBを複製する場合はtrue、しない場合はfalse。</param>
		/// <returns>コピーされた値。</returns>
		private AABB Clone( bool cloneInnerAABB )
		{
			// Same deep copy as Clone() except for inner boxes. With cloneInnerAABB false the
			// copy's innerAABB is set to null, which is how the flattening code keeps only one
			// level of nesting.
			AABB newAABB = (AABB)MemberwiseClone();

			if( min != null )
			{
				newAABB.min = (float[])min.Clone();
			}

			if( max != null )
			{
				newAABB.max = (float[])max.Clone();
			}

			if( center != null )
			{
				newAABB.center = (float[])center.Clone();
			}

			if( vertexes != null )
			{
				newAABB.vertexes = new float[vertexes.Length][];
				for( int i = 0 ; i < vertexes.Length ; i++ )
				{
					newAABB.vertexes[i] = (float[])vertexes[i].Clone();
				}
			}

			if( cloneInnerAABB && innerAABB != null )
			{
				newAABB.innerAABB = new AABB[innerAABB.Length];
				for( int i = 0 ; i < innerAABB.Length ; i++ )
				{
					newAABB.innerAABB[i] = (AABB)innerAABB[i].Clone();
				}
			}
			else
			{
				newAABB.innerAABB = null;
			}

			return newAABB;
		}


		/// <summary>
		/// 行列を頂点に作用させます。
		/// </summary>
		/// <param name="matrix">変形行列。</param>
		public void TransformVertexes( float[] matrix )
		{
			// Matrix.TransformCoord receives the box's own arrays and its return value is not
			// kept, so the box changes only through those arrays. Width, height and depth are not
			// updated here; MeasureMinMax afterwards re-derives the extents from the transformed
			// vertexes.
			if( center != null )
			{
				Matrix.TransformCoord( center, matrix );
			}

			if( min != null )
			{
				// min and max are transformed as ordinary points. Under a rotation they are just
				// two moved corners and need not remain the smallest and largest coordinates.
				Matrix.TransformCoord( min, matrix );
			}

			if( max != null )
			{
				Matrix.TransformCoord( max, matrix );
			}

			if( vertexes != null )
			{
				for( int i = 0 ; i < vertexes.Length; i++ )
				{
					Matrix.TransformCoord( vertexes[i], matrix );
				}
			}

			if( innerAABB != null )
			{
				for( int i = 0 ; i < innerAABB.Length ; i++ )
				{
					// Inner boxes are transformed recursively with the same matrix, so the
					// children stay in the same space as their parent.
					innerAABB[i].TransformVertexes( matrix );
				}
			}
		}

		/// <summary>
		/// 行列を作用させたAABBを返します。
		/// </summary>
		/// <param name="matrix">変形行列。</param>
		/// <returns>行列を作用させたAABB。</returns>
		public AABB GenVertexesTransformed( float[] matrix )
		{
			// A deep Clone is taken first so the transform touches only the copy and this instance
			// is left unchanged.
			AABB newAABB = (AABB)Clone();
			newAABB.TransformVertexes(matrix);
			return newAABB;
		}


		/// <summary>
		/// AABBを加算します。
		/// </summary>
		/// <param name="bb1">AABB ベクトル。</param>
		/// <param name="bb2">AABB ベクトル。</param>
		/// <returns>小さい方のAABBを含む大きいAABB。</returns>
		public static AABB operator + ( AABB bb1, AABB bb2 )
		{
			// With both operands null the result is an empty box: min, max and center are zero
			// arrays from the field initialisers, and vertexes is null.
			if( bb1 == null && bb2 == null )
			{
				return new AABB();
			}

			if( bb1 == null )
			{
				// With one operand null the result is a deep copy of the other one, inner boxes
				// included, rather than a re-enclosed box.
				return (AABB)bb2.Clone();
			}

			if( bb2 == null )
			{
				return (AABB)bb1.Clone();
			}

			int bb1Num = bb1.innerAABB == null ? 0 : bb1.innerAABB.Length;
			int bb2Num = bb2.innerAABB == null ? 0 : bb2.innerAABB.Length;
			// Each operand contributes its inner boxes if it has any, otherwise one slot for
			// itself. For example, bb1 with 3 inner boxes plus bb2 with none gives 3+0+0+1 = 4
			// slots.
			AABB[] newChild = new AABB[bb1Num + bb2Num + ( ( bb1Num == 0 ) ? 1 : 0 ) + ( ( bb2Num == 0 ) ? 1 : 0 )];

			int i;
			// i is declared outside the loop because the second loop and the fallbacks below keep
			// writing from where it stops. A null inner entry leaves its slot null.
			for( i = 0 ; i < bb1Num ; i++ )
			{
				if(bb1.innerAABB[i] != null)
				{
					newChild[i] = (AABB)bb1.innerAABB[i].Clone( false );
				}
			}

			for( int j = 0 ; j < bb2Num ; j++ )
			{
				if(bb2.innerAABB[j] != null)
				{
					newChild[i] = (AABB)bb2.innerAABB[j].Clone( false );
				}
				// i advances even for a null entry, so bb2's inner boxes keep their positions
				// after bb1's.
				i++;
			}

			if( bb1Num == 0 )
			{
				// An operand with no inner boxes is added as a copy of itself without inner boxes.
				// Its own corners therefore still count toward the enclosing box.
				newChild[i++] = (AABB)bb1.Clone( false );
			}

			if( bb2Num == 0 )
			{
				newChild[i++] = (AABB)bb2.Clone( false );
			}

			// The sum is a new box whose bounds come only from newChild, because its vertexes are
			// null when Enclose runs. It keeps newChild as its innerAABB and has no corner array
			// of its own.
			AABB newAABB = new AABB();
			newAABB.Enclose( newChild );

			return newAABB;
		}


		/// <summary>
		/// AABBの配列を包含するようにAABBを作成します。
		/// </summary>
		/// <param name="innerBB">AABBの配列。</param>
		private void Enclose( AABB[] innerBB )
		{
			// Fresh arrays are allocated rather than reset in place, so arrays previously handed
			// out as min or max are not modified.
			max = new float[]{ float.MinValue, float.MinValue, float.MinValue };
			min = new float[]{ float.MaxValue, float.MaxValue, float.MaxValue };

			bool vertexesFlag = false;
			int innerBBLength = innerBB == null ? 0 : innerBB.Length;
			for( int i = 0 ; i < innerBBLength ; i++ )
			{
				// Null children and children without vertexes contribute nothing. Only their
				// corners are read; their min and max are ignored.
				if( innerBB[i] == null || innerBB[i].vertexes == null )
				{
					continue;
				}

				vertexesFlag = true;

				float[][] innerVertexes = innerBB[i].vertexes;
				int vertexesNum = innerVertexes.GetLength(0);
				for( int j = 0 ; j < vertexesNum ; j++ )
				{
					if( innerVertexes[j][0] > max[0] )			{ max[0] = innerVertexes[j][0]; }
					if( innerVertexes[j][0] < min[0] )			{ min[0] = innerVertexes[j][0]; }

					if( innerVertexes[j][1] > max[1] )			{ max[1] = innerVertexes[j][1]; }
					if( innerVertexes[j][1] < min[1] )			{ min[1] = innerVertexes[j][1]; }

					if( innerVertexes[j][2] > max[2] )			{ max[2] = innerVertexes[j][2]; }
					if( innerVertexes[j][2] < min[2] )			{ min[2] = innerVertexes[j][2]; }
				}
			}

			// The box's own corners are included as well, so MeasureMinMax can only grow or keep
			// the extent implied by the current vertexes.
			if( vertexes != null )
			{
				vertexesFlag = true;

				int num = vertexes.GetLength(0);
				for( int i = 0 ; i < num ; i++ )
				{
					if( vertexes[i][0] > max[0] )			{ max[0] = vertexes[i][0]; }
					if( vertexes[i][0] < min[0] )			{ min[0] = vertexes[i][0]; }

					if( vertexes[i][1] > max[1] )			{ max[1] = vertexes[i][1]; }
					if( vertexes[i][1] < min[1] ) 		{ min[1] = vertexes[i][1]; }

					if( vertexes[i][2] > max[2] ) 		{ max[2] = vertexes[i][2]; }
					if( vertexes[i][2] < min[2] ) 		{ min[2] = vertexes[i][2]; }
				}
			}

			// If neither children nor own vertexes contributed, the box collapses to zero size at
			// the origin and the inner list is dropped.
			if( !vertexesFlag )
			{
				SetSize( new float[3], new float[3] );
				this.innerAABB = null;
				return;
			}

			SetSize( min, max );
			// The passed array itself is kept, not a copy, so later changes to it through the
			// caller are seen here.
			this.innerAABB = innerBB;
		}


		/// <summary>
		/// min、maxのサイズをセットします。
		/// </summary>
		/// <param name="min">最小値。</param>
		/// <param name="max">最大値。</param>
		private void SetSize( float[] min, float[] max )
		{
			// center is null only if it was cleared from outside. Otherwise it is overwritten in
			// place, so references already held to it see the new midpoint.
			if( center == null )
			{
				center = new float[]{ ( max[0] + min[0] ) / 2, ( max[1] + min[1] ) / 2, ( max[2] + min[2] ) / 2 };
			}
			else
			{
					center[0] = ( max[0] + min[0] ) / 2;
					center[1] = ( max[1] + min[1] ) / 2;
					center[2] = ( max[2] + min[2] ) / 2;
			}

			// Sizes are max minus min per axis. For example, min {0,0,0} and max {2,4,6} give
			// width 2, height 4, depth 6 and center {1,2,3}.
			width  = max[0] - min[0];
			height = max[1] - min[1];
			depth  = max[2] - min[2];

			// The given arrays are stored by reference; callers that must keep their own arrays
			// unchanged clone them first.
			this.min = min;
			this.max = max;
		}


		/// <summary>
		/// AABBを作成します。
		/// </summary>
		/// <param name="min">最小値。</param>
		/// <param name="max">最大値。</param>
		private void BuildVertexes( float[] min, float[] max )
		{
			SetSize( min, max );

			// Corners run 0–3 on the min z face and 4–7 on the max z face. The draw methods depend
			// on this order to pair edges and faces.
			if( vertexes == null )
			{
				this.vertexes = new float[][]{
					new float[]{ min[0], min[1], min[2] },
					new float[]{ min[0], max[1], min[2] },
					new float[]{ max[0], max[1], min[2] },
					new float[]{ max[0], min[1], min[2] },
					new float[]{ min[0], min[1], max[2] },
					new float[]{ max[0], min[1], max[2] },
					new float[]{ max[0], max[1], max[2] },
					new float[]{ min[0], max[1], max[2] } };
			}
			else
			{
				// An existing corner array is rewritten in place, which requires at least eight
				// entries of at least three floats each.
				vertexes[0][0] = min[0]; vertexes[0][1] = min[1]; vertexes[0][2] = min[2];
				vertexes[1][0] = min[0]; vertexes[1][1] = max[1]; vertexes[1][2] = min[2];
				vertexes[2][0] = max[0]; vertexes[2][1] = max[1]; vertexes[2][2] = min[2];
				vertexes[3][0] = max[0]; vertexes[3][1] = min[1]; vertexes[3][2] = min[2];
				vertexes[4][0] = min[0]; vertexes[4][1] = min[1]; vertexes[4][2] = max[2];
				vertexes[5][0] = max[0]; vertexes[5][1] = min[1]; vertexes[5][2] = max[2];
				vertexes[6][0] = max[0]; vertexes[6][1] = max[1]; vertexes[6][2] = max[2];
				vertexes[7][0] = min[0]; vertexes[7][1] = max[1]; vertexes[7][2] = max[2];
			}
		}


		/// <summary>
		/// AABBを再構築します。
		/// </summary>
		public void BuildVertexes()
		{
			// Passes the current min and max arrays themselves. After editing min or max directly,
			// calling this refreshes center, size and all eight corners.
			BuildVertexes( min, max );
		}


		/// <summary>
		/// 最大最小を再計算します。頂点座標は再計算しません。
		/// </summary>
		public void MeasureMinMax()
		{
			// Recomputes min, max, center and size from the inner boxes' corners and this box's
			// own corners, without rebuilding vertexes. It also replaces innerAABB with the same
			// array, or with null if nothing contributed.
			Enclose( innerAABB );
		}


		/// <summary>
		/// 表示を行います。
		/// </summary>
		/// <param name="mode">表示方法。</param>
		public void Draw( PrimitiveType mode )
		{
			// The tests run in order polygon, line, point, and only the first match draws. A mode
			// matching none of them draws nothing.
			if( ( mode & PrimitiveType.Polygon ) == PrimitiveType.Polygon )
			{
				DrawPolygons();
				return;
			}

			if( ( mode & PrimitiveType.Line ) == PrimitiveType.Line )
			{
				DrawLines();
				return;
			}

			if( ( mode & PrimitiveType.Point ) == PrimitiveType.Point )
			{
				DrawPoints();
				return;
			}
		}

		/// <summary>
		/// ポイントで表示を行います。
		/// </summary>
		private void DrawPoints()
		{
			// Emits the eight corners as points, using the stored corners when present and
			// otherwise recomputing them from min and max in the same order.
			GL.Begin( BeginMode.Points );
			if( vertexes != null )
			{
				GL.Vertex3( vertexes[0] );
				GL.Vertex3( vertexes[1] );
				GL.Vertex3( vertexes[2] );
				GL.Vertex3( vertexes[3] );
				GL.Vertex3( vertexes[4] );
				GL.Vertex3( vertexes[5] );
				GL.Vertex3( vertexes[6] );
				GL.Vertex3( vertexes[7] );
			}
			else
			{
				GL.Vertex3( min[0], min[1], min[2] );
				GL.Vertex3( min[0], max[1], min[2] );
				GL.Vertex3( max[0], max[1], min[2] );
				GL.Vertex3( max[0], min[1], min[2] );
				GL.Vertex3( min[0], min[1], max[2] );
				GL.Vertex3( max[0], min[1], max[2] );
				GL.Vertex3( max[0], max[1], max[2] );
				GL.Vertex3( min[0], max[1], max[2] );
			}
			GL.End();
		}

		/// <summary>
		/// ラインで表示を行います。
		/// </summary>
		private void DrawLines()
		{
			// GL Lines joins consecutive pairs, so 24 vertices make 12 edges: the four edges of
			// the min z face, the four of the max z face, then four edges joining them.
			GL.Begin( BeginMode.Lines );
			if( vertexes != null )
			{
				GL.Vertex3( vertexes[0] );
				GL.Vertex3( vertexes[1] );	GL.Vertex3( vertexes[1] );
				GL.Vertex3( vertexes[2] );	GL.Vertex3( vertexes[2] );
				GL.Vertex3( vertexes[3] );	GL.Vertex3( vertexes[3] );
				GL.Vertex3( vertexes[0] );

				GL.Vertex3( vertexes[4] );
				GL.Vertex3( vertexes[5] );	GL.Vertex3( vertexes[5] );
				GL.Vertex3( vertexes[6] );	GL.Vertex3( vertexes[6] );
				GL.Vertex3( vertexes[7] );	GL.Vertex3( vertexes[7] );
				GL.Vertex3( vertexes[4] );

				// These pairs, 0-4, 1-7, 2-6 and 3-5, each join a min z corner to the max z corner
				// with the same x and y.
				GL.Vertex3( vertexes[0] );
				GL.Vertex3( vertexes[4] );
				GL.Vertex3( vertexes[1] );
				GL.Vertex3( vertexes[7] );
				GL.Vertex3( vertexes[2] );
				GL.Vertex3( vertexes[6] );
				GL.Vertex3( vertexes[3] );
				GL.Vertex3( vertexes[5] );
			}
			else
			{
				// Same 12 edges as above, rebuilt from min and max for boxes that have no corner
				// array, such as those produced by Enclose.
				GL.Vertex3( min[0], min[1], min[2] );
				GL.Vertex3( min[0], max[1], min[2] );	GL.Vertex3( min[0], max[1], min[2] );
				GL.Vertex3( max[0], max[1], min[2] );	GL.Vertex3( max[0], max[1], min[2] );
				GL.Vertex3( max[0], min[1], min[2] );	GL.Vertex3( max[0], min[1], min[2] );
				GL.Vertex3( min[0], min[1], min[2] );

				GL.Vertex3( min[0], min[1], max[2] );
				GL.Vertex3( max[0], min[1], max[2] );	GL.Vertex3( max[0], min[1], max[2] );
				GL.Vertex3( max[0], max[1], max[2] );	GL.Vertex3( max[0], max[1], max[2] );
				GL.Vertex3( min[0], max[1], max[2] );	GL.Vertex3( min[0], max[1], max[2] );
				GL.Vertex3( min[0], min[1], max[2] );

				GL.Vertex3( min[0], min[1], min[2] );
				GL.Vertex3( min[0], min[1], max[2] );
				GL.Vertex3( min[0], max[1], min[2] );
				GL.Vertex3( min[0], max[1], max[2] );
				GL.Vertex3( max[0], max[1], min[2] );
				GL.Vertex3( max[0], max[1], max[2] );
				GL.Vertex3( max[0], min[1], min[2] );
				GL.Vertex3( max[0], min[1], max[2] );
			}
			GL.End();
		}

		/// <summary>
		/// ポリゴンで表示を行います。
		/// </summary>
		private void DrawPolygons()
		{
			// Six quads, one per face, each preceded by its outward axis normal for lighting. Each
			// face uses four corners that share one coordinate.
			GL.Begin( BeginMode.Quads );
			if( vertexes != null )
			{
				// min z
				GL.Normal3( 0.0f, 0.0f, -1.0f );
				GL.Vertex3( vertexes[0] );
				GL.Vertex3( vertexes[1] );
				GL.Vertex3( vertexes[2] );
				GL.Vertex3( vertexes[3] );

				// min y
				GL.Normal3( 0.0f, -1.0f, 0.0f );
				GL.Vertex3( vertexes[0] );
				GL.Vertex3( vertexes[3] );
				GL.Vertex3( vertexes[5] );
				GL.Vertex3( vertexes[4] );

				// max y
				GL.Normal3( 0.0f, 1.0f, 0.0f );
				GL.Vertex3( vertexes[1] );
				GL.Vertex3( vertexes[7] );
				GL.Vertex3( vertexes[6] );
				GL.Vertex3( vertexes[2] );

				// min x
				GL.Normal3( -1.0f, 0.0f, 0.0f );
				GL.Vertex3( vertexes[0] );
				GL.Vertex3( vertexes[4] );
				GL.Vertex3( vertexes[7] );
				GL.Vertex3( vertexes[1] );

				// max x
				GL.Normal3( 1.0f, 0.0f, 0.0f );
				GL.Vertex3( vertexes[3] );
				GL.Vertex3( vertexes[2] );
				GL.Vertex3( vertexes[6] );
				GL.Vertex3( vertexes[5] );

				// max z
				GL.Normal3( 0.0f, 0.0f, 1.0f );
				GL.Vertex3( vertexes[4] );
				GL.Vertex3( vertexes[5] );
				GL.Vertex3( vertexes[6] );
				GL.Vertex3( vertexes[7] );
			}
			else
			{
				// min z
				GL.Normal3( 0.0f, 0.0f, -1.0f );
				// Same six faces in the same order, with corners computed from min and max when
				// vertexes is null.
				GL.Vertex3( min[0], min[1], min[2] );
				GL.Vertex3( min[0], max[1], min[2] );
				GL.Vertex3( max[0], max[1], min[2] );
				GL.Vertex3( max[0], min[1], min[2] );

				// min y
				GL.Normal3( 0.0f, -1.0f, 0.0f );
				GL.Vertex3( min[0], min[1], min[2] );
				GL.Vertex3( max[0], min[1], min[2] );
				GL.Vertex3( max[0], min[1], max[2] );
				GL.Vertex3( min[0], min[1], max[2] );

				// max y
				GL.Normal3( 0.0f, 1.0f, 0.0f );
				GL.Vertex3( min[0], max[1], min[2] );
				GL.Vertex3( min[0], max[1], max[2] );
				GL.Vertex3( max[0], max[1], max[2] );
				GL.Vertex3( max[0], max[1], min[2] );

				// min x
				GL.Normal3( -1.0f, 0.0f, 0.0f );
				GL.Vertex3( min[0], min[1], min[2] );
				GL.Vertex3( min[0], min[1], max[2] );
				GL.Vertex3( min[0], max[1], max[2] );
				GL.Vertex3( min[0], max[1], min[2] );

				// max x
				GL.Normal3( 1.0f, 0.0f, 0.0f );
				GL.Vertex3( max[0], min[1], min[2] );
				GL.Vertex3( max[0], max[1], min[2] );
				GL.Vertex3( max[0], max[1], max[2] );
				GL.Vertex3( max[0], min[1], max[2] );

				// max z
				GL.Normal3( 0.0f, 0.0f, 1.0f );
				GL.Vertex3( min[0], min[1], max[2] );
				GL.Vertex3( max[0], min[1], max[2] );
				GL.Vertex3( max[0], max[1], max[2] );
				GL.Vertex3( min[0], max[1], max[2] );
			}
			GL.End();
		}

	}	// end of AABB class
}
