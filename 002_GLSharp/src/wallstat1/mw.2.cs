using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace wallstat1
{
	public partial class mw : System.Windows.Forms.Form
	{
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("終了しますか？","確認",MessageBoxButtons.YesNo)==DialogResult.Yes) 
			{
				Application.Exit();
			}
		}
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// Once the version form is closed it is disposed and Show would throw, so it is
			// reopened only while it still exists.
			if (!this.version.IsDisposed){this.version.Show();}
		}
		private void button16_Click(object sender, System.EventArgs e)
		{
			Make_model makeModel=new Make_model();
			// The shared read counter is reset before the new window is shown.
			Read_Nmax=0;
			makeModel.Show();

		}
	}
}
