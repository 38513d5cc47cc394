/*
 * Reads brace members from a CADIF XML file and converts their endpoint coordinates from
 * millimetres to metres. It can optionally snap the ends to floor levels, beam undersides or a
 * half-module plan grid, then appends each brace as a row of brace1.csv. Floor levels are stored
 * in the shared fl_n and flr fields. Each brace takes two slots on mw.SprInc, and its section code
 * goes into mw.ParmID at the second slot. The beam search reads mw arrays from column_sprinc+1
 * upward, so those must be filled before this call.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Xml;

namespace wallstat1
{
    public partial class input
    {
        public static void xmlbrace(string flame_file)
        {
            XmlDocument xd = new XmlDocument();
            xd.Load(flame_file);

            if (CEDXM.mod5)
            {
                // Opening with append false and closing at once empties brace1.csv, so the rows
                // appended below start from a blank file; without mod5, new rows follow whatever
                // the file already holds.
                StreamWriter swbrace = new StreamWriter(Application.StartupPath + @"\brace1.csv", false, System.Text.Encoding.Default);
                swbrace.Close();
            }

            XmlNodeList costid = xd.SelectNodes("//CADIF/物件情報/構造基準レベル");
            XmlElement level = (XmlElement)costid[0];
            // The 階数 attribute gives the floor count, which bounds both the level read and the
            // later floor-snapping loop.
            fl_n = Int32.Parse(level.GetAttribute("階数"));
            for (int i = 0; i < fl_n; i++)
            {
                XmlNodeList cost = xd.SelectNodes("//CADIF/物件情報/構造基準レベル/レベル");
                // Level values are in millimetres, so 3000 becomes 3.0 m; the i-th レベル node gives
                // floor i.
                flr[i] = Double.Parse(cost[i].InnerXml) / 1000;
            }

            XmlNodeList cost1 = xd.SelectNodes("//CADIF/補助部材情報/補助部材/寸法/寸法1");
            XmlNodeList cost2 = xd.SelectNodes("//CADIF/補助部材情報/補助部材/寸法/寸法2");
            XmlNodeList cost3 = xd.SelectNodes("//CADIF/補助部材情報/補助部材/始点3D");
            XmlNodeList cost4 = xd.SelectNodes("//CADIF/補助部材情報/補助部材/終点3D");
            XmlNodeList cost8 = xd.SelectNodes("//CADIF/補助部材情報/補助部材/種類/コード");

            // brace_start marks the first slot the braces will occupy.
            brace_start = mw.SprInc + 1;
            if (cost1.Count > 0)
            {
                for (int i = 0; i < cost1.Count; i++)
                {
                    // The i-th entries of the dimension, point and code lists are paired as one
                    // member, so every 補助部材 is expected to carry all of them; each point is an
                    // "x,y,z" string.
                    XmlElement koushi3 = (XmlElement)cost3.Item(i);
                    string[] tuika3 = koushi3.GetAttribute("点").Split(new Char[] { ',' });
                    XmlElement koushi4 = (XmlElement)cost4.Item(i);
                    string[] tuika4 = koushi4.GetAttribute("点").Split(new Char[] { ',' });

                    // Only members whose code is "2" are processed; all others are skipped and use
                    // no slots.
                    if (cost8[i].InnerXml == "2")
                    {
                        // Each brace consumes two slots, and the ParmID set below goes to the
                        // later one.
                        mw.SprInc = mw.SprInc + 2;

                        double brace_sx, brace_sy, brace_sz, brace_fx, brace_fy, brace_fz;
                        // Orders the endpoints so s is the lower end and f the upper; when both z
                        // values are equal, the 終点3D point becomes the start.
                        if (Double.Parse(tuika3[2]) < Double.Parse(tuika4[2]))
                        {
                            brace_sx = Double.Parse(tuika3[0]) / 1000;
                            brace_sy = Double.Parse(tuika3[1]) / 1000;
                            brace_sz = Double.Parse(tuika3[2]) / 1000;
                            brace_fx = Double.Parse(tuika4[0]) / 1000;
                            brace_fy = Double.Parse(tuika4[1]) / 1000;
                            brace_fz = Double.Parse(tuika4[2]) / 1000;
                        }
                        else
                        {
                            brace_fx = Double.Parse(tuika3[0]) / 1000;
                            brace_fy = Double.Parse(tuika3[1]) / 1000;
                            brace_fz = Double.Parse(tuika3[2]) / 1000;
                            brace_sx = Double.Parse(tuika4[0]) / 1000;
                            brace_sy = Double.Parse(tuika4[1]) / 1000;
                            brace_sz = Double.Parse(tuika4[2]) / 1000;
                        }
                        if (CEDXM.mod4)
                        {
                            for (int j = 0; j < fl_n; j++)
                            {
                                // With val4 = 50 and a floor at 3.0 m, any end between 2.95 and
                                // 3.05 m becomes exactly 3.0; the bounds are exclusive.
                                if (brace_fz > flr[j] - CEDXM.val4 / 1000 && brace_fz < flr[j] + CEDXM.val4 / 1000)
                                {
                                    brace_fz = flr[j];
                                }
                                if (brace_sz > flr[j] - CEDXM.val4 / 1000 && brace_sz < flr[j] + CEDXM.val4 / 1000)
                                {
                                    brace_sz = flr[j];
                                }
                            }
                        }
                        else
                        {
                            beam_id = 0;
                            flag = 0;
                            // The product test is non-negative only when the coordinate lies
                            // between the two node values, in either order; the z test looks for a
                            // node height less h that matches brace_fz within 1e-5 m.
                            for (int j = column_sprinc + 1; j <= mw.SprInc; j++)
                            {
                                if ((brace_fx - mw.x[mw.S_i[j]]) * (-brace_fx + mw.x[mw.S_j[j]]) >= 0 && (brace_fy - mw.y[mw.S_i[j]]) * (-brace_fy + mw.y[mw.S_j[j]]) >= 0 && (brace_fz - mw.z[mw.S_i[j]] + mw.h[mw.S_i[j]]) < 0.00001 && (brace_fz - mw.z[mw.S_i[j]] + mw.h[mw.S_i[j]]) > -0.00001)
                                {
                                    beam_id = j;
                                    flag = 1;
                                    break;
                                }
                            }
                            if (flag == 1)
                            {
                                    // Lifts the upper end from the beam underside to the node
                                    // level; for example, node z 3.0 and h 0.3 move brace_fz from
                                    // 2.7 to 3.0.
                                    brace_fz = brace_fz + mw.h[mw.S_i[beam_id]];
                            }
                        }

                        if (CEDXM.mod3)
                        {
                            // Tries grid points at half-module steps from start_x and start_y, for
                            // k and l from -100 to 99; comparisons are in millimetres with val3 as
                            // the capture tolerance, and each end is moved on its own.
                            for (int k = -100; k < 100; k++)
                            {
                                for (int l = -100; l < 100; l++)
                                {
                                    if (brace_fx * 1000 > start_x + module_x / 2 * k - CEDXM.val3 && brace_fx * 1000 < start_x + module_x / 2 * k + CEDXM.val3 && brace_fy * 1000 > start_y + module_y / 2 * l - CEDXM.val3 && brace_fy * 1000 < start_y + module_y / 2 * l + CEDXM.val3)
                                    {
                                        brace_fx = (start_x + module_x / 2 * k) / 1000;
                                        brace_fy = (start_y + module_y / 2 * l) / 1000;
                                    }
                                    if (brace_sx * 1000 > start_x + module_x / 2 * k - CEDXM.val3 && brace_sx * 1000 < start_x + module_x / 2 * k + CEDXM.val3 && brace_sy * 1000 > start_y + module_y / 2 * l - CEDXM.val3 && brace_sy * 1000 < start_y + module_y / 2 * l + CEDXM.val3)
                                    {
                                        brace_sx = (start_x + module_x / 2 * k) / 1000;
                                        brace_sy = (start_y + module_y / 2 * l) / 1000;
                                    }
                                }
                            }
                        }
                        // A 寸法2 value of "30" selects code 601; any other value selects 602.
                        if (cost2[i].InnerXml == "30")
                        {
                            mw.ParmID[mw.SprInc] = 601;
                        }
                        else
                        {
                            mw.ParmID[mw.SprInc] = 602;
                        }
                        // The file is opened in append mode and closed after each row, so every
                        // row is written before the next member.
                        StreamWriter swbrace1 = new StreamWriter(Application.StartupPath + @"\brace1.csv", true, System.Text.Encoding.Default);
                        // Each row holds start x, y, z and end x, y, z in metres, then the section
                        // code.
                        swbrace1.Write("{0},{1},{2},{3},{4},{5},{6}\r\n", brace_sx, brace_sy, brace_sz, brace_fx, brace_fy, brace_fz, mw.ParmID[mw.SprInc]);
                        swbrace1.Close();
                    }
                }
            }
        }
    }
}
