/*
 * Builds the main window of a structural analysis tool and, on construction, seeds shared display
 * flags, restores element defaults from application settings and loads startup parameters from
 * default.ini beside the executable. The file is written with defaults when absent, then read
 * twice: a first pass counts its data lines and a second pass parses them. The count picks which
 * block of lines is parsed, from two up to five data lines. The parsed values land in public
 * static fields of mw and of func, so later code reads them through the class rather than through
 * this instance. ReadDataLine handles the optional comment line that may precede each data line.
 */
using System; 
using System.IO; 
using System.Windows.Forms; 
using System.Drawing; 
using System.Drawing.Imaging; 
using System.ComponentModel; 
using System.Xml.Serialization; 

namespace wallstat1
{
	public partial class mw : Form
	{
		/// <summary>
		/// Created once with the form and kept for its whole lifetime.
		/// </summary>
		private version version = new version();
		private dialog1 dialog1 = new dialog1();
        private base_line base_line = new base_line();
       
		/// <summary>
		/// Designer-created menu items, wired up by InitializeComponent.
		/// </summary>
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private MenuItem menuItem3;
		private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        private MenuItem menuItem10;
        private MenuItem menuItem11;
        private MenuItem menuItem12;
        private MenuItem menuItem13;
        private MenuItem menuItem15;
        private MenuItem menuItem16;
        private MenuItem menuItem17;
        private MenuItem menuItem18;
        private MenuItem menuItem19;
        private MenuItem menuItem20;
        private MenuItem menuItem21;
        private MenuItem menuItem22;
        private MenuItem menuItem23;
        private MenuItem menuItem14;

		private PictureBox pictureBox1;

		private Button button15;
        private Button button16;
        private Label label29;
        private Label label21;
        private Label label26;
        private Label label27;
        private Label label42;
        private Label label43;
        private TextBox textWeight;
        private TextBox textFloor;
        private TextBox textModule;
        private GroupBox groupBox2;
        private Button button_select;
        private Button button_new;
        private RadioButton radio3;
        private RadioButton radio2;
        private RadioButton radio4;
        private RadioButton radio1;
        private Label label44;
        private Label label45;
        private Label label46;
        private Label label47;
        private TextBox textBox11;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
		private Button button_m;
        private RadioButton radio6;
        private RadioButton radio7;
		private Button button_p;
        private RadioButton radio8;
        private RadioButton radio9;
        private RadioButton radio5;
        private GroupBox groupBox1;
        private CheckBox cB_baseline;
        private RadioButton radio10;
        private RadioButton radio11;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem Menu_Select;
        private ToolStripMenuItem Menu_New;
        /// <summary>
        /// Context menu entries whose names are the Japanese element labels shown to the user.
        /// </summary>
        private ToolStripMenuItem 柱ToolStripMenuItem;
        private ToolStripMenuItem 横架材ToolStripMenuItem;
        private ToolStripMenuItem 筋かいToolStripMenuItem;
        private ToolStripMenuItem 壁ToolStripMenuItem;
        private ToolStripMenuItem 壁2ToolStripMenuItem;
        private ToolStripMenuItem 壁3ToolStripMenuItem;
        private ToolStripMenuItem 床ToolStripMenuItem;
        private ToolStripMenuItem 床2ToolStripMenuItem;
        private CheckBox cB_grid;

        /// <summary>
        /// Fixed 200 by 200 grid of screen points; indices outside 0 to 199 in either dimension
        /// throw.
        /// </summary>
        private System.Drawing.Point[,] m_p = new System.Drawing.Point[200,200];
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Backing field for mwInstance; nothing shown here assigns it, so it stays null until set
        /// from outside.
        /// </summary>
        private static mw _mwInstance;
        public static mw mwInstance { get { return _mwInstance; } set { _mwInstance = value; } }

        /// <summary>
        /// Running counters shared through the class; both start at zero.
        /// </summary>
        public static int EleInc = 0, SprInc = 0;
        /// <summary>
        /// Static model and result storage shared by the whole program. The arrays are declared
        /// without allocation, so each one is null until something assigns it.
        /// </summary>
        public static string modfile, prmfile;
        public static double dt, Module;
        public static int Nmax, div, Read_Nmax, traj, parm_N;

