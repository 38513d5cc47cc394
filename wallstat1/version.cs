/*
 * Shows a fixed, centered dialog with a one-line label and an OK button, and closing it only hides
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	/// <summary>
	/// バージョン情報
	/// </summary>
	public partial class version : Form
	{
		public version()
		{
			this.Text = "バージョン情報";
			this.ClientSize = new Size(320, 120);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			Label label1 = new Label();
			label1.Text = "木造住宅の倒壊解析プログラム";
			label1.Location = new Point(20, 20);
			label1.AutoSize = true;
			Button button1 = new Button();
			button1.Text = "OK";
			button1.Location = new Point(225, 80);
			// Close goes through OnClosing below, which cancels and hides, so OK hides the dialog
			// and keeps the instance for reuse.
			button1.Click += delegate { this.Close(); };
			this.Controls.Add(label1);
			this.Controls.Add(button1);
			// AcceptButton lets the Enter key act as OK.
			this.AcceptButton = button1;
		}

		// 閉じずに隠す：mwは同じフォームをもう一度表示する
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			Hide();
		}
	}
}
