/*
 * Turns the elements in the editor into the analysis model file test.mod in the startup folder.
 * The button handler first writes each element kind that still exists to its own CSV file. It then
 * zeroes the model counters and runs the input readers over those files in a fixed order: frame,
 * then edge, joint and cross, then walls, braces, dampers, spring parameters, nodes and springs.
 * After the readers it restores the editor's element counts, writes weight.csv and passes it to
 * input.add_weight. Finally it shows the node and spring counts and any duplicate-joint positions,
 * then writes the node and spring arrays unless the model is empty.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	/// <summary>
	/// 編集画面の部材を起動フォルダの部材ファイルに書き出し、そこから解析モデルを作ってtest.modに書き出す
	/// </summary>
	public partial class Make_model : Form
	{
		private Button button1 = new Button();
		private Label label1 = new Label();
		private TextBox textBox1 = new TextBox();

		public Make_model()
		{
			button1.Text = "モデル作成";
			button1.Location = new Point(12, 12);
			button1.Size = new Size(100, 30);
			button1.Click += new EventHandler(button1_Click);
			label1.Location = new Point(120, 20);
			label1.Width = 300;
			textBox1.Multiline = true;
			textBox1.ScrollBars = ScrollBars.Vertical;
			textBox1.Location = new Point(12, 44);
			textBox1.Size = new Size(410, 200);
			Controls.AddRange(new Control[] { button1, label1, textBox1 });
			Text = "解析モデルの作成";
			ClientSize = new Size(434, 256);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// The trailing backslash lets each file name be appended directly.
			string dir = Application.StartupPath + "\\";
			// 編集画面にある部材を、各読込が読む形式で書き出す（床の勾配は上端のzとdiagで表す）
			write(dir + "frame1.csv", mw.f_Inc, mw.f_exist, i => string.Join(",", new object[] { mw.f_ele[i], mw.f_x1[i], mw.f_y1[i], mw.f_z1[i], mw.f_x2[i], mw.f_y2[i], mw.f_z2[i],
				mw.f_e1[i], mw.f_e2[i], mw.f_b[i], mw.f_h[i], mw.f_ParmID[i], mw.f_SParmID1[i], mw.f_SParmID2[i] }));
			// The top z is written as z2 + zm, so z2 = 2.8 and zm = 0.3 give 3.1. The diag field
			// is added only when it is nonzero, so a row has 7 or 8 fields.
			write(dir + "wall1.csv", mw.w_Inc, mw.w_exist, i => string.Join(",", new object[] { mw.w_x1[i], mw.w_y1[i], mw.w_z1[i], mw.w_x2[i], mw.w_y2[i], mw.w_z2[i] + mw.w_zm[i], mw.w_ParmID[i] }) + (mw.w_diag[i] != 0 ? "," + mw.w_diag[i] : ""));
			write(dir + "wall2.csv", mw.w2_Inc, mw.w2_exist, i => string.Join(",", new object[] { mw.w2_x1[i], mw.w2_y1[i], mw.w2_z1[i], mw.w2_x2[i], mw.w2_y2[i], mw.w2_z2[i] + mw.w2_zm[i], mw.w2_ParmID[i] }) + (mw.w2_diag[i] != 0 ? "," + mw.w2_diag[i] : ""));
			// Wall3, brace and damper rows carry no zm offset or diag field; they always have 7
			// fields.
			write(dir + "wall3.csv", mw.w3_Inc, mw.w3_exist, i => string.Join(",", new object[] { mw.w3_x1[i], mw.w3_y1[i], mw.w3_z1[i], mw.w3_x2[i], mw.w3_y2[i], mw.w3_z2[i], mw.w3_ParmID[i] }));
			write(dir + "brace1.csv", mw.b_Inc, mw.b_exist, i => string.Join(",", new object[] { mw.b_x1[i], mw.b_y1[i], mw.b_z1[i], mw.b_x2[i], mw.b_y2[i], mw.b_z2[i], mw.b_ParmID[i] }));
			write(dir + "damper1.csv", mw.d_Inc, mw.d_exist, i => string.Join(",", new object[] { mw.d_x1[i], mw.d_y1[i], mw.d_z1[i], mw.d_x2[i], mw.d_y2[i], mw.d_z2[i], mw.d_ParmID[i] }));
			// 読込で増える編集画面の部材数は、作成後に元に戻す
			int[] keep = { mw.f_Inc, mw.w_Inc, mw.w2_Inc, mw.w3_Inc, mw.b_Inc, mw.d_Inc };
			// Zeroing these counters makes the readers fill nodes, springs and the duplicate list
			// from index 1 again instead of adding to the previous model.
			mw.EleInc = 0;
			mw.SprInc = 0;
			mw.er_Inc = 0;
			input.init_array(50000, 50000);
			// The six files written above always exist at this point, because write creates them
			// even with no rows; edge, joint and cross run even when the frame file is empty.
			if (File.Exists(dir + "frame1.csv")) input.flm(dir + "frame1.csv");
			input.edge();
			input.joint();
			input.cross();
			if (File.Exists(dir + "wall1.csv")) input.wall(dir + "wall1.csv");
			if (File.Exists(dir + "wall2.csv")) input.wall2(dir + "wall2.csv");
			if (File.Exists(dir + "wall3.csv")) input.wall3(dir + "wall3.csv");
			if (File.Exists(dir + "brace1.csv")) input.brace(dir + "brace1.csv");
			if (File.Exists(dir + "damper1.csv")) input.damper(dir + "damper1.csv");
			// ext_wall1, node1 and spring1 are not written by this form, so they are read only if
			// they are already in the folder.
			if (File.Exists(dir + "ext_wall1.csv")) input.ext_wall(dir + "ext_wall1.csv");
			input.spparm();
			if (File.Exists(dir + "node1.csv")) input.node(dir + "node1.csv");
			if (File.Exists(dir + "spring1.csv")) input.spring(dir + "spring1.csv");
			// The restore must come after every reader, because the readers raise these counts
			// while they build the model.
			mw.f_Inc = keep[0]; mw.w_Inc = keep[1]; mw.w2_Inc = keep[2]; mw.w3_Inc = keep[3]; mw.b_Inc = keep[4]; mw.d_Inc = keep[5];

			// 重量：領域の指定があれば領域ごと、なければ各階の重量
			StreamWriter ws = new StreamWriter(dir + "weight.csv", false, Encoding.Default);
			// The first line is the floor count, prefixed by "area," when areas are given in
			// detail.
			ws.Write((weight.detail ? "area," : "") + mw.floor_number + "\r\n");
			// Floors are indexed from 0 to floor_number, so floor_number = 2 writes three heights
			// on one line.
			for (int i = 0; i <= mw.floor_number; i++) ws.Write((i > 0 ? "," : "") + mw.w_floor[i]);
			// Per-floor weights go on a second line only when no areas are given; for example "2",
			// then "h0,h1,h2", then "w0,w1,w2".
			for (int i = 0; i <= mw.floor_number && !weight.detail; i++) ws.Write((i > 0 ? "," : "\r\n") + mw.w_weight[i]);
			// With areas, each area 1..area_N becomes its own line of two corner points and a
			// weight value.
			for (int i = 1; i <= weight.area_N && weight.detail; i++)
				ws.Write("\r\n{0},{1},{2},{3},{4},{5},{6}", weight.a_x1[i], weight.a_y1[i], weight.a_z1[i], weight.a_x2[i], weight.a_y2[i], weight.a_z2[i], weight.a_g[i]);
			// The writer must be closed before add_weight opens the same file.
			ws.Close();
			input.add_weight(dir + "weight.csv");

			label1.Text = "節点数 " + mw.EleInc + "　バネ数 " + mw.SprInc;
			textBox1.Text = "";
			for (int i = 1; i <= mw.er_Inc; i++)
				textBox1.AppendText("接合部の重複 (" + mw.er_x[i] + ", " + mw.er_y[i] + ", " + mw.er_z[i] + ")\r\n");
			// This check comes after weight.csv and the duplicate list are written, and before
			// test.mod is opened, so an empty model leaves any earlier test.mod unchanged.
			if (mw.EleInc == 0)
			{
				MessageBox.Show("モデルが空です。平面に部材がありません");
				return;
			}

			// result.csが.trjの先頭として読む形式：数の行、39項目の節点行（初期座標x0,y0,z0は各節点の座標）、76項目のバネ行
			StreamWriter sw = new StreamWriter(dir + "test.mod", false, Encoding.Default);
			// The header holds the node count, the spring count and mw.template.
			sw.Write("{0},{1},{2}\r\n", mw.EleInc, mw.SprInc, mw.template);
			// Node and spring arrays are 1-based, so index 0 is never written.
			for (int i = 1; i <= mw.EleInc; i++)
				sw.Write(string.Join(",", new object[] { mw.UnitID[i], mw.MemberID[i], mw.x[i], mw.y[i], mw.z[i], mw.dx[i], mw.dy[i], mw.dz[i], mw.vx[i], mw.vy[i], mw.vz[i],
					mw.fx[i], mw.fy[i], mw.fz[i], mw.tx[i], mw.ty[i], mw.tz[i], mw.dtx[i], mw.dty[i], mw.dtz[i], mw.vtx[i], mw.vty[i], mw.vtz[i], mw.mx[i], mw.my[i], mw.mz[i],
					mw.mg[i], mw.b[i], mw.h[i], mw.x[i], mw.y[i], mw.z[i], mw.ax0[i], mw.ay0[i], mw.az0[i], mw.atx0[i], mw.aty0[i], mw.atz0[i], mw.fric[i] }) + "\r\n");
			for (int i = 1; i <= mw.SprInc; i++)
				sw.Write(string.Join(",", new object[] { mw.S_i[i], mw.S_j[i], mw.ParmID[i], mw.typ[i], mw.br[i], mw.S_t[i], mw.mr[i], mw.p1[i], mw.p2[i], mw.un[i], mw.us[i],
					mw.en[i], mw.fn[i], mw.D0[i], mw.f[i], mw.unMax[i], mw.unMin[i], mw.enMax[i], mw.enMin[i], mw.lx0[i], mw.mx0[i], mw.nx0[i], mw.ly0[i], mw.my0[i], mw.ny0[i],
					mw.lz0[i], mw.mz0[i], mw.nz0[i], mw.px1[i], mw.px2[i], mw.py1[i], mw.py2[i], mw.pz1[i], mw.pz2[i], mw.mx1[i], mw.mx2[i], mw.my1[i], mw.my2[i], mw.mz1[i], mw.mz2[i],
					mw.u1[i], mw.u2[i], mw.v1[i], mw.v2[i], mw.w1[i], mw.w2[i], mw.tx1[i], mw.tx2[i], mw.ty1[i], mw.ty2[i], mw.tz1[i], mw.tz2[i], mw.ry1[i], mw.ry2[i], mw.rz1[i], mw.rz2[i],
					mw.pf_y1[i], mw.pf_y2[i], mw.pf_z1[i], mw.pf_z2[i], mw.mf_y1[i], mw.mf_y2[i], mw.mf_z1[i], mw.mf_z2[i], mw.down_y1[i], mw.down_y2[i], mw.down_z1[i], mw.down_z2[i],
					mw.Mpy1_max[i], mw.Mpy1_min[i], mw.Mpy2_max[i], mw.Mpy2_min[i], mw.Mpz1_max[i], mw.Mpz1_min[i], mw.Mpz2_max[i], mw.Mpz2_min[i] }) + "\r\n");
			sw.Close();
		}

		/// <summary>
		/// Writes rows 1..n but skips entries whose exist flag is false, so deleted elements leave
		/// no row. The file is always overwritten, and n = 0 gives an empty file.
		/// </summary>
		private static void write(string file, int n, bool[] exist, Func<int, string> row)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 1; i <= n; i++) if (exist[i]) sb.Append(row(i) + "\r\n");
			File.WriteAllText(file, sb.ToString(), Encoding.Default);
		}
	}
}
