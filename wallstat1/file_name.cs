/*
 * Dialog that edits six file paths kept in static fields on calc. The position of each path in the
 * name and value arrays is its index into box, and each browse button carries the same index in
 * its Tag. OK copies every box back to calc and closes; cancel closes without copying.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	/// <summary>
	/// 入出力設定：計算に渡すファイル（calc.model, parm, load, trj, dataout, default1）を選ぶ。
	/// 空欄のままなら calc は実行ファイルと同じフォルダの既定のファイルを使う。
	/// </summary>
	public partial class file_name : Form
	{
		/// <summary>
		/// The order is model, parm, load, trj, dataout, default1; ok_Click must keep the same
		/// order.
		/// </summary>
		private TextBox[] box = new TextBox[6];

		public file_name()
		{
			string[] name = { "解析モデル", "部材パラメータ", "荷重", "軌跡出力", "結果出力", "計算条件" };
			string[] value = { calc.model, calc.parm, calc.load, calc.trj, calc.dataout, calc.default1 };
			for (int i = 0; i < 6; i++)
			{
				Label label = new Label();
				label.Text = name[i];
				label.AutoSize = true;
				label.Location = new Point(10, 17 + i * 32);
				box[i] = new TextBox();
				box[i].Text = value[i];
				box[i].SetBounds(100, 14 + i * 32, 260, 19);
				Button button = new Button();
				button.Text = "参照";
				// The Tag holds the row index, so one handler serves all six buttons.
				button.Tag = i;
				button.SetBounds(366, 10 + i * 32, 56, 28);
				button.Click += new EventHandler(this.button_Click);
				Controls.Add(label);
				Controls.Add(box[i]);
				Controls.Add(button);
			}
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(272, 206, 70, 28);
			ok.Click += new EventHandler(this.ok_Click);
			Button cancel = new Button();
			cancel.Text = "キャンセル";
			cancel.SetBounds(352, 206, 70, 28);
			cancel.Click += new EventHandler(this.cancel_Click);
			Controls.Add(ok);
			Controls.Add(cancel);
			ClientSize = new Size(434, 244);
			Text = "入出力設定";
		}

		//参照（軌跡出力・結果出力は保存先を選ぶ）
		private void button_Click(object sender, EventArgs e)
		{
			int i = (int)((Button)sender).Tag;
			// Indexes 3 and 4 are output files, so a save dialog is used and the file need not
			// exist yet.
			FileDialog dlg = (i == 3 || i == 4) ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
			dlg.FileName = box[i].Text;
			// Cancelling the file dialog leaves the box text as it was.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				box[i].Text = dlg.FileName;
			}
		}

		private void ok_Click(object sender, EventArgs e)
		{
			calc.model = box[0].Text;
			calc.parm = box[1].Text;
			calc.load = box[2].Text;
			calc.trj = box[3].Text;
			calc.dataout = box[4].Text;
			calc.default1 = box[5].Text;
			// Values reach calc only on OK; closing any other way discards the edits.
			Close();
		}

		private void cancel_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
