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
			// The version form hides when closed, so the same form is shown again; a disposed one
			// would throw in Show.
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
