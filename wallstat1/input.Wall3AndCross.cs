/*
 * Reads wall rows from a comma-separated file into the shared mw arrays as pairs of slots, then,
 * in a separate pass, splits typ-1 slots that cross in plan and links the pieces. wall3 parses
 * each row and stores its two corner points in the w3_ arrays. It reserves slots by raising
 * mw.SprInc, then scans every entry up to mw.EleInc for ones lying on the row's corners, writing
 * their indices into S_i and S_j with typ 5. cross works on the slots already present and adds
 * entries and slots where two typ-1 segments pass each other at a small vertical gap. It ends by
 * marking repeated typ-4 links. Neither method resets a counter, and wall3 can only match entries
 * already counted in mw.EleInc.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Drawing.Imaging;

namespace wallstat1
{
	//this is mergeStudio



	public partial class input
	{


		//Merge Spr file
		public static void wall3(string wall_file)
		{

			// ztype is 1 for a row with only seven fields.
			int ztype = 1;

			StreamReader wall_sr = new StreamReader(wall_file, System.Text.Encoding.Default);
			// line counts every physical line read, including '#' rows, so the number in the error
			// message matches the line's position in the file.
			int line = 0;

			// Peek returns -1 at end of stream, so the loop runs until the file is exhausted.
			while (wall_sr.Peek() > -1)
			{
				line++;
				string wall_string = wall_sr.ReadLine();
				// Fields are split on bare commas with no quoting. A blank line becomes one empty
				// field and is reported as a short row.
				string[] wall_word = wall_string.Split(',');

				// A row whose first character is '#' is skipped.
				if (wall_word[0].StartsWith("#", StringComparison.Ordinal))
					continue;

				// A short row is reported in a modal box and skipped without touching any counter;
				// reading then continues with the next line.
				if (wall_word.Length < 7)
				{
					MessageBox.Show("[wall] File Read Error Line:" + line.ToString());
				}
				else
				{
					// Each accepted row reserves two slots, mw.SprInc-1 and mw.SprInc. They are
					// written only where an entry matches, so a row with no match leaves both
					// unwritten.
					mw.SprInc = mw.SprInc + 2;
					// w3_Inc is raised before use, so the w3_ arrays fill from index 1. flag
					// records whether this row has already taken extra slots in the axis-aligned
					// branch below.
					int flag = 0; mw.w3_Inc = mw.w3_Inc + 1;
					double X1, Y1, Z1, X2, Y2, Z2;

					// Only an eighth field can select ztype; any fields after the eighth are
					// ignored.
					if (wall_word.Length > 7)
					{

						X1 = double.Parse(wall_word[0]); Y1 = double.Parse(wall_word[1]); Z1 = double.Parse(wall_word[2]);
						X2 = double.Parse(wall_word[3]); Y2 = double.Parse(wall_word[4]); Z2 = double.Parse(wall_word[5]);

						mw.w3_x1[mw.w3_Inc] = double.Parse(wall_word[0]); mw.w3_y1[mw.w3_Inc] = double.Parse(wall_word[1]); mw.w3_z1[mw.w3_Inc] = double.Parse(wall_word[2]);
						mw.w3_x2[mw.w3_Inc] = double.Parse(wall_word[3]); mw.w3_y2[mw.w3_Inc] = double.Parse(wall_word[4]); mw.w3_z2[mw.w3_Inc] = double.Parse(wall_word[5]);
						mw.w3_ParmID[mw.w3_Inc] = int.Parse(wall_word[6]);

						// An empty eighth field, as from a trailing comma, means ztype 1.
						// Otherwise int.Parse must succeed or it throws and the rest of the file
						// is not read.
						if (wall_word[7] == "")
						{
							ztype = 1;
						}
						else
						{
							ztype = int.Parse(wall_word[7]);
							// Only the stored copy is flattened to z1. The local Z2 used for
							// matching below still holds the sixth field.
							mw.w3_z2[mw.w3_Inc] = mw.w3_z1[mw.w3_Inc];
						}

					}
					else
					{

						X1 = double.Parse(wall_word[0]); Y1 = double.Parse(wall_word[1]); Z1 = double.Parse(wall_word[2]);
						X2 = double.Parse(wall_word[3]); Y2 = double.Parse(wall_word[4]); Z2 = double.Parse(wall_word[5]);

						mw.w3_x1[mw.w3_Inc] = double.Parse(wall_word[0]); mw.w3_y1[mw.w3_Inc] = double.Parse(wall_word[1]); mw.w3_z1[mw.w3_Inc] = double.Parse(wall_word[2]);
						mw.w3_x2[mw.w3_Inc] = double.Parse(wall_word[3]); mw.w3_y2[mw.w3_Inc] = double.Parse(wall_word[4]); mw.w3_z2[mw.w3_Inc] = double.Parse(wall_word[5]);
						mw.w3_ParmID[mw.w3_Inc] = int.Parse(wall_word[6]);
						ztype = 1;

					}



					// Every entry from 1 to mw.EleInc is tested. A match needs a squared distance
					// under 0.001, which is a distance under about 0.0316. If several entries
					// match one corner, the highest index wins because later writes overwrite
					// earlier ones.
					for (int uc = 1; uc < mw.EleInc + 1; uc++)
					{
						// Rows whose z values differ by more than 0.001 are handled here; flat
						// rows go to the final else.
						if (Math.Abs(Z1 - Z2) > 0.001)//vertical input
						{
							// With both x and y differing, corners are matched exactly in 3D. A
							// ztype other than 1, 2 or 3 matches nothing in this branch.
							if (Math.Abs(X1 - X2) > 0.001 && Math.Abs(Y1 - Y2) > 0.001)
							{
								// With ztype 1, slot SprInc-1 joins (X1,Y1,Z1) to (X2,Y2,Z2), and
								// slot SprInc joins (X2,Y2,Z1) to (X1,Y1,Z2). For the row
								// 0,0,0,4,3,3,7 the second slot joins (4,3,0) to (0,0,3). Only the
								// S_i match writes ParmID and typ.
								if (ztype == 1)
								{
									//Left1
									if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) < 0.001)
									{
										mw.S_i[mw.SprInc - 1] = uc;
										mw.p1[mw.SprInc - 1] = 2;
										mw.ParmID[mw.SprInc - 1] = int.Parse(wall_word[6]);
										mw.typ[mw.SprInc - 1] = 5;
									}
									//Left2
									if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) < 0.001)
									{
										mw.S_j[mw.SprInc - 1] = uc;
										mw.p2[mw.SprInc - 1] = 2;
									}
									//Right1
									if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) < 0.001)
									{
										mw.S_i[mw.SprInc] = uc;
										mw.p1[mw.SprInc] = 2;
										mw.ParmID[mw.SprInc] = int.Parse(wall_word[6]);
										mw.typ[mw.SprInc] = 5;
									}
									//Right2 
									if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) < 0.001)
										{
											mw.S_j[mw.SprInc] = uc;
											mw.p2[mw.SprInc] = 2;
										}
								}
								else if (ztype == 2)
								{
									//Left1
									if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) < 0.001)
									{
										mw.S_i[mw.SprInc - 1] = uc;
										mw.p1[mw.SprInc - 1] = 2;
										mw.ParmID[mw.SprInc - 1] = int.Parse(wall_word[6]);
										mw.typ[mw.SprInc - 1] = 5;
									}
									//Left2
									if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) < 0.001)
									{
										mw.S_j[mw.SprInc - 1] = uc;
										mw.p2[mw.SprInc - 1] = 2;
									}
									//Right1
									if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) < 0.001)
									{
										// With ztype 2 the first slot is unchanged and the second
										// runs from (X2,Y1,Z1) to (X1,Y2,Z2).
										mw.S_i[mw.SprInc] = uc;
										mw.p1[mw.SprInc] = 2;
										mw.ParmID[mw.SprInc] = int.Parse(wall_word[6]);
										mw.typ[mw.SprInc] = 5;
									}
									//Right2 
									if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) < 0.001)
									{
										mw.S_j[mw.SprInc] = uc;
										mw.p2[mw.SprInc] = 2;
									}
								}
								else if (ztype == 3)
								{
									//Left1
									if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) < 0.001)
									{
										mw.S_i[mw.SprInc - 1] = uc;
										mw.p1[mw.SprInc - 1] = 2;
										mw.ParmID[mw.SprInc - 1] = int.Parse(wall_word[6]);
										mw.typ[mw.SprInc - 1] = 5;
									}
									//Left2
									if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) < 0.001)
									{
										mw.S_j[mw.SprInc - 1] = uc;
										mw.p2[mw.SprInc - 1] = 2;
									}
									//Right1
									if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) < 0.001)
									{
										// With ztype 3 the second slot runs from (X1,Y2,Z1) to
										// (X2,Y1,Z2).
										mw.S_i[mw.SprInc] = uc;
										mw.p1[mw.SprInc] = 2;
										mw.ParmID[mw.SprInc] = int.Parse(wall_word[6]);
										mw.typ[mw.SprInc] = 5;
									}
									//Right2 
									if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) < 0.001)
									{
										mw.S_j[mw.SprInc] = uc;
										mw.p2[mw.SprInc] = 2;
									}
								}
							}
							else
							{
								// Here at most one of x and y differs. A start point qualifies if
								// it sits over (X1,Y1) in plan and lies 0.001 to 0.2 above Z1;
								// with Z1 = 3.0, an entry at 3.1 qualifies but one at 3.0 or 3.25
								// does not. The else-if arms also accept the exact corner, but
								// only when x or y differs.
								if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001
									&& mw.z[uc] - Z1 > 0.001 && mw.z[uc] - Z1 < 0.2)
								{
									// The first match in this row raises mw.SprInc by 2 more, so
									// the row then owns four slots. The new pair, SprInc-1 and
									// SprInc, takes the two diagonals, and the first reserved
									// pair, now SprInc-3 and SprInc-2, takes the links filled
									// further below.
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_i[mw.SprInc - 1] = uc;
									mw.p1[mw.SprInc - 1] = 0;
									mw.ParmID[mw.SprInc - 1] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc - 1] = 5;
								}
								else if (Math.Abs(X1 - X2) > 0.001 && (X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_i[mw.SprInc - 1] = uc;
									mw.p1[mw.SprInc - 1] = 0;
									mw.ParmID[mw.SprInc - 1] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc - 1] = 5;
								}
								else if (Math.Abs(Y1 - Y2) > 0.001 && (X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_i[mw.SprInc - 1] = uc;
									mw.p1[mw.SprInc - 1] = 0;
									mw.ParmID[mw.SprInc - 1] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc - 1] = 5;
								}


								// The first diagonal ends over (X2,Y2), 0.001 to 0.2 below Z2, or
								// exactly at that corner.
								if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001
									&& Z2 - mw.z[uc] > 0.001 && Z2 - mw.z[uc] < 0.2)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_j[mw.SprInc - 1] = uc;
									mw.p2[mw.SprInc - 1] = 0;
								}
								else if (Math.Abs(X1 - X2) > 0.001 && (X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_j[mw.SprInc - 1] = uc;
									mw.p2[mw.SprInc - 1] = 0;
								}
								else if (Math.Abs(Y1 - Y2) > 0.001 && (X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_j[mw.SprInc - 1] = uc;
									mw.p2[mw.SprInc - 1] = 0;
								}


								// The second diagonal, in slot SprInc, starts just above Z1 over
								// (X2,Y2) and ends just below Z2 over (X1,Y1).
								if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001
									&& mw.z[uc] - Z1 > 0.001 && mw.z[uc] - Z1 < 0.2)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_i[mw.SprInc] = uc;
									mw.p1[mw.SprInc] = 0;
									mw.ParmID[mw.SprInc] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc] = 5;
								}
								else if (Math.Abs(X1 - X2) > 0.001 && (X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_i[mw.SprInc] = uc;
									mw.p1[mw.SprInc] = 0;
									mw.ParmID[mw.SprInc] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc] = 5;
								}
								else if (Math.Abs(Y1 - Y2) > 0.001 && (X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_i[mw.SprInc] = uc;
									mw.p1[mw.SprInc] = 0;
									mw.ParmID[mw.SprInc] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc] = 5;
								}


								if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001
									&& Z2 - mw.z[uc] > 0.001 && Z2 - mw.z[uc] < 0.2)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_j[mw.SprInc] = uc;
									mw.p2[mw.SprInc] = 0;
								}
								else if (Math.Abs(X1 - X2) > 0.001 && (X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_j[mw.SprInc] = uc;
									mw.p2[mw.SprInc] = 0;
								}
								else if (Math.Abs(Y1 - Y2) > 0.001 && (X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001)
								{
									if (flag == 0) mw.SprInc = mw.SprInc + 2;

									flag = 1;
									mw.S_j[mw.SprInc] = uc;
									mw.p2[mw.SprInc] = 0;
								}


								// These four blocks repeat the conditions of the four above, so
								// whenever one fires, flag is already set and the offsets -3 and
								// -2 land on the row's first reserved pair. Slot SprInc-3 links
								// the two entries near Z1, and slot SprInc-2 links the two near
								// Z2.
								if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001
									&& mw.z[uc] - Z1 > 0.001 && mw.z[uc] - Z1 < 0.2)
								{
									mw.S_i[mw.SprInc - 3] = uc;
									mw.p1[mw.SprInc - 3] = 0;
									mw.ParmID[mw.SprInc - 3] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc - 3] = 5;
								}
								else if (Math.Abs(X1 - X2) > 0.001 && (X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001)
								{
									mw.S_i[mw.SprInc - 3] = uc;
									mw.p1[mw.SprInc - 3] = 0;
									mw.ParmID[mw.SprInc - 3] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc - 3] = 5;
								}
								else if (Math.Abs(Y1 - Y2) > 0.001 && (X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001)
								{
									mw.S_i[mw.SprInc - 3] = uc;
									mw.p1[mw.SprInc - 3] = 0;
									mw.ParmID[mw.SprInc - 3] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc - 3] = 5;
								}


								if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001
									&& mw.z[uc] - Z1 > 0.001 && mw.z[uc] - Z1 < 0.2)
								{
									mw.S_j[mw.SprInc - 3] = uc;
									mw.p1[mw.SprInc - 3] = 0;
								}
								else if (Math.Abs(X1 - X2) > 0.001 && (X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001)
								{
									mw.S_j[mw.SprInc - 3] = uc;
									mw.p1[mw.SprInc - 3] = 0;
								}
								else if (Math.Abs(Y1 - Y2) > 0.001 && (X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001)
								{
									mw.S_j[mw.SprInc - 3] = uc;
									mw.p1[mw.SprInc - 3] = 0;
								}


								if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001
									&& Z2 - mw.z[uc] > 0.001 && Z2 - mw.z[uc] < 0.2)
								{
									mw.S_i[mw.SprInc - 2] = uc;
									mw.p2[mw.SprInc - 2] = 0;
									mw.ParmID[mw.SprInc - 2] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc - 2] = 5;
								}
								else if (Math.Abs(X1 - X2) > 0.001 && (X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001)
								{
									mw.S_i[mw.SprInc - 2] = uc;
									mw.p2[mw.SprInc - 2] = 0;
									mw.ParmID[mw.SprInc - 2] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc - 2] = 5;
								}
								else if (Math.Abs(Y1 - Y2) > 0.001 && (X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) < 0.001)
								{
									mw.S_i[mw.SprInc - 2] = uc;
									mw.p2[mw.SprInc - 2] = 0;
									mw.ParmID[mw.SprInc - 2] = int.Parse(wall_word[6]);
									mw.typ[mw.SprInc - 2] = 5;
								}


								if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001
									&& Z2 - mw.z[uc] > 0.001 && Z2 - mw.z[uc] < 0.2)
								{
									mw.S_j[mw.SprInc - 2] = uc;
									mw.p2[mw.SprInc - 2] = 0;
								}
								else if (Math.Abs(X1 - X2) > 0.001 && (X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001)
								{
									mw.S_j[mw.SprInc - 2] = uc;
									mw.p2[mw.SprInc - 2] = 0;
								}
								else if (Math.Abs(Y1 - Y2) > 0.001 && (X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) < 0.001)
								{
									mw.S_j[mw.SprInc - 2] = uc;
									mw.p2[mw.SprInc - 2] = 0;
								}



							}

						}
						else
						{
							// For a flat row, slot SprInc-1 joins (X1,Y1) to (X2,Y2), and slot
							// SprInc joins (X1,Y2) to (X2,Y1), all matched exactly in 3D. For
							// 0,0,0,4,3,0 the second slot joins (0,3,0) to (4,0,0).
							if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) < 0.001)
							{
								mw.S_i[mw.SprInc - 1] = uc;
								mw.p1[mw.SprInc - 1] = 0;
								mw.ParmID[mw.SprInc - 1] = int.Parse(wall_word[6]);
								mw.typ[mw.SprInc - 1] = 5;
							}
							if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) < 0.001)
								{
									mw.S_j[mw.SprInc - 1] = uc;
									mw.p2[mw.SprInc - 1] = 0;
								}

							//Right1
							if ((X1 - mw.x[uc]) * (X1 - mw.x[uc]) + (Y2 - mw.y[uc]) * (Y2 - mw.y[uc]) + (Z1 - mw.z[uc]) * (Z1 - mw.z[uc]) < 0.001)
							{
								mw.S_i[mw.SprInc] = uc;
								mw.p1[mw.SprInc] = 0;
								mw.ParmID[mw.SprInc] = int.Parse(wall_word[6]);
								mw.typ[mw.SprInc] = 5;
							}
							//Right2 
							if ((X2 - mw.x[uc]) * (X2 - mw.x[uc]) + (Y1 - mw.y[uc]) * (Y1 - mw.y[uc]) + (Z2 - mw.z[uc]) * (Z2 - mw.z[uc]) < 0.001)
								{
									mw.S_j[mw.SprInc] = uc;
									mw.p2[mw.SprInc] = 0;
								}

						}


					}
				}
			}

			// Nothing in mw is reset here or at the start, so a second call appends a further set
			// of w3_ rows and slots after the first.
			wall_sr.Close();

		}

		/// <summary>
		/// A slot's end points are the entries named by its S_i and S_j. The first pass looks for
		/// every ordered pair of typ-1 slots crossing in plan, and the second marks duplicate typ-4
		/// links.
		/// </summary>
		public static void cross()
		{

			//line intersect

			int a1 = 0, a2 = 0, a3 = 0, a4 = 0, flag1 = 0, flag2 = 0;
			// u and uu are the crossing's fractions along slot i and slot k. The two interpolated
			// points each keep their own slot's z.
			double uu = 0, u = 0, L = 0, L2 = 0, x1 = 0, y1 = 0, z1 = 0, x2 = 0, y2 = 0, z2 = 0;
			// SprOrg is raised with every slot added in the loop, so both loop bounds grow and new
			// pieces are checked against the rest.
			SprOrg = mw.SprInc;
			EleOrg = mw.EleInc;
			for (int i = 1; i < SprOrg + 1; i++)
			{
				for (int k = 1; k < SprOrg + 1; k++)
				{
					// Each pair is visited as (i,k) and again as (k,i). Once a crossing is split,
					// it lies at an end of every piece whose p1 or p2 there was set to 0, so the
					// later visit adds no entry and no link.
					if (mw.typ[i] == 1 && mw.typ[k] == 1 && i != k)
					{
						a1 = mw.S_i[i]; a2 = mw.S_j[i];
						a3 = mw.S_i[k]; a4 = mw.S_j[k];
						// This solves the 2D segment intersection with cross products. With d1 as
						// slot i's end minus its start, d2 the same for slot k, and r as k's start
						// minus i's start, u = cross(r,d2)/cross(d1,d2) and uu =
						// cross(r,d1)/cross(d1,d2). For i from (0,0) to (2,0) and k from (1,-1) to
						// (1,1), the denominator is 4, u = uu = 0.5, and the crossing is at (1,0).
						u = ((mw.x[a3] - mw.x[a1]) * (mw.y[a4] - mw.y[a3]) + (mw.y[a3] - mw.y[a1]) * (mw.x[a3] - mw.x[a4])) /
							((mw.x[a2] - mw.x[a1]) * (mw.y[a4] - mw.y[a3]) + (mw.y[a2] - mw.y[a1]) * (mw.x[a3] - mw.x[a4]));
						uu = ((mw.x[a3] - mw.x[a1]) * (mw.y[a2] - mw.y[a1]) + (mw.y[a3] - mw.y[a1]) * (mw.x[a1] - mw.x[a2])) /
							((mw.x[a2] - mw.x[a1]) * (mw.y[a4] - mw.y[a3]) + (mw.y[a2] - mw.y[a1]) * (mw.x[a3] - mw.x[a4]));

						// Parallel segments give a zero denominator, making u infinite or NaN,
						// which the range test rejects. L and L2 exclude slots with no length in
						// plan.
						L = Math.Sqrt((mw.x[a2] - mw.x[a1]) * (mw.x[a2] - mw.x[a1]) + (mw.y[a2] - mw.y[a1]) * (mw.y[a2] - mw.y[a1]));
						L2 = Math.Sqrt((mw.x[a4] - mw.x[a3]) * (mw.x[a4] - mw.x[a3]) + (mw.y[a4] - mw.y[a3]) * (mw.y[a4] - mw.y[a3]));

						if (u >= 0 && u <= 1 && uu >= 0 && uu <= 1 && L > 0 && L2 > 0)
						{
							x1 = (mw.x[a1] + u * (mw.x[a2] - mw.x[a1]));
							y1 = (mw.y[a1] + u * (mw.y[a2] - mw.y[a1]));
							z1 = (mw.z[a1] + u * (mw.z[a2] - mw.z[a1]));

							x2 = (mw.x[a3] + uu * (mw.x[a4] - mw.x[a3]));
							y2 = (mw.y[a3] + uu * (mw.y[a4] - mw.y[a3]));
							z2 = (mw.z[a3] + uu * (mw.z[a4] - mw.z[a3]));

							// The slots must pass at different heights: a gap above 0.0001 but
							// below half the sum of h at a1 and a3. For h values 0.4 and 0.6 the
							// gap must stay under 0.5.
							if (Math.Abs(z2 - z1) < (mw.h[a1] + mw.h[a3]) / 2 && Math.Abs(z2 - z1) > 0.0001)
							{
								//Main LIne 
								flag1 = 0; flag2 = 0;
								// A crossing strictly inside slot i splits it. A new entry takes
								// the crossing point plus UnitID, b, h and mg from a1, slot i is
								// cut to end there, and a new typ-1 slot with i's ParmID and p2
								// carries the rest to a2.
								if (u > 0.00001 && u < 0.99999)
								{
									//crossing !
									mw.EleInc = mw.EleInc + 1;
									mw.UnitID[mw.EleInc] = mw.UnitID[a1];
									mw.x[mw.EleInc] = x1;
									mw.y[mw.EleInc] = y1;
									mw.z[mw.EleInc] = z1;
									mw.b[mw.EleInc] = mw.b[a1];
									mw.h[mw.EleInc] = mw.h[a1];
									mw.mg[mw.EleInc] = mw.mg[a1];

									//1
									mw.SprInc = mw.SprInc + 1; SprOrg = SprOrg + 1;
									mw.S_j[mw.SprInc] = a2;
									mw.S_j[i] = mw.EleInc;
									mw.S_i[mw.SprInc] = mw.EleInc;
									mw.p2[mw.SprInc] = mw.p2[i];
									mw.p2[i] = 0;
									mw.p1[mw.SprInc] = 0;

									mw.ParmID[mw.SprInc] = mw.ParmID[i];
									mw.typ[mw.SprInc] = 1;

									flag1 = mw.EleInc;
								}
								else
								{
									// At an end of slot i no entry is added; that end is used for
									// the link only if its p1 or p2 is 1.
									if (Math.Abs(u) < 0.001 && mw.p1[i] == 1) flag1 = a1;
									if (Math.Abs(u - 1) < 0.001 && mw.p2[i] == 1) flag1 = a2;
								}

								//Cross LIne 
								if (uu > 0.00001 && uu < 0.99999)
								{
									// Slot k is split the same way, with the new entry copying its
									// data from a3.
									mw.EleInc = mw.EleInc + 1;
									mw.UnitID[mw.EleInc] = mw.UnitID[a3];
									mw.x[mw.EleInc] = x2;
									mw.y[mw.EleInc] = y2;
									mw.z[mw.EleInc] = z2;
									mw.b[mw.EleInc] = mw.b[a3];
									mw.h[mw.EleInc] = mw.h[a3];
									mw.mg[mw.EleInc] = mw.mg[a3];
									//2
									mw.SprInc = mw.SprInc + 1; SprOrg = SprOrg + 1;
									mw.S_j[mw.SprInc] = a4;
									mw.S_j[k] = mw.EleInc;
									mw.S_i[mw.SprInc] = mw.EleInc;
									mw.p2[mw.SprInc] = mw.p2[k];
									mw.p2[k] = 0;
									mw.p1[mw.SprInc] = 0;
									mw.ParmID[mw.SprInc] = mw.ParmID[k];
									mw.typ[mw.SprInc] = 1;

									flag2 = mw.EleInc;
								}
								else
								{
									if (Math.Abs(uu) < 0.001 && mw.p1[k] == 1) flag2 = a3;
									if (Math.Abs(uu - 1) < 0.001 && mw.p2[k] == 1) flag2 = a4;
								}


								// When both sides yield an entry, a typ-4 slot with ParmID 401
								// joins the point on slot i to the point on slot k.
								if (flag1 != 0 && flag2 != 0)
								{
									mw.SprInc = mw.SprInc + 1; SprOrg = SprOrg + 1;
									mw.S_i[mw.SprInc] = flag1;
									mw.S_j[mw.SprInc] = flag2;
									mw.p1[mw.SprInc] = 0;
									mw.p2[mw.SprInc] = 0;
									mw.ParmID[mw.SprInc] = 401;
									mw.typ[mw.SprInc] = 4;
								}


							}
						}


					}

				}

			}

			//check line 
			SprOrg = mw.SprInc;
			EleOrg = mw.EleInc;
			// Each pair is compared once, since k starts after i. Of two typ-4 slots joining the
			// same two entries, in either direction, the later is marked typ 99 with ParmID 999
			// and the earlier kept. Nothing is removed, so mw.SprInc is unchanged.
			for (int i = 1; i < SprOrg + 1; i++)
			{
				for (int k = i + 1; k < SprOrg + 1; k++)
				{
					if (mw.typ[i] == 4 && mw.typ[k] == 4 && (mw.S_i[i] == mw.S_i[k] && mw.S_j[i] == mw.S_j[k] ||
						mw.S_i[i] == mw.S_j[k] && mw.S_j[i] == mw.S_i[k]))
					{
						// A third copy is also marked against the first, because a marked slot no
						// longer has typ 4 and is skipped when it comes up as i.
						mw.ParmID[k] = 999;
						mw.typ[k] = 99;
					}

				}
			}


		}

	}




}
