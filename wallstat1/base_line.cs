/*
 * Edits the reference lines held in mw.bx, mw.by and mw.bz as comma-separated text, one box per
 * axis. Each time the form is shown, the boxes are refilled from the 1-based arrays and their
 * counts. The set button parses the text back into the same arrays, updates the counts and asks
 * the main window to rebuild its view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	/// <summary>
	/// 基準線（通り芯）の設定：mw.bx, mw.by, mw.bz をカンマ区切りで編集する
	/// </summary>
	public partial class base_line : Form
	{
		private TextBox textX = new TextBox(), textY = new TextBox(), textZ = new TextBox();

		public base_line()
		{
			this.Text = "基準線";
			this.ClientSize = new Size(420, 140);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			string[] names = { "X (m)", "Y (m)", "Z (m)" };
			TextBox[] boxes = { textX, textY, textZ };
			for (int i = 0; i < 3; i++)
			{
				Label l = new Label();
				l.Text = names[i];
				l.Location = new Point(10, 15 + i * 30);
				l.AutoSize = true;
				boxes[i].Location = new Point(60, 12 + i * 30);
				boxes[i].Width = 350;
				this.Controls.Add(l);
				this.Controls.Add(boxes[i]);
			}
			Button button1 = new Button();
			button1.Text = "設定";
			button1.Size = new Size(75, 26);
			button1.Location = new Point(335, 105);
			button1.Click += new EventHandler(button1_Click);
			this.Controls.Add(button1);
			this.AcceptButton = button1;
			// Refilling on each show picks up any change made to the arrays while the form was
			// hidden.
			this.VisibleChanged += delegate
			{
				if (!this.Visible) return;
				textX.Text = join(mw.bx, mw.bx_N);
				textY.Text = join(mw.by, mw.by_N);
				textZ.Text = join(mw.bz, mw.bz_N);
			};
		}

		private static string join(double[] v, int n)
		{
			string s = "";
			// With bx_N = 2, bx[1] = 0 and bx[2] = 0.91, the result is "0,0.91".
			for (int i = 1; i <= n; i++) s += (i > 1 ? "," : "") + v[i];
			return s;
		}

		/// <summary>
		/// 1番目から順に入れ，本数を返す
		/// </summary>
		private static int split(string s, double[] v)
		{
			int n = 0;
			foreach (string t in s.Split(','))
			{
				// Blank entries are skipped, so "1,,2," yields a count of 2.
				if (t.Trim() == "") continue;
				n++;
				// double.Parse throws on text that is not a number; the click handler catches it.
				v[n] = double.Parse(t);
			}
			return n;
		}

		private void button1_Click(object sender, EventArgs e)
		{
			try
			{
				// If parsing fails, any axis assigned before the failure keeps its new values.
				mw.bx_N = split(textX.Text, mw.bx);
				mw.by_N = split(textY.Text, mw.by);
				mw.bz_N = split(textZ.Text, mw.bz);
			}
			catch
			{
				MessageBox.Show("数値をカンマ区切りで入力してください");
				return;
			}
			// refresh_view rebuilds the floor and grid-line lists, so the new lines appear in the
			// selector.
			mw.mwInstance.refresh_view();
		}
	}
}
