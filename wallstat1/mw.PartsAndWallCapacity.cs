/*
 * Loads part definitions from a CSV into id-indexed tables, computes per-storey balance figures
 * from the loaded floor and wall elements, and handles some menu actions and the level combo box.
 * read_parm fills parm_type, parm_name, parm_id and the combined-part tables parm_hN and parm_hid.
 * wall_capacity reads an id-to-multiplier CSV. For each storey it turns flat w and w2 elements
 * into floor areas and storey-spanning elements into weighted wall lengths, then derives the area
 * centroid, the length-weighted centre, the sum KR and the ratios Rex and Rey. items_update
 * rebuilds comboBox2 from element coordinates according to view_mode and may append extra levels
 * to w_floor.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

namespace wallstat1
{
	public partial class mw : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reads the file twice. The first pass records each row's type and display name. The
		/// second builds type 59 rows from names the first pass already stored, so a type 59 row
		/// may refer to ids that appear later in the file. Ids index the arrays directly, and
		/// parm_id keeps them in file order from index 1.
		/// </summary>
		public static void read_parm(string filename)
		{
			string [] fields = new string [50];
			// A missing file only shows a message, and the tables keep whatever they held before.
			if (File.Exists(filename) == false) 
			{
				MessageBox.Show ("起動したフォルダにparm.csvがみつかりません"+filename);
				return;
			}
			try 
			{
				StreamReader fin1 = new StreamReader (filename, System.Text.Encoding.Default);
				parm_N = 0;
				while(fin1.Peek() > -1)
				{
					fields = fin1.ReadLine().Split(',');//読み込んだ1行をカンマ毎に分けて配列に格納する
					parm_type[Int32.Parse(fields[0])] = Int32.Parse(fields[1]);
					parm_N ++;
					parm_id[parm_N] = Int32.Parse(fields[0]);
					
					// The type chooses which column holds the name. For example, a type 1 row
					// needs at least 9 columns to use column 8; otherwise the name falls back to
					// "id:" plus the id. Types 4, 7, 8, 9 and 502, and any type not listed, get no
					// name in this pass.
					switch(Int32.Parse(fields[1]))
					{
						case 1:
							if (fields.Length > 8)
							{
								parm_name[Int32.Parse(fields[0])] = fields[8];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 2:
							if (fields.Length > 7)
							{
								parm_name[Int32.Parse(fields[0])] = fields[7];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 3:
							if (fields.Length > 6)
							{
								parm_name[Int32.Parse(fields[0])] = fields[6];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 4:
							break;
						case 5:
							if (fields.Length > 11)
							{
								parm_name[Int32.Parse(fields[0])] = fields[11];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 6:
							if (fields.Length > 11)
							{
								parm_name[Int32.Parse(fields[0])] = fields[11];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 7:
							break;
						case 8:
							break;
						case 9:
							break;
						case 10:
							if (fields.Length > 4)
							{
								parm_name[Int32.Parse(fields[0])] = fields[4];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 24:
							if (fields.Length > 8)
							{
								parm_name[Int32.Parse(fields[0])] = fields[8];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 25:
							if (fields.Length > 9)
							{
								parm_name[Int32.Parse(fields[0])] = fields[9];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 26:
							if (fields.Length > 10)
							{
								parm_name[Int32.Parse(fields[0])] = fields[10];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 40:
							if (fields.Length > 6)
							{
								parm_name[Int32.Parse(fields[0])] = fields[6];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 41:
							if (fields.Length > 7)
							{
								parm_name[Int32.Parse(fields[0])] = fields[7];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 42:
							if (fields.Length > 4)
							{
								parm_name[Int32.Parse(fields[0])] = fields[4];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 50:
							if (fields.Length > 13)
							{
								parm_name[Int32.Parse(fields[0])] = fields[13];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 55:
							if (fields.Length > 12)
							{
								parm_name[Int32.Parse(fields[0])] = fields[12];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 501:
							if (fields.Length > 12)
							{
								parm_name[Int32.Parse(fields[0])] = fields[12];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 503:
							if (fields.Length > 11)
							{
								parm_name[Int32.Parse(fields[0])] = fields[11];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 60:
							if (fields.Length > 13)
							{
								parm_name[Int32.Parse(fields[0])] = fields[13];
							}
							else
							{
								parm_name[Int32.Parse(fields[0])] = "id:" + fields[0];
							}
							break;
						case 502:
							break;
						default:
							break;
					}
				}
				fin1.Close();
				StreamReader fin2 = new StreamReader (filename, System.Text.Encoding.Default);
				while(fin2.Peek() > -1)
				{
					fields = fin2.ReadLine().Split(',');//読み込んだ1行をカンマ毎に分けて配列に格納する
					// Type 59 rows list component ids from column 2 on, and empty cells are
					// skipped. For example, 7,59,3,,5 gives parm_hN[7] = 2, parm_hid[7,1] = 3,
					// parm_hid[7,2] = 5 and parm_name[7] = parm_name[3] + "+" + parm_name[5].
					if(Int32.Parse(fields[1]) == 59)
					{
						parm_hN[Int32.Parse(fields[0])] = 0;
						parm_name[Int32.Parse(fields[0])] = "";
						for (int i = 2;i < fields.Length;i ++)
						{
							if (fields[i] != "")
							{
								parm_hN[Int32.Parse(fields[0])] ++;
								parm_hid[Int32.Parse(fields[0]),parm_hN[Int32.Parse(fields[0])]] = Int32.Parse(fields[i]);
								parm_name[Int32.Parse(fields[0])] = parm_name[Int32.Parse(fields[0])] + parm_name[Int32.Parse(fields[i])] + "+";
							}
						}
						// Drops the trailing "+". A type 59 row with no non-empty component cells
						// leaves an empty name, and Remove(-1) then throws, which the catch below
						// reports.
						parm_name[Int32.Parse(fields[0])] = parm_name[Int32.Parse(fields[0])].Remove(parm_name[Int32.Parse(fields[0])].Length - 1);
					}
				}
				fin2.Close();
			}
			catch
			{
				// Any parse, index or IO failure ends here with a message, and rows read before
				// the failure stay in the tables.
				MessageBox.Show ("parm.csvを開く際にエラーが生じました");
			}
		}

		/// <summary>
		/// Fills Multi_ID and Multi with one id and multiplier per line (Multi_N entries, from
		/// index 1). Then, for each storey i from 1 to floor_number, it resets and recomputes that
		/// storey's sums. Storey i is the band from w_floor[i-1] to w_floor[i], and every
		/// per-storey array uses i as its last index.
		/// </summary>
		public static void wall_capacity(string filename)
		{
			StreamReader sr = new StreamReader (filename, System.Text.Encoding.Default);
			Multi_N = 0;
			while (sr.Peek() > -1) 
			{
				string[] items = sr.ReadLine().Split(',');
				Multi_N ++;
				Multi_ID[Multi_N] = Int32.Parse(items[0]);
				Multi[Multi_N] = Double.Parse(items[1]);
			}
			sr.Close();

			for(int i = 1;i <= floor_number;i ++)
			{
				A_N[i] = 0;
				SA[i] = 0;
				SLx[i] = 0;
				SLy[i] = 0;
				Lx_N[i] = 0;
				Ly_N[i] = 0;
				Gx[i] = 0;
				Gy[i] = 0;
				Sx[i] = 0;
				Sy[i] = 0;
				KR[i] = 0;
				int j;
				
				// w and w2 elements feed both sums. An element whose end heights agree within
				// 0.001 and lie within 1 of w_floor[i] is a floor area; any other element is a
				// candidate wall.
				for(j = 1;j <= w_Inc;j ++)
				{
					if(w_exist[j])
					{
						if(Math.Abs(w_z1[j] - w_z2[j]) < 0.001)
						{
							if(Math.Abs(w_z1[j] - w_floor[i]) < 1)
							{
								bool check = false;
								// An area whose centre matches one already stored is skipped, so a
								// panel entered twice counts once. Comparing endpoint sums with
								// twice the stored centre is exact for identical endpoints,
								// because halving and doubling a double lose nothing.
								for(int k=1;k<=A_N[i];k++)
								{
									if(w_x1[j]+w_x2[j] == Ax[k,i]*2 && w_y1[j]+w_y2[j] == Ay[k,i]*2)
									{
										check = true;
									}
								}
								if(check == false)
								{
									A_N[i] ++;
									// The area is the rectangle spanned by the two corner points.
									// For example, corners (0,0) and (2,3) give 6, centred at
									// (1,1.5).
									A[A_N[i],i] = Math.Abs((w_x1[j] - w_x2[j]) * (w_y1[j] - w_y2[j]));
									Ax[A_N[i],i] = (w_x1[j] + w_x2[j]) / 2;
									Ay[A_N[i],i] = (w_y1[j] + w_y2[j]) / 2;
									SA[i] += A[A_N[i],i];
								}
							}
						}
						else
						{
							// Only elements whose part id has a multiplier entry count as walls.
							// The first matching entry is used, and the break ends the search
							// whether or not the element fits this storey.
							for(int k = 1;k <= Multi_N;k ++)
							{
								if(w_ParmID[j] == Multi_ID[k])
								{
									// The element must join the two levels bounding storey i, with
									// its ends in either order and each within 1, and must be
									// taller than 2.1.
									if((Math.Abs(w_z1[j] - w_floor[i-1]) < 1 && Math.Abs(w_z2[j] - w_floor[i]) < 1 || Math.Abs(w_z2[j] - w_floor[i-1]) < 1 && Math.Abs(w_z1[j] - w_floor[i]) < 1) && Math.Abs(w_z2[j] - w_z1[j]) > 2.1)
									{
										// An element running diagonally in plan adds to both
										// directions: its x extent times the multiplier goes to Lx
										// at its mid-y, and its y extent goes to Ly at its mid-x.
										// For example, a wall from (0,0) to (4,0) with multiplier
										// 1.5 adds 6 to SLx at y = 0.
										if(Math.Abs(w_x1[j] - w_x2[j]) > 0.1)
										{
											Lx_N[i] ++;
											Lx[Lx_N[i],i] = Math.Abs(w_x1[j] - w_x2[j]) * Multi[k];
											Lx_Y[Lx_N[i],i] = (w_y1[j] + w_y2[j]) / 2;
											SLx[i] += Lx[Lx_N[i],i];
										}
										if(Math.Abs(w_y1[j] - w_y2[j]) > 0.1)
										{
											Ly_N[i] ++;
											Ly[Ly_N[i],i] = Math.Abs(w_y1[j] - w_y2[j]) * Multi[k];
											Ly_X[Ly_N[i],i] = (w_x1[j] + w_x2[j]) / 2;
											SLy[i] += Ly[Ly_N[i],i];
										}
									}
									break;
								}
							}
						}
					}
				}

				for(j = 1;j <= w2_Inc;j ++)
				{
					if(w2_exist[j])
					{
						if(Math.Abs(w2_z1[j] - w2_z2[j]) < 0.001)
						{
							if(Math.Abs(w2_z1[j] - w_floor[i]) < 1)
							{
								bool check = false;
								for(int k=1;k<=A_N[i];k++)
								{
									if(w2_x1[j]+w2_x2[j] == Ax[k,i]*2 && w2_y1[j]+w2_y2[j] == Ay[k,i]*2)
									{
										check = true;
									}
								}
								if(check == false)
								{
									A_N[i] ++;
									A[A_N[i],i] = Math.Abs((w2_x1[j] - w2_x2[j]) * (w2_y1[j] - w2_y2[j]));
									Ax[A_N[i],i] = (w2_x1[j] + w2_x2[j]) / 2;
									Ay[A_N[i],i] = (w2_y1[j] + w2_y2[j]) / 2;
									SA[i] += A[A_N[i],i];
								}
							}
						}
						else
						{
							for(int k = 1;k <= Multi_N;k ++)
							{
								if(w2_ParmID[j] == Multi_ID[k])
								{
									if((Math.Abs(w2_z1[j] - w_floor[i-1]) < 1 && Math.Abs(w2_z2[j] - w_floor[i]) < 1 || Math.Abs(w2_z2[j] - w_floor[i-1]) < 1 && Math.Abs(w2_z1[j] - w_floor[i]) < 1) && Math.Abs(w2_z2[j] - w2_z1[j]) > 2.1)
									{
										if(Math.Abs(w2_x1[j] - w2_x2[j]) > 0.1)
										{
											Lx_N[i] ++;
											Lx[Lx_N[i],i] = Math.Abs(w2_x1[j] - w2_x2[j]) * Multi[k];
											Lx_Y[Lx_N[i],i] = (w2_y1[j] + w2_y2[j]) / 2;
											SLx[i] += Lx[Lx_N[i],i];
										}
										if(Math.Abs(w2_y1[j] - w2_y2[j]) > 0.1)
										{
											Ly_N[i] ++;
											Ly[Ly_N[i],i] = Math.Abs(w2_y1[j] - w2_y2[j]) * Multi[k];
											Ly_X[Ly_N[i],i] = (w2_x1[j] + w2_x2[j]) / 2;
											SLy[i] += Ly[Ly_N[i],i];
										}
									}
									break;
								}
							}
						}
					}
				}

				// w3, b and d elements count only as walls; flat ones are ignored.
				for(j = 1;j <= w3_Inc;j ++)
				{
					if(w3_exist[j])
					{
						if(Math.Abs(w3_z1[j] - w3_z2[j]) < 0.001)
						{
						}
						else
						{
							for(int k = 1;k <= Multi_N;k ++)
							{
								if(w3_ParmID[j] == Multi_ID[k])
								{
									if((Math.Abs(w3_z1[j] - w_floor[i-1]) < 1 && Math.Abs(w3_z2[j] - w_floor[i]) < 1 || Math.Abs(w3_z2[j] - w_floor[i-1]) < 1 && Math.Abs(w3_z1[j] - w_floor[i]) < 1) && Math.Abs(w3_z2[j] - w3_z1[j]) > 2.1)
									{
										if(Math.Abs(w3_x1[j] - w3_x2[j]) > 0.1)
										{
											Lx_N[i] ++;
											Lx[Lx_N[i],i] = Math.Abs(w3_x1[j] - w3_x2[j]) * Multi[k];
											Lx_Y[Lx_N[i],i] = (w3_y1[j] + w3_y2[j]) / 2;
											SLx[i] += Lx[Lx_N[i],i];
										}
										if(Math.Abs(w3_y1[j] - w3_y2[j]) > 0.1)
										{
											Ly_N[i] ++;
											Ly[Ly_N[i],i] = Math.Abs(w3_y1[j] - w3_y2[j]) * Multi[k];
											Ly_X[Ly_N[i],i] = (w3_x1[j] + w3_x2[j]) / 2;
											SLy[i] += Ly[Ly_N[i],i];
										}
									}
									break;
								}
							}
						}
					}
				}

				for(j = 1;j <= b_Inc;j ++)
				{
					if(b_exist[j])
					{
						if(Math.Abs(b_z1[j] - b_z2[j]) < 0.001)
						{
						}
						else
						{
							for(int k = 1;k <= Multi_N;k ++)
							{
								if(b_ParmID[j] == Multi_ID[k])
								{
									if((Math.Abs(b_z1[j] - w_floor[i-1]) < 1 && Math.Abs(b_z2[j] - w_floor[i]) < 1 || Math.Abs(b_z2[j] - w_floor[i-1]) < 1 && Math.Abs(b_z1[j] - w_floor[i]) < 1) && Math.Abs(b_z2[j] - b_z1[j]) > 2.1)
									{
										if(Math.Abs(b_x1[j] - b_x2[j]) > 0.1)
										{
											Lx_N[i] ++;
											Lx[Lx_N[i],i] = Math.Abs(b_x1[j] - b_x2[j]) * Multi[k];
											Lx_Y[Lx_N[i],i] = (b_y1[j] + b_y2[j]) / 2;
											SLx[i] += Lx[Lx_N[i],i];
										}
										if(Math.Abs(b_y1[j] - b_y2[j]) > 0.1)
										{
											Ly_N[i] ++;
											Ly[Ly_N[i],i] = Math.Abs(b_y1[j] - b_y2[j]) * Multi[k];
											Ly_X[Ly_N[i],i] = (b_x1[j] + b_x2[j]) / 2;
											SLy[i] += Ly[Ly_N[i],i];
										}
									}
									break;
								}
							}
						}
					}
				}

				for(j = 1;j <= d_Inc;j ++)
				{
					if(d_exist[j])
					{
						if(Math.Abs(d_z1[j] - d_z2[j]) < 0.001)
						{
						}
						else
						{
							for(int k = 1;k <= Multi_N;k ++)
							{
								if(d_ParmID[j] == Multi_ID[k])
								{
									if((Math.Abs(d_z1[j] - w_floor[i-1]) < 1 && Math.Abs(d_z2[j] - w_floor[i]) < 1 || Math.Abs(d_z2[j] - w_floor[i-1]) < 1 && Math.Abs(d_z1[j] - w_floor[i]) < 1) && Math.Abs(d_z2[j] - d_z1[j]) > 2.1)
									{
										if(Math.Abs(d_x1[j] - d_x2[j]) > 0.1)
										{
											Lx_N[i] ++;
											Lx[Lx_N[i],i] = Math.Abs(d_x1[j] - d_x2[j]) * Multi[k];
											Lx_Y[Lx_N[i],i] = (d_y1[j] + d_y2[j]) / 2;
											SLx[i] += Lx[Lx_N[i],i];
										}
										if(Math.Abs(d_y1[j] - d_y2[j]) > 0.1)
										{
											Ly_N[i] ++;
											Ly[Ly_N[i],i] = Math.Abs(d_y1[j] - d_y2[j]) * Multi[k];
											Ly_X[Ly_N[i],i] = (d_x1[j] + d_x2[j]) / 2;
											SLy[i] += Ly[Ly_N[i],i];
										}
									}
									break;
								}
							}
						}
					}
				}

				// Gx and Gy are the area-weighted centre of the storey's floor areas. With no
				// areas, SA is 0 and both become NaN.
				for(j = 1;j <= A_N[i];j ++)
				{
					Gx[i] += A[j,i] * Ax[j,i];
				}
				for(j = 1;j <= A_N[i];j ++)
				{
					Gy[i] += A[j,i] * Ay[j,i];
				}
				Gx[i] /= SA[i];
				Gy[i] /= SA[i];

				// Sx averages wall x positions weighted by Y-direction lengths, and Sy averages y
				// positions weighted by X-direction lengths. When a direction has no walls, its
				// centre is set to 0 instead of dividing.
				for(j = 1;j <= Ly_N[i];j ++)
				{
					Sx[i] += Ly[j,i] * Ly_X[j,i];
				}
				for(j = 1;j <= Lx_N[i];j ++)
				{
					Sy[i] += Lx[j,i] * Lx_Y[j,i];
				}
				if(SLy[i] < 0.0001)
				{
					Sx[i] = 0;
				}
				else
				{
					Sx[i] /= SLy[i];
				}

				if(SLx[i] < 0.0001)
				{
					Sy[i] = 0;
				}
				else
				{
					Sy[i] /= SLx[i];
				}

				// KR sums each weighted length times its squared distance from that centre, over
				// both directions.
				for(j = 1;j <= Lx_N[i];j ++)
				{
					KR[i] += Lx[j,i] * (Lx_Y[j,i] - Sy[i]) * (Lx_Y[j,i] - Sy[i]);
				}
				for(j = 1;j <= Ly_N[i];j ++)
				{
					KR[i] += Ly[j,i] * (Ly_X[j,i] - Sx[i]) * (Ly_X[j,i] - Sx[i]);
				}

				// Divides the centre offset by sqrt(KR / total length), giving infinity when a
				// direction has no walls. For example, Sy = 1, Gy = 1.5, KR = 24 and SLx = 8 give
				// 0.5 / sqrt(3) ≈ 0.289.
				Rex[i] = SLx[i] < 0.0001 ? double.PositiveInfinity : Math.Abs(Sy[i] - Gy[i]) / Math.Sqrt(KR[i] / SLx[i]);
				Rey[i] = SLy[i] < 0.0001 ? double.PositiveInfinity : Math.Abs(Sx[i] - Gx[i]) / Math.Sqrt(KR[i] / SLy[i]);
			}
		}

		/// <summary>
		/// Show opens the form without blocking this one.
		/// </summary>
		private void menuItem21_Click(object sender, System.EventArgs e)
		{
			weight f = new weight();
			f.Show();
		}

		private void menuItem22_Click(object sender, System.EventArgs e)
		{
			CEDXM_out s = new CEDXM_out();
			s.Show();
		}

		/// <summary>
		/// Flips the check mark, mirrors it into beam_show and redraws through model_show, so the
		/// flag changes before the redraw.
		/// </summary>
		private void menuItem23_Click(object sender, System.EventArgs e)
		{
			menuItem23.Checked = !menuItem23.Checked;
			beam_show = menuItem23.Checked;
			model_show();
		}

		/// <summary>
		/// Rebuilds comboBox2 for the current view_mode from f element coordinates plus the bz, by
		/// or bx lists. Values are rounded to 3 decimals, then sorted, and equal neighbours are
		/// dropped.
		/// </summary>
		private void items_update()
		{
			int N=0;
			switch(view_mode)
			{
				case 0://平面・床伏図
					// The array holds exactly the collected values but has at least one slot, so
					// an empty model still allocates. N then becomes the index of the last value
					// filled and stays -1 when there are none.
					N = f_Inc * 2 + bz_N;
					if(N == 0)
					{
						N = 1;
					}
					double [] z= new double [N];
					N = - 1;
					for (int i=1;i<=f_Inc;i++)
					{
						N ++;
						z[N]=Math.Round (f_z1[i],3);
						N ++;
						z[N]=Math.Round (f_z2[i],3);
					}
					for (int i=1;i<=bz_N;i++)
					{
						N ++;
						z[N]=Math.Round (bz[i],3);
					}
					// The storey names 1F..nF and RF come first, so they take combo indices 0 to
					// floor_number.
					comboBox2.Items.Clear();
					for (int i=0;i<floor_number;i++)
					{
						comboBox2.Items.Add ((i+1)+"F");
					}
					comboBox2.Items.Add ("RF");
					Array.Sort (z);
					int n=0;
					for (int i=0;i<=N;i++)
					{
						if (i==0 )
						{
							bool check = false;
							// Levels already in w_floor[0..floor_number] are not repeated.
							for (int j=0;j<=floor_number;j++)
							{
								if(z[i] == w_floor[j])
								{
									check = true;
								}
							}
							if (check == false)
							{
								// Each extra level is appended at w_floor[floor_number + n], the
								// same index it gets in the combo box.
								n ++;
								comboBox2.Items.Add(z[i].ToString());
								w_floor[floor_number + n] = z[i];
							}
						}
						else if(z[i-1] != z[i])
						{
							bool check = false;
							for (int j=0;j<=floor_number;j++)
							{
								if(z[i] == w_floor[j])
								{
									check = true;
								}
							}
							if (z[i-1] != z[i] && check == false)
							{
								n ++;
								comboBox2.Items.Add (z[i].ToString());
								w_floor[floor_number + n] = z[i];
								// layer_number follows the newest extra index.
								layer_number = floor_number + n;
							}
						}
					}
					break;
				case 1://Y伏図
					N = f_Inc * 2 + by_N;
					if(N == 0)
					{
						N = 1;
					}
					double [] Y= new double [N];
					N = - 1;
					Y[0] = 0;
					for (int i=1;i<=f_Inc;i++)
					{
						N ++;
						Y[N]=Math.Round (f_y1[i],3);
						N ++;
						Y[N]=Math.Round (f_y2[i],3);
					}
					for (int i=1;i<=by_N;i++)
					{
						N ++;
						Y[N]=Math.Round (by[i],3);
					}
					comboBox2.Items.Clear();
					// Sorting puts equal values next to each other, so comparing each value with
					// its predecessor drops duplicates.
					Array.Sort (Y);
					for (int i=0;i<=N;i++)
					{
						if (i==0 )
						{
							comboBox2.Items.Add(Y[i].ToString());
						}
						else if(Y[i-1] != Y[i])
						{
							comboBox2.Items.Add (Y[i].ToString());
						}
					}
					// With no coordinates the loop adds nothing, so a single "0" item is added.
					if(N == -1)
					{
						comboBox2.Items.Add ("0");
					}
					break;
				case 2://X伏図
					N = f_Inc * 2 + bx_N;
					if(N == 0)
					{
						N = 1;
					}
					double [] X= new double [N];
					N = - 1;
					X[0] = 0;
					for (int i=1;i<=f_Inc;i++)
					{
						N ++;
						X[N]=Math.Round (f_x1[i],3);
						N ++;
						X[N]=Math.Round (f_x2[i],3);
					}
					for (int i=1;i<=bx_N;i++)
					{
						N ++;
						X[N]=Math.Round (bx[i],3);
					}
					comboBox2.Items.Clear();
					Array.Sort (X);
					for (int i=0;i<=N;i++)
					{
						if (i==0 )
						{
							comboBox2.Items.Add(X[i].ToString());
						}
						else if(X[i-1] != X[i])
						{
							comboBox2.Items.Add (X[i].ToString());
						}
					}
					// Same fallback as the Y view.
					if(N == -1)
					{
						comboBox2.Items.Add ("0");
					}
					break;
			}
		}
	}
}