        public static int[] UnitID, MemberID, fric;
        public static double[] x, y, z, dx, dy, dz, vx, vy, vz, fx, fy, fz;
        public static double[] tx, ty, tz, dtx, dty, dtz, vtx, vty, vtz;
        public static double[] mx, my, mz, mg;
        public static double[] b, h;
        public static double[] x0, y0, z0, ax0, ay0, az0, atx0, aty0, atz0;
        public static int[] S_i, S_j, ParmID, typ, br, f;
        public static int[] Side_ParmID, pf_y1, pf_y2, pf_z1, pf_z2, mf_y1, mf_y2, mf_z1, mf_z2, down_y1, down_y2, down_z1, down_z2;
        public static int[] p1, p2;
        public static double[] S_t, mr;
        public static double[] un, us, en, fn, D0, unMax, unMin, enMax, enMin;
        public static double[] lx0, mx0, nx0, ly0, my0, ny0, lz0, mz0, nz0;
        public static double[] px1, px2, py1, py2, pz1, pz2;
        public static double[] mx1, mx2, my1, my2, mz1, mz2;
        public static double[] u1, u2, v1, v2, w1, w2;
        public static double[] tx1, tx2, ty1, ty2, tz1, tz2, ry1, ry2, rz1, rz2;
        public static double[] Mpy1_max, Mpy1_min, Mpy2_max, Mpy2_min, Mpz1_max, Mpz1_min, Mpz2_max, Mpz2_min;
        /// <summary>
        /// Two-dimensional tables kept as float rather than double, which halves their memory
        /// compared with the one-dimensional double arrays above.
        /// </summary>
        public static float[,] t_x, t_y, t_z, t_dx, t_dy, t_dz, t_fx, t_fy, t_fz, t_mg;
        public static int[,] t_S_i, t_S_j, t_ParmID, t_typ, t_br;
        public static int[,] t_pf_y1, t_pf_y2, t_pf_z1, t_pf_z2, t_mf_y1, t_mf_y2, t_mf_z1, t_mf_z2;
        public static float[,] t_lx0, t_mx0, t_nx0, t_ly0, t_my0, t_ny0, t_lz0, t_mz0, t_nz0;

        public static double[] GL_x, GL_y, GL_z;
        public static double GL_x_start, GL_y_start, GL_z_start;
        public static int M_max;
        public static int M_line_max;
        public static int roof_N;
        public static float Center_x, Center_y, Center_z;
        public static double x_min, y_min, x_max, y_max;
        public static double short_L;

