/*
 * On load, sets the plotting origin and 100 default floor entries, reads parm.csv, initializes
 * controls and opens a CEDXM window when a filename is set.
 */
using System;
using System.Windows.Forms;

namespace wallstat1
{
    public partial class mw : Form
    {
        private void mw_Load(object sender, EventArgs e)
        {
            px0 = 50;
            py0 = pictureBox1.Height - 50;
            for (int t = 0; t < 100; t++)
            {
                // Entry t gets t×2.8; for example, entry 10 gets 28.
                w_floor[t] = t * 2.8;
                w_weight[t] = 100;
            }
            pen_c0.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            // ファイル読み込み
            read_parm(Application.StartupPath + "\\parm.csv");
            model_show();
            comboBox1.SelectedIndex = 0;
            comboBox2.SelectedIndex = 0;
            // Set before the CEDXM window is created.
            mwInstance = this;
            if (CEDXM_filename != "")
            {
                CEDXM cEDXM = new CEDXM();
                cEDXM.Show();
            }
        }
    }
}
