/*
 * Edits the weight of each floor and optional weights by region, writing them back to shared
 * static arrays. The constructor fills one grid from mw's floor arrays and another from the static
 * region arrays. Pressing the button parses both grids and stores the results. It then updates the
 * region count and the flag, asks mw to refresh its view, and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	/// <summary>
	/// 重量の設定（各階の重量と領域ごとの重量）
	/// </summary>
	public partial class weight : Form
	{
		public static bool detail;
		public static int area_N;
		/// <summary>
		/// The region arrays are 1-based: entry 0 is unused, so at most 999 regions fit.
		/// </summary>
		public static double[] a_x1 = new double[1000], a_y1 = new double[1000], a_z1 = new double[1000],
			a_x2 = new double[1000], a_y2 = new double[1000], a_z2 = new double[1000], a_g = new double[1000];

		private DataGridView grid_floor = new DataGridView(), grid_area = new DataGridView();
		private CheckBox cB_detail = new CheckBox();

		public weight()
		{
			this.Text = "重量";
			this.ClientSize = new Size(560, 430);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			grid_floor.Location = new Point(10, 10);
			grid_floor.Size = new Size(540, 130);
			grid_floor.AllowUserToAddRows = false;
			grid_floor.Columns.Add("floor", "階");
			grid_floor.Columns.Add("z", "高さ (m)");
			grid_floor.Columns.Add("w", "重量 (kN)");
			grid_floor.Columns[0].ReadOnly = true;
			grid_floor.Columns[1].ReadOnly = true;
			// The loop runs floor_number + 1 times and the last row is the roof, e.g. floor_number
			// 2 gives 1F, 2F, RF.
			for (int i = 0; i <= mw.floor_number; i++)
			{
				grid_floor.Rows.Add(i == mw.floor_number ? "RF" : (i + 1) + "F", mw.w_floor[i], mw.w_weight[i]);
			}
			cB_detail.Text = "領域ごとの重量を使う（x1,y1,z1 - x2,y2,z2 の範囲の節点に重量を配る）";
			cB_detail.Location = new Point(10, 148);
			cB_detail.AutoSize = true;
			cB_detail.Checked = detail;
			grid_area.Location = new Point(10, 175);
			grid_area.Size = new Size(540, 210);
			foreach (string c in new string[] { "x1", "y1", "z1", "x2", "y2", "z2", "重量" })
			{
				grid_area.Columns.Add(c, c);
				grid_area.Columns[grid_area.Columns.Count - 1].Width = 70;
			}
			for (int i = 1; i <= area_N; i++)
			{
				grid_area.Rows.Add(a_x1[i], a_y1[i], a_z1[i], a_x2[i], a_y2[i], a_z2[i], a_g[i]);
			}
			Button button1 = new Button();
			button1.Text = "設定";
			button1.Size = new Size(75, 26);
			button1.Location = new Point(475, 395);
			button1.Click += new EventHandler(button1_Click);
			this.Controls.AddRange(new Control[] { grid_floor, cB_detail, grid_area, button1 });
		}

		private void button1_Click(object sender, EventArgs e)
		{
			try
			{
				for (int i = 0; i < grid_floor.Rows.Count; i++)
				{
					// An empty cell has a null Value, so ToString throws and lands in the catch;
					// weights stored before the failing row stay changed.
					mw.w_weight[i] = double.Parse(grid_floor.Rows[i].Cells[2].Value.ToString());
				}
				int n = 0;
				foreach (DataGridViewRow r in grid_area.Rows)
				{
					// The blank row used for adding entries holds no values and is skipped.
					if (r.IsNewRow) continue;
					double[] v = new double[7];
					for (int k = 0; k < 7; k++) v[k] = double.Parse(r.Cells[k].Value.ToString());
					n++;
					a_x1[n] = v[0]; a_y1[n] = v[1]; a_z1[n] = v[2]; a_x2[n] = v[3]; a_y2[n] = v[4]; a_z2[n] = v[5]; a_g[n] = v[6];
				}
				// The count and the flag are updated only after every row has parsed.
				area_N = n;
				detail = cB_detail.Checked;
			}
			catch
			{
				MessageBox.Show("数値を入力してください");
				return;
			}
			mw.mwInstance.refresh_view();
			this.Close();
		}
	}
}
