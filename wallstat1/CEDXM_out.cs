/*
 * Exports the building model held in the shared static `mw` arrays to a Shift_JIS XML file with a
 * fixed set of Japanese tags, driven by a small dialog. When output is clicked, it first
 * recomputes per-floor areas into `mw.A_N`, `mw.SA` and `mw.A`, and collects the distinct rounded
 * x and y coordinates of the frame members as grid lines. It then asks for a path and streams the
 * sections in a fixed order: file info, property info with levels, grid, frame members, braces,
 * walls and bearing walls. Check boxes pick which of the three wall groups (`w`, `w2`, `w3`) go
 * into the wall and bearing-wall sections. When `checkBox7` is on, a bearing wall is written only
 * if its parameter ID appears in `mw.Multi_ID`, with the csv path passed to `mw.wall_capacity` on
 * load or when changed. Lengths are multiplied by 1000, and heights also get the base height from
 * `textBox1` added.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
namespace wallstat1
{
	/// <summary>
	/// Controls are built in `InitializeComponent`; `button10` runs the whole export and `button11`
	/// closes the form without writing anything.
	/// </summary>
	public class CEDXM_out : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button11;
		private System.Windows.Forms.Button button10;
		/// <summary>
		/// `checkBox1` to `checkBox3` switch bearing-wall output for wall groups `w`, `w2` and `w3`
		/// in that order; all start checked.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox3;
		/// <summary>
		/// Holds the base height that is added to every scaled z value in the output; it defaults
		/// to "600" and is parsed only when output is clicked.
		/// </summary>
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// `checkBox4` to `checkBox6` switch the plain wall section output for wall groups `w`,
		/// `w2` and `w3` in that order; all start checked.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.Button button3;
		/// <summary>
		/// Path of the multiplier csv; it is filled on load or by `button3`, and shown only while
		/// `checkBox7` is checked.
		/// </summary>
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// When checked, a bearing wall is written only if its parameter ID is found in
		/// `mw.Multi_ID`, and it carries the matching `mw.Multi` value; when unchecked, all
		/// full-height walls are written with an empty multiplier.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox7;
		public CEDXM_out()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Closes the dialog without touching the model or writing a file.
		/// </summary>
		private void button11_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Builds the whole XML file in one pass. Derived data (areas, grid lines) is computed
		/// before the save dialog so the file can be streamed top to bottom. Every section reads
		/// the same `mw` arrays, which are used 1-based with counts in `floor_number`, `w_Inc`,
		/// `w2_Inc`, `w3_Inc`, `f_Inc` and `b_Inc`. `w_floor` is read from index 0 up to
		/// `floor_number`, with index 0 as the lowest level.
		/// </summary>
		private void button10_Click(object sender, System.EventArgs e)
		{
			double totalArea = 0.0;
			for (int i = 1; i <= mw.floor_number; i++)
			{
				// The counters and sums live in shared `mw` arrays, so they are reset per floor;
				// without this, repeated exports would add onto the previous totals.
				mw.A_N[i] = 0;
				mw.SA[i] = 0.0;
				for (int j = 1; j <= mw.w_Inc; j++)
				{
					// Only flat wall elements count as floor area: both ends at the same z within
					// 0.001, and within 1.0 of level `i`. Level index 0 is never visited, so
					// nothing on the lowest level is counted.
					if (mw.w_exist[j] && Math.Abs(mw.w_z1[j] - mw.w_z2[j]) < 0.001 && Math.Abs(mw.w_z1[j] - mw.w_floor[i]) < 1.0)
					{
						mw.A_N[i]++;
						// The area is the plan rectangle spanned by the two corners, e.g. (0,0) to
						// (3.64,2.73) gives 9.9372. It is stored as the next entry for floor `i`
						// and added to `SA[i]`.
						mw.A[mw.A_N[i], i] = Math.Abs((mw.w_x1[j] - mw.w_x2[j]) * (mw.w_y1[j] - mw.w_y2[j]));
						mw.SA[i] += mw.A[mw.A_N[i], i];
					}
				}
			}
			// The total area is the sum of floors 1 to `floor_number`, in unscaled units, because
			// the areas are not multiplied by 1000 like lengths are.
			for (int j = 1; j <= mw.floor_number; j++)
			{
				totalArea += mw.SA[j];
			}
			int count = 0;
			// Each frame member contributes two coordinates, so arrays of size 2*`f_Inc`+1 hold
			// them at 1-based indices; the same buffers are reused for x and then y.
			count = mw.f_Inc * 2;
			double[] coords = new double[count + 1];
			int xCount = 0;
			int yCount = 0;
			double[] xLines = new double[count + 1];
			double[] yLines = new double[count + 1];
			count = 0;
			for (int j = 1; j <= mw.f_Inc; j++)
			{
				count++;
				// Rounding to 3 decimals lets coordinates that differ only by floating-point noise
				// compare equal in the de-duplication loop below.
				coords[count] = Math.Round(mw.f_x1[j], 3);
				count++;
				coords[count] = Math.Round(mw.f_x2[j], 3);
			}
			Array.Sort<double>(coords);
			for (int j = 1; j <= count; j++)
			{
				// The first sorted value always starts the list; each later one is added only if
				// it differs from the previous one.
				if (j == 1)
				{
					xCount++;
					xLines[xCount] = coords[j];
				}
				else
				{
					if (coords[j - 1] != coords[j])
					{
						xCount++;
						xLines[xCount] = coords[j];
					}
				}
			}
			// The same collection, sort and de-duplication are repeated for y, reusing `coords`;
			// `count` is reset so indexing starts again at 1.
			count = 0;
			for (int j = 1; j <= mw.f_Inc; j++)
			{
				count++;
				coords[count] = Math.Round(mw.f_y1[j], 3);
				count++;
				coords[count] = Math.Round(mw.f_y2[j], 3);
			}
			Array.Sort<double>(coords);
			for (int j = 1; j <= count; j++)
			{
				if (j == 1)
				{
					yCount++;
					yLines[yCount] = coords[j];
				}
				else
				{
					if (coords[j - 1] != coords[j])
					{
						yCount++;
						yLines[yCount] = coords[j];
					}
				}
			}
			// The base height is parsed before the dialog opens; text that is not a number throws
			// here, under the current culture, before any file is created.
			double baseHeight = double.Parse(this.textBox1.Text);
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "XMLファイル(*.xml)|*.xml|すべてのファイル(*.*)|*.*";
			saveFileDialog.Title = "保存先のファイルを選択してください";
			// Cancelling returns with nothing written and leaves this form open, so the user can
			// adjust the options and try again.
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// The writer uses Shift_JIS, as the XML declaration says, which matters because every
			// tag name is Japanese.
			StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName, false, Encoding.GetEncoding("Shift_JIS"));
			// `Write` is used rather than `WriteLine`, so the opening file-info tag follows the
			// root tag on the same line.
			streamWriter.Write("<?xml version=\"1.0\" encoding=\"Shift_JIS\"?>\r\n<CADIF version=\"1.0\">");
			streamWriter.WriteLine("<ファイル情報>\r\n<連携ファイルバージョン>7.0</連携ファイルバージョン>");
			streamWriter.WriteLine("<CADシステム>");
			streamWriter.WriteLine("<メーカー>R. TANABE</メーカー>");
			streamWriter.WriteLine("<ソフト名>wallstat studio</ソフト名>");
			streamWriter.WriteLine("<バージョン>4.1</バージョン>");
			streamWriter.WriteLine("</CADシステム>");
			streamWriter.WriteLine("<ファイル出力日>");
			// Date and time parts come from `DateTime.Now` as plain integers with no zero padding,
			// e.g. March is written as "3".
			streamWriter.WriteLine("<年>" + DateTime.Now.Year.ToString() + "</年>");
			streamWriter.WriteLine("<月>" + DateTime.Now.Month.ToString() + "</月>");
			streamWriter.WriteLine("<日>" + DateTime.Now.Day.ToString() + "</日>");
			streamWriter.WriteLine("<時>" + DateTime.Now.Hour.ToString() + "</時>");
			streamWriter.WriteLine("<分>" + DateTime.Now.Minute.ToString() + "</分>");
			streamWriter.WriteLine("<秒>" + DateTime.Now.Second.ToString() + "</秒>");
			streamWriter.WriteLine("</ファイル出力日>");
			streamWriter.WriteLine("</ファイル情報>");
			streamWriter.WriteLine("<物件情報>");
			streamWriter.WriteLine("<工事名称>wallstat studio出力</工事名称>");
			// The basement count is always written as 0; the above-ground count is `floor_number`.
			streamWriter.WriteLine("<建物階数><地上>" + mw.floor_number.ToString() + "</地上><地下>0</地下></建物階数>");
			streamWriter.WriteLine("<延床面積>" + totalArea.ToString("F3") + "</延床面積>");
			// One area entry is written per floor from 1 to `floor_number`, each with the `SA`
			// value computed above to three decimals.
			streamWriter.WriteLine("<床面積 階数=\"" + mw.floor_number.ToString() + "\">");
			for (int floor = 1; floor <= mw.floor_number; floor++)
			{
				streamWriter.WriteLine(string.Concat(new string[]
				{
					"<面積 階=\"",
					floor.ToString(),
					"\">",
					mw.SA[floor].ToString("F3"),
					"</面積>"
				}));
			}
			streamWriter.WriteLine("</床面積>");
			// Writes `floor_number`+1 levels, from `w_floor[0]` upward, with the label set to the
			// index plus 1. Example: `w_floor[1]`=2.9 with base 600 gives label 2 and value
			// 3500.000.
			streamWriter.WriteLine("<構造基準レベル 階数=\"" + (mw.floor_number + 1).ToString() + "\">");
			for (int floor = 0; floor <= mw.floor_number; floor++)
			{
				streamWriter.WriteLine(string.Concat(new string[]
				{
					"<レベル 階=\"",
					(floor + 1).ToString(),
					"\">",
					(mw.w_floor[floor] * 1000.0 + baseHeight).ToString("F3"),
					"</レベル>"
				}));
			}
			streamWriter.WriteLine("</構造基準レベル>");
			// This list starts at `w_floor[1]`, so its labels run from 2 to `floor_number`+1 and
			// the lowest level is left out.
			streamWriter.WriteLine("<基準床高 階数=\"" + mw.floor_number.ToString() + "\">");
			for (int floor = 1; floor <= mw.floor_number; floor++)
			{
				streamWriter.WriteLine(string.Concat(new string[]
				{
					"<レベル 階=\"",
					(floor + 1).ToString(),
					"\">",
					(mw.w_floor[floor] * 1000.0 + baseHeight).ToString("F3"),
					"</レベル>"
				}));
			}
			streamWriter.WriteLine("</基準床高>");
			streamWriter.WriteLine("<工法><種別>1</種別><詳細>1</詳細></工法>");
			streamWriter.WriteLine("</物件情報>");
			streamWriter.WriteLine("<入力点情報>");
			streamWriter.WriteLine("<通り芯>");
			// The grid origin is fixed at 0,0 and the spacing is `mw.module`*1000, rounded to a
			// whole number, on both axes.
			streamWriter.WriteLine(string.Concat(new string[]
			{
				"<番付象限>1</番付象限><座標 点=\"0,0\"/><番付間距離 X=\"",
				(mw.module * 1000.0).ToString("F0"),
				"\" Y=\"",
				(mw.module * 1000.0).ToString("F0"),
				"\"/>"
			}));
			streamWriter.WriteLine("<X番付>");
			// Grid labels run from x1 upward in ascending coordinate order, because `xLines` was
			// filled from sorted values.
			for (int line = 1; line <= xCount; line++)
			{
				streamWriter.WriteLine(string.Concat(new string[]
				{
					"<座標 符号=\"x",
					line.ToString(),
					"\">",
					(xLines[line] * 1000.0).ToString("F0"),
					"</座標>"
				}));
			}
			streamWriter.WriteLine("</X番付>");
			streamWriter.WriteLine("<Y番付>");
			for (int line = 1; line <= yCount; line++)
			{
				streamWriter.WriteLine(string.Concat(new string[]
				{
					"<座標 符号=\"y",
					line.ToString(),
					"\">",
					(yLines[line] * 1000.0).ToString("F0"),
					"</座標>"
				}));
			}
			streamWriter.WriteLine("</Y番付>");
			streamWriter.WriteLine("</通り芯>");
			streamWriter.WriteLine("</入力点情報>");
			streamWriter.WriteLine("<構造材情報>");
			// Each frame member is classed by its vertical extent: nearly flat members become
			// horizontal members, and those spanning two adjacent levels become columns. Members
			// that match no level are not written at all.
			for (int member = 1; member <= mw.f_Inc; member++)
			{
				// A z difference under 0.3 counts as horizontal. The member is assigned to the
				// first level within 0.5 of its start z, and `break` ensures it is written only
				// once.
				if (Math.Abs(mw.f_z2[member] - mw.f_z1[member]) < 0.3)
				{
					for (int floor = 0; floor <= mw.floor_number; floor++)
					{
						if (Math.Abs(mw.f_z1[member] - mw.w_floor[floor]) < 0.5)
						{
							streamWriter.WriteLine("<横架材>");
							streamWriter.WriteLine("\t<層>" + (floor + 1).ToString() + "</層>");
							// Members on level index 0 get code 1 and members on every higher
							// level get code 4.
							if (floor == 0)
							{
								streamWriter.WriteLine("\t<種類><コード>1</コード></種類>");
							}
							else
							{
								streamWriter.WriteLine("\t<種類><コード>4</コード></種類>");
							}
							streamWriter.WriteLine("\t<寸法>");
							streamWriter.WriteLine("\t\t<寸法1>" + (mw.f_b[member] * 1000.0).ToString("F0") + "</寸法1>");
							streamWriter.WriteLine("\t\t<寸法2>" + (mw.f_h[member] * 1000.0).ToString("F0") + "</寸法2>");
							streamWriter.WriteLine("\t</寸法>");
							streamWriter.WriteLine("\t<樹種></樹種>");
							// `f_ParmID` indexes `parm_name`, and that name text is written as the
							// grade.
							streamWriter.WriteLine("\t<等級>" + mw.parm_name[mw.f_ParmID[member]] + "</等級>");
							streamWriter.WriteLine("\t<偏心値>0</偏心値>");
							streamWriter.WriteLine(string.Concat(new string[]
							{
								"\t<始端3D 点=\"",
								(mw.f_x1[member] * 1000.0).ToString("F0"),
								",",
								(mw.f_y1[member] * 1000.0).ToString("F0"),
								",",
								(mw.f_z1[member] * 1000.0 + baseHeight).ToString("F0"),
								"\">"
							}));
							streamWriter.WriteLine("\t\t<形状><コード>1</コード></形状>");
							streamWriter.WriteLine("\t</始端3D>");
							streamWriter.WriteLine(string.Concat(new string[]
							{
								"\t<終端3D 点=\"",
								(mw.f_x2[member] * 1000.0).ToString("F0"),
								",",
								(mw.f_y2[member] * 1000.0).ToString("F0"),
								",",
								(mw.f_z2[member] * 1000.0 + baseHeight).ToString("F0"),
								"\">"
							}));
							streamWriter.WriteLine("\t\t<形状><コード>1</コード></形状>");
							streamWriter.WriteLine("\t</終端3D>");
							streamWriter.WriteLine("</横架材>");
							break;
						}
					}
				}
				else
				{
					// The loop stops one level short because it compares with `w_floor[floor+1]`.
					// A column must have its lower end within 0.3 of a level and its upper end
					// within 0.5 of the next level, in either storage direction.
					for (int floor = 0; floor < mw.floor_number; floor++)
					{
						if ((mw.f_z2[member] > mw.f_z1[member] && Math.Abs(mw.f_z1[member] - mw.w_floor[floor]) < 0.3 && Math.Abs(mw.f_z2[member] - mw.w_floor[floor + 1]) < 0.5) || (mw.f_z1[member] > mw.f_z2[member] && Math.Abs(mw.f_z2[member] - mw.w_floor[floor]) < 0.3 && Math.Abs(mw.f_z1[member] - mw.w_floor[floor + 1]) < 0.5))
						{
							streamWriter.WriteLine("<柱材>");
							streamWriter.WriteLine("\t<層>" + (floor + 1).ToString() + "</層>");
							streamWriter.WriteLine("\t<種類><コード>1</コード></種類>");
							streamWriter.WriteLine("\t<寸法>");
							streamWriter.WriteLine("\t\t<寸法1>" + (mw.f_b[member] * 1000.0).ToString("F0") + "</寸法1>");
							streamWriter.WriteLine("\t<寸法2>" + (mw.f_h[member] * 1000.0).ToString("F0") + "</寸法2>");
							streamWriter.WriteLine("\t</寸法>");
							streamWriter.WriteLine("\t<樹種></樹種>");
							streamWriter.WriteLine("\t<等級>" + mw.parm_name[mw.f_ParmID[member]] + "</等級>");
							// Only the start x and y are written as the placement point, since the
							// column is treated as vertical.
							streamWriter.WriteLine("\t<配置点 点=\"" + (mw.f_x1[member] * 1000.0).ToString("F0") + "," + (mw.f_y1[member] * 1000.0).ToString("F0") + "\"/>");
							int beamIndex = 0;
							bool found = false;
							// Searches for the first member whose plan extent contains the
							// column's end point and whose start z minus its depth `f_h` is within
							// 0.3 of that end z.
							for (int other = 1; other <= mw.f_Inc; other++)
							{
								// `(a-b)*(c-a) >= 0` holds exactly when `a` lies between `b` and
								// `c` inclusive, in either order. For example, x2=1.0 with a range
								// from 0 to 1.82 gives 1.0*0.82 >= 0.
								if ((mw.f_x2[member] - mw.f_x1[other]) * (-mw.f_x2[member] + mw.f_x2[other]) >= 0.0 && (mw.f_y2[member] - mw.f_y1[other]) * (-mw.f_y2[member] + mw.f_y2[other]) >= 0.0 && Math.Abs(mw.f_z2[member] - mw.f_z1[other] + mw.f_h[other]) < 0.3)
								{
									beamIndex = other;
									found = true;
									break;
								}
							}
							if (found)
							{
								// If a member is found, the top is lowered by that member's depth.
								// Example: `f_z2`=2.9, depth 0.24 and base 600 give
								// (2.66*1000)+600 = 3260.
								streamWriter.WriteLine("\t<上端><Z>" + ((mw.f_z2[member] - mw.f_h[beamIndex]) * 1000.0 + baseHeight).ToString("F0") + "</Z></上端>");
							}
							else
							{
								// With no member found above, the column's own end z becomes the
								// top height.
								streamWriter.WriteLine("\t<上端><Z>" + (mw.f_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</Z></上端>");
							}
							streamWriter.WriteLine("\t<下端><Z>" + (mw.f_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</Z></下端>");
							streamWriter.WriteLine("</柱材>");
							break;
						}
					}
				}
			}
			streamWriter.WriteLine("</構造材情報>");
			streamWriter.WriteLine("");
			streamWriter.WriteLine("<補助部材情報>");
			// Every brace is written. The layer and type tags appear only if its lower end is
			// within 0.3 of some level, and a brace with equal end z values matches neither
			// branch.
			for (int member = 1; member <= mw.b_Inc; member++)
			{
				streamWriter.WriteLine("<補助部材>");
				for (int floor = 0; floor <= mw.floor_number; floor++)
				{
					if ((mw.b_z2[member] > mw.b_z1[member] && Math.Abs(mw.b_z1[member] - mw.w_floor[floor]) < 0.3) || (mw.b_z1[member] > mw.b_z2[member] && Math.Abs(mw.b_z2[member] - mw.w_floor[floor]) < 0.3))
					{
						streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
						streamWriter.WriteLine("<種類><コード>2</コード></種類>");
						break;
					}
				}
				streamWriter.WriteLine("<寸法>");
				// Parameter ID 602 gives section 90 by 45; every other ID gives 90 by 30. The
				// grade is left empty.
				if (mw.b_ParmID[member] == 602)
				{
					streamWriter.WriteLine("<寸法1>90</寸法1>");
					streamWriter.WriteLine("<寸法2>45</寸法2>");
				}
				else
				{
					streamWriter.WriteLine("<寸法1>90</寸法1>");
					streamWriter.WriteLine("<寸法2>30</寸法2>");
				}
				streamWriter.WriteLine("</寸法>");
				streamWriter.WriteLine("<樹種></樹種>");
				streamWriter.WriteLine("<等級></等級>");
				streamWriter.WriteLine("<偏心値>0</偏心値>");
				// Brace end points are written in their stored order, with z scaled and offset
				// like the other members.
				streamWriter.WriteLine(string.Concat(new string[]
				{
					"<始点3D 点=\"",
					(mw.b_x1[member] * 1000.0).ToString("F0"),
					",",
					(mw.b_y1[member] * 1000.0).ToString("F0"),
					",",
					(mw.b_z1[member] * 1000.0 + baseHeight).ToString("F0"),
					"\"/>"
				}));
				streamWriter.WriteLine(string.Concat(new string[]
				{
					"<終点3D 点=\"",
					(mw.b_x2[member] * 1000.0).ToString("F0"),
					",",
					(mw.b_y2[member] * 1000.0).ToString("F0"),
					",",
					(mw.b_z2[member] * 1000.0 + baseHeight).ToString("F0"),
					"\"/>"
				}));
				streamWriter.WriteLine("</補助部材>");
			}
			streamWriter.WriteLine("</補助部材情報>");
			streamWriter.WriteLine("<壁情報>");
			// For each wall and level pair, the four cases are tested in order: full height (code
			// 1), rising from the lower level (code 3), hanging from the upper level (code 2), and
			// floating between levels (code 4). The first match writes the wall and ends the level
			// loop.
			if (this.checkBox4.Checked)
			{
				for (int member = 1; member <= mw.w_Inc; member++)
				{
					for (int floor = 0; floor < mw.floor_number; floor++)
					{
						// Case 1 allows 1.0 of tolerance at each end and needs a height over 2.1.
						// Example: levels 0 and 2.9 with a wall from 0 to 2.9 gives code 1. This
						// test runs first because such a wall would also meet case 2.
						if ((Math.Abs(mw.w_z1[member] - mw.w_floor[floor]) < 1.0 && Math.Abs(mw.w_z2[member] - mw.w_floor[floor + 1]) < 1.0) || (Math.Abs(mw.w_z2[member] - mw.w_floor[floor]) < 1.0 && Math.Abs(mw.w_z1[member] - mw.w_floor[floor + 1]) < 1.0))
						{
							if (Math.Abs(mw.w_z2[member] - mw.w_z1[member]) > 2.1)
							{
								streamWriter.WriteLine("<壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種類><コード>1</コード></種類>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								// Full-height walls take their top and bottom from the two level
								// heights, not from the wall's own z values.
								streamWriter.WriteLine("<上端高>" + (mw.w_floor[floor + 1] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								streamWriter.WriteLine("<下端高>" + (mw.w_floor[floor] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								streamWriter.WriteLine("</壁>");
								break;
							}
						}
						// Case 2: one end within 0.1 of the lower level and the other more than
						// 0.1 above it. Example: a wall from 0 to 1.0 is written with top 1600 and
						// bottom 600 at base 600.
						if ((Math.Abs(mw.w_z1[member] - mw.w_floor[floor]) < 0.1 && mw.w_z2[member] - mw.w_floor[floor] > 0.1) || (Math.Abs(mw.w_z2[member] - mw.w_floor[floor]) < 0.1 && mw.w_z1[member] - mw.w_floor[floor] > 0.1))
						{
							if (Math.Abs(mw.w_z2[member] - mw.w_z1[member]) > 0.1)
							{
								streamWriter.WriteLine("<壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種類><コード>3</コード></種類>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								// The top is whichever end is higher, so walls stored top-down are
								// handled too.
								if (mw.w_z2[member] - mw.w_z1[member] > 0.1)
								{
									streamWriter.WriteLine("<上端高>" + (mw.w_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								}
								else
								{
									streamWriter.WriteLine("<上端高>" + (mw.w_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								}
								streamWriter.WriteLine("<下端高>" + (mw.w_floor[floor] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								streamWriter.WriteLine("</壁>");
								break;
							}
						}
						// Case 3: one end within 0.1 of the upper level and the other more than
						// 0.1 below it. Example: a wall from 2.0 to 2.9 with levels 0 and 2.9
						// gives code 2, top 3500 and bottom 2600.
						if ((Math.Abs(mw.w_z1[member] - mw.w_floor[floor + 1]) < 0.1 && mw.w_z2[member] - mw.w_floor[floor + 1] < -0.1) || (Math.Abs(mw.w_z2[member] - mw.w_floor[floor + 1]) < 0.1 && mw.w_z1[member] - mw.w_floor[floor + 1] < -0.1))
						{
							if (Math.Abs(mw.w_z2[member] - mw.w_z1[member]) > 0.1)
							{
								streamWriter.WriteLine("<壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種類><コード>2</コード></種類>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								streamWriter.WriteLine("<上端高>" + (mw.w_floor[floor + 1] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								// The bottom is the lower of the two ends, chosen by the sign of
								// `z2`-`z1`.
								if (mw.w_z2[member] - mw.w_z1[member] > 0.1)
								{
									streamWriter.WriteLine("<下端高>" + (mw.w_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								}
								else
								{
									streamWriter.WriteLine("<下端高>" + (mw.w_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								}
								streamWriter.WriteLine("</壁>");
								break;
							}
						}
						// Case 4: both ends lie strictly between the two levels and the wall is
						// more than 0.1 tall. Example: a wall from 0.9 to 2.0 between 0 and 2.9
						// gives code 4 with its own top and bottom.
						if ((mw.w_z1[member] > mw.w_floor[floor] && mw.w_z2[member] < mw.w_floor[floor + 1] && mw.w_z2[member] - mw.w_z1[member] > 0.1) || (mw.w_z2[member] > mw.w_floor[floor] && mw.w_z1[member] < mw.w_floor[floor + 1] && mw.w_z1[member] - mw.w_z2[member] > 0.1))
						{
							streamWriter.WriteLine("<壁>");
							streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
							streamWriter.WriteLine("<種類><コード>4</コード></種類>");
							streamWriter.WriteLine(string.Concat(new string[]
							{
								"<線分2D 始点終点=\"",
								(mw.w_x1[member] * 1000.0).ToString("F0"),
								",",
								(mw.w_y1[member] * 1000.0).ToString("F0"),
								" ",
								(mw.w_x2[member] * 1000.0).ToString("F0"),
								",",
								(mw.w_y2[member] * 1000.0).ToString("F0"),
								"\"/>"
							}));
							if (mw.w_z2[member] - mw.w_z1[member] > 0.1)
							{
								streamWriter.WriteLine("<上端高>" + (mw.w_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								streamWriter.WriteLine("<下端高>" + (mw.w_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
							}
							else
							{
								streamWriter.WriteLine("<上端高>" + (mw.w_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								streamWriter.WriteLine("<下端高>" + (mw.w_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
							}
							streamWriter.WriteLine("</壁>");
							break;
						}
					}
				}
			}
			// Wall group 2 uses the same four cases, except that in case 1 the lower end must lie
			// within 0.1 of its level instead of 1.0.
			if (this.checkBox5.Checked)
			{
				for (int member = 1; member <= mw.w2_Inc; member++)
				{
					for (int floor = 0; floor < mw.floor_number; floor++)
					{
						if ((Math.Abs(mw.w2_z1[member] - mw.w_floor[floor]) < 0.1 && Math.Abs(mw.w2_z2[member] - mw.w_floor[floor + 1]) < 1.0) || (Math.Abs(mw.w2_z2[member] - mw.w_floor[floor]) < 0.1 && Math.Abs(mw.w2_z1[member] - mw.w_floor[floor + 1]) < 1.0))
						{
							if (Math.Abs(mw.w2_z2[member] - mw.w2_z1[member]) > 2.1)
							{
								streamWriter.WriteLine("<壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種類><コード>1</コード></種類>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w2_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w2_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w2_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w2_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								streamWriter.WriteLine("<上端高>" + (mw.w_floor[floor + 1] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								streamWriter.WriteLine("<下端高>" + (mw.w_floor[floor] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								streamWriter.WriteLine("</壁>");
								break;
							}
						}
						if ((Math.Abs(mw.w2_z1[member] - mw.w_floor[floor]) < 0.1 && mw.w2_z2[member] - mw.w_floor[floor] > 0.1) || (Math.Abs(mw.w2_z2[member] - mw.w_floor[floor]) < 0.1 && mw.w2_z1[member] - mw.w_floor[floor] > 0.1))
						{
							if (Math.Abs(mw.w2_z2[member] - mw.w2_z1[member]) > 0.1)
							{
								streamWriter.WriteLine("<壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種類><コード>3</コード></種類>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w2_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w2_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w2_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w2_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								if (mw.w2_z2[member] - mw.w2_z1[member] > 0.1)
								{
									streamWriter.WriteLine("<上端高>" + (mw.w2_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								}
								else
								{
									streamWriter.WriteLine("<上端高>" + (mw.w2_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								}
								streamWriter.WriteLine("<下端高>" + (mw.w_floor[floor] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								streamWriter.WriteLine("</壁>");
								break;
							}
						}
						if ((Math.Abs(mw.w2_z1[member] - mw.w_floor[floor + 1]) < 0.1 && mw.w2_z2[member] - mw.w_floor[floor + 1] < -0.1) || (Math.Abs(mw.w2_z2[member] - mw.w_floor[floor + 1]) < 0.1 && mw.w2_z1[member] - mw.w_floor[floor + 1] < -0.1))
						{
							if (Math.Abs(mw.w2_z2[member] - mw.w2_z1[member]) > 0.1)
							{
								streamWriter.WriteLine("<壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種類><コード>2</コード></種類>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w2_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w2_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w2_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w2_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								streamWriter.WriteLine("<上端高>" + (mw.w_floor[floor + 1] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								if (mw.w2_z2[member] - mw.w2_z1[member] > 0.1)
								{
									streamWriter.WriteLine("<下端高>" + (mw.w2_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								}
								else
								{
									streamWriter.WriteLine("<下端高>" + (mw.w2_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								}
								streamWriter.WriteLine("</壁>");
								break;
							}
						}
						if ((mw.w2_z1[member] > mw.w_floor[floor] && mw.w2_z2[member] < mw.w_floor[floor + 1] && mw.w2_z2[member] - mw.w2_z1[member] > 0.1) || (mw.w2_z2[member] > mw.w_floor[floor] && mw.w2_z1[member] < mw.w_floor[floor + 1] && mw.w2_z1[member] - mw.w2_z2[member] > 0.1))
						{
							streamWriter.WriteLine("<壁>");
							streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
							streamWriter.WriteLine("<種類><コード>4</コード></種類>");
							streamWriter.WriteLine(string.Concat(new string[]
							{
								"<線分2D 始点終点=\"",
								(mw.w2_x1[member] * 1000.0).ToString("F0"),
								",",
								(mw.w2_y1[member] * 1000.0).ToString("F0"),
								" ",
								(mw.w2_x2[member] * 1000.0).ToString("F0"),
								",",
								(mw.w2_y2[member] * 1000.0).ToString("F0"),
								"\"/>"
							}));
							if (mw.w2_z2[member] - mw.w2_z1[member] > 0.1)
							{
								streamWriter.WriteLine("<上端高>" + (mw.w2_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								streamWriter.WriteLine("<下端高>" + (mw.w2_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
							}
							else
							{
								streamWriter.WriteLine("<上端高>" + (mw.w2_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								streamWriter.WriteLine("<下端高>" + (mw.w2_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
							}
							streamWriter.WriteLine("</壁>");
							break;
						}
					}
				}
			}
			// Wall group 3 uses the same tests and tolerances as group 2.
			if (this.checkBox6.Checked)
			{
				for (int member = 1; member <= mw.w3_Inc; member++)
				{
					for (int floor = 0; floor <= mw.floor_number; floor++)
					{
						if ((Math.Abs(mw.w3_z1[member] - mw.w_floor[floor]) < 0.1 && Math.Abs(mw.w3_z2[member] - mw.w_floor[floor + 1]) < 1.0) || (Math.Abs(mw.w3_z2[member] - mw.w_floor[floor]) < 0.1 && Math.Abs(mw.w3_z1[member] - mw.w_floor[floor + 1]) < 1.0))
						{
							if (Math.Abs(mw.w3_z2[member] - mw.w3_z1[member]) > 2.1)
							{
								streamWriter.WriteLine("<壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種類><コード>1</コード></種類>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w3_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w3_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w3_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w3_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								streamWriter.WriteLine("<上端高>" + (mw.w_floor[floor + 1] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								streamWriter.WriteLine("<下端高>" + (mw.w_floor[floor] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								streamWriter.WriteLine("</壁>");
								break;
							}
						}
						if ((Math.Abs(mw.w3_z1[member] - mw.w_floor[floor]) < 0.1 && mw.w3_z2[member] - mw.w_floor[floor] > 0.1) || (Math.Abs(mw.w3_z2[member] - mw.w_floor[floor]) < 0.1 && mw.w3_z1[member] - mw.w_floor[floor] > 0.1))
						{
							if (Math.Abs(mw.w3_z2[member] - mw.w3_z1[member]) > 0.1)
							{
								streamWriter.WriteLine("<壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種類><コード>3</コード></種類>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w3_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w3_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w3_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w3_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								if (mw.w3_z2[member] - mw.w3_z1[member] > 0.1)
								{
									streamWriter.WriteLine("<上端高>" + (mw.w3_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								}
								else
								{
									streamWriter.WriteLine("<上端高>" + (mw.w3_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								}
								streamWriter.WriteLine("<下端高>" + (mw.w_floor[floor] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								streamWriter.WriteLine("</壁>");
								break;
							}
						}
						if ((Math.Abs(mw.w3_z1[member] - mw.w_floor[floor + 1]) < 0.1 && mw.w3_z2[member] - mw.w_floor[floor + 1] < -0.1) || (Math.Abs(mw.w3_z2[member] - mw.w_floor[floor + 1]) < 0.1 && mw.w3_z1[member] - mw.w_floor[floor + 1] < -0.1))
						{
							if (Math.Abs(mw.w3_z2[member] - mw.w3_z1[member]) > 0.1)
							{
								streamWriter.WriteLine("<壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種類><コード>2</コード></種類>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w3_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w3_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w3_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w3_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								streamWriter.WriteLine("<上端高>" + (mw.w_floor[floor + 1] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								if (mw.w3_z2[member] - mw.w3_z1[member] > 0.1)
								{
									streamWriter.WriteLine("<下端高>" + (mw.w3_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								}
								else
								{
									streamWriter.WriteLine("<下端高>" + (mw.w3_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
								}
								streamWriter.WriteLine("</壁>");
								break;
							}
						}
						if ((mw.w3_z1[member] > mw.w_floor[floor] && mw.w3_z2[member] < mw.w_floor[floor + 1] && mw.w3_z2[member] - mw.w3_z1[member] > 0.1) || (mw.w3_z2[member] > mw.w_floor[floor] && mw.w3_z1[member] < mw.w_floor[floor + 1] && mw.w3_z1[member] - mw.w3_z2[member] > 0.1))
						{
							streamWriter.WriteLine("<壁>");
							streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
							streamWriter.WriteLine("<種類><コード>4</コード></種類>");
							streamWriter.WriteLine(string.Concat(new string[]
							{
								"<線分2D 始点終点=\"",
								(mw.w3_x1[member] * 1000.0).ToString("F0"),
								",",
								(mw.w3_y1[member] * 1000.0).ToString("F0"),
								" ",
								(mw.w3_x2[member] * 1000.0).ToString("F0"),
								",",
								(mw.w3_y2[member] * 1000.0).ToString("F0"),
								"\"/>"
							}));
							if (mw.w3_z2[member] - mw.w3_z1[member] > 0.1)
							{
								streamWriter.WriteLine("<上端高>" + (mw.w3_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								streamWriter.WriteLine("<下端高>" + (mw.w3_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
							}
							else
							{
								streamWriter.WriteLine("<上端高>" + (mw.w3_z1[member] * 1000.0 + baseHeight).ToString("F0") + "</上端高>");
								streamWriter.WriteLine("<下端高>" + (mw.w3_z2[member] * 1000.0 + baseHeight).ToString("F0") + "</下端高>");
							}
							streamWriter.WriteLine("</壁>");
							break;
						}
					}
				}
			}
			streamWriter.WriteLine("</壁情報>");
			// Bearing walls are chosen only by the full-height test (1.0 tolerance at each end,
			// height over 2.1); partial-height walls never appear in this section.
			streamWriter.WriteLine("<耐力要素情報>");
			if (this.checkBox1.Checked)
			{
				for (int member = 1; member <= mw.w_Inc; member++)
				{
					for (int floor = 0; floor <= mw.floor_number; floor++)
					{
						if ((Math.Abs(mw.w_z1[member] - mw.w_floor[floor]) < 1.0 && Math.Abs(mw.w_z2[member] - mw.w_floor[floor + 1]) < 1.0) || (Math.Abs(mw.w_z2[member] - mw.w_floor[floor]) < 1.0 && Math.Abs(mw.w_z1[member] - mw.w_floor[floor + 1]) < 1.0))
						{
							if (Math.Abs(mw.w_z2[member] - mw.w_z1[member]) > 2.1)
							{
								// With the filter on, a wall is written only if its `w_ParmID`
								// matches a `Multi_ID` entry. The `break` after the search ends
								// the level loop whether or not a match was found, so unmatched
								// walls are left out.
								if (this.checkBox7.Checked)
								{
									for (int multi = 1; multi <= mw.Multi_N; multi++)
									{
										if (mw.w_ParmID[member] == mw.Multi_ID[multi])
										{
											streamWriter.WriteLine("<耐力壁>");
											streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
											streamWriter.WriteLine("<種別>0</種別>");
											streamWriter.WriteLine("<種別名称>" + mw.parm_name[mw.w_ParmID[member]] + "</種別名称>");
											streamWriter.WriteLine("<壁下地仕様>" + mw.parm_name[mw.w_ParmID[member]] + "</壁下地仕様>");
											// The multiplier comes from the entry at the same
											// index as the matching ID and is written as-is.
											streamWriter.WriteLine("<壁倍率>" + mw.Multi[multi] + "</壁倍率>");
											streamWriter.WriteLine(string.Concat(new string[]
											{
												"<線分2D 始点終点=\"",
												(mw.w_x1[member] * 1000.0).ToString("F0"),
												",",
												(mw.w_y1[member] * 1000.0).ToString("F0"),
												" ",
												(mw.w_x2[member] * 1000.0).ToString("F0"),
												",",
												(mw.w_y2[member] * 1000.0).ToString("F0"),
												"\"/>"
											}));
											streamWriter.WriteLine("<寄り方向>0</寄り方向>");
											streamWriter.WriteLine("</耐力壁>");
											break;
										}
									}
									break;
								}
								// Without the filter, every full-height wall is written with an
								// empty multiplier element.
								streamWriter.WriteLine("<耐力壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種別>0</種別>");
								streamWriter.WriteLine("<種別名称>" + mw.parm_name[mw.w_ParmID[member]] + "</種別名称>");
								streamWriter.WriteLine("<壁下地仕様>" + mw.parm_name[mw.w_ParmID[member]] + "</壁下地仕様>");
								streamWriter.WriteLine("<壁倍率></壁倍率>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								streamWriter.WriteLine("<寄り方向>0</寄り方向>");
								streamWriter.WriteLine("</耐力壁>");
								break;
							}
						}
					}
				}
			}
			// In this group the filtered and unfiltered outputs are if/else branches, and only the
			// unfiltered branch carries a `break` out of the level loop.
			if (this.checkBox2.Checked)
			{
				for (int member = 1; member <= mw.w2_Inc; member++)
				{
					for (int floor = 0; floor <= mw.floor_number; floor++)
					{
						if ((Math.Abs(mw.w2_z1[member] - mw.w_floor[floor]) < 1.0 && Math.Abs(mw.w2_z2[member] - mw.w_floor[floor + 1]) < 1.0) || (Math.Abs(mw.w2_z2[member] - mw.w_floor[floor]) < 1.0 && Math.Abs(mw.w2_z1[member] - mw.w_floor[floor + 1]) < 1.0))
						{
							if (Math.Abs(mw.w2_z2[member] - mw.w2_z1[member]) > 2.1)
							{
								if (this.checkBox7.Checked)
								{
									for (int multi = 1; multi <= mw.Multi_N; multi++)
									{
										if (mw.w2_ParmID[member] == mw.Multi_ID[multi])
										{
											streamWriter.WriteLine("<耐力壁>");
											streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
											streamWriter.WriteLine("<種別>0</種別>");
											streamWriter.WriteLine("<種別名称>" + mw.parm_name[mw.w2_ParmID[member]] + "</種別名称>");
											streamWriter.WriteLine("<壁下地仕様>" + mw.parm_name[mw.w2_ParmID[member]] + "</壁下地仕様>");
											streamWriter.WriteLine("<壁倍率>" + mw.Multi[multi] + "</壁倍率>");
											streamWriter.WriteLine(string.Concat(new string[]
											{
												"<線分2D 始点終点=\"",
												(mw.w2_x1[member] * 1000.0).ToString("F0"),
												",",
												(mw.w2_y1[member] * 1000.0).ToString("F0"),
												" ",
												(mw.w2_x2[member] * 1000.0).ToString("F0"),
												",",
												(mw.w2_y2[member] * 1000.0).ToString("F0"),
												"\"/>"
											}));
											streamWriter.WriteLine("<寄り方向>0</寄り方向>");
											streamWriter.WriteLine("</耐力壁>");
											break;
										}
									}
								}
								else
								{
									streamWriter.WriteLine("<耐力壁>");
									streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
									streamWriter.WriteLine("<種別>0</種別>");
									streamWriter.WriteLine("<種別名称>" + mw.parm_name[mw.w2_ParmID[member]] + "</種別名称>");
									streamWriter.WriteLine("<壁下地仕様>" + mw.parm_name[mw.w2_ParmID[member]] + "</壁下地仕様>");
									streamWriter.WriteLine("<壁倍率></壁倍率>");
									streamWriter.WriteLine(string.Concat(new string[]
									{
										"<線分2D 始点終点=\"",
										(mw.w2_x1[member] * 1000.0).ToString("F0"),
										",",
										(mw.w2_y1[member] * 1000.0).ToString("F0"),
										" ",
										(mw.w2_x2[member] * 1000.0).ToString("F0"),
										",",
										(mw.w2_y2[member] * 1000.0).ToString("F0"),
										"\"/>"
									}));
									streamWriter.WriteLine("<寄り方向>0</寄り方向>");
									streamWriter.WriteLine("</耐力壁>");
									break;
								}
							}
						}
					}
				}
			}
			// Group 3 follows the same structure as group 1, including the `break` after the
			// multiplier search.
			if (this.checkBox3.Checked)
			{
				for (int member = 1; member <= mw.w3_Inc; member++)
				{
					for (int floor = 0; floor <= mw.floor_number; floor++)
					{
						if ((Math.Abs(mw.w3_z1[member] - mw.w_floor[floor]) < 1.0 && Math.Abs(mw.w3_z2[member] - mw.w_floor[floor + 1]) < 1.0) || (Math.Abs(mw.w3_z2[member] - mw.w_floor[floor]) < 1.0 && Math.Abs(mw.w3_z1[member] - mw.w_floor[floor + 1]) < 1.0))
						{
							if (Math.Abs(mw.w3_z2[member] - mw.w3_z1[member]) > 2.1)
							{
								if (this.checkBox7.Checked)
								{
									for (int multi = 1; multi <= mw.Multi_N; multi++)
									{
										if (mw.w3_ParmID[member] == mw.Multi_ID[multi])
										{
											streamWriter.WriteLine("<耐力壁>");
											streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
											streamWriter.WriteLine("<種別>0</種別>");
											streamWriter.WriteLine("<種別名称>" + mw.parm_name[mw.w3_ParmID[member]] + "</種別名称>");
											streamWriter.WriteLine("<壁下地仕様>" + mw.parm_name[mw.w3_ParmID[member]] + "</壁下地仕様>");
											streamWriter.WriteLine("<壁倍率>" + mw.Multi[multi] + "</壁倍率>");
											streamWriter.WriteLine(string.Concat(new string[]
											{
												"<線分2D 始点終点=\"",
												(mw.w3_x1[member] * 1000.0).ToString("F0"),
												",",
												(mw.w3_y1[member] * 1000.0).ToString("F0"),
												" ",
												(mw.w3_x2[member] * 1000.0).ToString("F0"),
												",",
												(mw.w3_y2[member] * 1000.0).ToString("F0"),
												"\"/>"
											}));
											streamWriter.WriteLine("<寄り方向>0</寄り方向>");
											streamWriter.WriteLine("</耐力壁>");
											break;
										}
									}
									break;
								}
								streamWriter.WriteLine("<耐力壁>");
								streamWriter.WriteLine("<層>" + (floor + 1).ToString() + "</層>");
								streamWriter.WriteLine("<種別>0</種別>");
								streamWriter.WriteLine("<種別名称>" + mw.parm_name[mw.w3_ParmID[member]] + "</種別名称>");
								streamWriter.WriteLine("<壁下地仕様>" + mw.parm_name[mw.w3_ParmID[member]] + "</壁下地仕様>");
								streamWriter.WriteLine("<壁倍率></壁倍率>");
								streamWriter.WriteLine(string.Concat(new string[]
								{
									"<線分2D 始点終点=\"",
									(mw.w3_x1[member] * 1000.0).ToString("F0"),
									",",
									(mw.w3_y1[member] * 1000.0).ToString("F0"),
									" ",
									(mw.w3_x2[member] * 1000.0).ToString("F0"),
									",",
									(mw.w3_y2[member] * 1000.0).ToString("F0"),
									"\"/>"
								}));
								streamWriter.WriteLine("<寄り方向>0</寄り方向>");
								streamWriter.WriteLine("</耐力壁>");
								break;
							}
						}
					}
				}
			}
			streamWriter.WriteLine("</耐力要素情報>");
			// The closing root tag is written without a newline; `Close` flushes the writer and
			// then this form closes as well.
			streamWriter.Write("</CADIF>");
			streamWriter.Close();
			this.Close();
		}
		/// <summary>
		/// Lets the user choose another multiplier csv; cancelling keeps the current path and data.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "csv file(*.csv)|*.csv|All files(*.*)|*.*";
			openFileDialog.Title = "壁倍率定義ﾌｧｲﾙを選んでください";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// The newly chosen file's multipliers replace the ones read on load.
				this.textBox2.Text = openFileDialog.FileName;
				mw.wall_capacity(this.textBox2.Text);
			}
		}
		/// <summary>
		/// Shows the file label, path box and change button only while the filter is on; it neither
		/// clears the path nor reloads anything.
		/// </summary>
		private void checkBox7_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.checkBox7.Checked)
			{
				this.label7.Visible = true;
				this.textBox2.Visible = true;
				this.button3.Visible = true;
				return;
			}
			this.label7.Visible = false;
			this.textBox2.Visible = false;
			this.button3.Visible = false;
		}
		/// <summary>
		/// Runs when the form is first shown, looking for the default multiplier csv so the filter
		/// has data without any user action.
		/// </summary>
		private void CEDXM_out_Load(object sender, System.EventArgs e)
		{
			// The file is looked for in the startup folder. Multipliers are loaded only when the
			// file is found. Otherwise the message is shown and the form stays usable without them.
			if (!File.Exists(Application.StartupPath + "\\壁倍率定義.csv"))
			{
				System.Windows.Forms.MessageBox.Show("起動したフォルダに耐力壁定義ﾌｧｲﾙがみつかりません");
				return;
			}
			this.textBox2.Text = Application.StartupPath + "\\壁倍率定義.csv";
			mw.wall_capacity(this.textBox2.Text);
		}
		/// <summary>
		/// Standard form disposal: disposes the component container when present, then the base
		/// form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// All check boxes start checked and `textBox1` starts at "600". The `checkBox7` handler is
		/// attached after its `Checked` is set, so it does not run during construction; the file
		/// controls keep their default visible state, which matches the checked box.
		/// </summary>
		private void InitializeComponent()
		{
			this.button11 = new System.Windows.Forms.Button();
			this.button10 = new System.Windows.Forms.Button();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.button3 = new System.Windows.Forms.Button();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			base.SuspendLayout();
			this.button11.Location = new System.Drawing.Point(149, 361);
			this.button11.Name = "button11";
			this.button11.Size = new System.Drawing.Size(56, 25);
			this.button11.TabIndex = 14;
			this.button11.Text = "ｷｬﾝｾﾙ";
			this.button11.Click += new System.EventHandler(this.button11_Click);
			this.button10.Location = new System.Drawing.Point(211, 361);
			this.button10.Name = "button10";
			this.button10.Size = new System.Drawing.Size(56, 24);
			this.button10.TabIndex = 13;
			this.button10.Text = "出力";
			this.button10.Click += new System.EventHandler(this.button10_Click);
			this.checkBox1.AutoSize = true;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point(68, 55);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(60, 16);
			this.checkBox1.TabIndex = 15;
			this.checkBox1.Text = "耐力壁";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox2.AutoSize = true;
			this.checkBox2.Checked = true;
			this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox2.Location = new System.Drawing.Point(68, 77);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(60, 16);
			this.checkBox2.TabIndex = 15;
			this.checkBox2.Text = "耐力壁";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox3.AutoSize = true;
			this.checkBox3.Checked = true;
			this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox3.Location = new System.Drawing.Point(68, 99);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(60, 16);
			this.checkBox3.TabIndex = 15;
			this.checkBox3.Text = "耐力壁";
			this.checkBox3.UseVisualStyleBackColor = true;
			this.textBox1.Location = new System.Drawing.Point(68, 21);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(47, 19);
			this.textBox1.TabIndex = 16;
			this.textBox1.Text = "600";
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 12);
			this.label1.TabIndex = 17;
			this.label1.Text = "1F床高さ";
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(121, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(23, 12);
			this.label2.TabIndex = 17;
			this.label2.Text = "mm";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(21, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 12);
			this.label3.TabIndex = 17;
			this.label3.Text = "壁出力";
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(15, 78);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(47, 12);
			this.label4.TabIndex = 17;
			this.label4.Text = "壁2出力";
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(15, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(47, 12);
			this.label5.TabIndex = 17;
			this.label5.Text = "壁3出力";
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(15, 78);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(47, 12);
			this.label6.TabIndex = 17;
			this.label6.Text = "壁2出力";
			this.checkBox4.AutoSize = true;
			this.checkBox4.Checked = true;
			this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox4.Location = new System.Drawing.Point(134, 55);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(36, 16);
			this.checkBox4.TabIndex = 15;
			this.checkBox4.Text = "壁";
			this.checkBox4.UseVisualStyleBackColor = true;
			this.checkBox5.AutoSize = true;
			this.checkBox5.Checked = true;
			this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox5.Location = new System.Drawing.Point(134, 77);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(36, 16);
			this.checkBox5.TabIndex = 15;
			this.checkBox5.Text = "壁";
			this.checkBox5.UseVisualStyleBackColor = true;
			this.checkBox6.AutoSize = true;
			this.checkBox6.Checked = true;
			this.checkBox6.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox6.Location = new System.Drawing.Point(134, 99);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(36, 16);
			this.checkBox6.TabIndex = 15;
			this.checkBox6.Text = "壁";
			this.checkBox6.UseVisualStyleBackColor = true;
			this.button3.Location = new System.Drawing.Point(211, 157);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(56, 26);
			this.button3.TabIndex = 20;
			this.button3.Text = "変更";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			this.textBox2.Location = new System.Drawing.Point(83, 160);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(122, 19);
			this.textBox2.TabIndex = 19;
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(12, 163);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(65, 12);
			this.label7.TabIndex = 18;
			this.label7.Text = "壁倍率定義";
			this.checkBox7.AutoSize = true;
			this.checkBox7.Checked = true;
			this.checkBox7.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox7.Location = new System.Drawing.Point(14, 135);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Size = new System.Drawing.Size(197, 16);
			this.checkBox7.TabIndex = 15;
			this.checkBox7.Text = "壁倍率定義が無いものを出力しない";
			this.checkBox7.UseVisualStyleBackColor = true;
			this.checkBox7.CheckedChanged += new System.EventHandler(this.checkBox7_CheckedChanged);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(278, 398);
			base.Controls.Add(this.button3);
			base.Controls.Add(this.textBox2);
			base.Controls.Add(this.label7);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label5);
			base.Controls.Add(this.label6);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.textBox1);
			base.Controls.Add(this.checkBox3);
			base.Controls.Add(this.checkBox2);
			base.Controls.Add(this.checkBox6);
			base.Controls.Add(this.checkBox5);
			base.Controls.Add(this.checkBox4);
			base.Controls.Add(this.checkBox7);
			base.Controls.Add(this.checkBox1);
			base.Controls.Add(this.button11);
			base.Controls.Add(this.button10);
			base.Name = "CEDXM_out";
			this.Text = "シーデクセマ出力";
			base.Load += new System.EventHandler(this.CEDXM_out_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		/// <summary>
		/// A small holder that pairs an integer `Number` with a text `Message`, with a no-argument
		/// constructor.
		/// </summary>
		public class DXM
		{
			public int Number;
			public string Message;
			public DXM()
			{
			}
		}
	}
}