        /// <summary>
        /// Reused buffer for comma-split fields; each Split call replaces it with a new array of
        /// whatever length the line yields.
        /// </summary>
        private string[] tmp = new string[50];
        /// <summary>
        /// Point tables with 1000 rows of 10 points each; row and column indices must stay within
        /// those bounds.
        /// </summary>
        private Point[,] wL = new Point[1000, 10];
        private Point[,] wS = new Point[1000, 10];
        private Point[] F = new Point[4];
        private Point[] B = new Point[3];
        private Point[] D1 = new Point[4];
        private Point[] D2 = new Point[3];
        private Point[] D3 = new Point[3];
        private Point[] D4 = new Point[2];
        private double[] height = new double[10];
        private string overwrite = "";
        /// <summary>
        /// Drawing pens. Each selected variant is wider than its normal counterpart so a
        /// highlighted element stands out over the same element drawn normally.
        /// </summary>
        private Pen pen1 = new Pen(System.Drawing.Color.Gray, 1);
        private Pen pen1_red = new Pen(System.Drawing.Color.Red, 1);
        private Pen pen_red = new Pen(System.Drawing.Color.Red, 3);
        private Pen pen_fb = new Pen(System.Drawing.Color.Black, 2);
        private Pen pen_f = new Pen(System.Drawing.Color.Black, 3);
        private Pen pen_c = new Pen(System.Drawing.Color.Black, 2);
        private Pen pen_c0 = new Pen(System.Drawing.Color.Brown, 1);
        private Pen pen_c_cont = new Pen(System.Drawing.Color.Black, 1);
        private Pen pen_w = new Pen(System.Drawing.Color.Red, 10);
        private Pen pen_w_xy = new Pen(System.Drawing.Color.Red, 8);
        private Pen pen_w2 = new Pen(System.Drawing.Color.Green, 6);
        private Pen pen_w2_xy = new Pen(System.Drawing.Color.Green, 6);
        private Pen pen_w3 = new Pen(System.Drawing.Color.Blue, 2);
        private Pen pen_w3_xy = new Pen(System.Drawing.Color.Blue, 3);
        private Pen pen_b = new Pen(System.Drawing.Color.Blue,1);
        private Pen pen_b_xy = new Pen(System.Drawing.Color.Blue, 2);
        private Pen pen_s = new Pen(System.Drawing.Color.Red, 2);
        private Pen pen_s_xy = new Pen(System.Drawing.Color.Red, 2);
        private Pen pen_floor = new Pen(System.Drawing.Color.Green, 2);
        private Pen pen_floor2 = new Pen(System.Drawing.Color.Orange, 1);
        private Pen pen_c_selected = new Pen(System.Drawing.Color.Purple, 3);
        private Pen pen_w_selected = new Pen(System.Drawing.Color.Purple, 18);
        private Pen pen_w2_selected = new Pen(System.Drawing.Color.Purple, 15);
        private Pen pen_w3_selected = new Pen(System.Drawing.Color.Purple, 10);
        private Pen pen_f_selected = new Pen(System.Drawing.Color.Purple, 12);
        private Pen pen_fl_selected = new Pen(System.Drawing.Color.Purple, 7);
        private Pen pen_b_selected = new Pen(System.Drawing.Color.Yellow, 18);
        private Pen pen_s_selected = new Pen(System.Drawing.Color.Orange, 10);
        private Pen pen_d_selected = new Pen(System.Drawing.Color.Orange, 10);
        private Pen pen_selected = new Pen(System.Drawing.Color.GreenYellow, 5);
        /// <summary>
        /// Font of size 8 used for text drawn on the canvas.
        /// </summary>
        private Font fnt = new Font("ＭＳ ゴシック", 8);


        private int p_w, p_h;
        private double view_x, view_y;
        private double view_x0, view_y0;
        private bool mouse_selected;
        /// <summary>
        /// Starts at 1, unlike the other view fields, which take their zero or false defaults.
        /// </summary>
        private int view_move = 1;
        private int msf;
        private Point lastPos;
        private int last_x;
        private int last_y;
        private double last_sx;
        private double last_sy;
        private int now_x;
        private int now_y;
        private bool make;
        public static int px0;
        public static int py0;
        public static int SprInc_old;
         

        //*********************************************************************

