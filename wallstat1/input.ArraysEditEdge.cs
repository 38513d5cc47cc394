/*
 * Allocates and fills the static model arrays held on mw and weight, then adjusts per-end flags of
 * springs whose end nodes coincide. init_array sizes node arrays by EleInc+1 and spring arrays by
 * SprInc+1, so every index runs from 1 and slot 0 stays unused. edit reads a comma-separated model
 * file into the mw and weight arrays, resetting their counts first. edge reads the node
 * coordinates, S_i/S_j and the p1/p2 arrays that init_array allocates, so init_array has to run
 * before it. The static fields at the end are fixed-capacity buffers, zero at class load.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace wallstat1 {
	public partial class input {

		/// <summary>
		/// 配列の初期化
		/// </summary>
		/// <param name="EleInc">要素節点 + 梁要素節点の数</param>
		/// <param name="SprInc">梁要素の数</param>
		public static void init_array( int EleInc, int SprInc ) { 

			// These three arrays have a fixed length of 1001 (indices 0 to 1000) whatever EleInc
			// and SprInc are.
			mw.GL_x = new double[ 1000 + 1 ];
			mw.GL_y = new double[ 1000 + 1 ];
			mw.GL_z = new double[ 1000 + 1 ];

			// Each node-sized array gets EleInc+1 slots so that node numbers 1..EleInc index it
			// directly, matching the 1-based loops in edge.
			mw.UnitID   = new int   [ EleInc + 1 ];
			mw.MemberID = new int   [ EleInc + 1 ];

			mw.x   = new double[ EleInc + 1 ];
			mw.y   = new double[ EleInc + 1 ];
			mw.z   = new double[ EleInc + 1 ];

			mw.dx   = new double[ EleInc + 1 ];
			mw.dy   = new double[ EleInc + 1 ];
			mw.dz   = new double[ EleInc + 1 ];

			mw.vx   = new double[ EleInc + 1 ];
			mw.vy   = new double[ EleInc + 1 ];
			mw.vz   = new double[ EleInc + 1 ];

			mw.fx   = new double[ EleInc + 1 ];
			mw.fy   = new double[ EleInc + 1 ];
			mw.fz   = new double[ EleInc + 1 ];

			mw.tx   = new double[ EleInc + 1 ];
			mw.ty   = new double[ EleInc + 1 ];
			mw.tz   = new double[ EleInc + 1 ];

			mw.dtx   = new double[ EleInc + 1 ];
			mw.dty   = new double[ EleInc + 1 ];
			mw.dtz   = new double[ EleInc + 1 ];

			mw.vtx   = new double[ EleInc + 1 ];
			mw.vty   = new double[ EleInc + 1 ];
			mw.vtz   = new double[ EleInc + 1 ];

			mw.mx   = new double[ EleInc + 1 ];
			mw.my   = new double[ EleInc + 1 ];
			mw.mz   = new double[ EleInc + 1 ];

			mw.mg   = new double[ EleInc + 1 ];
			mw.b   = new double[ EleInc + 1 ];
			mw.h   = new double[ EleInc + 1 ];

			mw.x0   = new double[ EleInc + 1 ];
			mw.y0   = new double[ EleInc + 1 ];
			mw.z0   = new double[ EleInc + 1 ];

			mw.ax0   = new double[ EleInc + 1 ];
			mw.ay0   = new double[ EleInc + 1 ];
			mw.az0   = new double[ EleInc + 1 ];

			mw.atx0   = new double[ EleInc + 1 ];
			mw.aty0   = new double[ EleInc + 1 ];
			mw.atz0   = new double[ EleInc + 1 ];

			mw.fric    = new int[ EleInc + 1 ];
			mw.Side_ParmID    = new int[ EleInc + 1 ];

			// Spring-sized arrays are indexed by spring number 1..SprInc. S_i and S_j hold node
			// numbers into the node arrays above, as edge reads mw.x[mw.S_i[l]].
			mw.S_i    = new int[ SprInc + 1 ];
			mw.S_j    = new int[ SprInc + 1 ];
			mw.ParmID = new int[ SprInc + 1 ];
			mw.typ    = new int[ SprInc + 1 ];
			mw.br     = new int[ SprInc + 1 ];
			mw.p1     = new int[ SprInc + 1 ];
			mw.p2     = new int[ SprInc + 1 ];

			mw.S_t    = new double[ SprInc + 1 ];
			mw.mr  = new double[ SprInc + 1 ];

			mw.un  = new double[ SprInc + 1 ];
			mw.us  = new double[ SprInc + 1 ];

			mw.en  = new double[ SprInc + 1 ];
			mw.fn  = new double[ SprInc + 1 ];
			mw.D0  = new double[ SprInc + 1 ];
			mw.f  = new int[ SprInc + 1 ];
			mw.unMax  = new double[ SprInc + 1 ];
			mw.unMin  = new double[ SprInc + 1 ];
			mw.enMax  = new double[ SprInc + 1 ];
			mw.enMin  = new double[ SprInc + 1 ];

			mw.lx0 = new double[ SprInc + 1 ]; 
			mw.mx0 = new double[ SprInc + 1 ]; 
			mw.nx0 = new double[ SprInc + 1 ];

			mw.ly0 = new double[ SprInc + 1 ];
			mw.my0 = new double[ SprInc + 1 ];
			mw.ny0 = new double[ SprInc + 1 ];

			mw.lz0 = new double[ SprInc + 1 ];
			mw.mz0 = new double[ SprInc + 1 ];
			mw.nz0 = new double[ SprInc + 1 ];

			mw.px1 = new double[ SprInc + 1 ]; 
			mw.px2 = new double[ SprInc + 1 ]; 
			mw.py1 = new double[ SprInc + 1 ];
			mw.py2 = new double[ SprInc + 1 ];

			mw.pz1 = new double[ SprInc + 1 ];
			mw.pz2 = new double[ SprInc + 1 ];
			mw.mx1 = new double[ SprInc + 1 ];
			mw.mx2 = new double[ SprInc + 1 ];

			mw.my1 = new double[ SprInc + 1 ];
			mw.my2 = new double[ SprInc + 1 ];
			mw.mz1 = new double[ SprInc + 1 ];
			mw.mz2 = new double[ SprInc + 1 ];

			mw.u1 = new double[ SprInc + 1 ];
			mw.u2 = new double[ SprInc + 1 ];

			mw.v1 = new double[ SprInc + 1 ];
			mw.v2 = new double[ SprInc + 1 ];

			mw.w1 = new double[ SprInc + 1 ];
			mw.w2 = new double[ SprInc + 1 ];

			mw.tx1 = new double[ SprInc + 1 ];
			mw.tx2 = new double[ SprInc + 1 ];

			mw.ty1 = new double[ SprInc + 1 ];
			mw.ty2 = new double[ SprInc + 1 ];

			mw.tz1 = new double[ SprInc + 1 ];
			mw.tz2 = new double[ SprInc + 1 ];

			mw.ry1 = new double[ SprInc + 1 ];
			mw.ry2 = new double[ SprInc + 1 ];

			mw.rz1 = new double[ SprInc + 1 ];
			mw.rz2 = new double[ SprInc + 1 ];

			// These flag arrays are int, not bool; edge writes only 0 or 1 into p1 and p2.
			mw.pf_y1 = new int[ SprInc + 1 ];
			mw.pf_y2 = new int[ SprInc + 1 ];
			mw.pf_z1 = new int[ SprInc + 1 ];
			mw.pf_z2 = new int[ SprInc + 1 ];

			mw.mf_y1 = new int[ SprInc + 1 ];
			mw.mf_y2 = new int[ SprInc + 1 ];
			mw.mf_z1 = new int[ SprInc + 1 ];
			mw.mf_z2 = new int[ SprInc + 1 ];
			mw.down_y1 = new int[ SprInc + 1 ];
			mw.down_y2 = new int[ SprInc + 1 ];
			mw.down_z1 = new int[ SprInc + 1 ];
			mw.down_z2 = new int[ SprInc + 1 ];

			// Allocation leaves every entry at 0 or 0.0, so nothing here carries over from an
			// earlier model.
			mw.Mpy1_max = new double[ SprInc + 1 ];
			mw.Mpy1_min = new double[ SprInc + 1 ];
			mw.Mpy2_max = new double[ SprInc + 1 ];
			mw.Mpy2_min = new double[ SprInc + 1 ];
			mw.Mpz1_max = new double[ SprInc + 1 ];
			mw.Mpz1_min = new double[ SprInc + 1 ];
			mw.Mpz2_max = new double[ SprInc + 1 ];
			mw.Mpz2_min = new double[ SprInc + 1 ];

		}

		/// <summary>
		/// 架構情報の読み込み
		/// </summary>
		/// <param name="edit_file">ファイル名</param>
		public static void edit( string edit_file ) {

			int i;
			string[] str_tmp;
			// Only an [area] section sets detail back to true, so a file without one leaves it
			// false.
			weight.detail = false;

			// Counts are zeroed so a section missing from this file reads as empty rather than
			// keeping the previous file's count.
			mw.f_Inc  = 0;
			mw.w_Inc  = 0;
			mw.w2_Inc = 0;
			mw.w3_Inc = 0;
			mw.b_Inc  = 0;
			mw.d_Inc  = 0;
			mw.bx_N   = 0;
			mw.by_N   = 0;
			mw.bz_N   = 0;
			weight.area_N = 0;

			// Encoding.Default decodes with the system's default code page, so the file must be
			// saved in that encoding for non-ASCII text to read correctly.
			StreamReader file = new StreamReader( edit_file, Encoding.Default );
			// Field 0 of the header line is skipped; field 1 is the floor count and field 2 the
			// module. Numbers parse with the current culture.
			str_tmp = file.ReadLine().Split( new char[]{','} );  
			mw.floor_number = int.Parse( str_tmp[1] );				/* 階数    */
			mw.module       = double.Parse( str_tmp[2] );				/* モデュール */

			str_tmp = file.ReadLine().Split( new char[]{','} );
			// The loop runs to floor_number inclusive, so the line needs floor_number+1 values;
			// with floor_number 2, fields 0, 1 and 2 fill w_floor[0..2].
			for( i=0 ; i<=mw.floor_number ; i++ ) {
				mw.w_floor[ i ]  = double.Parse( str_tmp[ i ] );		/* 各階層高さ */
			}

			// Same layout as the height line: floor_number+1 values into
			// w_weight[0..floor_number].
			str_tmp = file.ReadLine().Split( new char[]{','} );		/* 目標重量   */
			for( i=0 ; i<=mw.floor_number ; i++ ) {
				mw.w_weight[ i ]  = double.Parse( str_tmp[ i ] );		/* 各階の層重 */
			}

			// The rest of the file is read line by line until Peek reports end of stream. Each
			// line's field 0 is matched against the section tags, so sections may come in any
			// order and lines matching no tag are skipped. A repeated tag overwrites its count and
			// refills from index 1.
			while( file.Peek() > -1 ) {
				str_tmp = file.ReadLine().Split( new char[]{','} );
				if( str_tmp[0] == "[frame]" ) {
					// The tag line carries the entry count; exactly that many following lines are
					// read as entries.
					mw.f_Inc = int.Parse( str_tmp[1] );					/* 要素節点数 */
					for( i=1 ; i<=mw.f_Inc ; i++ ) {
						str_tmp = file.ReadLine().Split( new char[]{','} );	
						mw.f_ele[i]  = int.Parse( str_tmp[ 0] );			/* 要素番号 */

						// The ends are ordered by z (field 3 against field 6) so end 1 always has
						// the lower or equal z. With z values 3.0 and 0.0, fields 4 to 6 go to end
						// 1. Element numbers and the two end ParmIDs swap with their ends so each
						// stays paired with its node.
						if( double.Parse( str_tmp[ 3] ) <= double.Parse( str_tmp[ 6] ) ) {
							mw.f_x1[i]  = double.Parse( str_tmp[ 1] );		/* 節点1のx軸座標 */
							mw.f_y1[i]  = double.Parse( str_tmp[ 2] );		/* 節点1のy軸座標 */
							mw.f_z1[i]  = double.Parse( str_tmp[ 3] );		/* 節点1のz軸座標 */
							mw.f_x2[i]  = double.Parse( str_tmp[ 4] );		/* 節点2のx軸座標 */
							mw.f_y2[i]  = double.Parse( str_tmp[ 5] );		/* 節点2のy軸座標 */
							mw.f_z2[i]  = double.Parse( str_tmp[ 6] );		/* 節点2のz軸座標 */
							mw.f_e1[i]  = int.Parse( str_tmp[ 7] );			/* 要素1の要素番号 */
							mw.f_e2[i]  = int.Parse( str_tmp[ 8] );			/* 要素2の要素番号 */
							mw.f_SParmID1[i]  = int.Parse( str_tmp[ 12] );	/* 部材1のParmID */
							mw.f_SParmID2[i]  = int.Parse( str_tmp[ 13] );	/* 部材2のParmID */

						} else {

							mw.f_x2[i]  = double.Parse( str_tmp[ 1] );		/* 節点2のx軸座標 */
							mw.f_y2[i]  = double.Parse( str_tmp[ 2] );		/* 節点2のy軸座標 */
							mw.f_z2[i]  = double.Parse( str_tmp[ 3] );		/* 節点2のz軸座標 */
							mw.f_x1[i]  = double.Parse( str_tmp[ 4] );		/* 節点1のx軸座標 */
							mw.f_y1[i]  = double.Parse( str_tmp[ 5] );		/* 節点1のy軸座標 */
							mw.f_z1[i]  = double.Parse( str_tmp[ 6] );		/* 節点1のz軸座標 */
							mw.f_e2[i]  = int.Parse( str_tmp[ 7] );			/* 要素2の要素番号 */
							mw.f_e1[i]  = int.Parse( str_tmp[ 8] );			/* 要素1の要素番号 */
							mw.f_SParmID2[i]  = int.Parse( str_tmp[ 12] );	/* 部材2のParmID */
							mw.f_SParmID1[i]  = int.Parse( str_tmp[ 13] );	/* 部材1のParmID */
						}

						// Fields 9 to 11 belong to the member as a whole, so they are read the
						// same way whichever end came first.
						mw.f_b[i]   = double.Parse( str_tmp[ 9] );			/* 部材のX軸方向幅 */
						mw.f_h[i]   = double.Parse( str_tmp[10] );			/* 部材のZ軸方向高さ */
						mw.f_ParmID[i]  = int.Parse( str_tmp[11] );		/* 部材のParmID */
					}
				}

				if( str_tmp[0] == "[wall]" ) {
					mw.w_Inc = int.Parse( str_tmp[1] );					/* 壁要素の要素数 */
					for( i=1 ; i<=mw.w_Inc ; i++ ) {
						str_tmp = file.ReadLine().Split( new char[]{','} );	
						// Wall lines hold the two end coordinates in fields 0 to 5 and are ordered
						// by z (field 2 against field 5) as in [frame], so end 1 has the lower or
						// equal z.
						if( double.Parse( str_tmp[ 2] ) <= double.Parse( str_tmp[ 5] ) ) {  /* スカラー */

							mw.w_x1[i]  = double.Parse( str_tmp[ 0] );	
							mw.w_y1[i]  = double.Parse( str_tmp[ 1] );	
							mw.w_z1[i]  = double.Parse( str_tmp[ 2] );	
							mw.w_x2[i]  = double.Parse( str_tmp[ 3] );	
							mw.w_y2[i]  = double.Parse( str_tmp[ 4] );	
							mw.w_z2[i]  = double.Parse( str_tmp[ 5] );	

						} else {

							mw.w_x2[i]  = double.Parse( str_tmp[ 0] );	
							mw.w_y2[i]  = double.Parse( str_tmp[ 1] );	
							mw.w_z2[i]  = double.Parse( str_tmp[ 2] );	
							mw.w_x1[i]  = double.Parse( str_tmp[ 3] );	
							mw.w_y1[i]  = double.Parse( str_tmp[ 4] );	
							mw.w_z1[i]  = double.Parse( str_tmp[ 5] );	
						}

						mw.w_ParmID[i]  = int.Parse( str_tmp[ 6] );			/* 壁のParmID */
						
						// Fields 7 and 8 are optional; when the line stops at field 6 or field 7
						// is empty, both values default to 0.
						if( str_tmp.Length > 7 ) {
							if( str_tmp[ 7] != "" && str_tmp[ 7] != null ) { /* 筋交い・格子効果の有無 */
								mw.w_diag[i]  = int.Parse( str_tmp[ 7] );
								mw.w_zm[i]  = double.Parse( str_tmp[ 8] );
							} else {
								mw.w_diag[i]  = 0;
								mw.w_zm[i]  = 0;
							}
						} else {
							mw.w_diag[i]  = 0;
							mw.w_zm[i]  = 0;
						}

					}
				}

				// [wall2] uses the same line layout, z ordering and optional fields as [wall].
				if( str_tmp[0] == "[wall2]" ) {
					mw.w2_Inc = int.Parse( str_tmp[1] );					/* 壁2要素の要素数 */
					for( i=1 ; i<=mw.w2_Inc ; i++ ) {
						str_tmp = file.ReadLine().Split( new char[]{','} );	

						if( double.Parse( str_tmp[ 2] ) <= double.Parse( str_tmp[ 5] ) ) {  /* スカラー */

							mw.w2_x1[i]  = double.Parse( str_tmp[ 0] );	
							mw.w2_y1[i]  = double.Parse( str_tmp[ 1] );	
							mw.w2_z1[i]  = double.Parse( str_tmp[ 2] );	
							mw.w2_x2[i]  = double.Parse( str_tmp[ 3] );	
							mw.w2_y2[i]  = double.Parse( str_tmp[ 4] );	
							mw.w2_z2[i]  = double.Parse( str_tmp[ 5] );	

						} else {

							mw.w2_x2[i]  = double.Parse( str_tmp[ 0] );	
							mw.w2_y2[i]  = double.Parse( str_tmp[ 1] );	
							mw.w2_z2[i]  = double.Parse( str_tmp[ 2] );	
							mw.w2_x1[i]  = double.Parse( str_tmp[ 3] );	
							mw.w2_y1[i]  = double.Parse( str_tmp[ 4] );	
							mw.w2_z1[i]  = double.Parse( str_tmp[ 5] );	
						}

						mw.w2_ParmID[i]  = int.Parse( str_tmp[ 6] );		/* 壁2のParmID */

						if( str_tmp.Length > 7 ) {
							if( str_tmp[ 7] != "" && str_tmp[ 7] != null ) { /* 筋交い・格子効果の有無 */
								mw.w2_diag[i]  = int.Parse( str_tmp[ 7] );
								mw.w2_zm[i]  = double.Parse( str_tmp[ 8] );
							} else {
								mw.w2_diag[i]  = 0;
								mw.w2_zm[i]  = 0;
							}
						} else {
							mw.w2_diag[i]  = 0;
							mw.w2_zm[i]  = 0;
						}

					}
				}

				// [wall3] lines have only fields 0 to 6: coordinates ordered by z, then the
				// ParmID, with no optional fields.
				if( str_tmp[0] == "[wall3]" ) {
					mw.w3_Inc = int.Parse( str_tmp[1] );					/* 壁3要素の要素数 */
					for( i=1 ; i<=mw.w3_Inc ; i++ ) {
						str_tmp = file.ReadLine().Split( new char[]{','} );	

						if( double.Parse( str_tmp[ 2] ) <= double.Parse( str_tmp[ 5] ) ) {  /* スカラー */
							mw.w3_x1[i]  = double.Parse( str_tmp[ 0] );	
							mw.w3_y1[i]  = double.Parse( str_tmp[ 1] );	
							mw.w3_z1[i]  = double.Parse( str_tmp[ 2] );	
							mw.w3_x2[i]  = double.Parse( str_tmp[ 3] );	
							mw.w3_y2[i]  = double.Parse( str_tmp[ 4] );	
							mw.w3_z2[i]  = double.Parse( str_tmp[ 5] );	
						} else {
							mw.w3_x2[i]  = double.Parse( str_tmp[ 0] );	
							mw.w3_y2[i]  = double.Parse( str_tmp[ 1] );	
							mw.w3_z2[i]  = double.Parse( str_tmp[ 2] );	
							mw.w3_x1[i]  = double.Parse( str_tmp[ 3] );	
							mw.w3_y1[i]  = double.Parse( str_tmp[ 4] );	
							mw.w3_z1[i]  = double.Parse( str_tmp[ 5] );	
						}
						mw.w3_ParmID[i]  = int.Parse( str_tmp[ 6] );		/* 壁3のParmID */
					}
				}

				// Brace lines follow the [wall3] layout: six coordinates ordered by z and a ParmID
				// in field 6.
				if( str_tmp[0] == "[brace]" ) {
					mw.b_Inc = int.Parse( str_tmp[1] );					/* ブレースの要素数 */

					for( i=1 ; i<=mw.b_Inc ; i++ ) {
						str_tmp = file.ReadLine().Split( new char[]{','} );	

						if( double.Parse( str_tmp[ 2] ) <= double.Parse( str_tmp[ 5] ) ) {  /* スカラー */

							mw.b_x1[i]  = double.Parse( str_tmp[ 0] );	
							mw.b_y1[i]  = double.Parse( str_tmp[ 1] );	
							mw.b_z1[i]  = double.Parse( str_tmp[ 2] );	
							mw.b_x2[i]  = double.Parse( str_tmp[ 3] );	
							mw.b_y2[i]  = double.Parse( str_tmp[ 4] );	
							mw.b_z2[i]  = double.Parse( str_tmp[ 5] );	

						} else {

							mw.b_x2[i]  = double.Parse( str_tmp[ 0] );	
							mw.b_y2[i]  = double.Parse( str_tmp[ 1] );	
							mw.b_z2[i]  = double.Parse( str_tmp[ 2] );	
							mw.b_x1[i]  = double.Parse( str_tmp[ 3] );	
							mw.b_y1[i]  = double.Parse( str_tmp[ 4] );	
							mw.b_z1[i]  = double.Parse( str_tmp[ 5] );	
						}

						mw.b_ParmID[i]  = int.Parse( str_tmp[ 6] );		/* ブレースのParmID */
					}
				}

				// Damper lines use the same seven-field layout and z ordering as braces.
				if( str_tmp[0] == "[damper]" ) {
					mw.d_Inc = int.Parse( str_tmp[1] );					/* ダンパーの要素数 */
					for( i=1 ; i<=mw.d_Inc ; i++ ) {
						str_tmp = file.ReadLine().Split( new char[]{','} );	
						if( double.Parse( str_tmp[ 2] ) <= double.Parse( str_tmp[ 5] ) ) {  /* スカラー */
							mw.d_x1[i]  = double.Parse( str_tmp[ 0] );	
							mw.d_y1[i]  = double.Parse( str_tmp[ 1] );	
							mw.d_z1[i]  = double.Parse( str_tmp[ 2] );	
							mw.d_x2[i]  = double.Parse( str_tmp[ 3] );	
							mw.d_y2[i]  = double.Parse( str_tmp[ 4] );	
							mw.d_z2[i]  = double.Parse( str_tmp[ 5] );	
						} else {
							mw.d_x2[i]  = double.Parse( str_tmp[ 0] );	
							mw.d_y2[i]  = double.Parse( str_tmp[ 1] );	
							mw.d_z2[i]  = double.Parse( str_tmp[ 2] );	
							mw.d_x1[i]  = double.Parse( str_tmp[ 3] );	
							mw.d_y1[i]  = double.Parse( str_tmp[ 4] );	
							mw.d_z1[i]  = double.Parse( str_tmp[ 5] );	
						}
						mw.d_ParmID[i]  = int.Parse( str_tmp[ 6] );			/* ダンパーのParmID */
					}
				}


				// The tag line has no count. The next three lines give x, y and z lines in turn,
				// each starting with its count followed by that many values; "2,0,910" sets
				// bx_N=2, bx[1]=0, bx[2]=910.
				if( str_tmp[0] == "[base_line]" ) {
					str_tmp = file.ReadLine().Split( new char[]{','} );	
					mw.bx_N  = int.Parse( str_tmp[0] );						/* 振動伝達ラインの本数 */
					for( i=1 ; i<=mw.bx_N ; i++ ) {
						mw.bx[ i ]  = double.Parse( str_tmp[ i ] );			/* 伝達ラインのｘの値 */
					}
					str_tmp = file.ReadLine().Split( new char[]{','} );	
					mw.by_N  = int.Parse( str_tmp[0] );						/* 振動伝達ラインの本数 */
					for( i=1 ; i<=mw.by_N ; i++ ) {
						mw.by[ i ]  = double.Parse( str_tmp[ i ] );			/* 伝達ラインのｙの値 */
					}

					str_tmp = file.ReadLine().Split( new char[]{','} );	
					mw.bz_N  = int.Parse( str_tmp[0] );						/* 振動伝達ラインの本数 */
					for( i=1 ; i<=mw.bz_N ; i++ ) {
						mw.bz[ i ]  = double.Parse( str_tmp[ i ] );			/* 伝達ラインのｚの値 */
					}
				}

				// Area lines hold two corner points in fields 0 to 5 and a value in field 6,
				// stored into a_x1 through a_g.
				if( str_tmp[0] == "[area]" ) {

					weight.area_N  = int.Parse( str_tmp[1] );	
					weight.detail = true;

					for( i=1 ; i<=weight.area_N ; i++ ) {
						str_tmp = file.ReadLine().Split( new char[]{','} );	
						weight.a_x1[ i ]  = double.Parse( str_tmp[ 0 ] );			
						weight.a_y1[ i ]  = double.Parse( str_tmp[ 1 ] );			
						weight.a_z1[ i ]  = double.Parse( str_tmp[ 2 ] );			
						weight.a_x2[ i ]  = double.Parse( str_tmp[ 3 ] );			
						weight.a_y2[ i ]  = double.Parse( str_tmp[ 4 ] );			
						weight.a_z2[ i ]  = double.Parse( str_tmp[ 5 ] );			
						weight.a_g[ i ]   = double.Parse( str_tmp[ 6 ] );			
					}
				}
			}
			// The reader is closed only after the last section is read.
			file.Close();
		}

		/// <summary>
		/// すみ線 の 作 成
		/// </summary>
		public static void edge() {

			// ct[t] counts the members of group t and bt[t,1..] lists their node numbers. The
			// sizes limit this to groups 1 to 999 with at most 9 members each.
			int[]   ct = new int[ 1000 ];
			int[,]  bt = new int[ 1000, 10 ];

			int     tt;
			tt = 0;
			int i,j,k,l;

			// First pass: a node is grouped only if it does not lie strictly inside a spring along
			// one axis, meaning strictly between the x (or y, or z) of S_i and S_j while matching
			// S_i on the other two coordinates. The strict bounds leave nodes at spring ends
			// eligible.
			for( i=1 ; i<=mw.EleInc ; i++ ) {
				k = 0;
				// The counter of the next possible group is cleared before this node may open it.
				ct[ tt + 1 ] = 0;
				for( l=1 ; l<=mw.SprInc ; l++ ) {  
					if( ( mw.x[i] > mw.x[ mw.S_i[l] ] &&		mw.x[i] < mw.x[ mw.S_j[l] ] &&		 mw.y[i] == mw.y[ mw.S_i[l] ] && mw.z[i] == mw.z[ mw.S_i[l] ] ) ||		( mw.y[i] > mw.y[ mw.S_i[l] ] &&		mw.y[i] < mw.y[ mw.S_j[l] ] &&		 mw.z[i] == mw.z[ mw.S_i[l] ] && mw.x[i] == mw.x[ mw.S_i[l] ] ) ||
						(  mw.z[i] > mw.z[ mw.S_i[l] ] &&		mw.z[i] < mw.z[ mw.S_j[l] ] &&		 mw.y[i] == mw.y[ mw.S_i[l] ] && mw.x[i] == mw.x[ mw.S_i[l] ] ) ) {
						k = 1;
					}
				}

				if( k == 0 ) {
					// Each later node j with exactly equal coordinates joins node i's group. The
					// first match opens group tt and records i before j. With nodes 3, 7 and 8
					// coincident, i=3 gives group {3,7,8}, and i=7 later opens another group
					// {7,8}.
					for( j=i+1 ; j <=mw.EleInc ; j++ ) { 
						if( mw.x[i]==mw.x[j] && mw.y[i]==mw.y[j] && mw.z[i]==mw.z[j] ) {
							if( k==0 ) {
								tt+=1;
							}
							// Because ct[tt] is still 0 only at the first match, i is recorded
							// once per group.
							if( ct[tt]==0 ) {
								ct[tt]+=1;
								bt[ tt,ct[tt] ]=i;
							}
							k=1;
							ct[tt]+=1;
							bt[ tt,ct[tt] ]=j;
						}
					}
				}
			}
			
			// Second pass, group by group. Node n maps to a spring end: odd n=2s-1 gives p1[s] and
			// even n=2s gives p2[s], since (2s-1)/2+1 and 2s/2 both equal s. Node 5 reads p1[3]
			// and node 6 reads p2[3].
			for( i=1 ; i<=tt ; i++ ) { 
				k=0;
				// j=+j+1 is j=j+1; the leading plus is unary.
				for( j=1 ; j<=ct[i] ; j=+j+1 ) {
					// Counts how many members of the group already have their end flag set to 1.
					if( bt[ i,j ]%2==1 && mw.p1[ (int)(bt[ i,j ]/2)+1 ]==1 ) {
						k+=1;
					}
					if( bt[ i,j ]%2==0 && mw.p2[ (int)(bt[ i,j ]/2) ]==1 ) {
						k+=1;
					}
				}
				// With more than one member flagged, every member's flag is cleared and k reset to
				// 0, so the block below flags just the last member. If none was flagged, that
				// block flags the last member too. If exactly one was flagged it is kept. Either
				// way the group leaves exactly one member flagged when it is processed.
				if( k>1 ) {
					for( j=1 ; j<=ct[i] ; j+=1 ) {
						if( bt[ i,j ]%2==1 ) {
							mw.p1[ (int)(bt[ i,j ]/2)+1 ]=0;
						} else {
							mw.p2[ (int)(bt[ i,j ]/2) ]=0;
						}
					}
					k=0;
				} 
				if( k==0 ) {
					if( bt[ i,ct[i] ]%2==1) {
						mw.p1[ (int)(bt[ i,ct[i] ]/2)+1 ]=1;
					} else {
						mw.p2[ (int)(bt[ i,ct[i] ]/2) ]=1;
					}
				}
			}
		}

		/* base_line */

		public static double d1         =0;
		public static double d2         =0;
		public static double d3         =0;
		public static double d4         =0;
		public static double d5         =0;
		public static double d6         =0;
		public static double d7         =0;
		public static double d8         =0;
		/// <summary>
		/// Three fixed buffers of 100 doubles each, all zero at class load.
		/// </summary>
		public static double[] w = new double[100];
		public static double[] d = new double[100];
		public static double[] flr= new double[100];

		/// <summary>
		/// Both integers start at 0 and are shared by all code in the class.
		/// </summary>
		public static int beam_id       = 0;
		public static int flag          = 0;

		/// <summary>
		/// Two fixed 100-entry arrays paired with the two counts declared below, all zero at class
		/// load.
		/// </summary>
		public static double[] xml_bx = new double[ 100 ];
		public static double[] xml_by = new double[ 100 ];

		public static int xml_bx_N    = 0;
		public static int xml_by_N    = 0;

		/// <summary>
		/// Fixed 1000 by 100 tables; rp_N below has one entry per row.
		/// </summary>
		public static double[,] rpx = new double[ 1000, 100 ];
		public static double[,] rpy = new double[ 1000, 100 ];

		public static int[] rp_N = new int[ 1000 ];

		/// <summary>
		/// Three 1000 by 100 tables sharing the single tri_N counter below.
		/// </summary>
		public static double[,] tri_x = new double[ 1000, 100 ];
		public static double[,] tri_y = new double[ 1000, 100 ];
		public static double[,] tri_z = new double[ 1000, 100 ];

		public static int tri_N  = 0;
	}
}
