/*
 * Reads a structural frame model from a CADIF-style XML file and turns its posts and horizontal
 * members into node and spring arrays held on mw, then writes them to frame1.csv in the startup
 * folder. Floor levels, the grid module and the grid origin are read first, because every later
 * filter and snapping step compares member coordinates against them. Posts are processed before
 * horizontal members. The counters column_eleinc and column_sprinc mark where the post entries
 * end, and the adjustment and output loops rely on that order. parm.csv is read once and then
 * appended to whenever a catalogued joint-hardware entry is met that is not yet listed in it.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace wallstat1
{
    public partial class input
    {
        /// <summary>
        /// Fills the mw node and spring arrays from the XML at flame_file, adjusts their positions
        /// according to the CEDXM switches, and overwrites frame1.csv. Failures from
        /// XmlDocument.Load or from any of the double.Parse and int.Parse calls are not caught
        /// here, so they reach the caller with mw already partly filled. The only failure handled
        /// locally is reading parm.csv.
        /// </summary>
        public static void xmlflm(string flame_file)
        {

            // 軸組情報(継手・仕口計算）用
            int cid = -1;
            int jid = -1;
            // floorleft is reused as a found flag: first in the parm_id duplicate search, and
            // later in the search for a beam that caps a post.
            bool floorleft = false;
            // kill is indexed by a horizontal member's position in the XML lists, and the member
            // loop reads kill[j] whether or not mod9 is on. A file with more than 10000 horizontal
            // members therefore throws IndexOutOfRangeException.
            bool[] kill = new bool[10000];
            // st and en hold the start and end xyz of beam j, and eta and kei hold those of beam
            // k, during the mod9 overlap test. They are kept in raw file units, not divided by
            // 1000.
            double[] st = new double[3];
            double[] en = new double[3];
            double[] eta = new double[3];
            double[] kei = new double[3];


            // XMLで出力された場合の処理
            XmlDocument xml = new XmlDocument();
            // Load throws on a missing or malformed file, and nothing here catches it.
            xml.Load(flame_file);
            // Every accepted member gets one unit_id, shared by its two nodes. The value starts at
            // 1 and keeps counting across posts and then beams without resetting.
            int unit_id = 1;
            // 階数
            XmlNodeList fl_n_list = xml.SelectNodes("//CADIF/物件情報/構造基準レベル");
            // Item(0) is the first level block. If the block is absent, fl_n_data is null and
            // GetAttribute throws. int.Parse also throws if 階数 is not an integer.
            XmlElement fl_n_data = (XmlElement)fl_n_list.Item(0);
            fl_n = int.Parse(fl_n_data.GetAttribute("階数"));
            // floor_number is stored one less than the level count. For example, three levels give
            // 2.
            mw.floor_number = fl_n - 1;
            int j = 0;
            // The file must contain at least fl_n レベル elements; otherwise floor_list[j] is null
            // and InnerXml throws. Each level is divided by 1000, so 2900 becomes 2.9, and stored
            // at the same index in both flr and mw.w_floor.
            while (j < fl_n)
            {
                XmlNodeList floor_list = xml.SelectNodes("//CADIF/物件情報/構造基準レベル/レベル");
                flr[j] = double.Parse(floor_list[j].InnerXml) / 1000.0;
                mw.w_floor[j] = flr[j];
                j++;
            }
            // The module comes from the first source found: the X and Y attributes of 番付間距離, then
            // the text of 基本モジュール, then a fixed 0.91.
            XmlNodeList mod_lst = xml.SelectNodes("//CADIF/入力点情報/通り芯/番付間距離");
            XmlElement mod_dat = (XmlElement)mod_lst.Item(0);
            XmlNodeList mod_lst2 = xml.SelectNodes("//CADIF/物件情報/基本モジュール");
            if (mod_dat != null)
            {
                // module_x and module_y stay in raw file units for the grid tests below, while
                // mw.module is divided by 1000. For example, X=910 gives mw.module 0.91.
                module_x = double.Parse(mod_dat.GetAttribute("X"));
                module_y = double.Parse(mod_dat.GetAttribute("Y"));
                mw.module = module_x / 1000.0;
            }
            else if (mod_lst2.Count != 0)
            {
                // Only one value is available from 基本モジュール, so it is used for both directions.
                module_x = double.Parse(mod_lst2[0].InnerXml);
                module_y = double.Parse(mod_lst2[0].InnerXml);
                mw.module = module_x / 1000.0;
            }
            else
            {
                // This fallback sets only mw.module. module_x and module_y keep whatever values
                // they already held, and the later half-module grid tests use those values.
                mw.module = 0.91;
            }
            //モジュール取得
            XmlNodeList bu_lst = xml.SelectNodes("//CADIF/入力点情報/通り芯/X番付");
            XmlElement bu_dat = (XmlElement)bu_lst.Item(0);
            // 番付け線を取得
            XmlNodeList pt_xlst = xml.SelectNodes("//CADIF/入力点情報/通り芯/X番付/座標");
            XmlNodeList pt_ylst = xml.SelectNodes("//CADIF/入力点情報/通り芯/Y番付/座標");

            xml_bx_N = 0;
            j = 0;

            while (j < pt_xlst.Count)
            {
                // Only lines that fall off the half-module pitch are kept. With mw.module 0.91 the
                // pitch is (int)455: a coordinate of 1365 leaves remainder 0 and is skipped, while
                // 1000 leaves remainder 90 and is stored as 1.0. The counter is pre-incremented,
                // so entries occupy xml_bx[1..xml_bx_N].
                if (double.Parse(pt_xlst[j].InnerXml) % ((int)(mw.module / 2 * 1000)) != 0)
                {
                    xml_bx_N++;
                    xml_bx[xml_bx_N] = double.Parse(pt_xlst[j].InnerXml) / 1000.0;
                }
                j++;
            }

            xml_by_N = 0;

            j = 0;
            while (j < pt_ylst.Count)
            {
                // Same filter for Y lines; results go into xml_by[1..xml_by_N].
                if (double.Parse(pt_ylst[j].InnerXml) % ((int)(mw.module / 2 * 1000)) != 0)
                {
                    xml_by_N++;
                    xml_by[xml_by_N] = double.Parse(pt_ylst[j].InnerXml) / 1000.0;
                }
                j++;
            }

            // The first 座標 directly under 通り芯 supplies the grid origin. Without it the origin is
            // (0,0).
            XmlNodeList st_lst = xml.SelectNodes("//CADIF/入力点情報/通り芯/座標");
            XmlElement st_dat = (XmlElement)st_lst.Item(0);

            if (st_dat != null)
            {
                // 点 is expected as "x,y". Both values stay in raw file units, matching module_x
                // and module_y in the grid tests. A value with no comma makes ss_start_2[1] throw.
                string ss_start = st_dat.GetAttribute("点");
                string[] ss_start_2 = ss_start.Split(',');
                start_x = double.Parse(ss_start_2[0]);
                start_y = double.Parse(ss_start_2[1]);
            }
            else
            {
                start_x = 0;
                start_y = 0;
            }

            // The existence check and the read below both use the startup folder.
            if (!File.Exists(Application.StartupPath + "\\parm.csv"))
            {
                //開くファイルが存在しない時
                MessageBox.Show("起動したフォルダにparm.csvがみつかりません");
            }
            else
            {
                // A missing parm.csv only shows a message, and processing continues with parm_N
                // unchanged. When the file exists, parm_N is reset, and the first comma field of
                // each line is parsed as an int into parm_id[1..parm_N]. A blank or non-numeric
                // line throws inside the try, shows the error message, and leaves the IDs read so
                // far in place.
                try
                {
                    // ファイルを開く
                    StreamReader sr =
                    new StreamReader(Application.StartupPath + "\\parm.csv", Encoding.Default);
                    // parm_id is consulted later so that each hardware parameter ID is appended to
                    // parm.csv at most once.
                    mw.parm_N = 0;
                    // 最後まで繰り返す
                    while (sr.Peek() > -1)
                    {
                        // 行を読み込む
                        string line = sr.ReadLine();
                        string[] ss_parm_param = line.Split(',');
                        mw.parm_N++;
                        mw.parm_id[mw.parm_N] = int.Parse(ss_parm_param[0]);
                    }
                    sr.Close();
                }
                catch
                {
                    MessageBox.Show("parm.csvを開く際にエラーが生じました");
                }
            }
            // 柱の部材を取得
            XmlNodeList ColumnWidth_lst = xml.SelectNodes("//CADIF/構造材情報/柱材/寸法/寸法1");
            XmlNodeList ColumnHeight_lst = xml.SelectNodes("//CADIF/構造材情報/柱材/寸法/寸法2");
            //比評価用追加 2008/12/12
            XmlNodeList ColumnCenter_lst = xml.SelectNodes("//CADIF/構造材情報/柱材/配置点");
            //比評価用追加終り
            XmlNodeList ColumnTop_lst = xml.SelectNodes("//CADIF/構造材情報/柱材/上端/Z");
            XmlNodeList ColumnBottom_lst = xml.SelectNodes("//CADIF/構造材情報/柱材/下端/Z");
            XmlNodeList Column_lst_C00 = xml.SelectNodes("//CADIF/構造材情報/柱材/種類/コード");
            XmlNodeList p1_xlst = xml.SelectNodes("//CADIF/構造材情報/柱材/下端");
            XmlNodeList p2_xlst = xml.SelectNodes("//CADIF/構造材情報/柱材/上端");
            XmlNodeList p1metal_xlst = xml.SelectNodes("//CADIF/構造材情報/柱材/下端/CEDXM金物/CEDXM金物メーカー毎の金物製品コード");
            XmlNodeList p2metal_xlst = xml.SelectNodes("//CADIF/構造材情報/柱材/上端/CEDXM金物/CEDXM金物メーカー毎の金物製品コード");
            j = 0;
            // The loop runs over the shorter of the width and bottom lists. ColumnTop_lst,
            // ColumnCenter_lst and Column_lst_C00 must have at least as many entries.
            while (j < Math.Min(ColumnWidth_lst.Count, ColumnBottom_lst.Count))
            {
                // A post with an empty width, top or bottom is skipped entirely and uses no
                // unit_id.
                if (ColumnWidth_lst[j].InnerXml != "" && ColumnTop_lst[j].InnerXml != "" && ColumnBottom_lst[j].InnerXml != "")
                {
                    // 配置点 must carry 点 as "x,y" in raw file units. These are compared with start_x
                    // and module_x without scaling.
                    XmlElement pointdat = (XmlElement)ColumnCenter_lst.Item(j);
                    string SS_pos = pointdat.GetAttribute("点");
                    string[] SS_pos2 = SS_pos.Split(',');

                    // vala is the top and valb is the bottom, both divided by 1000 so they compare
                    // directly with flr.
                    var vala = double.Parse(ColumnTop_lst[j].InnerXml) / 1000.0;
                    var valb = double.Parse(ColumnBottom_lst[j].InnerXml) / 1000.0;

                    // P1Judge records that the post centre sits on a half-module grid point.
                    // P2Judge records that the top matches a floor level, and FCJudge that the
                    // bottom does.
                    var P1Judge = false;
                    var P2Judge = false;
                    var FCJudge = false;

                    if (CEDXM.mod3_1)   // 柱中心
                    {
                        // The grid is tested at start plus l and k half-modules, for l and k from
                        // -100 to 99, so centres further out never match. Bounds are strict, with
                        // tolerance val3. For example, with start_x 0, module_x 910 and val3 10,
                        // x=460 lies within 10 of 455 (l=1) and matches, while x=470 does not.
                        for (int l = -100; l < 100; l++)
                        {
                            for (int k = -100; k < 100; k++)
                            {
                                if (double.Parse(SS_pos2[0]) > start_x + module_x / 2 * l - CEDXM.val3 && double.Parse(SS_pos2[0]) < start_x + module_x / 2 * l + CEDXM.val3 && double.Parse(SS_pos2[1]) > start_y + module_y / 2 * k - CEDXM.val3 && double.Parse(SS_pos2[1]) < start_y + module_y / 2 * k + CEDXM.val3)
                                { P1Judge = true; }
                            }
                        }
                    }

                    //階高丸め判定
                    if (CEDXM.mod4_1)
                    {
                        // The tolerance is val4/1000, matching the scale of flr. Any level within
                        // it sets the flag.
                        for (int l = 0; l < fl_n; l++)
                        {
                            if (vala > flr[l] - CEDXM.val4 / 1000 && vala < flr[l] + CEDXM.val4 / 1000)
                            {
                                P2Judge = true;
                            }
                        }
                        for (int l = 0; l < fl_n; l++)
                        {
                            if (valb > flr[l] - CEDXM.val4 / 1000 && valb < flr[l] + CEDXM.val4 / 1000)
                            {
                                FCJudge = true;
                            }
                        }
                    }

                    // Only these type codes are treated as posts for the frame. Any other code,
                    // including an empty one, is dropped unless mod11 is set.
                    var ColumnR = Column_lst_C00[j].InnerXml == "1" || Column_lst_C00[j].InnerXml == "2" || Column_lst_C00[j].InnerXml == "3" || Column_lst_C00[j].InnerXml == "4" || Column_lst_C00[j].InnerXml == "5" || Column_lst_C00[j].InnerXml == "6" || Column_lst_C00[j].InnerXml == "10" || Column_lst_C00[j].InnerXml == "15";

                    // mod11 accepts every type code for posts.
                    if (CEDXM.mod11) ColumnR = true;

                    if (ColumnR)
                    {
                        // Each check is enforced only when its switch is on. For example, with
                        // mod3_1 on and the centre off-grid, the post is skipped whatever its
                        // levels; with both mod3_1 and mod4_1 off, every typed post is accepted.
                        // "!= false" is equivalent to testing the conjunction itself.
                        if ((P1Judge || !CEDXM.mod3_1) && ((P2Judge && FCJudge) != false || !CEDXM.mod4_1))
                        {
                            // Each member adds one spring and two nodes. Node EleInc-1 is the
                            // spring's i-end (S_i) and EleInc is its j-end (S_j). Both nodes get
                            // the same section and the same plan position.
                            mw.SprInc++;
                            mw.EleInc += 2;
                            mw.UnitID[mw.EleInc - 1] = unit_id;
                            mw.UnitID[mw.EleInc] = unit_id;
                            mw.b[mw.EleInc - 1] = double.Parse(ColumnWidth_lst[j].InnerXml) / 1000.0;
                            mw.h[mw.EleInc - 1] = double.Parse(ColumnHeight_lst[j].InnerXml) / 1000.0;
                            mw.b[mw.EleInc] = double.Parse(ColumnWidth_lst[j].InnerXml) / 1000.0;
                            mw.h[mw.EleInc] = double.Parse(ColumnHeight_lst[j].InnerXml) / 1000.0;
                            mw.x[mw.EleInc - 1] = double.Parse(SS_pos2[0]) / 1000.0;
                            mw.y[mw.EleInc - 1] = double.Parse(SS_pos2[1]) / 1000.0;
                            mw.x[mw.EleInc] = double.Parse(SS_pos2[0]) / 1000.0;
                            mw.y[mw.EleInc] = double.Parse(SS_pos2[1]) / 1000.0;
                            // The branches guarantee that the i-node holds the lower z. For
                            // example, bottom 0 and top 2900 give z[i]=0 and z[j]=2.9; a post
                            // given top 0 and bottom 2900 ends up the same. Equal values take the
                            // else branch and give both nodes the same z.
                            if (double.Parse(ColumnBottom_lst[j].InnerXml) < double.Parse(ColumnTop_lst[j].InnerXml))
                            {
                                mw.z[mw.EleInc] = double.Parse(ColumnTop_lst[j].InnerXml) / 1000.0;
                                mw.z[mw.EleInc - 1] = double.Parse(ColumnBottom_lst[j].InnerXml) / 1000.0;
                                mw.S_i[mw.SprInc] = mw.EleInc - 1;
                                mw.S_j[mw.SprInc] = mw.EleInc;
                            }
                            else
                            {
                                mw.z[mw.EleInc] = double.Parse(ColumnBottom_lst[j].InnerXml) / 1000.0;
                                mw.z[mw.EleInc - 1] = double.Parse(ColumnTop_lst[j].InnerXml) / 1000.0;
                                mw.S_i[mw.SprInc] = mw.EleInc - 1;
                                mw.S_j[mw.SprInc] = mw.EleInc;
                            }
                            // typ 10 is used for posts and beams alike. Posts always get p1 and p2
                            // of 0.
                            mw.typ[mw.SprInc] = 10;
                            mw.p1[mw.SprInc] = 0;
                            mw.p2[mw.SprInc] = 0;

                            // 仕口金物ID取得 20191104

                            if (p1_xlst[j].OuterXml.Contains("金物"))
                            {
                                cid++;
                                // A post's catalogue lookup happens only when its ends differ in
                                // height by more than 0.001. A post whose two ends sit at the same
                                // height takes last_f_SParmID1 instead.
                                if (Math.Abs(mw.z[mw.EleInc] - mw.z[mw.EleInc - 1]) > 0.001) // 水平接合でないとき
                                {
                                    if (p1metal_xlst[cid].InnerXml != "")
                                    {
                                        // The product code is matched exactly against
                                        // CEDXM.connect_ID[1..connect_N]. The match at position k
                                        // becomes side parameter 20000+k; for example, k=3 gives
                                        // 20003.
                                        for (int k = 1; k <= CEDXM.connect_N; k++)
                                        {
                                            if (CEDXM.connect_ID[k] == p1metal_xlst[cid].InnerXml)
                                            {
                                                mw.Side_ParmID[mw.EleInc - 1] = 20000 + k;
                                                floorleft = false;
                                                // A linear search of parm_id decides whether this ID
                                                // is already known from parm.csv or from an earlier
                                                // member in this run.
                                                for (int l = 1; l <= mw.parm_N; l++)
                                                {
                                                    if (mw.Side_ParmID[mw.EleInc - 1] == mw.parm_id[l])
                                                    {
                                                        floorleft = true;
                                                        break;
                                                    }
                                                }
                                                if (!floorleft)
                                                {
                                                    mw.parm_N++;
                                                    mw.parm_id[mw.parm_N] = mw.Side_ParmID[mw.EleInc - 1];
                                                    // The file is opened in append mode, so existing
                                                    // rows are kept. Each row holds the ID, the constant
                                                    // 24, three slopes scaled by 1000, Dy, Dmax and Du
                                                    // divided by 1000, and the name. For example, Py 6
                                                    // and Dy 2 give a first slope of 3000. The writer is
                                                    // reopened and closed for every new ID.
                                                    StreamWriter ssJ2 = new StreamWriter(Application.StartupPath + "\\parm.csv", true, Encoding.Default);
                                                    ssJ2.Write("{0},24,{1},{2},{3},{4},{5},{6},{7}\r\n", mw.parm_id[mw.parm_N], CEDXM.connect_Py[k] / CEDXM.connect_Dy[k] * 1000, (CEDXM.connect_Pmax[k] - CEDXM.connect_Py[k]) / (CEDXM.connect_Dmax[k] - CEDXM.connect_Dy[k]) * 1000, (CEDXM.connect_Pu[k] - CEDXM.connect_Pmax[k]) / (CEDXM.connect_Du[k] - CEDXM.connect_Dmax[k]) * 1000, CEDXM.connect_Dy[k] / 1000, CEDXM.connect_Dmax[k] / 1000, CEDXM.connect_Du[k] / 1000, CEDXM.connect_Name[k]);
                                                    ssJ2.Close();
                                                }
                                                P2Judge = true;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An empty product code falls back to the current default
                                        // post side parameter.
                                        mw.Side_ParmID[mw.EleInc - 1] = mw.last_c_SParmID1;
                                    }
                                }
                                else  // フレキ
                                {
                                    mw.Side_ParmID[mw.EleInc - 1] = mw.last_f_SParmID1;
                                }
                            }
                            else   // 金物以外
                            {
                                mw.Side_ParmID[mw.EleInc - 1] = mw.last_c_SParmID1;
                            }
                            // If no catalogue entry matched, this slot keeps whatever it held
                            // before. A zero there is replaced by the post default.
                            if (mw.Side_ParmID[mw.EleInc - 1] == 0) mw.Side_ParmID[mw.EleInc - 1] = mw.last_c_SParmID1;


                            // The top end mirrors the bottom end, using jid, p2metal_xlst, and the
                            // ...SParmID2 defaults.
                            if (p2_xlst[j].OuterXml.Contains("金物"))
                            {
                                jid++;
                                if (Math.Abs(mw.z[mw.EleInc] - mw.z[mw.EleInc - 1]) > 0.001) // 水平接合でないとき
                                {
                                    if (p2metal_xlst[jid].InnerXml != "")
                                    {
                                        for (int k = 1; k <= CEDXM.connect_N; k++)
                                        {
                                            if (CEDXM.connect_ID[k] == p2metal_xlst[jid].InnerXml)
                                            {
                                                mw.Side_ParmID[mw.EleInc] = 20000 + k;
                                                floorleft = false;
                                                for (int l = 1; l <= mw.parm_N; l++)
                                                {
                                                    if (mw.Side_ParmID[mw.EleInc] == mw.parm_id[l])
                                                    {
                                                        floorleft = true;
                                                        break;
                                                    }
                                                }
                                                if (!floorleft)
                                                {
                                                    mw.parm_N++;
                                                    mw.parm_id[mw.parm_N] = mw.Side_ParmID[mw.EleInc];
                                                    StreamWriter ssJ2 = new StreamWriter(Application.StartupPath + "\\parm.csv", true, Encoding.Default);
                                                    ssJ2.Write("{0},24,{1},{2},{3},{4},{5},{6},{7}\r\n", mw.parm_id[mw.parm_N], CEDXM.connect_Py[k] / CEDXM.connect_Dy[k] * 1000, (CEDXM.connect_Pmax[k] - CEDXM.connect_Py[k]) / (CEDXM.connect_Dmax[k] - CEDXM.connect_Dy[k]) * 1000, (CEDXM.connect_Pu[k] - CEDXM.connect_Pmax[k]) / (CEDXM.connect_Du[k] - CEDXM.connect_Dmax[k]) * 1000, CEDXM.connect_Dy[k] / 1000, CEDXM.connect_Dmax[k] / 1000, CEDXM.connect_Du[k] / 1000, CEDXM.connect_Name[k]);
                                                    ssJ2.Close();
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        mw.Side_ParmID[mw.EleInc] = mw.last_c_SParmID2;
                                    }
                                }
                                else  // フレキ
                                {
                                    mw.Side_ParmID[mw.EleInc] = mw.last_f_SParmID2;
                                }
                            }
                            else   // 金物以外
                            {
                                mw.Side_ParmID[mw.EleInc] = mw.last_c_SParmID2;
                            }
                            // The spring's own parameter is the current post default, whatever
                            // hardware its ends carry.
                            mw.ParmID[mw.SprInc] = mw.last_c_ParmID;
                            if (mw.Side_ParmID[mw.EleInc] == 0) mw.Side_ParmID[mw.EleInc] = mw.last_c_SParmID2;
                            unit_id++;
                        }
                    }
                }
                j++;
            }
            // Nodes 1..column_eleinc and springs 1..column_sprinc are posts; everything after them
            // up to mw.EleInc and mw.SprInc are beams. The adjustment and output loops depend on
            // this split.
            column_eleinc = mw.EleInc;
            column_sprinc = mw.SprInc;

            // 梁の部材を取得
            XmlNodeList BeamWidth_lst = xml.SelectNodes("//CADIF/構造材情報/横架材/寸法/寸法1");
            XmlNodeList BeamHeight_lst = xml.SelectNodes("//CADIF/構造材情報/横架材/寸法/寸法2");
            XmlNodeList BeamStartPoint_lst = xml.SelectNodes("//CADIF/構造材情報/横架材/始端3D");
            XmlNodeList BeamEndPoint_lst = xml.SelectNodes("//CADIF/構造材情報/横架材/終端3D");
            XmlNodeList Beam_lst_C00 = xml.SelectNodes("//CADIF/構造材情報/横架材/種類/コード");
            XmlNodeList p3_xlst = xml.SelectNodes("//CADIF/構造材情報/横架材/始端3D/形状/コード");
            XmlNodeList p4_xlst = xml.SelectNodes("//CADIF/構造材情報/横架材/終端3D/形状/コード");

            //比評価のための接合形状比較追加2008/12/12
            XmlNodeList p3ptlst = xml.SelectNodes("//CADIF/構造材情報/横架材/始端3D");
            XmlNodeList p4ptlst = xml.SelectNodes("//CADIF/構造材情報/横架材/終端3D");
            XmlNodeList p3hslst = xml.SelectNodes("//CADIF/構造材情報/横架材/始端3D/補正値");
            XmlNodeList p4hslst = xml.SelectNodes("//CADIF/構造材情報/横架材/終端3D/補正値");

            //比評価のための接合形状比較追加終り
            XmlNodeList p3metal_xlst = xml.SelectNodes("//CADIF/構造材情報/横架材/始端3D/CEDXM金物/CEDXM金物メーカー毎の金物製品コード");
            XmlNodeList p4metal_xlst = xml.SelectNodes("//CADIF/構造材情報/横架材/終端3D/CEDXM金物/CEDXM金物メーカー毎の金物製品コード");

            // 比評価時の差し替え
            if (CEDXM.mod9)
            {
                j = 0;
                while (j < Math.Min(BeamWidth_lst.Count, BeamEndPoint_lst.Count))
                {
                    kill[j] = false;

                    XmlElement p3ptdat = (XmlElement)p3ptlst.Item(j);
                    string p3pt = p3ptdat.GetAttribute("点");
                    string[] p3pt2 = p3pt.Split(',');
                    XmlElement p4ptdat = (XmlElement)p4ptlst.Item(j);
                    string p4pt = p4ptdat.GetAttribute("点");
                    string[] p4pt2 = p4pt.Split(',');

                    // Each beam j is compared with every later beam k, so each pair is examined
                    // once.
                    int k = j + 1;
                    while (k < Math.Min(BeamWidth_lst.Count, BeamEndPoint_lst.Count))
                    {
                        XmlElement p3ptdat2 = (XmlElement)p3ptlst.Item(k);
                        string p3pt_2 = p3ptdat2.GetAttribute("点");
                        string[] p3pt2_2 = p3pt_2.Split(',');
                        XmlElement p4ptdat2 = (XmlElement)p4ptlst.Item(k);
                        string p4pt_2 = p4ptdat2.GetAttribute("点");
                        string[] p4pt2_2 = p4pt_2.Split(',');
                        for (int l = 0; l < 3; l++)
                        {
                            // Coordinates come from 点 as "x,y,z" in raw file units. Fewer than
                            // three parts throws.
                            st[l] = double.Parse(p3pt2[l]);
                            en[l] = double.Parse(p4pt2[l]);
                            eta[l] = double.Parse(p3pt2_2[l]);
                            kei[l] = double.Parse(p4pt2_2[l]);
                        }
                        // This is the Y-direction case. Beam j runs along y at constant x and z;
                        // beam k starts at the same x with z within 0.3; and j's y range lies
                        // inside k's. For example, j from y 0 to 910 and k from 0 to 1820 satisfy
                        // it.
                        if (st[0] == en[0] && st[2] == en[2] && st[0] == eta[0] && Math.Abs(st[2] - eta[2]) < 0.3 && Math.Min(st[1], en[1]) >= Math.Min(eta[1], kei[1]) && Math.Max(st[1], en[1]) <= Math.Max(eta[1], kei[1]))
                        {
                            // The comparison is on lengths along y. kill[k] is set when j is
                            // longer; otherwise kill[j] is set, which includes equal lengths. In
                            // the example, j (910) is not longer than k (1820), so kill[j] is set.
                            if (Math.Abs(st[1] - en[1]) > Math.Abs(eta[1] - kei[1]))
                            {
                                kill[k] = true;
                            }
                            else
                            {
                                kill[j] = true;
                            }
                        }
                        // The same test for beams running along x, with the roles of x and y
                        // swapped.
                        if (st[1] == en[1] && st[2] == en[2] && st[1] == eta[1] && Math.Abs(st[2] - eta[2]) < 0.3 && Math.Min(st[0], en[0]) >= Math.Min(eta[0], kei[0]) && Math.Max(st[0], en[0]) <= Math.Max(eta[0], kei[0]))
                        {
                            if (Math.Abs(st[0] - en[0]) > Math.Abs(eta[0] - kei[0]))
                            {
                                kill[k] = true;
                            }
                            else
                            {
                                kill[j] = true;
                            }
                        }
                        k++;
                    }
                    j++;
                }
            }

            // Resetting cid and jid makes the beam hardware indices start at 0 in p3metal_xlst and
            // p4metal_xlst.
            j = 0; cid = -1; jid = -1;

            while (j < Math.Min(BeamWidth_lst.Count, BeamEndPoint_lst.Count))
            {
                // A member with an empty width is skipped without using a unit_id.
                if (BeamWidth_lst[j].InnerXml.ToString() != "")
                {
                    // Unlike the post test, the code is parsed with int.Parse, so a non-integer or
                    // empty code throws instead of being rejected.
                    var BeamR = int.Parse(Beam_lst_C00[j].InnerXml) == 1 || int.Parse(Beam_lst_C00[j].InnerXml) == 2 || int.Parse(Beam_lst_C00[j].InnerXml) == 4 || int.Parse(Beam_lst_C00[j].InnerXml) == 13 || int.Parse(Beam_lst_C00[j].InnerXml) == 14 || int.Parse(Beam_lst_C00[j].InnerXml) == 5;

                    if (CEDXM.mod11) BeamR = true;

                    // Members with a width or height of 1 or less in raw units are dropped.
                    if (BeamR && double.Parse(BeamWidth_lst[j].InnerXml) > 1 && double.Parse(BeamHeight_lst[j].InnerXml) > 1)
                    {
                        XmlElement BeamSPdat = (XmlElement)BeamStartPoint_lst.Item(j);
                        string S_Bpos = BeamSPdat.GetAttribute("点");
                        string[] S_Bpos2 = S_Bpos.Split(',');
                        XmlElement BeamEPdat = (XmlElement)BeamEndPoint_lst.Item(j);
                        string S_Bpos_E = BeamEPdat.GetAttribute("点");
                        string[] S_Bpos2_E = S_Bpos_E.Split(',');

                        var P1Judge = false;
                        var P2Judge = false;
                        var FCJudge = false;

                        // Only the start point's z is compared with the floor levels, using
                        // tolerance val1/1000.
                        if (CEDXM.mod1_1)   // 階高丸め
                        {
                            for (int k = 0; k < fl_n; k++)
                            {
                                if (double.Parse(S_Bpos2[2]) / 1000 > flr[k] - CEDXM.val1 / 1000 && double.Parse(S_Bpos2[2]) / 1000 < flr[k] + CEDXM.val1 / 1000) P1Judge = true;
                            }
                        }
                        // Both ends must land on a half-module grid point within val2. P2Judge
                        // tracks the start and FCJudge the end.
                        if (CEDXM.mod2_1)   // 梁端丸め
                        {
                            for (int k = -100; k < 100; k++)
                            {
                                for (int l = -100; l < 100; l++)
                                {
                                    if (double.Parse(S_Bpos2[0]) > start_x + module_x / 2 * k - CEDXM.val2 && double.Parse(S_Bpos2[0]) < start_x + module_x / 2 * k + CEDXM.val2 && double.Parse(S_Bpos2[1]) > start_y + module_y / 2 * l - CEDXM.val2 && double.Parse(S_Bpos2[1]) < start_y + module_y / 2 * l + CEDXM.val2) P2Judge = true;
                                    if (double.Parse(S_Bpos2_E[0]) > start_x + module_x / 2 * k - CEDXM.val2 && double.Parse(S_Bpos2_E[0]) < start_x + module_x / 2 * k + CEDXM.val2 && double.Parse(S_Bpos2_E[1]) > start_y + module_y / 2 * l - CEDXM.val2 && double.Parse(S_Bpos2_E[1]) < start_y + module_y / 2 * l + CEDXM.val2) FCJudge = true;
                                }
                            }
                        }
                        // This has the same structure as the post rule: each test applies only
                        // when mod1_1 or mod2_1 is on.
                        if ((P1Judge || !CEDXM.mod1_1) && ((P2Judge && FCJudge) != false || !CEDXM.mod2_1))
                        {
                            // kill[j] is only ever set by the mod9 pass; otherwise it keeps the
                            // false it was allocated with.
                            if (!kill[j])
                            {
                                mw.SprInc++;
                                mw.EleInc += 2;
                                mw.UnitID[mw.EleInc - 1] = unit_id;
                                mw.UnitID[mw.EleInc] = unit_id;
                                mw.b[mw.EleInc - 1] = double.Parse(BeamWidth_lst[j].InnerXml) / 1000.0;
                                mw.h[mw.EleInc - 1] = double.Parse(BeamHeight_lst[j].InnerXml) / 1000.0;
                                mw.b[mw.EleInc] = double.Parse(BeamWidth_lst[j].InnerXml) / 1000.0;
                                mw.h[mw.EleInc] = double.Parse(BeamHeight_lst[j].InnerXml) / 1000.0;

                                // The start becomes the i-node when it has the smaller x, or
                                // failing that the smaller y. For example, start (1820,0) and end
                                // (0,0) satisfy neither test, so the end (0,0) becomes the i-node.
                                if (double.Parse(S_Bpos2[0]) < double.Parse(S_Bpos2_E[0]) || double.Parse(S_Bpos2[1]) < double.Parse(S_Bpos2_E[1]))
                                {
                                    mw.x[mw.EleInc - 1] = double.Parse(S_Bpos2[0]) / 1000.0;
                                    mw.y[mw.EleInc - 1] = double.Parse(S_Bpos2[1]) / 1000.0;
                                    mw.x[mw.EleInc] = double.Parse(S_Bpos2_E[0]) / 1000.0;
                                    mw.y[mw.EleInc] = double.Parse(S_Bpos2_E[1]) / 1000.0;
                                    mw.z[mw.EleInc - 1] = double.Parse(S_Bpos2[2]) / 1000.0;
                                    mw.z[mw.EleInc] = double.Parse(S_Bpos2_E[2]) / 1000.0;
                                    mw.S_i[mw.SprInc] = mw.EleInc - 1;
                                    mw.S_j[mw.SprInc] = mw.EleInc;
                                    // An indexer past the end of an XmlNodeList returns null, so a
                                    // missing shape code gives flags of 0. Shape codes 4, 5, 8 and
                                    // 9 set the flag to 1, and mod10 forces both flags to 0.
                                    if ((p3_xlst[j] != null) && (p4_xlst[j] != null) && !CEDXM.mod10)
                                    {
                                        if (p3_xlst[j].InnerXml == "4" || p3_xlst[j].InnerXml == "5" || p3_xlst[j].InnerXml == "8" || p3_xlst[j].InnerXml == "9") mw.p1[mw.SprInc] = 1; else mw.p1[mw.SprInc] = 0;
                                        if (p4_xlst[j].InnerXml == "4" || p4_xlst[j].InnerXml == "5" || p4_xlst[j].InnerXml == "8" || p4_xlst[j].InnerXml == "9") mw.p2[mw.SprInc] = 1; else mw.p2[mw.SprInc] = 0;
                                    }
                                    else
                                    {
                                        mw.p1[mw.SprInc] = 0;
                                        mw.p2[mw.SprInc] = 0;
                                    }
                                }
                                else
                                {
                                    mw.x[mw.EleInc - 1] = double.Parse(S_Bpos2_E[0]) / 1000.0;
                                    mw.y[mw.EleInc - 1] = double.Parse(S_Bpos2_E[1]) / 1000.0;
                                    mw.x[mw.EleInc] = double.Parse(S_Bpos2[0]) / 1000.0;
                                    mw.y[mw.EleInc] = double.Parse(S_Bpos2[1]) / 1000.0;
                                    mw.z[mw.EleInc - 1] = double.Parse(S_Bpos2_E[2]) / 1000.0;
                                    mw.z[mw.EleInc] = double.Parse(S_Bpos2[2]) / 1000.0;
                                    mw.S_i[mw.SprInc] = mw.EleInc - 1;
                                    mw.S_j[mw.SprInc] = mw.EleInc;
                                    if ((p3_xlst[j] != null) && (p4_xlst[j] != null) && !CEDXM.mod10)
                                    {
                                        // Because the ends were swapped, the start-shape flag goes
                                        // to p2 and the end-shape flag goes to p1, so the flags
                                        // follow their nodes.
                                        if (p3_xlst[j].InnerXml == "4" || p3_xlst[j].InnerXml == "5" || p3_xlst[j].InnerXml == "8" || p3_xlst[j].InnerXml == "9") mw.p2[mw.SprInc] = 1; else mw.p2[mw.SprInc] = 0;
                                        if (p4_xlst[j].InnerXml == "4" || p4_xlst[j].InnerXml == "5" || p4_xlst[j].InnerXml == "8" || p4_xlst[j].InnerXml == "9") mw.p1[mw.SprInc] = 1; else mw.p1[mw.SprInc] = 0;
                                    }
                                    else
                                    {
                                        mw.p1[mw.SprInc] = 0;
                                        mw.p2[mw.SprInc] = 0;
                                    }
                                }

                                // 仕口金物ID取得 20191104
                                if (p3ptlst[j].OuterXml.Contains("金物"))
                                {
                                    cid++;
                                    if (Math.Abs(mw.z[mw.EleInc] - mw.z[mw.EleInc - 1]) < 0.001)
                                    {
                                        if (p3metal_xlst[cid].InnerXml != "")
                                        {
                                            for (int k = 1; k <= CEDXM.connect_N; k++)
                                            {
                                                if (CEDXM.connect_ID[k] == p3metal_xlst[cid].InnerXml)
                                                {
                                                    mw.Side_ParmID[mw.EleInc - 1] = 20000 + k;
                                                    floorleft = false;
                                                    for (int l = 1; l <= mw.parm_N; l++)
                                                    {
                                                        if (mw.Side_ParmID[mw.EleInc - 1] == mw.parm_id[l])
                                                        {
                                                            floorleft = true;
                                                            break;
                                                        }
                                                    }
                                                    if (!floorleft)
                                                    {
                                                        mw.parm_N++;
                                                        mw.parm_id[mw.parm_N] = mw.Side_ParmID[mw.EleInc - 1];
                                                        StreamWriter ssJ2 = new StreamWriter(Application.StartupPath + "\\parm.csv", true, Encoding.Default);
                                                        ssJ2.Write("{0},24,{1},{2},{3},{4},{5},{6},{7}\r\n", mw.parm_id[mw.parm_N], CEDXM.connect_Py[k] / CEDXM.connect_Dy[k] * 1000, (CEDXM.connect_Pmax[k] - CEDXM.connect_Py[k]) / (CEDXM.connect_Dmax[k] - CEDXM.connect_Dy[k]) * 1000, (CEDXM.connect_Pu[k] - CEDXM.connect_Pmax[k]) / (CEDXM.connect_Du[k] - CEDXM.connect_Dmax[k]) * 1000, CEDXM.connect_Dy[k] / 1000, CEDXM.connect_Dmax[k] / 1000, CEDXM.connect_Du[k] / 1000, CEDXM.connect_Name[k]);
                                                        ssJ2.Close();
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            mw.Side_ParmID[mw.EleInc - 1] = mw.last_f_SParmID1;
                                        }
                                    }
                                    else
                                    {
                                        mw.Side_ParmID[mw.EleInc - 1] = mw.last_c_SParmID1;
                                    }
                                }
                                else
                                {
                                    mw.Side_ParmID[mw.EleInc - 1] = mw.last_f_SParmID1;
                                }

                                // An unmatched catalogue code leaves the slot's earlier contents.
                                // A zero is replaced by the beam default.
                                if (mw.Side_ParmID[mw.EleInc - 1] == 0) mw.Side_ParmID[mw.EleInc - 1] = mw.last_f_SParmID1;


                                // The end side mirrors the start side, using jid, p4metal_xlst,
                                // and the ...SParmID2 defaults.
                                if (p4ptlst[j].OuterXml.Contains("金物"))
                                {
                                    jid++;
                                    if (Math.Abs(mw.z[mw.EleInc] - mw.z[mw.EleInc - 1]) < 0.001)
                                    {
                                        if (p4metal_xlst[jid].InnerXml != "")
                                        {
                                            for (int k = 1; k <= CEDXM.connect_N; k++)
                                            {
                                                if (CEDXM.connect_ID[k] == p4metal_xlst[jid].InnerXml)
                                                {
                                                    mw.Side_ParmID[mw.EleInc] = 20000 + k;
                                                    floorleft = false;
                                                    for (int l = 1; l <= mw.parm_N; l++)
                                                    {
                                                        if (mw.Side_ParmID[mw.EleInc] == mw.parm_id[l])
                                                        {
                                                            floorleft = true;
                                                            break;
                                                        }
                                                    }
                                                    if (!floorleft)
                                                    {
                                                        mw.parm_N++;
                                                        mw.parm_id[mw.parm_N] = mw.Side_ParmID[mw.EleInc];
                                                        StreamWriter ssJ2 = new StreamWriter(Application.StartupPath + "\\parm.csv", true, Encoding.Default);
                                                        ssJ2.Write("{0},24,{1},{2},{3},{4},{5},{6},{7}\r\n", mw.parm_id[mw.parm_N], CEDXM.connect_Py[k] / CEDXM.connect_Dy[k] * 1000, (CEDXM.connect_Pmax[k] - CEDXM.connect_Py[k]) / (CEDXM.connect_Dmax[k] - CEDXM.connect_Dy[k]) * 1000, (CEDXM.connect_Pu[k] - CEDXM.connect_Pmax[k]) / (CEDXM.connect_Du[k] - CEDXM.connect_Dmax[k]) * 1000, CEDXM.connect_Dy[k] / 1000, CEDXM.connect_Dmax[k] / 1000, CEDXM.connect_Du[k] / 1000, CEDXM.connect_Name[k]);
                                                        ssJ2.Close();
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            mw.Side_ParmID[mw.EleInc] = mw.last_f_SParmID2;
                                        }
                                    }
                                    else
                                    {
                                        mw.Side_ParmID[mw.EleInc] = mw.last_c_SParmID2;
                                    }
                                }
                                else
                                {
                                    mw.Side_ParmID[mw.EleInc] = mw.last_f_SParmID2;
                                }

                                if (mw.Side_ParmID[mw.EleInc] == 0) mw.Side_ParmID[mw.EleInc] = mw.last_f_SParmID2;

                                // The spring's own parameter is the current beam default.
                                mw.ParmID[mw.SprInc] = mw.last_f_ParmID;
                                mw.typ[mw.SprInc] = 10;
                                unit_id++;
                            }
                        }
                    }
                }
                j++;
            }

            // Nodes column_eleinc+1..beam_eleinc and springs column_sprinc+1..beam_sprinc are the
            // beams written below.
            beam_eleinc = mw.EleInc;
            beam_sprinc = mw.SprInc;

            //
            //  軸組位置の調整 
            //            

            // (1) 通り芯による位置調整
            if (CEDXM.mod3)
            {

                // Post nodes lying within val3 of a half-module grid point are moved onto it, with
                // the comparison made after scaling back by 1000. For example, with start 0,
                // module 910 and val3 10, x 0.46 becomes 0.455. The loops do not stop at a match,
                // so the node is tested again at its new position.
                for (int k = 1; k < column_eleinc + 1; k++)  // 柱要素のみ
                {
                    for (int l = -100; l < 100; l++)
                    {
                        for (int m = -100; m < 100; m++)
                        {
                            if (mw.x[k] * 1000 > start_x + module_x / 2 * l - CEDXM.val3 && mw.x[k] * 1000 < start_x + module_x / 2 * l + CEDXM.val3 && mw.y[k] * 1000 > start_y + module_y / 2 * m - CEDXM.val3 && mw.y[k] * 1000 < start_y + module_y / 2 * m + CEDXM.val3)
                            {
                                mw.x[k] = (start_x + module_x / 2 * l) / 1000;
                                mw.y[k] = (start_y + module_y / 2 * m) / 1000;
                            }
                        }
                    }
                }
            }
            // (2) 階高（立上がり）、梁端による位置調整
            if (CEDXM.mod4)
            {
                // With mod4 on, any post node within val4/1000 of a floor level takes that level
                // exactly.
                for (int l = 1; l < column_eleinc + 1; l++)
                {
                    for (int k = 0; k < fl_n; k++)
                    {
                        if (mw.z[l] > flr[k] - CEDXM.val4 / 1000 && mw.z[l] < flr[k] + CEDXM.val4 / 1000)
                        {
                            mw.z[l] = flr[k];
                        }
                    }
                }
            }
            else
            {
                //接合条件に階高含まれている場合の補正対応 20191113
                for (int k = 1; k < column_sprinc + 1; k++)
                {
                    // For each post, the first beam is sought whose plan span contains the post's
                    // top node: each product is at least 0 when the top lies between the beam's i
                    // and j coordinates, ends included. The post top must also lie within 0.3 of
                    // the beam's i-end z minus its height.
                    beam_id = 0;
                    floorleft = false;
                    for (int l = (column_sprinc + 1); l <= mw.SprInc; l++)//仮調整後のmw.zです
                    {
                        if ((mw.x[mw.S_j[k]] - mw.x[mw.S_i[l]]) * (-mw.x[mw.S_j[k]] + mw.x[mw.S_j[l]]) >= 0 && (mw.y[mw.S_j[k]] - mw.y[mw.S_i[l]]) * (-mw.y[mw.S_j[k]] + mw.y[mw.S_j[l]]) >= 0 && Math.Abs(mw.z[mw.S_j[k]] - (mw.z[mw.S_i[l]] - mw.h[mw.S_i[l]])) < 0.3)
                        {
                            beam_id = l;
                            floorleft = true;
                            break;
                        }
                    }

                    if (floorleft)
                    {
                        // For example, a top at (0.91, 0, 2.76) under a beam from x 0 to 1.82 at y
                        // 0, z 3.0 and h 0.24 passes all three tests, so its z becomes 3.0.
                        // Because this runs before step (3), the beam z used is not yet snapped to
                        // a floor.
                        mw.z[mw.S_j[k]] = mw.z[mw.S_i[beam_id]];
                    }
                }
            }
            // (3) 横架材（梁）による位置調整
            if (CEDXM.mod1)
            {
                // Beam nodes within val1/1000 of a floor level take that level.
                for (int l = column_eleinc + 1; l < mw.EleInc + 1; l++)
                {
                    for (int k = 0; k < fl_n; k++)
                    {
                        if (mw.z[l] > flr[k] - CEDXM.val1 / 1000 && mw.z[l] < flr[k] + CEDXM.val1 / 1000)
                        {
                            mw.z[l] = flr[k];
                        }
                    }
                }
            }
            if (CEDXM.mod2)
            {
                // Beam nodes within val2 of a half-module grid point are moved onto it, in the
                // same way as the post snap.
                for (int l = column_eleinc + 1; l < mw.EleInc + 1; l++)
                {
                    for (int k = -100; k < 100; k++)
                    {
                        for (int m = -100; m < 100; m++)
                        {
                            if (mw.x[l] * 1000 > start_x + module_x / 2 * k - CEDXM.val2 && mw.x[l] * 1000 < start_x + module_x / 2 * k + CEDXM.val2 && mw.y[l] * 1000 > start_y + module_y / 2 * m - CEDXM.val2 && mw.y[l] * 1000 < start_y + module_y / 2 * m + CEDXM.val2)
                            {
                                mw.x[l] = (start_x + module_x / 2 * k) / 1000;
                                mw.y[l] = (start_y + module_y / 2 * m) / 1000;
                            }
                        }
                    }
                }
            }

            // 最小値・最大値を求める
            min_x = 10000;
            min_y = 10000;
            min_z = 10000;
            max_x = -10000;
            max_y = -10000;
            max_z = -10000;
            j = 1;
            while (j < (mw.EleInc))
            {
                if (mw.x[j] < min_x) min_x = mw.x[j];
                if (mw.x[j] > max_x) max_x = mw.x[j];
                if (mw.y[j] < min_y) min_y = mw.y[j];
                if (mw.y[j] > max_y) max_y = mw.y[j];
                if (mw.z[j] < min_z) min_z = mw.z[j];
                if (mw.z[j] > max_z) max_z = mw.z[j];
                j++;
            }
            // frame1.csv is overwritten on every call, not appended to.
            StreamWriter ss = new StreamWriter(Application.StartupPath + "\\frame1.csv", false, Encoding.Default);
            j = 1;
            while (j < column_sprinc + 1)
            {

                //20200223 corract process for negative z-axis
                if (mw.z[mw.S_i[j]] < mw.w_floor[0]) mw.z[mw.S_i[j]] = mw.w_floor[0];
                if (mw.z[mw.S_j[j]] < mw.w_floor[0]) mw.z[mw.S_j[j]] = mw.w_floor[0];

                // Post rows start with 2, then give i and j xyz, two zero placeholders, the
                // section b and h from the i-node, the spring parameter, and the side parameters
                // of both nodes.
                ss.Write("2,{0},{1},{2},{3},{4},{5},0,0,{6},{7},{8},{9},{10}\r\n", mw.x[mw.S_i[j]], mw.y[mw.S_i[j]], mw.z[mw.S_i[j]], mw.x[mw.S_j[j]], mw.y[mw.S_j[j]], mw.z[mw.S_j[j]], mw.b[mw.S_i[j]], mw.h[mw.S_i[j]], mw.ParmID[j], mw.Side_ParmID[mw.S_i[j]], mw.Side_ParmID[mw.S_j[j]]);
                j++;
            }
            j = column_sprinc + 1;
            while (j < beam_sprinc + 1)
            {
                // Beam rows start with 1 and use the same layout as post rows, except that the
                // end-shape flags p1 and p2 take the place of the two zeros.
                ss.Write("1,{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12}\r\n", mw.x[mw.S_i[j]], mw.y[mw.S_i[j]], mw.z[mw.S_i[j]], mw.x[mw.S_j[j]], mw.y[mw.S_j[j]], mw.z[mw.S_j[j]], mw.p1[j], mw.p2[j], mw.b[mw.S_i[j]], mw.h[mw.S_i[j]], mw.ParmID[j], mw.Side_ParmID[mw.S_i[j]], mw.Side_ParmID[mw.S_j[j]]);
                j++;
            }
            ss.Close();
        }
    }
}
