/*
 * Reads a structural XML file and turns its story levels, bearing walls and, optionally, openings,
 * exterior outlines and general walls into CSV rows under Application.StartupPath. Every
 * coordinate is read in millimetres and divided by 1000 into metres. Depending on CEDXM flags,
 * heights are snapped to nearby floor levels and plan points to a half-module grid. Bearing walls
 * go to wall1.csv with a type ID, and a type name not yet in mw's parameter tables is appended to
 * parm.csv and reloaded. When mod15 is set, openings and full walls are matched against the
 * members already held in mw (node arrays x, y, z and member end arrays S_i, S_j for indices
 * 1..SprInc). Those matches produce partial wall strips and horizontal members in wall2.csv and
 * frame1.csv. The method writes to the static fields fl_n, flr, wall_start and beam_id and to mw's
 * counters and tables.
 */
using System;
using System.Windows.Forms;   // for MessageBox
using System.IO;             // for StreamWriter
using System.Xml;            // for Open cedxml file

namespace wallstat1 {

    public partial class input {
        /// <summary>
        /// flame_file is the XML path. Nothing is returned: the results are the appended CSV rows
        /// and the updated static and mw state. A missing node, a missing attribute or non-numeric
        /// text makes Parse or a member access throw, and no exception is caught here, so a failure
        /// can leave earlier rows already written.
        /// </summary>
        public static void xmlwall(string flame_file)
        {
            // ct numbers the new wall types registered during this call; it starts at 0 on every
            // call and skips IDs already present in the loaded type table.
            int j, ct = 0;
            // word keeps its value across walls, so a wall whose type name is empty and that has
            // no substrate node reuses the previous wall's name, or "" for the first wall.
            string word = "";
            // kk, ii and dd are shared loop counters for every section. After the type search
            // breaks, kk still points at the matching table row, and the assignment that follows
            // reads it.
            int kk, ii, dd;
            // t holds the current wall's multiplier and is used only to scale the strengths of a
            // newly registered type.
            double t = 0;

            // These hold the current element's endpoints in metres and are reused by every
            // section. beam_h_low and beam_h_up are the heights of the horizontal members found
            // below and above an opening.
            double wall_x1 = 0, wall_y1 = 0, wall_x2 = 0, wall_y2 = 0, wall_z1 = 0, wall_z2 = 0, beam_h_up = 0, beam_h_low = 0;
            // dist is the best squared plan distance in the column searches. Each search starts it
            // at 100, so only columns closer than 10 m can be taken.
            double dist;

            XmlDocument doc = new XmlDocument();
            // Load throws if the file is missing or is not well-formed XML, before any CSV is
            // touched.
            doc.Load(flame_file);

            //銘板からのファイル読込時の初期化
            if (CEDXM.mod5)
            {
                //2つに分けたファイルを緑の線、オレンジの線と分けて出力する
                StreamWriter sw_wall1 = new StreamWriter(Application.StartupPath + @"\wall1.csv", false, System.Text.Encoding.Default);
                // Opening with append=false and closing at once leaves wall1.csv empty, so every
                // later append in this call starts a fresh file. Without mod5, rows are added
                // after whatever the file already held.
                sw_wall1.Close();
                StreamWriter sw_wall2 = new StreamWriter(Application.StartupPath + @"\wall2.csv", false, System.Text.Encoding.Default);
                // wall2.csv is emptied the same way, only when mod5 is set.
                sw_wall2.Close();
            }
            
            //各階の高さレベル情報をflrに読み取る
            System.Xml.XmlNodeList flevel_nl;
            // The first structural level node is used, and its story-count attribute sets fl_n.
            flevel_nl = doc.SelectNodes("//CADIF/物件情報/構造基準レベル");
            System.Xml.XmlElement flevel_element = (XmlElement)flevel_nl.Item(0);
            // GetAttribute returns an empty string for a missing attribute, and int.Parse then
            // throws.
            fl_n = int.Parse(flevel_element.GetAttribute("階数"));

            for (kk = 0; kk < fl_n; kk++)
            {
                flevel_nl = doc.SelectNodes("//CADIF/物件情報/構造基準レベル/レベル");
                // Each level's text in mm becomes a height in metres, in document order, so flr[0]
                // is the first level. For example, "2900" gives 2.9. At least fl_n level nodes
                // must exist, or indexing the node list fails.
                flr[kk] = double.Parse(flevel_nl[kk].InnerXml) / 1000;


            }

            //壁情報をwall数で配列に読み取る
            System.Xml.XmlNodeList wall_nl;
            // The layer, segment, multiplier, type name and substrate lists are selected
            // separately and paired only by position j. The j-th node of each list is taken to
            // belong to the same wall.
            wall_nl = doc.SelectNodes("//CADIF/耐力要素情報/耐力壁/層");
            System.Xml.XmlNodeList wall_nl1;
            wall_nl1 = doc.SelectNodes("//CADIF/耐力要素情報/耐力壁/線分2D");
            System.Xml.XmlNodeList wall_nl3;
            wall_nl3 = doc.SelectNodes("//CADIF/耐力要素情報/耐力壁/壁倍率");
            System.Xml.XmlNodeList wall_nl4;
            wall_nl4 = doc.SelectNodes("//CADIF/耐力要素情報/耐力壁/種別名称");
            System.Xml.XmlNodeList wall_nl7;
            wall_nl7 = doc.SelectNodes("//CADIF/耐力要素情報/耐力壁/壁下地仕様");
            // wall_start records the first member index this call will use: one past the current
            // counter.
            wall_start = mw.SprInc + 1;

            if (wall_nl.Count > 0)
            {
                for (j = 0; j < wall_nl.Count; j++)
                {
                    System.Xml.XmlElement wall_element = (XmlElement)wall_nl1.Item(j);
                    // The start/end attribute holds two points separated by a space, each written
                    // as "x,y" in mm. It is split first on the space and then on the comma.
                    string wall_nl2_1 = wall_element.GetAttribute("始点終点");
                    char[] delimiter2 = { ' ' };
                    string[] split2 = wall_nl2_1.Split(delimiter2);
                    string wall_nl2_2 = split2[0]; //spilit2[0] = "-5652,13388"の値
                    char[] delimiter3 = { ',' };
                    string[] split3 = wall_nl2_2.Split(delimiter3);
                    string wall_nl2_3 = split2[1]; //spilit2[1] = -9999,7041"
                    char[] delimiter4 = { ',' };
                    string[] split4 = wall_nl2_3.Split(delimiter4);

                    //一部壁始点終点の取得順序が逆になっており、フレーム位置にぶれがあるので、左下から右上へ条件を追加
                    mw.SprInc += 2;

                    //フレームxyz

                    wall_x1 = double.Parse(split3[0]) / 1000;
                    // mw.SprInc was advanced by two just above, so this wall's type ID is later
                    // stored at the second of those two slots.
                    wall_y1 = double.Parse(split3[1]) / 1000;
                    // The layer text is a 1-based story number. The wall spans from the level
                    // below it to the level at it: layer "2" with flr {0, 2.9, 5.8} gives z1 = 2.9
                    // and z2 = 5.8.
                    wall_z1 = flr[int.Parse(wall_nl[j].InnerXml) - 1];
                    wall_x2 = double.Parse(split4[0]) / 1000;
                    wall_y2 = double.Parse(split4[1]) / 1000;
                    wall_z2 = flr[int.Parse(wall_nl[j].InnerXml)];

                    // The endpoints are swapped when the first lies right of or above the second,
                    // so (5,2)-(1,2) becomes (1,2)-(5,2). A diagonal wall with x rising and y
                    // falling is also swapped, so only axis-parallel walls end up ordered in both
                    // axes.
                    if ((wall_x1 > wall_x2) || (wall_y1 > wall_y2))
                    {
                        wall_x2 = double.Parse(split3[0]) / 1000;
                        wall_y2 = double.Parse(split3[1]) / 1000;
                        // The heights are recomputed with the same values, so the swap moves only
                        // plan coordinates.
                        wall_z1 = flr[int.Parse(wall_nl[j].InnerXml) - 1];
                        wall_x1 = double.Parse(split4[0]) / 1000;
                        wall_y1 = double.Parse(split4[1]) / 1000;
                        wall_z2 = flr[int.Parse(wall_nl[j].InnerXml)];
                    }

                    //壁倍率を読み取る
                    t = double.Parse(wall_nl3[j].InnerXml);

                    //modify flame location
                    if (CEDXM.mod4)
                    {
                        // With mod4, each height lying strictly within val4 mm of some floor level
                        // is replaced by that level. All levels are tested in order, so the last
                        // one in range wins. With val4 = 50, z = 2.93 snaps to 2.9, but z = 2.95
                        // does not.
                        for (kk = 0; kk < fl_n; kk++)
                        {
                            if ((wall_z1 > flr[kk] - CEDXM.val4 / 1000) && (wall_z1 < flr[kk] + CEDXM.val4 / 1000))
                            {
                                wall_z1 = flr[kk];
                            }
                            if ((wall_z2 > flr[kk] - CEDXM.val4 / 1000) && (wall_z2 < flr[kk] + CEDXM.val4 / 1000))
                            {
                                wall_z2 = flr[kk];
                            }
                        }

                    }
                    if (CEDXM.mod3)
                    {
                        // With mod3, the grid points are start + k*module/2 in mm, with k from
                        // -100 to 99 on each axis. An endpoint moves to a grid point only when
                        // both its x and y lie strictly within val3 mm of it. For example, with
                        // start_x 0, module_x 910 and val3 30, x = 1.380 m is 15 mm from 1365 and
                        // becomes 1.365 if y also matches.
                        for (ii = -100; ii < 100; ii++)
                        {
                            for (dd = -100; dd < 100; dd++)
                            {
                                if ((wall_x1 * 1000 > start_x + module_x / 2 * ii - CEDXM.val3) && (wall_x1 * 1000 < start_x + module_x / 2 * ii + CEDXM.val3) && (wall_y1 * 1000 > start_y + module_y / 2 * dd - CEDXM.val3) && (wall_y1 * 1000 < start_y + module_y / 2 * dd + CEDXM.val3))
                                {
                                    // The grid point is converted back to metres. Later iterations
                                    // compare against the moved value.
                                    wall_x1 = (start_x + module_x / 2 * ii) / 1000;
                                    wall_y1 = (start_y + module_y / 2 * dd) / 1000;
                                }
                                if ((wall_x2 * 1000 > start_x + module_x / 2 * ii - CEDXM.val3) && (wall_x2 * 1000 < start_x + module_x / 2 * ii + CEDXM.val3) && (wall_y2 * 1000 > start_y + module_y / 2 * dd - CEDXM.val3) && (wall_y2 * 1000 < start_y + module_y / 2 * dd + CEDXM.val3))
                                {
                                    wall_x2 = (start_x + module_x / 2 * ii) / 1000;
                                    wall_y2 = (start_y + module_y / 2 * dd) / 1000;

                                }


                            }
                        }

                    }
                    //壁種別を読み取る
                    bool find_flag = false;
                    // The name is the type-name text when it is non-empty, and otherwise the
                    // substrate text. The default name is used only when the type-name list has no
                    // j-th node and the substrate list has none either.
                    if (wall_nl4[j] != null)
                    {

                        if (wall_nl4[j].InnerXml.ToString() == "")
                        {
                            if (wall_nl7[j] != null)
                            {
                                word = wall_nl7[j].InnerXml.ToString();
                            }
                        }
                        else
                        {
                            word = wall_nl4[j].InnerXml.ToString();
                        }
                    }
                    else
                    {
                        if (wall_nl7[j] != null)
                        {
                            word = wall_nl7[j].InnerXml.ToString();
                        }
                        else
                        {
                            word = "面材壁";
                        }
                    }

                    //検索
                    find_flag = false;
                    // Searches the parameter table rows 1..parm_N, reached through parm_id, for an
                    // exact, case-sensitive name match. On a match the loop breaks and kk stays on
                    // that row.
                    for (kk = 1; kk <= mw.parm_N; kk++)
                    { //同じ名前の壁があった場合はそれを使う。
                        if (word == mw.parm_name[mw.parm_id[kk]])
                        {
                            find_flag = true;
                            break;
                        }
                    }
                    //検索にかからない壁の場合の処理（雑壁の場合）、parm.csvにその種別を保存する
                    if (find_flag == true)
                    {
                        // An existing type is reused, so repeated names share one ID.
                        mw.ParmID[mw.SprInc] = mw.parm_id[kk];
                    }
                    else
                    {
                        // New IDs are 5500 + ct. Whenever the candidate already exists in parm_id,
                        // ct grows and kk is reset to 0, so the scan restarts from row 1. If 5501
                        // and 5502 exist and ct is 1, the candidates run 5501, 5502, 5503, and
                        // 5503 is used.
                        ct++;
                        for (kk = 1; kk <= mw.parm_N; kk++)
                        {
                            if (mw.parm_id[kk] == 5500 + ct) { ct++; kk = 0; }
                        }
                        mw.ParmID[mw.SprInc] = 5500 + ct;
                        StreamWriter sw = new StreamWriter(Application.StartupPath + @"\parm.csv", true, System.Text.Encoding.Default);
                        // Appends the new type with its strengths scaled by the multiplier to
                        // three decimals. t = 2.5 gives the values 3.000, 9.500 and 10.500,
                        // followed by fixed values and the name.
                        sw.WriteLine(mw.ParmID[mw.SprInc] + ",5," + (1.2 * t).ToString("F3") + "," + (3.8 * t).ToString("F3") + "," + (4.2 * t).ToString("F3") + ",0,0.01,0.06,0.12,0.3,0.02," + word);//parm.csvに出力する
                        sw.Close();
                        // parm.csv is reloaded after each append. The name search only sees types
                        // present in mw's tables, so a later wall with the same name depends on
                        // this reload to reuse the ID instead of registering another one.
                        mw.read_parm(Application.StartupPath + @"\parm.csv");
                    }

                    // Each wall opens, appends one row and closes wall1.csv. The row is
                    // x1,y1,z1,x2,y2,z2 in metres followed by the type ID.
                    StreamWriter sw_wall = new StreamWriter(Application.StartupPath + @"\wall1.csv", true, System.Text.Encoding.Default);
                    //始点終点、階高さ、陰壁ないしは雑壁の場合の種別
                    sw_wall.Write("{0},{1},{2},{3},{4},{5},{6}\r\n", wall_x1, wall_y1, wall_z1, wall_x2, wall_y2, wall_z2, mw.ParmID[mw.SprInc]);
                    sw_wall.Close();
                }
            }

            // The remaining work runs only with mod15, and it reads members from mw, so those
            // tables must be filled before this point.
            if (CEDXM.mod15)
            {
                System.Xml.XmlNodeList eave_nl;
                eave_nl = doc.SelectNodes("//CADIF/外壁線情報/外壁線/層");
                System.Xml.XmlNodeList eave_nl1;
                // Exterior outlines are given as a layer number and a 2D region per outline,
                // paired by position j.
                eave_nl1 = doc.SelectNodes("//CADIF/外壁線情報/外壁線/領域2D");

                int eave_ct = 0;
                // The outline points of every outline are flattened into one 1-based list with the
                // layer of each point. Index 0 is unused, and at most 9999 points fit.
                double[] x1101 = new double[10000];
                double[] z1101 = new double[10000];
                int[] id1101 = new int[10000];

                //外壁線情報が無い場合はすべての壁を外壁として読み取る
                if (eave_nl.Count == 0)
                {
                    // Without outlines, eave_ct stays 0, and the full-wall pass further down then
                    // marks every full wall as exterior.
                    MessageBox.Show("CEDXMファイルに外壁線情報がありません。すべて外壁仕様として読み込みます");
                }
                else
                {
                    for (j = 0; j < eave_nl.Count; j++)
                    {
                        System.Xml.XmlElement eave_element = (XmlElement)eave_nl1.Item(j);
                        // The point-list attribute is a space-separated sequence of "x,y" points
                        // in mm.
                        string eave_nl2_1 = eave_element.GetAttribute("点列");
                        char[] delimiter6 = { ' ' };
                        string[] split6 = eave_nl2_1.Split(delimiter6);
                        for (kk = 0; kk < split6.Length; kk++)
                        {
                            string eave_nl2_2 = split6[kk]; //spilit6[0] = "-5652,13388"の値
                            char[] delimiter7 = { ',' };
                            string[] split7 = eave_nl2_2.Split(delimiter7);

                            eave_ct += 1;
                            // The second coordinate, plan y, is stored in z1101. Two consecutive
                            // entries count as an outline segment only where both carry the same
                            // layer.
                            x1101[eave_ct] = double.Parse(split7[0]) / 1000;
                            z1101[eave_ct] = double.Parse(split7[1]) / 1000;
                            id1101[eave_ct] = int.Parse(eave_nl[j].InnerXml.ToString());
                        }
                    }
                }

                System.Xml.XmlNodeList op_nl;
                // Openings are read as layer, segment, mounting height and opening height, again
                // paired only by position j.
                op_nl = doc.SelectNodes("//CADIF/開口情報/開口/層");
                System.Xml.XmlNodeList op_nl2;
                op_nl2 = doc.SelectNodes("//CADIF/開口情報/開口/線分2D");
                System.Xml.XmlNodeList op_nl3;
                op_nl3 = doc.SelectNodes("//CADIF/開口情報/開口/取付高");
                System.Xml.XmlNodeList op_nl4;
                op_nl4 = doc.SelectNodes("//CADIF/開口情報/開口/開口H");
                int op_ct = 0;
                // The opening strips written below are recorded here, 1-based. op_z1 and op_z2
                // receive plan y values, and the later containment tests read them as y.
                double[] op_x1 = new double[10000];
                double[] op_x2 = new double[10000];
                double[] op_z1 = new double[10000];
                double[] op_z2 = new double[10000];
                int[] op_id = new int[10000];

                bool eave_flag = false;

                if (op_nl.Count > 0)
                {
                    for (j = 0; j < op_nl.Count; j++)
                    {
                        System.Xml.XmlElement op_element = (XmlElement)op_nl2.Item(j);
                        string op_nl2_1 = op_element.GetAttribute("始点終点");
                        char[] delimiter6 = { ' ' };
                        string[] split6 = op_nl2_1.Split(delimiter6);
                        string op_nl2_2 = split6[0]; //spilit6[0] = "-5652,13388"の値
                        char[] delimiter7 = { ',' };
                        string[] split7 = op_nl2_2.Split(delimiter7);
                        string op_nl2_3 = split6[1]; //spilit6[1] = -9999,7041"
                        char[] delimiter8 = { ',' };
                        string[] split8 = op_nl2_3.Split(delimiter8);

                        //昇順化
                        wall_x1 = double.Parse(split7[0]) / 1000;
                        wall_y1 = double.Parse(split7[1]) / 1000;
                        // The mounting height is taken as the opening top, and the opening height
                        // is subtracted to get the bottom. For example, 2000 and 1100 give z1 =
                        // 0.9 and z2 = 2.0.
                        wall_z1 = (double.Parse(op_nl3[j].InnerXml.ToString()) - double.Parse(op_nl4[j].InnerXml.ToString())) / 1000;
                        wall_x2 = double.Parse(split8[0]) / 1000;
                        wall_y2 = double.Parse(split8[1]) / 1000;
                        wall_z2 = double.Parse(op_nl3[j].InnerXml.ToString()) / 1000;

                        // Same endpoint ordering as for bearing walls; the heights are unchanged.
                        if ((wall_x1 > wall_x2) || (wall_y1 > wall_y2))
                        {
                            wall_x2 = double.Parse(split7[0]) / 1000;
                            wall_y2 = double.Parse(split7[1]) / 1000;
                            wall_z2 = double.Parse(op_nl3[j].InnerXml.ToString()) / 1000;
                            wall_x1 = double.Parse(split8[0]) / 1000;
                            wall_y1 = double.Parse(split8[1]) / 1000;
                            wall_z1 = (double.Parse(op_nl3[j].InnerXml.ToString()) - double.Parse(op_nl4[j].InnerXml.ToString())) / 1000;
                        }

                        //modify flame location
                        if (CEDXM.mod4)
                        {
                            for (kk = 0; kk < fl_n; kk++)
                            {
                                if ((wall_z1 > flr[kk] - CEDXM.val4 / 1000) && (wall_z1 < flr[kk] + CEDXM.val4 / 1000))
                                {
                                    wall_z1 = flr[kk];
                                }
                                if ((wall_z2 > flr[kk] - CEDXM.val4 / 1000) && (wall_z2 < flr[kk] + CEDXM.val4 / 1000))
                                {
                                    wall_z2 = flr[kk];
                                }

                            }

                        }
                        if (CEDXM.mod3)
                        {
                            for (ii = -100; ii < 100; ii++)
                            {
                                for (dd = -100; dd < 100; dd++)
                                {
                                    if ((wall_x1 * 1000 > start_x + module_x / 2 * ii - CEDXM.val3) && (wall_x1 * 1000 < start_x + module_x / 2 * ii + CEDXM.val3) && (wall_y1 * 1000 > start_y + module_y / 2 * dd - CEDXM.val3) && (wall_y1 * 1000 < start_y + module_y / 2 * dd + CEDXM.val3))
                                    {
                                        wall_x1 = (start_x + module_x / 2 * ii) / 1000;
                                        wall_y1 = (start_y + module_y / 2 * dd) / 1000;
                                    }
                                    if ((wall_x2 * 1000 > start_x + module_x / 2 * ii - CEDXM.val3) && (wall_x2 * 1000 < start_x + module_x / 2 * ii + CEDXM.val3) && (wall_y2 * 1000 > start_y + module_y / 2 * dd - CEDXM.val3) && (wall_y2 * 1000 < start_y + module_y / 2 * dd + CEDXM.val3))
                                    {
                                        wall_x2 = (start_x + module_x / 2 * ii) / 1000;
                                        wall_y2 = (start_y + module_y / 2 * dd) / 1000;

                                    }


                                }
                            }

                        }

                        // Looks for the first member, in index order, whose plan span contains the
                        // opening's end point. A product of offsets >= 0 means the coordinate lies
                        // between the member's ends: x2 = 3 against ends 2 and 5 gives 1*2 >= 0.
                        // The member must also start above the opening top, start below this
                        // story's upper level and be level within 0.01 m.
                        beam_id = 0;
                        bool beam_flag = false;
                        for (kk = 1; kk <= mw.SprInc; kk++)
                        {
                            if ((wall_x2 - mw.x[mw.S_i[kk]]) * (-wall_x2 + mw.x[mw.S_j[kk]]) >= 0 && (wall_y2 - mw.y[mw.S_i[kk]]) * (-wall_y2 + mw.y[mw.S_j[kk]]) >= 0 && mw.z[mw.S_i[kk]] > wall_z2 && (mw.z[mw.S_i[kk]] < flr[int.Parse(op_nl[j].InnerXml)]) && (Math.Abs(mw.z[mw.S_j[kk]] - mw.z[mw.S_i[kk]]) < 0.01))
                            {
                                beam_id = kk;
                                beam_flag = true;
                                break;
                            }
                        }
                        // beam_h_up is set after the search from its result.
                        if (beam_flag == true) beam_h_up = mw.z[mw.S_i[beam_id]];
                        else
                        {
                            // If no such member exists, the wall above the opening runs up to the
                            // story's upper floor level.
                            beam_h_up = flr[int.Parse(op_nl[j].InnerXml)];
                        }

                        // The same search is done below the opening, from the start point, for a
                        // level member between the story's lower floor level and the opening
                        // bottom. If none exists, the lower floor level is used.
                        beam_id = 0;
                        beam_flag = false;
                        for (kk = 1; kk <= mw.SprInc; kk++)
                        {
                            if ((wall_x1 - mw.x[mw.S_i[kk]]) * (-wall_x1 + mw.x[mw.S_j[kk]]) >= 0 && (wall_y1 - mw.y[mw.S_i[kk]]) * (-wall_y1 + mw.y[mw.S_j[kk]]) >= 0 && (mw.z[mw.S_i[kk]] < wall_z1) && (mw.z[mw.S_i[kk]] > (flr[int.Parse(op_nl[j].InnerXml) - 1])) && (Math.Abs(mw.z[mw.S_j[kk]] - mw.z[mw.S_i[kk]]) < 0.01))
                            {
                                beam_id = kk;
                                beam_flag = true;
                                break;
                            }
                        }
                        if (beam_flag == true) beam_h_low = mw.z[mw.S_i[beam_id]];
                        else
                        {
                            beam_h_low = flr[int.Parse(op_nl[j].InnerXml) - 1];
                        }

                        //ヘッダー位置がスパンの終端から20cm以下にある場合が見つかったので、対応する。
                        beam_id = 0;
                        beam_flag = false;
                        // For an opening parallel to x, candidates are members whose start has the
                        // same y within 0.01. For one parallel to y, candidates share x. They must
                        // be vertical in plan within 1 mm and start within 0.1 m of the story's
                        // lower level. The nearest such column to the start point wins. A diagonal
                        // opening matches neither branch.
                        dist = 100;
                        for (kk = 1; kk <= mw.SprInc; kk++)
                        {
                            if (((Math.Abs(wall_x1 - wall_x2) > 0.01) && (Math.Abs(wall_y1 - wall_y2) < 0.01) && (Math.Abs(mw.y[mw.S_i[kk]] - wall_y1) < 0.01)) || ((Math.Abs(wall_x1 - wall_x2) < 0.01) && (Math.Abs(wall_y1 - wall_y2) > 0.01) && (Math.Abs(mw.x[mw.S_i[kk]] - wall_x1) < 0.01)))
                            {
                                if (Math.Abs(mw.z[mw.S_i[kk]] - (flr[int.Parse(op_nl[j].InnerXml) - 1])) < 0.1 && Math.Abs(mw.x[mw.S_j[kk]] - mw.x[mw.S_i[kk]]) < 0.001 && Math.Abs(mw.y[mw.S_j[kk]] - mw.y[mw.S_i[kk]]) < 0.001
                                    && dist > (mw.x[mw.S_i[kk]] - wall_x1) * (mw.x[mw.S_i[kk]] - wall_x1) + (mw.y[mw.S_i[kk]] - wall_y1) * (mw.y[mw.S_i[kk]] - wall_y1))
                                {
                                    beam_id = kk;
                                    dist = (mw.x[mw.S_i[kk]] - wall_x1) * (mw.x[mw.S_i[kk]] - wall_x1) + (mw.y[mw.S_i[kk]] - wall_y1) * (mw.y[mw.S_i[kk]] - wall_y1);

                                }
                            }
                        }
                        if (beam_id > 0)
                        {
                            beam_flag = true;
                            // The start point moves onto the chosen column's plan position, and
                            // the end-point search then uses the moved start.
                            wall_x1 = mw.x[mw.S_i[beam_id]];
                            wall_y1 = mw.y[mw.S_i[beam_id]];
                        }
                        beam_id = 0;
                        // beam_flag is reset here, so afterwards it reflects only whether the end
                        // point found a column. Both strip writes depend on that result alone.
                        beam_flag = false;
                        dist = 100;
                        for (kk = 1; kk <= mw.SprInc; kk++)
                        {
                            if (((Math.Abs(wall_x1 - wall_x2) > 0.01) && (Math.Abs(wall_y1 - wall_y2) < 0.01) && (Math.Abs(mw.y[mw.S_i[kk]] - wall_y1) < 0.01)) || ((Math.Abs(wall_x1 - wall_x2) < 0.01) && (Math.Abs(wall_y1 - wall_y2) > 0.01) && (Math.Abs(mw.x[mw.S_i[kk]] - wall_x1) < 0.01)))
                            {
                                if (Math.Abs(mw.z[mw.S_i[kk]] - (flr[int.Parse(op_nl[j].InnerXml) - 1])) < 0.1 && Math.Abs(mw.x[mw.S_j[kk]] - mw.x[mw.S_i[kk]]) < 0.001 && Math.Abs(mw.y[mw.S_j[kk]] - mw.y[mw.S_i[kk]]) < 0.001
                                    && dist > (mw.x[mw.S_i[kk]] - wall_x2) * (mw.x[mw.S_i[kk]] - wall_x2) + (mw.y[mw.S_i[kk]] - wall_y2) * (mw.y[mw.S_i[kk]] - wall_y2))
                                {
                                    beam_id = kk;
                                    dist = (mw.x[mw.S_i[kk]] - wall_x2) * (mw.x[mw.S_i[kk]] - wall_x2) + (mw.y[mw.S_i[kk]] - wall_y2) * (mw.y[mw.S_i[kk]] - wall_y2);

                                }
                            }
                        }
                        if (beam_id > 0)
                        {
                            beam_flag = true;
                            // The end point moves onto the nearest matching column.
                            wall_x2 = mw.x[mw.S_i[beam_id]];
                            wall_y2 = mw.y[mw.S_i[beam_id]];

                        }


                        // A wall strip below the opening is written only when the opening bottom
                        // is more than 0.3 m above the lower member. For example, beam_h_low 0.0
                        // and z1 0.9 give a strip from 0.0 to 0.9.
                        if (wall_z1 > beam_h_low + 0.3)
                        {
                            if (beam_flag == true)
                            {
                                op_ct += 1;
                                // Each written strip is recorded with its layer and plan extent,
                                // so that full walls containing it can be skipped later.
                                op_id[op_ct] = int.Parse(op_nl[j].InnerXml.ToString());
                                op_x1[op_ct] = wall_x1;
                                op_x2[op_ct] = wall_x2;
                                op_z1[op_ct] = wall_y1;
                                op_z2[op_ct] = wall_y2;
                                eave_flag = false;

                                for (kk = 1; kk <= eave_ct; kk++)
                                {
                                    // The strip is exterior when its plan extent lies inside the
                                    // bounding box of an outline segment whose two points are both
                                    // on the opening's layer. Otherwise it takes the interior
                                    // type.
                                    if ((op_id[op_ct] == id1101[kk]) && (op_id[op_ct] == id1101[kk + 1]) && Math.Min(x1101[kk], x1101[kk + 1]) <= wall_x1 && wall_x2 <= Math.Max(x1101[kk], x1101[kk + 1]) && Math.Min(z1101[kk], z1101[kk + 1]) <= wall_y1 && wall_y2 <= Math.Max(z1101[kk], z1101[kk + 1]))
                                    {
                                        eave_flag = true;
                                    }
                                }
                                if (eave_flag)
                                {
                                    StreamWriter sw_wall = new StreamWriter(Application.StartupPath + @"\wall2.csv", true, System.Text.Encoding.Default);
                                    //始点終点、階高さ、陰壁ないしは雑壁の場合の種別
                                    sw_wall.Write("{0},{1},{2},{3},{4},{5},{6}\r\n", wall_x1, wall_y1, beam_h_low, wall_x2, wall_y2, wall_z1, mw.w_ex_ParmID);
                                    sw_wall.Close();
                                }
                                else
                                {
                                    StreamWriter sw_wall = new StreamWriter(Application.StartupPath + @"\wall2.csv", true, System.Text.Encoding.Default);
                                    //始点終点、階高さ、陰壁ないしは雑壁の場合の種別
                                    sw_wall.Write("{0},{1},{2},{3},{4},{5},{6}\r\n", wall_x1, wall_y1, beam_h_low, wall_x2, wall_y2, wall_z1, mw.w_in_ParmID);
                                    sw_wall.Close();
                                }

                                StreamWriter sw_frame = new StreamWriter(Application.StartupPath + @"\frame1.csv", true, System.Text.Encoding.Default);
                                // A horizontal member is written across the opening at the strip's
                                // top height. Both ends sit at z1, and the remaining fields are
                                // fixed values.
                                sw_frame.Write("2, {0},{1},{2},{3},{4},{5},0,0,0.09,0.03,101,201,201\r\n", wall_x1, wall_y1, wall_z1, wall_x2, wall_y2, wall_z1);
                                sw_frame.Close();


                            }
                        }
                        // A strip above the opening is written only when the opening top is more
                        // than 0.3 m below the upper member. For example, z2 2.0 and beam_h_up 2.9
                        // give a strip from 2.0 to 2.9. One opening can produce both strips.
                        if (wall_z2 < beam_h_up - 0.3)
                        {
                            if (beam_flag == true)
                            {
                                op_ct += 1;
                                op_id[op_ct] = int.Parse(op_nl[j].InnerXml.ToString());
                                op_x1[op_ct] = wall_x1;
                                op_x2[op_ct] = wall_x2;
                                op_z1[op_ct] = wall_y1;
                                op_z2[op_ct] = wall_y2;
                                eave_flag = false;

                                for (kk = 1; kk <= eave_ct; kk++)
                                {
                                    if ((op_id[op_ct] == id1101[kk]) && Math.Min(x1101[kk], x1101[kk + 1]) <= wall_x1 && wall_x2 <= Math.Max(x1101[kk], x1101[kk + 1]) && Math.Min(z1101[kk], z1101[kk + 1]) <= wall_y1 && wall_y2 <= Math.Max(z1101[kk], z1101[kk + 1]))
                                    {
                                        eave_flag = true;
                                    }
                                }
                                if (eave_flag)
                                {
                                    StreamWriter sw_wall = new StreamWriter(Application.StartupPath + @"\wall2.csv", true, System.Text.Encoding.Default);
                                    //始点終点、階高さ、陰壁ないしは雑壁の場合の種別
                                    sw_wall.Write("{0},{1},{2},{3},{4},{5},{6}\r\n", wall_x1, wall_y1, wall_z2, wall_x2, wall_y2, beam_h_up, mw.w_ex_ParmID);
                                    sw_wall.Close();
                                }
                                else
                                {
                                    StreamWriter sw_wall = new StreamWriter(Application.StartupPath + @"\wall2.csv", true, System.Text.Encoding.Default);
                                    //始点終点、階高さ、陰壁ないしは雑壁の場合の種別
                                    sw_wall.Write("{0},{1},{2},{3},{4},{5},{6}\r\n", wall_x1, wall_y1, wall_z2, wall_x2, wall_y2, beam_h_up, mw.w_in_ParmID);
                                    sw_wall.Close();
                                }

                                StreamWriter sw_frame = new StreamWriter(Application.StartupPath + @"\frame1.csv", true, System.Text.Encoding.Default);
                                // The member for the upper strip lies at the opening top, z2.
                                sw_frame.Write("2, {0},{1},{2},{3},{4},{5},0,0,0.09,0.03,101,201,201\r\n", wall_x1, wall_y1, wall_z2, wall_x2, wall_y2, wall_z2);
                                sw_frame.Close();
                            }
                        }
                    }
                }

                //壁情報
                System.Xml.XmlNodeList wall2_nl;
                // General walls are read as layer, segment, top height, bottom height and type
                // code, paired by position j.
                wall2_nl = doc.SelectNodes("//CADIF/壁情報/壁/層");
                System.Xml.XmlNodeList wall2_nl2;
                wall2_nl2 = doc.SelectNodes("//CADIF/壁情報/壁/線分2D");
                System.Xml.XmlNodeList wall2_nl3;
                wall2_nl3 = doc.SelectNodes("//CADIF/壁情報/壁/上端高");
                System.Xml.XmlNodeList wall2_nl4;
                wall2_nl4 = doc.SelectNodes("//CADIF/壁情報/壁/下端高");
                System.Xml.XmlNodeList wall2_nl5;
                wall2_nl5 = doc.SelectNodes("//CADIF/壁情報/壁/種類/コード");

                int wall2_ct = 0;
                // Full walls kept for output are stored 1-based. The split pass below appends its
                // pieces to these same arrays, so up to 99999 entries fit.
                int[] wall2_id = new int[100000];
                double[] wall2_x1 = new double[100000];
                double[] wall2_x2 = new double[100000];
                double[] wall2_y1 = new double[100000];
                double[] wall2_y2 = new double[100000];
                double[] wall2_z1 = new double[100000];
                double[] wall2_z2 = new double[100000];
                bool header_flag = false;
                bool ext_flag = false;
                bool bottom_flag = false;

                //壁情報がない場合は雑壁を取得できない
                if (wall2_nl.Count == 0)
                {
                    // Without general walls nothing is collected, and the pass that follows writes
                    // no rows.
                    MessageBox.Show("CEDXMファイルに壁情報が無いため、雑壁（全面壁）の情報を読み取れません");
                }
                else
                {
                    for (j = 0; j < wall2_nl.Count; j++)
                    {
                        System.Xml.XmlElement wall2_element = (XmlElement)wall2_nl2.Item(j);
                        string wall2_nl21 = wall2_element.GetAttribute("始点終点");
                        char[] delimiter62 = { ' ' };
                        string[] split62 = wall2_nl21.Split(delimiter62);
                        string wall2_nl22 = split62[0]; //spilit62[0] = "-5652,13388"の値
                        char[] delimiter72 = { ',' };
                        string[] split72 = wall2_nl22.Split(delimiter72);
                        string wall2_nl23 = split62[1]; //spilit62[1] = -9999,7041"
                        char[] delimiter82 = { ',' };
                        string[] split82 = wall2_nl23.Split(delimiter82);


                        wall_x1 = double.Parse(split72[0]) / 1000;
                        wall_y1 = double.Parse(split72[1]) / 1000;
                        // The bottom height becomes z1 and the top height z2, so "0" and "2900"
                        // give 0.0 and 2.9.
                        wall_z1 = double.Parse(wall2_nl4[j].InnerXml.ToString()) / 1000;
                        wall_x2 = double.Parse(split82[0]) / 1000;
                        wall_y2 = double.Parse(split82[1]) / 1000;
                        wall_z2 = double.Parse(wall2_nl3[j].InnerXml.ToString()) / 1000;

                        if ((wall_x1 > wall_x2) || (wall_y1 > wall_y2))
                        {
                            wall_x2 = double.Parse(split72[0]) / 1000;
                            wall_y2 = double.Parse(split72[1]) / 1000;
                            wall_z1 = double.Parse(wall2_nl4[j].InnerXml.ToString()) / 1000;
                            wall_x1 = double.Parse(split82[0]) / 1000;
                            wall_y1 = double.Parse(split82[1]) / 1000;
                            wall_z2 = double.Parse(wall2_nl3[j].InnerXml.ToString()) / 1000;

                        }
                        //modify flame location
                        if (CEDXM.mod4)
                        {
                            for (kk = 0; kk < fl_n; kk++)
                            {
                                if ((wall_z1 > flr[kk] - CEDXM.val4 / 1000) && (wall_z1 < flr[kk] + CEDXM.val4 / 1000))
                                {
                                    wall_z1 = flr[kk];
                                }
                                if ((wall_z2 > flr[kk] - CEDXM.val4 / 1000) && (wall_z2 < flr[kk] + CEDXM.val4 / 1000))
                                {
                                    wall_z2 = flr[kk];
                                }

                            }

                        }
                        if (CEDXM.mod3)
                        {
                            for (ii = -100; ii < 100; ii++)
                            {
                                for (dd = -100; dd < 100; dd++)
                                {
                                    if ((wall_x1 * 1000 > start_x + module_x / 2 * ii - CEDXM.val3) && (wall_x1 * 1000 < start_x + module_x / 2 * ii + CEDXM.val3) && (wall_y1 * 1000 > start_y + module_y / 2 * dd - CEDXM.val3) && (wall_y1 * 1000 < start_y + module_y / 2 * dd + CEDXM.val3))
                                    {
                                        wall_x1 = (start_x + module_x / 2 * ii) / 1000;
                                        wall_y1 = (start_y + module_y / 2 * dd) / 1000;
                                    }
                                    if ((wall_x2 * 1000 > start_x + module_x / 2 * ii - CEDXM.val3) && (wall_x2 * 1000 < start_x + module_x / 2 * ii + CEDXM.val3) && (wall_y2 * 1000 > start_y + module_y / 2 * dd - CEDXM.val3) && (wall_y2 * 1000 < start_y + module_y / 2 * dd + CEDXM.val3))
                                    {
                                        wall_x2 = (start_x + module_x / 2 * ii) / 1000;
                                        wall_y2 = (start_y + module_y / 2 * dd) / 1000;

                                    }


                                }
                            }

                        }
                        header_flag = false;
                        ext_flag = false;
                        bottom_flag = false;
                        // Only a type code whose text is exactly "1" qualifies a wall.
                        if (wall2_nl5[j].InnerXml.ToString() == "1")
                        {
                            bottom_flag = true;
                        }
                        
                        for (kk = 1; kk <= mw.SprInc; kk++)
                        {
                            // Columns are members that keep the same plan position within 1 mm and
                            // rise more than 0.5 m.
                            if (Math.Abs(mw.x[mw.S_j[kk]] - mw.x[mw.S_i[kk]]) < 0.001 && Math.Abs(mw.y[mw.S_j[kk]] - mw.y[mw.S_i[kk]]) < 0.001 && (Math.Abs(mw.z[mw.S_j[kk]] - mw.z[mw.S_i[kk]]) > 0.5))
                                //一応上方の条件を追加（大引との重なりをなくす
                            {
                                // A column counts at the wall's start when its plan position
                                // matches within 1 mm. The wall's height range must also fit
                                // inside the column's range with 0.5 m slack at each end.
                                if (wall_z1 + 0.5 >= Math.Min(mw.z[mw.S_i[kk]], mw.z[mw.S_j[kk]]) && wall_z2 - 0.5 <= Math.Max(mw.z[mw.S_i[kk]], mw.z[mw.S_j[kk]]) && Math.Abs(wall_x1 - Math.Min(mw.x[mw.S_i[kk]], mw.x[mw.S_j[kk]])) < 0.001 && Math.Abs(wall_y1 - Math.Min(mw.y[mw.S_i[kk]], mw.y[mw.S_j[kk]])) < 0.001)
                                {
                                    //プラスマイナス0.5の誤差を認める
                                    header_flag = true;
                                }
                                // The same test is made at the wall's end point.
                                if (wall_z1 + 0.5 >= Math.Min(mw.z[mw.S_i[kk]], mw.z[mw.S_j[kk]]) && wall_z2 - 0.5 <= Math.Max(mw.z[mw.S_i[kk]], mw.z[mw.S_j[kk]]) && Math.Abs(wall_x2 - Math.Max(mw.x[mw.S_i[kk]], mw.x[mw.S_j[kk]])) < 0.001 && Math.Abs(wall_y2 - Math.Max(mw.y[mw.S_i[kk]], mw.y[mw.S_j[kk]])) < 0.001)
                                {
                                    //プラスマイナス0.5の誤差を認める
                                    ext_flag = true;
                                }
                            }
                        }
                        //header_flag:取得した壁の始点に柱部材がある
                        //ext_flag:取得した壁の終点に柱部材がある
                        if (header_flag)
                        {
                            // A wall is kept only with columns at both ends and type code "1".
                            if (ext_flag)
                            {
                                if (bottom_flag)
                                {
                                    wall2_ct += 1;
                                    wall2_id[wall2_ct] = int.Parse(wall2_nl[j].InnerXml.ToString());
                                    wall2_x1[wall2_ct] = wall_x1;
                                    wall2_x2[wall2_ct] = wall_x2;
                                    wall2_y1[wall2_ct] = wall_y1;
                                    wall2_y2[wall2_ct] = wall_y2;
                                    wall2_z1[wall2_ct] = wall_z1;
                                    wall2_z2[wall2_ct] = wall_z2;
                                }
                            }
                        }
                    }
                }

                // wall2.csv is opened once for append for the whole output pass and closed after
                // it.
                StreamWriter sw_wall2 = new StreamWriter(Application.StartupPath + @"\wall2.csv", true, System.Text.Encoding.Default);

                // The op2 arrays record full walls already written and are used to skip later
                // walls that enclose one of them.
                int op_ct2 = 0;
                double[] op2_x1 = new double[10000];
                double[] op2_x2 = new double[10000];
                double[] op2_z1 = new double[10000];
                double[] op2_z2 = new double[10000];
                int[] op2_id = new int[10000];
                bool same_flag = false;

                // wall2_ct is re-read on every iteration, so pieces appended inside the loop are
                // processed later and can be split again.
                for (ii = 1; ii <= wall2_ct; ii++)
                {

                    wall_x1 = wall2_x1[ii];
                    wall_y1 = wall2_y1[ii];
                    wall_z1 = wall2_z1[ii];
                    wall_x2 = wall2_x2[ii];
                    wall_y2 = wall2_y2[ii];
                    wall_z2 = wall2_z2[ii];
                    int wallnum_no = wall2_id[ii];
                    bool fg = true;

                    //long Walls
                    for (kk = 1; kk <= mw.SprInc; kk++)
                    {
                        if (Math.Abs(mw.x[mw.S_j[kk]] - mw.x[mw.S_i[kk]]) < 0.001 && Math.Abs(mw.y[mw.S_j[kk]] - mw.y[mw.S_i[kk]]) < 0.001 && (Math.Abs(mw.z[mw.S_j[kk]] - mw.z[mw.S_i[kk]]) > 0.5))
                        {
                            if (Math.Abs(wall_z1 - Math.Min(mw.z[mw.S_i[kk]], mw.z[mw.S_j[kk]])) < 0.3 || Math.Abs(wall_z2 - Math.Max(mw.z[mw.S_i[kk]], mw.z[mw.S_j[kk]])) < 0.3)
                            {
                                // A column lies on the wall's line when the cross product is
                                // within 0.0001. It must also lie strictly between the ends in x
                                // or in y, and its bottom or top must be within 0.3 m of the
                                // wall's.
                                if (Math.Abs((wall_x2 - wall_x1) * (mw.y[mw.S_i[kk]] - wall_y1) - (wall_y2 - wall_y1) * (mw.x[mw.S_i[kk]] - wall_x1)) < 0.0001) //直線上？
                                {
                                    if (wall_x1 < mw.x[mw.S_i[kk]] && mw.x[mw.S_i[kk]] < wall_x2 || wall_y1 < mw.y[mw.S_i[kk]] && mw.y[mw.S_i[kk]] < wall_y2)
                                    {
                                        // The wall itself is not written. It is replaced by
                                        // start-to-column and column-to-end pieces, and the loop
                                        // stops at the first such column. For example, (0,0)-(6,0)
                                        // with a column at x = 2.73 becomes (0,0)-(2.73,0) and
                                        // (2.73,0)-(6,0).
                                        fg = false;
                                        wall2_ct += 1;
                                        wall2_x1[wall2_ct] = wall_x1;
                                        wall2_y1[wall2_ct] = wall_y1;
                                        wall2_z1[wall2_ct] = wall_z1;
                                        wall2_x2[wall2_ct] = Math.Max(mw.x[mw.S_j[kk]], mw.x[mw.S_i[kk]]);
                                        wall2_y2[wall2_ct] = Math.Max(mw.y[mw.S_j[kk]], mw.y[mw.S_i[kk]]);
                                        wall2_z2[wall2_ct] = wall_z2;
                                        wall2_id[wall2_ct] = wallnum_no;

                                        wall2_ct += 1;
                                        wall2_x1[wall2_ct] = Math.Min(mw.x[mw.S_j[kk]], mw.x[mw.S_i[kk]]);
                                        wall2_y1[wall2_ct] = Math.Min(mw.y[mw.S_j[kk]], mw.y[mw.S_i[kk]]);
                                        wall2_z1[wall2_ct] = wall_z1;
                                        wall2_x2[wall2_ct] = wall_x2;
                                        wall2_y2[wall2_ct] = wall_y2;
                                        wall2_z2[wall2_ct] = wall_z2;
                                        wall2_id[wall2_ct] = wallnum_no;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (fg)
                    {
                        for (kk = 1; kk <= op_ct; kk++)
                        {
                            // A wall is skipped when an opening strip's plan extent lies inside
                            // its own. Its height range, with 0.5 m slack, must also cover
                            // mw.w_floor at the strip's layer-1 and layer.
                            if (wall_x1 <= op_x1[kk] && op_x2[kk] <= wall_x2 && wall_y1 <= op_z1[kk] && op_z2[kk] <= wall_y2 && wall_z1 - 0.5 <= mw.w_floor[op_id[kk] - 1] && mw.w_floor[op_id[kk]] <= wall_z2 + 0.5)
                            {
                                fg = false;
                                break;
                            }
                        }
                    }
                    if (fg)
                    {
                        eave_flag = false;
                        // With no outline points, every remaining wall is exterior.
                        if (eave_ct == 0)
                        {
                            eave_flag = true;
                        }
                        for (kk = 1; kk <= eave_ct; kk++)
                        {
                            // The wall is exterior when it lies inside the bounding box of an
                            // outline segment whose two points share the wall's layer.
                            if (wallnum_no == id1101[kk] && wallnum_no == id1101[kk + 1] && Math.Min(x1101[kk], x1101[kk + 1]) <= wall_x1 && wall_x2 <= Math.Max(x1101[kk], x1101[kk + 1]) && Math.Min(z1101[kk], z1101[kk + 1]) <= wall_y1 && wall_y2 <= Math.Max(z1101[kk], z1101[kk + 1]))
                            {
                                eave_flag = true;
                            }
                        }
                    }
                    same_flag = fg;
                    if (same_flag)
                    {
                        for (kk = 1; kk <= op_ct2; kk++)
                        {
                            // A wall is also skipped when one written earlier lies inside it under
                            // the same plan and height test, so overlapping pieces are written
                            // once.
                            if (wall_x1 <= op2_x1[kk] && op2_x2[kk] <= wall_x2 && wall_y1 <= op2_z1[kk] && op2_z2[kk] <= wall_y2 && wall_z1 - 0.5 <= mw.w_floor[op2_id[kk] - 1] && mw.w_floor[op2_id[kk]] <= wall_z2 + 0.5)
                            {
                                same_flag = false;
                                break;
                            }
                        }
                        if (same_flag)
                        {
                            // The written wall is recorded before its row, so later walls are
                            // checked against it.
                            op_ct2 += 1;
                            op2_id[op_ct2] = wallnum_no;
                            op2_x1[op_ct2] = wall_x1;
                            op2_x2[op_ct2] = wall_x2;
                            op2_z1[op_ct2] = wall_y1;
                            op2_z2[op_ct2] = wall_y2;

                            if (eave_flag)
                            {
                                // The row has the same layout as wall1.csv, with the exterior or
                                // interior type ID chosen by eave_flag.
                                sw_wall2.Write("{0},{1},{2},{3},{4},{5},{6}\r\n", wall_x1, wall_y1, wall_z1, wall_x2, wall_y2, wall_z2, mw.w_ex_ParmID);
                            }
                            else
                            {
                                sw_wall2.Write("{0},{1},{2},{3},{4},{5},{6}\r\n", wall_x1, wall_y1, wall_z1, wall_x2, wall_y2, wall_z2, mw.w_in_ParmID);
                            }

                        }
                    }


                }
                // Closing flushes every row buffered during the pass to wall2.csv.
                sw_wall2.Close();

            }
        }


    }
}