        public mw()
		{
			// Must run first, because it creates the controls the rest of the constructor and the
			// form rely on.
			InitializeComponent(); 
			func a=new func();
			on_off a1=new on_off();

			// The display and analysis switches are static on on_off, so these values become the
			// program-wide starting state.
			on_off.Frame=true;
			on_off.Wall=true;
            on_off.Joint = true;
			on_off.Ele=true;
			on_off.Surface=true;
            on_off.Panel = true;
            on_off.Line = true;
            on_off.Truss = true;            
            on_off.Plastic = true;
			on_off.LineFrame=false;
			on_off.ShowForce=false;
			on_off.multi=1; // 荷重表示の係数
			on_off.JumpUp=false; 
			on_off.multi2=10; // ジャンプアップ時における柱のばね定数の係数
			on_off.material_trans=false; // 材料の移動ON/OFF
			on_off.Roof=true; // 屋根ON/OFF
			on_off.Wave=true; // 地震ON/OFF
			on_off.Disp=false; // 変形図での固有値解析ON/OFF
            on_off.Smooth = false; // 壁の圧縮剛性ON/OFF
            on_off.d1 = 0.00833; // 未解析点の判定範囲の定数
            on_off.d2 = 0.03833; // 解析点の判定範囲の定数

            // Only pen_s is given a dotted style; every other pen draws solid lines.
            pen_s.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            //*********************************************************************

            last_c_b = Properties.Settings.Default.c_b;
            // Restores the last used section sizes and parameter IDs from application settings, so
            // new elements start with the values held there.
            last_c_h = Properties.Settings.Default.c_h;
            last_f_b = Properties.Settings.Default.f_b;
            last_f_h = Properties.Settings.Default.f_h;
            last_cc_b = Properties.Settings.Default.cc_b;
            last_cc_h = Properties.Settings.Default.cc_h;
            last_s_b = Properties.Settings.Default.s_b;
            last_s_h = Properties.Settings.Default.s_h;
            last_c_ParmID = Properties.Settings.Default.c_ParmID;
            last_cc_ParmID = Properties.Settings.Default.cc_ParmID;
            last_s_ParmID = Properties.Settings.Default.s_ParmID;
            last_f_ParmID = Properties.Settings.Default.f_ParmID;
            last_c_SParmID1 = Properties.Settings.Default.c_SParmID1;
            last_c_SParmID2 = Properties.Settings.Default.c_SParmID2;
            last_f_SParmID1 = Properties.Settings.Default.f_SParmID1;
            last_f_SParmID2 = Properties.Settings.Default.f_SParmID2;
            last_w_ParmID = Properties.Settings.Default.w_ParmID;
            last_w2_ParmID = Properties.Settings.Default.w2_ParmID;
            last_w3_ParmID = Properties.Settings.Default.w3_ParmID;
            last_b_ParmID = Properties.Settings.Default.b_ParmID;
            last_fl_ParmID = Properties.Settings.Default.fl_ParmID;
            last_fl2_ParmID = Properties.Settings.Default.fl2_ParmID;
            last_d_ParmID = Properties.Settings.Default.d_ParmID;
            w_ex_ParmID = Properties.Settings.Default.w_ex_ParmID;
            w_in_ParmID = Properties.Settings.Default.w_in_ParmID;

            //******************************************************************
      
            // default.iniが存在しないとき，生成する
            if (System.IO.File.Exists(Application.StartupPath + "\\default.ini") != true)
            {
                // Writes the fallback file with append set to false and the platform default
                // encoding, which matches the encoding used by both readers below.
                StreamWriter sw = new StreamWriter(Application.StartupPath + "\\default.ini", false, System.Text.Encoding.Default);

                // First data line: the three comma-separated values that later parse into Nmax, dt
                // and div.
                sw.Write("2000000,1E-05,10000" + "\r\n");
                // Second data line: the eight values that later parse into the func camera fields.
                // With no ninth value, feq becomes 0.0. These two lines alone make the first pass
                // count two, which selects the first branch below.
                sw.Write("-2.5,0.3,5,100,40,0,0,2.8" + "\r\n");
                sw.Close();
            }

            // default.iniを読み込む
            StreamReader sr_del = new StreamReader( Application.StartupPath + "\\default.ini", System.Text.Encoding.Default);
            
            // default.iniの行数を調べる
            while (sr_del.Peek()>-1)
            {
                // First pass only counts data lines. Peek returns -1 at end of stream, which ends
                // the loop.
                default1 = sr_del.ReadLine();
                tmp = default1.Split(',');
                if (default1 != "")
                {
                    // A line beginning with '#' is a comment. The line after it is consumed here
                    // and counted in its place. A comment that is the last line adds nothing. For
                    // example, "#a", "1,2,3", "#b", "x,y" counts as two.
                    if (tmp[0].ToCharArray()[0] == '#')
                    {
                        if (sr_del.Peek() > -1)
                        {
                            tmp = sr_del.ReadLine().Split(',');
                            default_line++;
                        }
                    }
                    else
                    {
                        // A non-comment line counts on its own, and an empty line counts too,
                        // through the else branch below.
                        default_line++;
                    }
                }
                else
                    default_line++;
            }
            // Closed before the file is reopened, so the second pass starts again at the first
            // line.
            sr_del.Close();
            
            //***************************************

            
            // default.iniを読み込む
            StreamReader sr = new StreamReader( Application.StartupPath + "\\default.ini", System.Text.Encoding.Default);

            // default.iniから入力データを設定する
            if(default_line == 2) // 荷重なしの場合
            {
                // Each branch reads the first data line. If it begins with '#', exactly one
                // following line is taken instead. A count other than 2 to 5 matches no branch, so
                // nothing is parsed and the previous values stay.
                default1 = sr.ReadLine();
                tmp = default1.Split(',');
                if (tmp[0].StartsWith("#"))
                {
                    default1 = sr.ReadLine();
                    tmp = default1.Split(',');
                }
                if(tmp.Length < 3)
                {
                    // On a short first line the rest of the file is not read. Nmax, dt, div and
                    // the camera fields keep whatever values they already had.
                    MessageBox.Show("File Read Error Line:1");
                }
                else
                {
                    // int.Parse and double.Parse use the current culture and throw FormatException
                    // on non-numeric text. Nothing here catches it, so the exception leaves the
                    // constructor.
                    Nmax = int.Parse(tmp[0]);
                    dt = double.Parse(tmp[1]);
                    div = int.Parse(tmp[2]);

                    default2 = sr.ReadLine();
                    tmp = default2.Split(',');
                    if (tmp[0].StartsWith("#"))
                    {
                        default2 = sr.ReadLine();
                        tmp = default2.Split(',');
                    }
                    // Needs at least eight fields. Any ninth field is read only as feq, and fields
                    // after it are ignored.
                    if(tmp.Length < 8)
                    {
                        MessageBox.Show("File Read Error Line:2");
                    }
                    else
                    {
                        func.thetaC = double.Parse(tmp[0]);
                        func.phaiC = double.Parse(tmp[1]);
                        func.nearZ = double.Parse(tmp[2]);
                        func.farZ = double.Parse(tmp[3]);
                        func.fov = double.Parse(tmp[4]);
                        func.cnt[0] = double.Parse(tmp[5]);
                        func.cnt[1] = double.Parse(tmp[6]);
                        func.cnt[2] = double.Parse(tmp[7]);

                        // Reset first, so a file without the ninth value never keeps an earlier
                        // feq.
                        feq = 0.0;
                        if(tmp.Length > 8)
                        {
                            feq = double.Parse(tmp[8]);
                        }
                    }
                }
            }

            else if (default_line == 3) // 固有値の場合
            {
                // Same two-line parse as the first branch, followed by one extra data line.
                default1 = sr.ReadLine();
                tmp = default1.Split(',');
                if (tmp[0].StartsWith("#"))
                {
                    default1 = sr.ReadLine();
                    tmp = default1.Split(',');
                }
                if (tmp.Length < 3)
                {
                    MessageBox.Show("File Read Error Line:1");
                }
                else
                {
                    Nmax = int.Parse(tmp[0]);
                    dt = double.Parse(tmp[1]);
                    div = int.Parse(tmp[2]);

                    default2 = sr.ReadLine();
                    tmp = default2.Split(',');
                    if (tmp[0].StartsWith("#"))
                    {
                        default2 = sr.ReadLine();
                        tmp = default2.Split(',');
                    }
                    if (tmp.Length < 8)
                    {
                        MessageBox.Show("File Read Error Line:2");
                    }
                    else
                    {
                        func.thetaC = double.Parse(tmp[0]);
                        func.phaiC = double.Parse(tmp[1]);
                        func.nearZ = double.Parse(tmp[2]);
                        func.farZ = double.Parse(tmp[3]);
                        func.fov = double.Parse(tmp[4]);
                        func.cnt[0] = double.Parse(tmp[5]);
                        func.cnt[1] = double.Parse(tmp[6]);
                        func.cnt[2] = double.Parse(tmp[7]);

                        feq = 0.0;
                        if(tmp.Length > 8)
                        {
                            feq = double.Parse(tmp[8]);
                        }
                    }

                    // Kept as the raw line text and not parsed here. It is null if the file ends
                    // first.
                    default3 = ReadDataLine(sr);
                }
            }

            else if (default_line == 4) // 風圧力分布の場合
            {
                // Same as the previous branch with a fourth data line added.
                default1 = sr.ReadLine();
                tmp = default1.Split(',');
                if (tmp[0].StartsWith("#"))
                {
                    default1 = sr.ReadLine();
                    tmp = default1.Split(',');
                }
                if (tmp.Length < 3)
                {
                    MessageBox.Show("File Read Error Line:1");
                }
                else
                {
                    Nmax = int.Parse(tmp[0]);
                    dt = double.Parse(tmp[1]);
                    div = int.Parse(tmp[2]);

                    default2 = sr.ReadLine();
                    tmp = default2.Split(',');
                    if (tmp[0].StartsWith("#"))
                    {
                        default2 = sr.ReadLine();
                        tmp = default2.Split(',');
                    }
                    if (tmp.Length < 8)
                    {
                        MessageBox.Show("File Read Error Line:2");
                    }
                    else
                    {
                        func.thetaC = double.Parse(tmp[0]);
                        func.phaiC = double.Parse(tmp[1]);
                        func.nearZ = double.Parse(tmp[2]);
                        func.farZ = double.Parse(tmp[3]);
                        func.fov = double.Parse(tmp[4]);
                        func.cnt[0] = double.Parse(tmp[5]);
                        func.cnt[1] = double.Parse(tmp[6]);
                        func.cnt[2] = double.Parse(tmp[7]);
                        
                        feq = 0.0;
                        if(tmp.Length > 8)
                        {
                            feq = double.Parse(tmp[8]);
                        }
                    }

                    // The third and fourth data lines are stored as raw strings, in file order.
                    default3 = ReadDataLine(sr);
                    default4 = ReadDataLine(sr);
                }
            }

            else if (default_line == 5) // 地震荷重の場合
            {
                // Longest layout: the two parsed lines, two raw lines and a fifth line split into
                // fields.
                default1 = sr.ReadLine();
                tmp = default1.Split(',');
                if (tmp[0].StartsWith("#"))
                {
                    default1 = sr.ReadLine();
                    tmp = default1.Split(',');
                }
                if (tmp.Length < 3)
                {
                    MessageBox.Show("File Read Error Line:1");
                }
                else
                {
                    Nmax = int.Parse(tmp[0]);
                    dt = double.Parse(tmp[1]);
                    div = int.Parse(tmp[2]);

                    default2 = sr.ReadLine();
                    tmp = default2.Split(',');
                    if (tmp[0].StartsWith("#"))
                    {
                        default2 = sr.ReadLine();
                        tmp = default2.Split(',');
                    }
                    if (tmp.Length < 8)
                    {
                        MessageBox.Show("File Read Error Line:2");
                    }
                    else
                    {
                        func.thetaC = double.Parse(tmp[0]);
                        func.phaiC = double.Parse(tmp[1]);
                        func.nearZ = double.Parse(tmp[2]);
                        func.farZ = double.Parse(tmp[3]);
                        func.fov = double.Parse(tmp[4]);
                        func.cnt[0] = double.Parse(tmp[5]);
                        func.cnt[1] = double.Parse(tmp[6]);
                        func.cnt[2] = double.Parse(tmp[7]);
                        
                        feq = 0.0;
                        if(tmp.Length > 8)
                        {
                            feq = double.Parse(tmp[8]);
                        }
                    }

                    // Read in file order, each skipping at most one leading comment line.
                    default3 = ReadDataLine(sr);
                    default4 = ReadDataLine(sr);
                    // Only this fifth line is split into a field array; the third and fourth lines
                    // stay whole strings.
                    default5 = ReadDataLine(sr).Split(',');
                }
            }

            // Only the parsing reader remains open at this point, since the counting reader was
            // closed earlier.
            sr.Close();

		}

		/// <summary>
		/// Reads one line, and if that line starts with '#', returns the next line instead. Only
		/// one comment is skipped, so with two comment lines in a row the second comment is
		/// returned. It returns null at end of stream.
		/// </summary>
		private string ReadDataLine(StreamReader reader)
		{
			string line = reader.ReadLine();
			if (line != null && line.StartsWith("#"))
				line = reader.ReadLine();
			return line;
		}

		/// <summary>
		/// Standard Form disposal: on an explicit dispose, the designer container releases the
		/// components it owns before the base class cleans up the window.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null ) )
				components.Dispose();
			base.Dispose( disposing );
		}
	}
}
