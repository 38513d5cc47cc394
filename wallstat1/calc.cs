/*
 * Sets up and launches an external structural calculation from a two-tab settings form: one tab
 * for time-history runs and one for pushover runs. calc_Load fills the wave list from load_*
 * files, parsing three component lines per file into the load_* and phase_* arrays. For each index
 * f from 1 to mw.floor_number it also picks four element indices and their squared distances into
 * x1, x2, y1, y2 and dx1, dx2, dy1, dy2. Each run button rewrites default1.ini and load.csv in the
 * startup folder and fills any empty static path field with a default. It then starts calc_1.exe,
 * or calc_2.exe when checkBox1 is checked, without waiting for it to finish. The buttons rely on
 * calc_Load having run first, because the wave arrays and element picks are only filled there.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace wallstat1
{
    public partial class calc : Form
    {
        //ファイル名
        public static string model = "";
        /// <summary>
        /// The static path fields are shared by every calc instance and keep their values between
        /// runs. Each run button replaces an empty one with a file in the startup folder and leaves
        /// a non-empty one as it is.
        /// </summary>
        public static string parm = "";
        public static string load = "";
        public static string trj = "";
        public static string dataout = "";
        /// <summary>
        /// The time-history button sets this to default1.ini in the startup folder on both of its
        /// branches. After one such run, a later trial run passes that path instead of using its
        /// own fallback.
        /// </summary>
        public static string default1 = "";

        //配列
        string[] load_name = new string[1000];                  //地震動名
        string[] load_x = new string[1000];                     //地震動ファイル名
        string[] load_y = new string[1000];                     //地震動ファイル名
        string[] load_z = new string[1000];                     //地震動ファイル名
        /// <summary>
        /// Field 4 of the same line, parsed as a double. The full run multiplies textBox1 by it;
        /// the trial run does not.
        /// </summary>
        double[] phase_x = new double[1000];                    //地震動係数
        double[] phase_y = new double[1000];                    //地震動係数
        double[] phase_z = new double[1000];                    //地震動係数


        /// <summary>
        /// Number of load_* files found by calc_Load. The arrays above have room for 1000 entries.
        /// </summary>
        int load_N;
        /// <summary>
        /// Running minimum of the 3D squared distance in the fallback search of calc_Load. It is
        /// reset to 1000 before each index that needs that search.
        /// </summary>
        double d = 1000;

        /// <summary>
        /// Indexed from 1 to mw.floor_number; index 0 is never written. Each entry holds the chosen
        /// k from calc_Load, or 0 if no candidate passed the filters.
        /// </summary>
        int[] x1 = new int[10];
        int[] x2 = new int[10];
        int[] y1 = new int[10];
        int[] y2 = new int[10];
        /// <summary>
        /// Squared planar distance that belongs to the index of the same name. Starting from 1000,
        /// it caps the search: a candidate at squared distance 1000 or more is never picked.
        /// </summary>
        double[] dx1 = new double[10];
        double[] dx2 = new double[10];
        double[] dy1 = new double[10];
        double[] dy2 = new double[10];
        /// <summary>
        /// k of the closest candidate in the fallback search. If no candidate beats 1000, it keeps
        /// the value it had before.
        /// </summary>
        int di;


        public calc()
        {
            // InitializeComponent only builds the controls. The wave list, the load arrays and the
            // element picks are filled later, in calc_Load.
            InitializeComponent();
        }

        //計算開始（時刻歴応答計算）
        private void button14_Click(object sender, EventArgs e)
        {
            // Holds the lines of default1.ini while the file is read and rewritten, up to 1000
            // lines.
            string[] text = new string[1000];

            //計算を開始しますか？
            DialogResult result = MessageBox.Show("計算を開始しますか？（数十分かかる場合があります）",
            "計算開始",
            MessageBoxButtons.OKCancel,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button2);

            // MessageBoxDefaultButton.Button2 makes Cancel the default, so pressing Enter returns
            // here before any file is touched.
            if (result == DialogResult.Cancel)
            {
                return;
            }

            //default.iniファイルの「時間」を考慮
            if (wave.SelectedIndex < 2)        //模擬地震動
            {
                //default1.iniファイルの作成
                {
                    // Wave indices 0 and 1 are the built-in entries. The whole of default1.ini is
                    // read into text and then written back in modified form.
                    StreamReader sr_default = new StreamReader(Application.StartupPath + "\\default1.ini", Encoding.Default);
                    int n = 0;
                    text[0] = sr_default.ReadLine();
                    // Keeps fields 1 and 2 of the first line and puts the fixed 2000000 in front;
                    // any fields after the third are dropped. For example, "7,a,b,c" becomes
                    // "2000000,a,b".
                    text[0] = "2000000," + text[0].Split(',')[1] + "," + text[0].Split(',')[2];
                    text[1] = sr_default.ReadLine();
                    n = 1;
                    // Reads every remaining line. n ends as the index of the last line read, and
                    // the rewrite loop writes text[0] through text[n].
                    if (checkBox3.Checked)       //脚部フリー
                    {
                        while (sr_default.Peek() > -1)
                        {
                            n = n + 1;
                            text[n] = sr_default.ReadLine();
                        }
                        // A second line with exactly eight fields gets a ninth field, 5.3,
                        // appended. A second line with any other field count is kept unchanged.
                        if (text[1].Split(',').Length == 8)     //新ケースファイルの場合
                        {
                            text[1] = text[1].Split(',')[0] + "," + text[1].Split(',')[1] + "," + text[1].Split(',')[2] + "," + text[1].Split(',')[3] + "," + text[1].Split(',')[4] + "," + text[1].Split(',')[5] + "," + text[1].Split(',')[6] + "," + text[1].Split(',')[7] + "," + "5.3";
                            // Replaces the third line with flag 1 followed by the two friction
                            // boxes, whose designer defaults are 0.5 and 0.4.
                            text[2] = "1," + textBox2.Text + "," + textBox3.Text;
                            // If default1.ini had only two lines, n is raised to 2 so the new
                            // third line is written out.
                            if (n <= 1) n = 2;
                        }
                        else                                    //旧ケースファイル
                        {
                            // n is not raised in this branch. With a two-line file, text[2] is set
                            // but falls outside the loop that writes text[0..n].
                            text[2] = "1," + textBox2.Text + "," + textBox3.Text;
                        }
                    }
                    else
                    {
                        // With checkBox3 cleared, the remaining lines are copied as they are,
                        // apart from the flag reset below.
                        while (sr_default.Peek() > -1)
                        {
                            n = n + 1;
                            text[n] = sr_default.ReadLine();
                        }
                        if (n >= 2)
                        {
                            // A third line whose first field is 1 is rewritten with flag 0, so
                            // clearing checkBox3 turns the flag off for the next run. int.Parse
                            // throws if that field is not an integer.
                            if (int.Parse(text[2].Split(',')[0]) == 1)
                            {
                                text[2] = "0," + textBox2.Text + "," + textBox3.Text;
                            }
                        }
                    }
                    sr_default.Close();
                    // Passing false for append truncates the file before the kept and edited lines
                    // are written.
                    StreamWriter sw_default1 = new StreamWriter(Application.StartupPath + "\\default1.ini", false, Encoding.Default);
                    for (int i = 0; i <= n; i++)
                    {
                        sw_default1.WriteLine(text[i]);
                    }
                    sw_default1.Close();
                }
                // Only 0 or 1 can reach this switch, because the enclosing test admits indices
                // below 2.
                int select = wave.SelectedIndex;
                switch (select)
                {
                    // load.csv gets three lines, one per row of the file. direction decides which
                    // row carries the textBox1 scale, and the other rows get 0. If soil has no
                    // selection (-1), no case matches and load.csv is left empty.
                    case 0:             //極稀地震XY同方向
                        //load.csvの作成
                        StreamWriter sw_load = new StreamWriter(Application.StartupPath + "\\load.csv", false, Encoding.Default);
                        if (direction.SelectedIndex == 0)   //X方向
                        {
                            switch (soil.SelectedIndex)     //地盤の別
                            {
                                case 0:       //硬い地盤
                                    // soil index 0, 1 and 2 choose BSL1_d.csv, BSL2_d.csv and
                                    // BSL3_d.csv; the value in textBox1 fills {0}.
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 1:       //普通の地盤
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 2:       //軟らかい地盤
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    break;
                            }

                        }
                        else                               //Y方向
                        {
                            switch (soil.SelectedIndex)     //地盤の別
                            {
                                case 0:       //硬い地盤
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 1:       //普通の地盤
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 2:       //軟らかい地盤
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    break;
                            }
                        }
                        sw_load.Close();
                        break;

                    case 1:             //稀地震XY同方向
                        //load.csvの作成
                        StreamWriter sw_load2 = new StreamWriter(Application.StartupPath + "\\load.csv", false, Encoding.Default);
                        if (direction.SelectedIndex == 0)   //X方向
                        {
                            switch (soil.SelectedIndex)     //地盤の別
                            {
                                case 0:       //硬い地盤
                                    // Here the scale is textBox1 × 0.2. For example, 0.85 becomes
                                    // 0.17.
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 1:       //普通の地盤
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 2:       //軟らかい地盤
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    break;
                            }
                        }
                        else                               //Y方向
                        {
                            switch (soil.SelectedIndex)     //地盤の別
                            {
                                case 0:       //硬い地盤
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 1:       //普通の地盤
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 2:       //軟らかい地盤
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    break;
                            }
                        }
                        sw_load2.Close();
                        break;
                }
                // Points the launch at the default1.ini just written, so this run never falls back
                // to the default below.
                default1 = Application.StartupPath + "\\default1.ini";
            }
            else
            {
                //default1.iniファイルの作成
                {
                    // Recorded waves: default1.ini is edited in the same way as above. The only
                    // difference is the first field, which comes from the time box.
                    StreamReader sr_default = new StreamReader(Application.StartupPath + "\\default1.ini", Encoding.Default);
                    int n = 0;
                    text[0] = sr_default.ReadLine();
                    // The first field becomes the time box value × 100000, so 30 gives 3000000.
                    // int.Parse rejects input with a decimal point, such as 30.5.
                    text[0] = (int.Parse(time.Text) * 100000).ToString() + "," + text[0].Split(',')[1] + "," + text[0].Split(',')[2];
                    text[1] = sr_default.ReadLine();
                    n = 1;
                    if (checkBox3.Checked)       //脚部フリー
                    {
                        while (sr_default.Peek() > -1)
                        {
                            n = n + 1;
                            text[n] = sr_default.ReadLine();
                        }
                        if (text[1].Split(',').Length == 8)     //新ケースファイルの場合
                        {
                            text[1] = text[1].Split(',')[0] + "," + text[1].Split(',')[1] + "," + text[1].Split(',')[2] + "," + text[1].Split(',')[3] + "," + text[1].Split(',')[4] + "," + text[1].Split(',')[5] + "," + text[1].Split(',')[6] + "," + text[1].Split(',')[7] + "," + "5.3";
                            text[2] = "1," + textBox2.Text + "," + textBox3.Text;
                            if (n <= 1) n = 2;
                        }
                        else                                    //旧ケースファイル
                        {
                            text[2] = "1," + textBox2.Text + "," + textBox3.Text;
                        }
                    }
                    else
                    {
                        while (sr_default.Peek() > -1)
                        {
                            n = n + 1;
                            text[n] = sr_default.ReadLine();
                        }
                        if (n >= 2)
                        {
                            if (int.Parse(text[2].Split(',')[0]) == 1)
                            {
                                text[2] = "0," + textBox2.Text + "," + textBox3.Text;
                            }
                        }
                    }
                    sr_default.Close();
                    StreamWriter sw_default1 = new StreamWriter(Application.StartupPath + "\\default1.ini", false, Encoding.Default);
                    for (int i = 0; i <= n; i++)
                    {
                        sw_default1.WriteLine(text[i]);
                    }
                    sw_default1.Close();
                }
                //load.csvの作成
                StreamWriter sw_load = new StreamWriter(Application.StartupPath + "\\load.csv", false, Encoding.Default);

                // The path is StartupPath with its last 7 characters removed, then \studio\wave\,
                // then the stored load_x entry. The opening quote here and the quote stored in
                // load_x enclose the file name. The scale is textBox1 × phase_x; for example, 2 ×
                // 0.5 gives 1.
                sw_load.Write("1,\"" + Application.StartupPath.Remove(Application.StartupPath.Length - 7, 7) + "\\studio\\wave\\" + load_x[wave.SelectedIndex - 2] + ",{0}\r\n", double.Parse(textBox1.Text) * phase_x[wave.SelectedIndex - 2]);
                sw_load.Write("1,\"" + Application.StartupPath.Remove(Application.StartupPath.Length - 7, 7) + "\\studio\\wave\\" + load_y[wave.SelectedIndex - 2] + ",{0}\r\n", double.Parse(textBox1.Text) * phase_y[wave.SelectedIndex - 2]);
                sw_load.Write("1,\"" + Application.StartupPath.Remove(Application.StartupPath.Length - 7, 7) + "\\studio\\wave\\" + load_z[wave.SelectedIndex - 2] + ",{0}\r\n", double.Parse(textBox1.Text) * phase_z[wave.SelectedIndex - 2]);

                sw_load.Close();
                default1 = Application.StartupPath + "\\default1.ini";
            }

            // Fills only empty paths, so values already present in the static fields are kept.
            if (model == "")
                model = Application.StartupPath + "\\test.mod";
            if (parm == "")
                parm = Application.StartupPath + "\\parm.csv";
            if (load == "")
                load = Application.StartupPath + "\\load.csv";
            if (trj == "")
                trj = Application.StartupPath + "\\out.trj";
            if (dataout == "")
                dataout = Application.StartupPath + "\\dataout.csv";
            if (default1 == "")
                default1 = Application.StartupPath + "\\default1.ini";

            //計算実行
            string para = "";
            // Unchecked starts calc_1.exe with -t and the model path. Checked starts calc_2.exe
            // with the same arguments except -t.
            if (!checkBox1.Checked)
            {
                para = "-t \"" + model + "\" -o \"" + trj + "\" -p \"" + parm + "\" -d \"" + dataout + "\" -i \"" + default1 + "\" -df 1";
                // -g is followed by a count and then eight values per index f. These are four
                // integer element indices and four squared distances with three decimals, e.g. "12
                // 15 12 9 0.250 0.000 0.250 1.000".
                para += " -g " + mw.floor_number.ToString();
                for (int i = 1; i <= mw.floor_number; i++)
                {
                    para += " " + x1[i].ToString() + " " + x2[i].ToString() + " " + y1[i].ToString() + " " + y2[i].ToString() + " " + dx1[i].ToString("F3") + " " + dx2[i].ToString("F3") + " " + dy1[i].ToString("F3") + " " + dy2[i].ToString("F3");
                }
                // Process.Start returns as soon as the process starts. This form stays open
                // afterwards, unlike the pushover button.
                System.Diagnostics.Process.Start(Application.StartupPath + "\\calc_1.exe", para);
            }
            else
            {
                para = "-o \"" + trj + "\" -p \"" + parm + "\" -d \"" + dataout + "\" -i \"" + default1 + "\" -df 1";
                para += " -g " + mw.floor_number.ToString();
                for (int i = 1; i <= mw.floor_number; i++)
                {
                    para += " " + x1[i].ToString() + " " + x2[i].ToString() + " " + y1[i].ToString() + " " + y2[i].ToString() + " " + dx1[i].ToString("F3") + " " + dx2[i].ToString("F3") + " " + dy1[i].ToString("F3") + " " + dy2[i].ToString("F3");
                }
                System.Diagnostics.Process.Start(Application.StartupPath + "\\calc_2.exe", para);
            }
        }


        //地震（模擬地震動）
        private void wave_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices 0 and 1 show the soil and direction pickers and hide the time box. Any other
            // index, including -1, does the reverse.
            switch (wave.SelectedIndex)
            {
                case 0:
                case 1:
                    soil.Visible = true;
                    soil_label.Visible = true;
                    direction.Visible = true;
                    direction_label.Visible = true;
                    time.Visible = false;
                    time1.Visible = false;
                    time2.Visible = false;
                    // Presets the scale by mw.floor_number: 1→0.8, 2→0.85, 3→0.9, 4→0.95, anything
                    // else→1. This overwrites whatever the user typed.
                    switch (mw.floor_number)
                    {
                        case 1:
                            textBox1.Text = "0.8";
                            break;
                        case 2:
                            textBox1.Text = "0.85";
                            break;
                        case 3:
                            textBox1.Text = "0.9";
                            break;
                        case 4:
                            textBox1.Text = "0.95";
                            break;
                        default:
                            textBox1.Text = "1";
                            break;
                    }
                    break;

                default:
                    soil.Visible = false;
                    soil_label.Visible = false;
                    direction.Visible = false;
                    direction_label.Visible = false;
                    time.Visible = true;
                    time1.Visible = true;
                    time2.Visible = true;
                    // Every recorded wave resets the scale to 1.
                    textBox1.Text = "1";
                    break;

            }
        }



        //初期読み込み
        private void calc_Load(object sender, EventArgs e)
        {
            //載っているコントロールとかの初期設定

            soil.SelectedIndex = 0;
            direction.SelectedIndex = 0;
            wave.SelectedIndex = 0;
            comboBox1.SelectedIndex = 0;
            push_direction.SelectedIndex = 0;
            // Shows the mw.w_floor entry at index mw.floor_number as the height used by the
            // pushover Ai formula.
            h_value.Text = mw.w_floor[mw.floor_number].ToString();
            // The relative path "wave" resolves against the current working directory, not
            // StartupPath. The search includes subfolders and matches file names that start with
            // "load_".
            string[] loads = Directory.GetFiles("wave", "load_*", SearchOption.AllDirectories);
            load_N = loads.Length;

            // The two built-in entries are re-added first, so recorded file i ends up at wave
            // index i+2.
            wave.Items.Clear();
            wave.Items.Add("極稀地震");
            wave.Items.Add("稀地震");
            for (int i = 0; i < load_N; i++)
            {
                // Each file needs at least three lines, each with at least five comma-separated
                // fields; field 4 must parse as a double.
                StreamReader sr = new StreamReader(loads[i], Encoding.Default);
                load_x[i] = sr.ReadLine();
                phase_x[i] = double.Parse(load_x[i].Split(',')[4]);
                // For example, the line "1,f.csv,100,1,0.5" gives phase 0.5 and the stored entry
                // f.csv",100,1.
                load_x[i] = load_x[i].Split(',')[1] + "\"," + load_x[i].Split(',')[2] + "," + load_x[i].Split(',')[3];
                load_y[i] = sr.ReadLine();
                phase_y[i] = double.Parse(load_y[i].Split(',')[4]);
                load_y[i] = load_y[i].Split(',')[1] + "\"," + load_y[i].Split(',')[2] + "," + load_y[i].Split(',')[3];
                load_z[i] = sr.ReadLine();
                phase_z[i] = double.Parse(load_z[i].Split(',')[4]);
                load_z[i] = load_z[i].Split(',')[1] + "\"," + load_z[i].Split(',')[2] + "," + load_z[i].Split(',')[3];
                sr.Close();
                // Drops the first 10 characters of the returned path and keeps the text before the
                // first '.' as the list name, so a name containing a dot is cut at that dot.
                load_name[i] = loads[i].Remove(0, 10);
                load_name[i] = load_name[i].Split('.')[0];
                wave.Items.Add(load_name[i]);
            }
            // After Clear the index is -1, so setting it to 0 raises wave_SelectedIndexChanged.
            // That handler presets textBox1 from mw.floor_number.
            wave.SelectedIndex = 0;

            mw.wall_capacity(Application.StartupPath + "\\壁倍率定義.csv");
            // For each f, four nearest-candidate searches run over k from 1 to mw.EleInc. Only
            // candidates with mw.z[k] within 0.01 of mw.w_floor[f] count. x1 and x2 require
            // mw.y[k]−mw.Gy[f] at or above −0.001, or at or below 0.001; y1 and y2 apply the same
            // test to mw.x[k]−mw.Gx[f].
            for (int f = 1; f <= mw.floor_number; f++)
            {
                // A reset to 0 and 1000 for every f means each search starts fresh.
                x1[f] = 0;x2[f]=0;y1[f]=0;y2[f]=0;
                dx1[f] = 1000;
                dx2[f] = 1000;
                dy1[f] = 1000;
                dy2[f] = 1000;

                for (int k = 1; k <= mw.EleInc; k++)
                {
                    // Uses the squared distance in the x–y plane from (mw.x[k], mw.y[k]) to
                    // (mw.Gx[f], mw.Gy[f]). For example, with Gx=2, Gy=3 and a candidate at (2.5,
                    // 3), the value is 0.25; the y difference is 0, so the candidate also
                    // qualifies for x2. Because the test is strict <, the first k wins a tie.
                    if ((mw.x[k] - mw.Gx[f]) * (mw.x[k] - mw.Gx[f]) + (mw.y[k] - mw.Gy[f]) * (mw.y[k] - mw.Gy[f]) < dx1[f] && Math.Abs(mw.z[k] - mw.w_floor[f]) < 0.01 && mw.y[k] - mw.Gy[f] >= -0.001)
                    {
                        dx1[f] = (mw.x[k] - mw.Gx[f]) * (mw.x[k] - mw.Gx[f]) + (mw.y[k] - mw.Gy[f]) * (mw.y[k] - mw.Gy[f]);
                        x1[f] = k;
                    }
                    if ((mw.x[k] - mw.Gx[f]) * (mw.x[k] - mw.Gx[f]) + (mw.y[k] - mw.Gy[f]) * (mw.y[k] - mw.Gy[f]) < dx2[f] && Math.Abs(mw.z[k] - mw.w_floor[f]) < 0.01 && mw.y[k] - mw.Gy[f] <= 0.001)
                    {
                        dx2[f] = (mw.x[k] - mw.Gx[f]) * (mw.x[k] - mw.Gx[f]) + (mw.y[k] - mw.Gy[f]) * (mw.y[k] - mw.Gy[f]);
                        x2[f] = k;
                    }
                    if ((mw.x[k] - mw.Gx[f]) * (mw.x[k] - mw.Gx[f]) + (mw.y[k] - mw.Gy[f]) * (mw.y[k] - mw.Gy[f]) < dy1[f] && Math.Abs(mw.z[k] - mw.w_floor[f]) < 0.01 && mw.x[k] - mw.Gx[f] >= -0.001)
                    {
                        dy1[f] = (mw.x[k] - mw.Gx[f]) * (mw.x[k] - mw.Gx[f]) + (mw.y[k] - mw.Gy[f]) * (mw.y[k] - mw.Gy[f]);
                        y1[f] = k;
                    }
                    if ((mw.x[k] - mw.Gx[f]) * (mw.x[k] - mw.Gx[f]) + (mw.y[k] - mw.Gy[f]) * (mw.y[k] - mw.Gy[f]) < dy2[f] && Math.Abs(mw.z[k] - mw.w_floor[f]) < 0.01 && mw.x[k] - mw.Gx[f] <= 0.001)
                    {
                        dy2[f] = (mw.x[k] - mw.Gx[f]) * (mw.x[k] - mw.Gx[f]) + (mw.y[k] - mw.Gy[f]) * (mw.y[k] - mw.Gy[f]);
                        y2[f] = k;
                    }
                }
            }
            // A second pass runs only after every index has been searched. It checks whether dx1,
            // dx2 or dy1 came out exactly 0.
            for (int f = 1; f <= mw.floor_number; f++)
            {
                if (dx1[f] == 0 || dx2[f] == 0 || dy1[f] == 0 || dy1[f] == 0)
                {
                    MessageBox.Show("重心の正確な座標を特定できなかったため近傍の節点を重心位置として計算します");
                    // Resetting d here keeps one index's fallback search from limiting the next
                    // one.
                    d = 1000;
                    for (int k = 1; k <= mw.EleInc; k++)
                    {
                        // This search has no level filter. It adds the squared z difference to
                        // mw.w_floor[f], so candidates on any level count.
                        if ((mw.x[k] - mw.Gx[f]) * (mw.x[k] - mw.Gx[f]) + (mw.y[k] - mw.Gy[f]) * (mw.y[k] - mw.Gy[f]) + (mw.z[k] - mw.w_floor[f]) * (mw.z[k] - mw.w_floor[f]) < d)
                        {
                            d = (mw.x[k] - mw.Gx[f]) * (mw.x[k] - mw.Gx[f]) + (mw.y[k] - mw.Gy[f]) * (mw.y[k] - mw.Gy[f]) + (mw.z[k] - mw.w_floor[f]) * (mw.z[k] - mw.w_floor[f]);
                            di = k;
                        }
                    }
                    // The single closest k goes into all four slots, with distances 0, and this is
                    // what the command line passes for that index.
                    x1[f] = di; x2[f] = di; y1[f] = di; y2[f] = di;
                    dx1[f] = 0; dx2[f] = 0; dy1[f] = 0; dy2[f] = 0;
                }
            }
        }

        //入出力設定
        private void button1_Click(object sender, EventArgs e)
        {
            // Opens a new file_name instance through Show and then returns.
            file_name f = new file_name();
            f.Show();
        }

        //キャンセル
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        //計算開始（試計算）
        private void button3_Click(object sender, EventArgs e)
        {
            // Holds the lines of default1.ini for the recorded-wave branch of the trial run.
            string[] text = new string[1000];

            //計算を開始しますか？
            DialogResult result = MessageBox.Show("試計算を開始しますか？",
            "計算開始",
            MessageBoxButtons.OKCancel,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button2);

            if (result == DialogResult.Cancel)
            {
                return;
            }
            // For the built-in waves the trial writes only load.csv. default1.ini keeps the first
            // field from the last run that edited it.
            if (wave.SelectedIndex < 2)        //模擬地震動
            {
                switch (wave.SelectedIndex)
                {
                    case 0:       //極稀地震XY同方向
                        //load.csvの作成
                        StreamWriter sw_load = new StreamWriter(Application.StartupPath + "\\load.csv", false, Encoding.Default);
                        if (direction.SelectedIndex == 0)   //X方向
                        {
                            switch (soil.SelectedIndex)     //地盤の別
                            {
                                case 0:       //硬い地盤
                                    // Writes the same rows as the full time-history run for the
                                    // same selections.
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 1:       //普通の地盤
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 2:       //軟らかい地盤
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    break;
                            }

                        }
                        else                               //Y方向
                        {
                            switch (soil.SelectedIndex)     //地盤の別
                            {
                                case 0:       //硬い地盤
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 1:       //普通の地盤
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 2:       //軟らかい地盤
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text));
                                    sw_load.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    break;
                            }
                        }
                        sw_load.Close();
                        break;

                    case 1:       //稀地震XY同方向
                        //load.csvの作成
                        StreamWriter sw_load2 = new StreamWriter(Application.StartupPath + "\\load.csv", false, Encoding.Default);
                        if (direction.SelectedIndex == 0)   //X方向
                        {
                            switch (soil.SelectedIndex)     //地盤の別
                            {
                                case 0:       //硬い地盤
                                    // The 0.2 factor matches the full run, e.g. scale 1 becomes
                                    // 0.2.
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 1:       //普通の地盤
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 2:       //軟らかい地盤
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    break;
                            }
                        }
                        else                               //Y方向
                        {
                            switch (soil.SelectedIndex)     //地盤の別
                            {
                                case 0:       //硬い地盤
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL1_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 1:       //普通の地盤
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL2_d.csv, 100, 1, 0\r\n");
                                    break;
                                case 2:       //軟らかい地盤
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, {0}\r\n", double.Parse(textBox1.Text) * 0.2);
                                    sw_load2.Write("1, BSL3_d.csv, 100, 1, 0\r\n");
                                    break;
                            }
                        }
                        sw_load2.Close();
                        break;
                }
            }
            else
            {
                //default.iniファイルの作成
                StreamReader sr_default = new StreamReader(Application.StartupPath + "\\default1.ini", Encoding.Default);
                int n = 0;
                text[0] = sr_default.ReadLine();
                text[0] = (int.Parse(time.Text) * 100000).ToString() + "," + text[0].Split(',')[1] + "," + text[0].Split(',')[2];

                // n starts at 0 here and counts every line after the first, so text[1..n] holds
                // the rest of the file.
                while (sr_default.Peek() > -1)
                {
                    n = n + 1;
                    text[n] = sr_default.ReadLine();
                }
                sr_default.Close();

                StreamWriter sw_default1 = new StreamWriter(Application.StartupPath + "\\default1.ini", false, Encoding.Default);

                for (int i = 0; i <= n; i++)
                {
                    sw_default1.WriteLine(text[i]);
                }
                sw_default1.Close();

                //load.csvの作成
                StreamWriter sw_load = new StreamWriter(Application.StartupPath + "\\load.csv", false, Encoding.Default);

                // Unlike the full run, the scale is textBox1 alone, without the phase factor.
                sw_load.Write("1,\"" + Application.StartupPath.Remove(Application.StartupPath.Length - 7, 7) + "\\studio\\wave\\" + load_x[wave.SelectedIndex - 2] + ",{0}\r\n", double.Parse(textBox1.Text));
                sw_load.Write("1,\"" + Application.StartupPath.Remove(Application.StartupPath.Length - 7, 7) + "\\studio\\wave\\" + load_y[wave.SelectedIndex - 2] + ",{0}\r\n", double.Parse(textBox1.Text));
                sw_load.Write("1,\"" + Application.StartupPath.Remove(Application.StartupPath.Length - 7, 7) + "\\studio\\wave\\" + load_z[wave.SelectedIndex - 2] + ",{0}\r\n", double.Parse(textBox1.Text));

                sw_load.Close();
                default1 = Application.StartupPath + "\\default1.ini";
            }
            if (model == "")
                model = Application.StartupPath + "\\test.mod";
            if (parm == "")
                parm = Application.StartupPath + "\\parm.csv";
            if (load == "")
                load = Application.StartupPath + "\\load.csv";
            if (trj == "")
                trj = Application.StartupPath + "\\out.trj";
            if (dataout == "")
                dataout = Application.StartupPath + "\\dataout.csv";
            // When default1 is empty the fallback here is default.ini. The launch below always
            // starts calc_1.exe with -calc 1 and no -g list, whatever checkBox1 says.
            if (default1 == "")
                default1 = Application.StartupPath + "\\default.ini";

            //計算実行

            System.Diagnostics.Process.Start(Application.StartupPath + "\\calc_1.exe", "-t \"" + model + "\" -o \"" + trj + "\" -p \"" + parm + "\" -d \"" + dataout + "\" -i \"" + default1 + "\" -df 1 -calc 1");
        }


        //計算開始（プッシュオーバー）
        private void button4_Click(object sender, EventArgs e)
        {
            // Only indices 2 to mw.floor_number are filled and written.
            double[] Ai = new double[100];
            string[] text = new string[1000];


            //計算を開始しますか？
            DialogResult result = MessageBox.Show("計算を開始しますか？（数十分かかる場合があります）",
            "計算開始",
            MessageBoxButtons.OKCancel,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button2);

            if (result == DialogResult.Cancel)
            {
                return;
            }
            // ld comes from the drift box (default 0.5). lp comes from the hidden box (default
            // 80); it is still parsed and passed even though it is not shown.
            double ld = double.Parse(textBox4.Text);
            double lp = double.Parse(textBox5.Text);
            // h feeds the Ai formula below, e.g. the default 5.8.
            double h = double.Parse(h_value.Text);


            //default.iniファイルの作成
            StreamReader sr_default = new StreamReader(Application.StartupPath + "\\default1.ini", Encoding.Default);
            int n = 0;
            text[0] = sr_default.ReadLine();
            // The first field becomes the calculation-time box × 100000, so the default 30 gives
            // 3000000.
            text[0] = (int.Parse(textBox7.Text) * 100000).ToString() + "," + text[0].Split(',')[1] + "," + text[0].Split(',')[2];

            text[1] = sr_default.ReadLine();
            n = 1;
            while (sr_default.Peek() > -1)
            {
                n = n + 1;
                text[n] = sr_default.ReadLine();
            }
            //データがx方向のみしかない旧データの場合
            if (n >= 2)
            {
                // checkBox3 is not consulted here, so a friction flag of 1 is always reset to 0
                // before a pushover run.
                if (int.Parse(text[2].Split(',')[0]) == 1)
                {
                    text[2] = "0," + textBox2.Text + "," + textBox3.Text;
                }
            }
            sr_default.Close();

            StreamWriter sw_default1 = new StreamWriter(Application.StartupPath + "\\default1.ini", false, Encoding.Default);

            for (int i = 0; i <= n; i++)
            {
                sw_default1.WriteLine(text[i]);
            }
            sw_default1.Close();

            //load.csvの作成
            //Ai分布
            if (comboBox1.SelectedIndex == 0)
            {
                //load.csv
                StreamWriter sw_load = new StreamWriter(Application.StartupPath + "\\load.csv", false, Encoding.Default);
                // The row of the chosen direction gets type 6 and names ai.csv. The other two rows
                // get "3, 0, 0, 0, 0".
                if (push_direction.SelectedIndex == 0)
                {
                    sw_load.Write("6, ai.csv, 0, 0, 0\r\n");
                    sw_load.Write("3, 0, 0, 0, 0\r\n");
                    sw_load.Write("3, 0, 0, 0, 0\r\n");
                }
                else
                {
                    sw_load.Write("3, 0, 0, 0, 0\r\n");
                    sw_load.Write("6, ai.csv, 0, 0, 0\r\n");
                    sw_load.Write("3, 0, 0, 0, 0\r\n");
                }
                sw_load.Close();

                //ai.csv
                StreamWriter sw_ai = new StreamWriter(Application.StartupPath + "\\ai.csv", false, Encoding.Default);
                sw_ai.Write(mw.floor_number.ToString() + "\r\n");
                for (int f = 1; f <= mw.floor_number; f++)
                {
                    sw_ai.Write(mw.w_floor[f] + ",");
                }
                sw_ai.Write("\r\n");
                sw_ai.Write(speed.Text);
                for (int k = 2; k <= mw.floor_number; k++)
                {
                    // R1 sums mw.w_weight over all indices. R2 sums from k to the top, with the k
                    // term added after the loop, so R2/R1 is the share of the total at and above
                    // k.
                    double R1 = 0;
                    double R2 = 0;
                    for (int i = 1; i <= mw.floor_number; i++)
                    {
                        R1 += mw.w_weight[i];
                    }
                    for (int i = k + 1; i <= mw.floor_number; i++)
                    {
                        R2 += mw.w_weight[i];
                    }
                    R2 = R2 + mw.w_weight[k];

                    // Ai = 1 + (1/√α − α)·0.06h/(1+0.09h), where α = R2/R1. For example, two equal
                    // weights give α = 0.5, and h = 5.8 gives 0.9142 × 0.348/1.522 ≈ 0.209, so Ai
                    // ≈ 1.209.
                    Ai[k] = 1 + (1 / Math.Sqrt((R2 / R1)) - (R2 / R1)) * 2 * 0.03 * h / (1 + 0.09 * h);
                    sw_ai.Write("," + Ai[k]);
                }
                sw_ai.Close();

            }
            //等価な水平横G
            else if (comboBox1.SelectedIndex == 1)
            {
                //load.csv
                StreamWriter sw_load = new StreamWriter(Application.StartupPath + "\\load.csv", false, Encoding.Default);
                // The speed value goes in the fifth field of the chosen direction's row. If
                // comboBox1 has no selection, neither branch runs and load.csv keeps its previous
                // contents.
                if (push_direction.SelectedIndex == 0)
                {
                    sw_load.Write("3, 0, 0, 0, {0}\r\n", double.Parse(speed.Text));
                    sw_load.Write("3, 0, 0, 0, 0\r\n");
                    sw_load.Write("3, 0, 0, 0, 0\r\n");
                }
                else
                {
                    sw_load.Write("3, 0, 0, 0, 0\r\n");
                    sw_load.Write("3, 0, 0, 0, {0}\r\n", double.Parse(speed.Text));
                    sw_load.Write("3, 0, 0, 0, 0\r\n");
                }
                sw_load.Close();
            }

            // Path defaults, as in the time-history run.
            if (model == "")
                model = Application.StartupPath + "\\test.mod";
            if (parm == "")
                parm = Application.StartupPath + "\\parm.csv";
            if (load == "")
                load = Application.StartupPath + "\\load.csv";
            if (trj == "")
                trj = Application.StartupPath + "\\out.trj";
            if (dataout == "")
                dataout = Application.StartupPath + "\\dataout.csv";
            if (default1 == "")
                default1 = Application.StartupPath + "\\default1.ini";

            //計算実行
            string para = "";
            if (!checkBox1.Checked)
            {
                // ld and lp are written with five decimals, e.g. 0.5 becomes 0.50000. Double
                // quotes are stripped from the rest-time box before it is wrapped in quotes for
                // -is. This command line has no -df flag.
                para = "-t \"" + model + "\" -o \"" + trj + "\" -p \"" + parm + "\" -d \"" + dataout + "\" -i \"" + default1 + "\" -ld " + ld.ToString("F5") + " -lp " + lp.ToString("F5") + " -is \"" + textBox6.Text.Replace("\"", "") + "\"";
                para += " -g " + mw.floor_number.ToString();
                for (int i = 1; i <= mw.floor_number; i++)
                {
                    para += " " + x1[i].ToString() + " " + x2[i].ToString() + " " + y1[i].ToString() + " " + y2[i].ToString() + " " + dx1[i].ToString("F3") + " " + dx2[i].ToString("F3") + " " + dy1[i].ToString("F3") + " " + dy2[i].ToString("F3");
                }
                System.Diagnostics.Process.Start(Application.StartupPath + "\\calc_1.exe", para);
            }
            else
            {
                // The calc_2.exe command omits both -t and -is.
                para = "-o \"" + trj + "\" -p \"" + parm + "\" -d \"" + dataout + "\" -i \"" + default1 + "\" -ld " + ld.ToString("F5") + " -lp " + lp.ToString("F5");
                para += " -g " + mw.floor_number.ToString();
                for (int i = 1; i <= mw.floor_number; i++)
                {
                    para += " " + x1[i].ToString() + " " + x2[i].ToString() + " " + y1[i].ToString() + " " + y2[i].ToString() + " " + dx1[i].ToString("F3") + " " + dx2[i].ToString("F3") + " " + dy1[i].ToString("F3") + " " + dy2[i].ToString("F3");
                }
                System.Diagnostics.Process.Start(Application.StartupPath + "\\calc_2.exe", para);
            }
            // The form closes once the process has started.
            Close();
        }

        //プッシュオーバー：入出力設定
        private void button7_Click(object sender, EventArgs e)
        {
            // Same as the time-history settings button: opens a new file_name instance through
            // Show.
            file_name f = new file_name();
            f.Show();
        }

        //計算設定：キャンセル
        private void button6_Click(object sender, EventArgs e)
        {
            Close();
        }

        //試計算
        private void button5_Click(object sender, EventArgs e)
        {
            //計算を開始しますか？
            DialogResult result = MessageBox.Show("試計算を開始しますか？",
            "計算開始",
            MessageBoxButtons.OKCancel,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button2);

            if (result == DialogResult.Cancel)
            {
                return;
            }
            // The trial pushover always writes the uniform-G rows, whatever comboBox1 says. It
            // leaves default1.ini unchanged.
            StreamWriter sw_load = new StreamWriter(Application.StartupPath + "\\load.csv", false, Encoding.Default);
            if (push_direction.SelectedIndex == 0)
            {
                sw_load.Write("3, 0, 0, 0, {0}\r\n", double.Parse(speed.Text));
                sw_load.Write("3, 0, 0, 0, 0\r\n");
                sw_load.Write("3, 0, 0, 0, 0\r\n");
            }
            else
            {
                sw_load.Write("3, 0, 0, 0, 0\r\n");
                sw_load.Write("3, 0, 0, 0, {0}\r\n", double.Parse(speed.Text));
                sw_load.Write("3, 0, 0, 0, 0\r\n");
            }
            sw_load.Close();

            if (model == "")
                model = Application.StartupPath + "\\test.mod";
            if (parm == "")
                parm = Application.StartupPath + "\\parm.csv";
            if (load == "")
                load = Application.StartupPath + "\\load.csv";
            if (trj == "")
                trj = Application.StartupPath + "\\out.trj";
            if (dataout == "")
                dataout = Application.StartupPath + "\\dataout.csv";
            // With default1 empty, the fallback is default.ini. The launch passes -df 1 and -calc
            // 1 and no -g list.
            if (default1 == "")
                default1 = Application.StartupPath + "\\default.ini";

            //計算実行

            System.Diagnostics.Process.Start(Application.StartupPath + "\\calc_1.exe", "-t \"" + model + "\" -o \"" + trj + "\" -p \"" + parm + "\" -d \"" + dataout + "\" -i \"" + default1 + "\" -df 1 -calc 1");
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            // Only visibility changes here. The friction boxes are still read by the runs while
            // hidden: cleared, a flag of 1 is reset to 0 using them.
            if (checkBox3.Checked)
            {
                label8.Visible = true;
                label9.Visible = true;
                textBox2.Visible = true;
                textBox3.Visible = true;
            }
            else
            {
                label8.Visible = false;
                label9.Visible = false;
                textBox2.Visible = false;
                textBox3.Visible = false;
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex == 0)
            {
                label6.Text = "kN/sec";
                speed.Text = "10";
            }
            else
            {
                label6.Text = "g/sec";
                speed.Text = "0.1";
            }
        }
    }

}
