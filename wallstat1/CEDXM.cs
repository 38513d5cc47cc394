/*
 * Dialog that imports a CEDXM file. Its static fields hold the thirteen options, four tolerances
 * and a connector table; they outlive the form because the constructor builds its checkboxes, text
 * boxes and grid rows from them. The read button copies the controls back into those statics and
 * calls input's XML readers on the chosen file. It then resets the editing arrays, loads
 * frame1.csv and any existing wall1.csv, wall2.csv and brace1.csv from the startup folder, marks
 * the loaded items as existing and redraws the main view. Any exception is shown in a message box,
 * and the view is not redrawn.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	/// <summary>
	/// CEDXM（CAD XML）ファイルの読み込みと変換の設定
	/// </summary>
	public partial class CEDXM : Form
	{
		/// <summary>
		/// The thirteen flags follow the order of the mod checkboxes and the names array; only the
		/// first five start checked.
		/// </summary>
		public static bool mod1 = true, mod2 = true, mod3 = true, mod4 = true, mod5 = true, mod1_1, mod2_1, mod3_1, mod4_1, mod9, mod10, mod11, mod15;
		public static double val1 = 100, val2 = 50, val3 = 50, val4 = 100; // mm
		public static int connect_N;
		/// <summary>
		/// Rows go into slots 1 to connect_N and slot 0 stays empty, so at most 999 grid rows fit.
		/// </summary>
		public static string[] connect_ID = new string[1000], connect_Name = new string[1000];
		public static double[] connect_Py = new double[1000], connect_Dy = new double[1000], connect_Pmax = new double[1000],
			connect_Dmax = new double[1000], connect_Pu = new double[1000], connect_Du = new double[1000];

		private CheckBox[] mod = new CheckBox[13];
		private TextBox[] val = new TextBox[4];
		private DataGridView dataGridView1 = new DataGridView();
		private TextBox textFile = new TextBox();
		private Button button_ref = new Button(), button_read = new Button();

		public CEDXM()
		{
			string[] names = { "横架材の高さを階高に合わせる", "横架材の端部を通り芯に合わせる", "柱・壁・筋かいの位置を通り芯に合わせる", "柱・壁・筋かいの高さを階高に合わせる", "読込前に壁・筋かいファイルを初期化する",
				"階高にない横架材を除く", "通り芯にない横架材を除く", "通り芯にない柱を除く", "階高にない柱を除く", "重なる横架材を除く（比評価）", "仕口の形状を使わない", "すべての種類の柱・横架材を読む", "雑壁（垂れ壁・腰壁・全面壁）を読む" };
			// names, on and mod share the same index, and button_read_Click relies on that order
			// when it reads the boxes back.
			bool[] on = { mod1, mod2, mod3, mod4, mod5, mod1_1, mod2_1, mod3_1, mod4_1, mod9, mod10, mod11, mod15 };
			double[] v = { val1, val2, val3, val4 };
			for (int i = 0; i < 13; i++)
			{
				mod[i] = new CheckBox { Text = names[i], Checked = on[i], Location = new Point(12, 12 + 24 * i), Width = 330 };
				Controls.Add(mod[i]);
			}
			for (int i = 0; i < 4; i++)
			{
				Controls.Add(new Label { Text = "許容差" + (i + 1) + "(mm)", Location = new Point(350, 16 + 24 * i), Width = 90 });
				val[i] = new TextBox { Text = v[i].ToString(), Location = new Point(440, 12 + 24 * i), Width = 60 };
				Controls.Add(val[i]);
			}
			Controls.Add(new Label { Text = "接合金物（仕口金物ID＝20000＋行番号）", Location = new Point(12, 330), Width = 400 });
			dataGridView1.Location = new Point(12, 350);
			dataGridView1.Size = new Size(600, 150);
			foreach (string c in new[] { "製品コード", "名称", "Py(kN)", "Dy(mm)", "Pmax(kN)", "Dmax(mm)", "Pu(kN)", "Du(mm)" })
				dataGridView1.Columns.Add(c, c);
			// Refilling the grid from the saved table keeps the edits from the last read.
			for (int k = 1; k <= connect_N; k++)
				dataGridView1.Rows.Add(connect_ID[k], connect_Name[k], connect_Py[k], connect_Dy[k], connect_Pmax[k], connect_Dmax[k], connect_Pu[k], connect_Du[k]);
			Controls.Add(dataGridView1);
			textFile.Location = new Point(12, 512);
			textFile.Width = 440;
			textFile.Text = mw.CEDXM_filename;
			button_ref.Text = "参照";
			button_ref.Location = new Point(460, 506);
			button_ref.Height = 30;
			button_ref.Click += new EventHandler(button_ref_Click);
			button_read.Text = "読込";
			button_read.Location = new Point(540, 506);
			button_read.Height = 30;
			button_read.Click += new EventHandler(button_read_Click);
			Controls.AddRange(new Control[] { textFile, button_ref, button_read });
			Text = "CEDXMファイルの読込";
			ClientSize = new Size(624, 545);
		}

		private void button_ref_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "CEDXM file(*.xml;*.cedxm)|*.xml;*.cedxm|All files(*.*)|*.*";
			if (dlg.ShowDialog() == DialogResult.OK) textFile.Text = dlg.FileName;
		}

		/// <summary>
		/// 設定を取り込み、frame1.csv、wall1.csv、(wall2.csv)、brace1.csvを書き出して編集画面に読み込む
		/// </summary>
		private void button_read_Click(object sender, EventArgs e)
		{
			try
			{
				mod1 = mod[0].Checked; mod2 = mod[1].Checked; mod3 = mod[2].Checked; mod4 = mod[3].Checked; mod5 = mod[4].Checked;
				mod1_1 = mod[5].Checked; mod2_1 = mod[6].Checked; mod3_1 = mod[7].Checked; mod4_1 = mod[8].Checked;
				mod9 = mod[9].Checked; mod10 = mod[10].Checked; mod11 = mod[11].Checked; mod15 = mod[12].Checked;
				// A tolerance that is not a number throws here; the caught exception leaves the
				// flags above already updated.
				val1 = double.Parse(val[0].Text); val2 = double.Parse(val[1].Text); val3 = double.Parse(val[2].Text); val4 = double.Parse(val[3].Text);
				// The table is rebuilt from scratch, and the grid's empty new-entry row is
				// skipped.
				connect_N = 0;
				foreach (DataGridViewRow r in dataGridView1.Rows)
				{
					if (r.IsNewRow) continue;
					connect_N++;
					connect_ID[connect_N] = Convert.ToString(r.Cells[0].Value);
					connect_Name[connect_N] = Convert.ToString(r.Cells[1].Value);
					connect_Py[connect_N] = Convert.ToDouble(r.Cells[2].Value);
					connect_Dy[connect_N] = Convert.ToDouble(r.Cells[3].Value);
					connect_Pmax[connect_N] = Convert.ToDouble(r.Cells[4].Value);
					connect_Dmax[connect_N] = Convert.ToDouble(r.Cells[5].Value);
					connect_Pu[connect_N] = Convert.ToDouble(r.Cells[6].Value);
					connect_Du[connect_N] = Convert.ToDouble(r.Cells[7].Value);
				}
				// Counts and arrays are cleared before the XML pass.
				mw.EleInc = 0;
				mw.SprInc = 0;
				input.init_array(50000, 50000);
				input.xmlflm(textFile.Text);
				input.xmlwall(textFile.Text);
				input.xmlbrace(textFile.Text);

				// 書き出した部材ファイルを編集画面の配列に読み込む
				string dir = Application.StartupPath + "\\";
				// A second reset makes the CSV reads start from empty arrays instead of after
				// whatever the XML pass left in memory.
				mw.EleInc = 0;
				mw.SprInc = 0;
				mw.f_Inc = mw.w_Inc = mw.w2_Inc = mw.w3_Inc = mw.b_Inc = mw.d_Inc = mw.s_Inc = 0;
				input.init_array(50000, 50000);
				input.flm(dir + "frame1.csv");
				if (File.Exists(dir + "wall1.csv")) input.wall(dir + "wall1.csv");
				if (File.Exists(dir + "wall2.csv")) input.wall2(dir + "wall2.csv");
				if (File.Exists(dir + "brace1.csv")) input.brace(dir + "brace1.csv");
				// Slots 1 to 4999 are marked as existing exactly up to each loaded count, so
				// entries beyond a count are hidden.
				for (int i = 1; i < 5000; i++)
				{
					mw.f_exist[i] = i <= mw.f_Inc;
					mw.w_exist[i] = i <= mw.w_Inc;
					mw.w2_exist[i] = i <= mw.w2_Inc;
					mw.b_exist[i] = i <= mw.b_Inc;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("CEDXMファイルの読み込みでエラーが生じました\r\n" + ex.Message);
				return;
			}
			// The redraw is reached only after every read has succeeded.
			mw.mwInstance.refresh_view();
		}
	}
}
