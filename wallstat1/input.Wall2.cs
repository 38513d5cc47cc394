/*
 * Reads a comma-separated wall file and, for each data row, stores the wall's two corner points
 * and parameter id in the mw.w2_* arrays. It then scans the node coordinates mw.x, mw.y and mw.z
 * (indices 1 to EleInc) and ties the wall's corners to nodes as members in the mw arrays S_i, S_j,
 * p1, p2, ParmID and typ. mw.SprInc is running state shared across rows: each row reserves two
 * member slots up front. A row that has height but does not differ in both x and y may reserve two
 * more when it first matches a node. Which corners get paired depends on three things: whether the
 * wall is flat, whether it is skewed in plan, and, for skewed walls, on the optional eighth
 * column. Node positions match when their squared distance is under 0.001, which is a distance of
 * about 0.0316.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace wallstat1
{
    public partial class input
    {   

        /// <summary>
        /// Reads the whole file in one pass. Rows are handled in file order because every member
        /// slot is addressed relative to the current mw.SprInc.
        /// </summary>
        public static void wall2(string wall_file)
        {
           
            // ft is set to 1 when column 7 is empty and on a seven-column row.
            int ft = 1;
            // The text is decoded with Encoding.Default rather than by detecting the encoding, and
            // the reader is closed after the loop.
            StreamReader sr = new StreamReader(wall_file, Encoding.Default);

            // lin counts passes of the outer loop, not physical lines. Comment lines swallowed by
            // the inner loop are not counted. For example, two '#' lines followed by a short row
            // report Line:1.
            int lin = 0;
            // Peek returns -1 once the stream is exhausted.
            while (sr.Peek() > -1)
            {

                lin++;

                // Only a '#' in the first column marks a comment. An empty line is not skipped and
                // falls through to the field-count check.
                string line = sr.ReadLine();
                // Lines starting with '#' are skipped by reading the next line in their place; if
                // the file ends on comment lines, reading stops.
                while (line != null && line.Length > 0 && line[0] == '#')
                {

                    line = sr.ReadLine();

                }
                // A null line here means the stream ended while comment lines were being skipped.
                if (line == null)
                {
                    break;
                }
                // Split keeps empty fields, so "a,,b" gives three fields and an empty line gives
                // one.
                string[] newline = line.Split(',');
                // A short row is reported and skipped, and reading continues with the next line.
                // No counters or arrays change for that row.
                if (newline.Length < 7)
                {
                    MessageBox.Show("[wall] File Read Error Line:" + lin.ToString());
                }

                else
                {

                    // Reserves slots SprInc-1 and SprInc for this row before any node is examined.
                    // They stay reserved even if no node matches. For example, SprInc 10 becomes
                    // 12, reserving slots 11 and 12.
                    mw.SprInc = mw.SprInc + 2;
                    // jf records whether this row has already taken its extra pair of slots in the
                    // branch for walls with height that don't differ in both x and y. It is reset
                    // for every row.
                    int jf = 0;
                    // The counter is incremented before any write, so this row's wall data sits at
                    // the new index.
                    mw.w2_Inc++;
                    // These locals keep the coordinates exactly as read, and all node matching
                    // below uses them. Rewriting w2_z2 for eight-column rows therefore does not
                    // change which nodes match.
                    double iu1, ju1, ku1, lu1, mu1, nu1;


                    // With eight or more fields, field 7 supplies ft, and any fields past the
                    // eighth are ignored. Numbers are parsed with the current culture's number
                    // format.
                    if (newline.Length > 7)
                    {
                        iu1 = double.Parse(newline[0]);
                        ju1 = double.Parse(newline[1]);
                        ku1 = double.Parse(newline[2]);
                        lu1 = double.Parse(newline[3]);
                        mu1 = double.Parse(newline[4]);
                        nu1 = double.Parse(newline[5]);

                        mw.w2_x1[mw.w2_Inc] = double.Parse(newline[0]);
                        mw.w2_y1[mw.w2_Inc] = double.Parse(newline[1]);
                        mw.w2_z1[mw.w2_Inc] = double.Parse(newline[2]);
                        mw.w2_x2[mw.w2_Inc] = double.Parse(newline[3]);
                        mw.w2_y2[mw.w2_Inc] = double.Parse(newline[4]);
                        mw.w2_z2[mw.w2_Inc] = double.Parse(newline[5]);
                        mw.w2_ParmID[mw.w2_Inc] = int.Parse(newline[6]);




                        // An empty eighth field matches nodes like a seven-field row. Unlike that
                        // branch, it leaves w2_diag and w2_zm at this index unwritten.
                        if (newline[7] == "")
                        {


                            ft = 1;
                        }
                        else
                        {
                            // Non-numeric text makes int.Parse throw. A value other than 1, 2 or 3
                            // means the plan-skewed branch below assigns nothing, although the two
                            // slots stay reserved.
                            ft = int.Parse(newline[7]);

                            mw.w2_diag[mw.w2_Inc] = ft;

                            // The height moves into w2_zm and the stored top is flattened to the
                            // bottom. For example, z1 = 0 and z2 = 3.5 give w2_zm = 3.5 and w2_z2
                            // = 0.
                            mw.w2_zm[mw.w2_Inc] = mw.w2_z2[mw.w2_Inc] - mw.w2_z1[mw.w2_Inc];
                            mw.w2_z2[mw.w2_Inc] = mw.w2_z1[mw.w2_Inc];//重新定义坐标，归零

                        }


                    }
                    else
                    {
                        //出列数组数据体
                        iu1 = double.Parse(newline[0]);
                        ju1 = double.Parse(newline[1]);
                        ku1 = double.Parse(newline[2]);
                        lu1 = double.Parse(newline[3]);
                        mu1 = double.Parse(newline[4]);
                        nu1 = double.Parse(newline[5]);



                        // Seven-field rows store the same corners and parameter id as the
                        // eight-field branch.
                        mw.w2_x1[mw.w2_Inc] = double.Parse(newline[0]);
                        mw.w2_y1[mw.w2_Inc] = double.Parse(newline[1]);
                        mw.w2_z1[mw.w2_Inc] = double.Parse(newline[2]);
                        mw.w2_x2[mw.w2_Inc] = double.Parse(newline[3]);
                        mw.w2_y2[mw.w2_Inc] = double.Parse(newline[4]);
                        mw.w2_z2[mw.w2_Inc] = double.Parse(newline[5]);
                        mw.w2_ParmID[mw.w2_Inc] = int.Parse(newline[6]);
                        // Seven-field rows record no pattern and no height: w2_diag and w2_zm are
                        // zeroed, and ft falls back to 1.
                        mw.w2_diag[mw.w2_Inc] = 0;
                        mw.w2_zm[mw.w2_Inc] = 0;
                        ft = 1;

                    }

                    // Every node is tested against every corner pattern. If more than one node
                    // matches the same corner, the later node overwrites the earlier one in that
                    // slot.
                    for (int i = 1; i < mw.EleInc + 1; i++)
                    {

                        // A height difference over 0.001 sends the row through the
                        // wall-with-height branches. Otherwise it goes to the flat-wall branch,
                        // which ties the two plan diagonals.
                        if (Math.Abs(ku1 - nu1) > 0.001)
                        {
                            // Both x and y differ, so the wall is skewed in plan. In every ft
                            // case, slot SprInc-1 links (x1,y1,z1) to (x2,y2,z2) with p1 = p2 = 2,
                            // and ft chooses which corners slot SprInc joins.
                            if (Math.Abs(iu1 - lu1) > 0.001 && Math.Abs(ju1 - mu1) > 0.001)
                            {

                                //线支撑一单元
                                if (ft == 1)
                                {
                                    // The test compares the squared 3-D distance to 0.001, so a
                                    // node within about 0.0316 of (x1,y1,z1) counts as the start
                                    // of slot SprInc-1.
                                    if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i])) < 0.001)
                                    {
                                        mw.S_i[mw.SprInc - 1] = i;
                                        mw.p1[mw.SprInc - 1] = 2;
                                        mw.ParmID[mw.SprInc - 1] = int.Parse(newline[6]);

                                        mw.typ[mw.SprInc - 1] = 5;//梁柱肢大概线支撑一片肢
                                    }


                                    // The end of slot SprInc-1 only sets S_j and p2. ParmID and
                                    // typ for the slot come from the start-node match.
                                    if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i])) < 0.001)
                                    {
                                        mw.S_j[mw.SprInc - 1] = i;
                                        mw.p2[mw.SprInc - 1] = 2;
                                    }
                                    //梁柱肢大概线支撑一单元

                                    if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i])) < 0.001)
                                    {
                                        // With ft 1, slot SprInc runs from (x2,y2,z1) to
                                        // (x1,y1,z2), crossing slot SprInc-1. For example, corners
                                        // (0,0,0) and (4,3,3) give (4,3,0) to (0,0,3).
                                        mw.S_i[mw.SprInc] = i;
                                        mw.p1[mw.SprInc] = 2;
                                        mw.ParmID[mw.SprInc] = int.Parse(newline[6]);

                                        mw.typ[mw.SprInc] = 5;//梁柱肢大概线支撑一片肢
                                    }
                                    if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i])) < 0.001)
                                    {


                                        mw.S_j[mw.SprInc] = i;
                                        mw.p2[mw.SprInc] = 2;
                                    }

                                }
                                //线支撑二单元
                                else if (ft == 2)
                                {   //线支撑一单元
                                    // With ft 2, slot SprInc-1 is filled exactly as in ft 1. Only
                                    // slot SprInc changes.
                                    if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i])) < 0.001)
                                    {
                                        mw.S_i[mw.SprInc - 1] = i;
                                        mw.p1[mw.SprInc - 1] = 2;
                                        mw.ParmID[mw.SprInc - 1] = int.Parse(newline[6]);
                                        mw.typ[mw.SprInc - 1] = 5;
                                    }
                                    if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i])) < 0.001)
                                    {
                                        mw.S_j[mw.SprInc - 1] = i;
                                        mw.p2[mw.SprInc - 1] = 2;
                                    }

                                    //线支撑二单元
                                    if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i])) < 0.001)
                                    {
                                        // With ft 2, slot SprInc runs from (x2,y1,z1) to
                                        // (x1,y2,z2). For example, corners (0,0,0) and (4,3,3)
                                        // give (4,0,0) to (0,3,3).
                                        mw.S_i[mw.SprInc] = i;
                                        mw.p1[mw.SprInc] = 2;
                                        mw.ParmID[mw.SprInc] = int.Parse(newline[6]);
                                        mw.typ[mw.SprInc] = 5;
                                    }
                                    if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i])) < 0.001)
                                    {
                                        mw.S_j[mw.SprInc] = i;
                                        mw.p2[mw.SprInc] = 2;
                                    }
                                }

                                //线支撑三单元
                                else if (ft == 3)
                                {

                                    if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i])) < 0.001)
                                    {
                                        mw.S_i[mw.SprInc - 1] = i;
                                        mw.p1[mw.SprInc - 1] = 2;
                                        mw.ParmID[mw.SprInc - 1] = int.Parse(newline[6]);
                                        mw.typ[mw.SprInc - 1] = 5;
                                    }
                                    if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i])) < 0.001)
                                    {
                                        mw.S_j[mw.SprInc - 1] = i;
                                        mw.p2[mw.SprInc - 1] = 2;
                                    }

                                    //线支撑三单元
                                    if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i])) < 0.001)
                                    {
                                        // With ft 3, slot SprInc runs from (x1,y2,z1) to
                                        // (x2,y1,z2). For example, corners (0,0,0) and (4,3,3)
                                        // give (0,3,0) to (4,0,3).
                                        mw.S_i[mw.SprInc] = i;
                                        mw.p1[mw.SprInc] = 2;
                                        mw.ParmID[mw.SprInc] = int.Parse(newline[6]);
                                        mw.typ[mw.SprInc] = 5;
                                    }
                                    if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i])) < 0.001)
                                    {
                                        mw.S_j[mw.SprInc] = i;
                                        mw.p2[mw.SprInc] = 2;
                                    }

                                }


                            }
                            else
                            {

                                //线支撑一单元
                                if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i])) < 0.001 && (double)(mw.z[i] - ku1) > 0.001 && (double)mw.z[i] - ku1 < 0.200)
                                {
                                    // The row's first node match adds two more slots, so SprInc-3
                                    // through SprInc belong to this row. jf stops any later match,
                                    // on this node or any later one, from adding again. For
                                    // example, SprInc 12 becomes 14, and the row owns slots 11 to
                                    // 14.
                                    if (jf == 0)
                                    {


                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    // Start of slot SprInc-1 at the bottom of (x1,y1). The node
                                    // lies straight above (x1,y1) with z between 0.001 and 0.2
                                    // over z1, or sits exactly at (x1,y1,z1) when x or y differ
                                    // between the corners. If both x and y coincide, the wall is a
                                    // vertical line and only the offset case can match.
                                    mw.S_i[mw.SprInc - 1] = i;
                                    mw.p1[mw.SprInc - 1] = 0;

                                    mw.ParmID[mw.SprInc - 1] = int.Parse(newline[6]);
                                    mw.typ[mw.SprInc - 1] = 5;//梁柱肢大概线支撑一片肢



                                }
                                else if ((Math.Abs(iu1 - lu1)) > 0.001 && ((double)(((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]))) < 0.001))
                                {
                                    // The three alternatives form an else-if chain, so at most one
                                    // of them runs for a node. Each alternative performs the same
                                    // first-match bump.
                                    if (jf == 0)
                                    {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    mw.S_i[mw.SprInc - 1] = i;
                                    mw.p1[mw.SprInc - 1] = 0;
                                    mw.ParmID[mw.SprInc - 1] = int.Parse(newline[6]);

                                    mw.typ[mw.SprInc - 1] = 5;//梁柱肢大概线支撑一片肢



                                }
                                else if (Math.Abs(ju1 - mu1) > 0.001 && ((double)(((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]))) < 0.001))
                                {
                                    if (jf == 0)
                                    {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    mw.S_i[mw.SprInc - 1] = i;
                                    mw.p1[mw.SprInc - 1] = 0;

                                    mw.ParmID[mw.SprInc - 1] = int.Parse(newline[6]);
                                    mw.typ[mw.SprInc - 1] = 5;//梁柱肢大概线支撑一片肢



                                }

                                //线支撑一单元
                                if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i])) < 0.001 && (double)(nu1 - mw.z[i]) > 0.001 && (double)nu1 - mw.z[i] < 0.200)
                                {
                                    if (jf == 0)
                                    {


                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    // End of slot SprInc-1 at the top of (x2,y2). The node lies
                                    // below z2 by 0.001 to 0.2 at plan position (x2,y2), or sits
                                    // exactly at (x2,y2,z2). Only S_j and p2 are set here.
                                    mw.S_j[mw.SprInc - 1] = i;
                                    mw.p2[mw.SprInc - 1] = 0;




                                }
                                else if ((Math.Abs(iu1 - lu1)) > 0.001 && ((double)(((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]))) < 0.001))
                                {
                                    if (jf == 0)
                                    {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    mw.S_j[mw.SprInc - 1] = i;
                                    mw.p2[mw.SprInc - 1] = 0;



                                }
                                else if (Math.Abs(ju1 - mu1) > 0.001 && ((double)(((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]))) < 0.001))
                                {
                                    if (jf == 0)
                                    {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    mw.S_j[mw.SprInc - 1] = i;
                                    mw.p2[mw.SprInc - 1] = 0;



                                }





                                //线支撑二单元
                                if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i])) < 0.001 && (double)(mw.z[i] - ku1) > 0.001 && (double)mw.z[i] - ku1 < 0.200)
                                {
                                    if (jf == 0)
                                    {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    // Start of slot SprInc. The node is at or just above
                                    // (x2,y2,z1), under the same offset and exact rules as slot
                                    // SprInc-1.
                                    mw.S_i[mw.SprInc] = i;
                                    mw.p1[mw.SprInc] = 0;
                                    mw.ParmID[mw.SprInc] = int.Parse(newline[6]);
                                    mw.typ[mw.SprInc] = 5;


                                }
                                else if ((Math.Abs(iu1 - lu1)) > 0.001 && ((double)(((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]))) < 0.001))
                                {
                                    if (jf == 0)
                                    {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    mw.S_i[mw.SprInc] = i;
                                    mw.p1[mw.SprInc] = 0;
                                    mw.ParmID[mw.SprInc] = int.Parse(newline[6]);

                                    mw.typ[mw.SprInc] = 5;//梁柱肢大概线支撑一片肢



                                }
                                else if (Math.Abs(ju1 - mu1) > 0.001 && ((double)(((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]))) < 0.001))
                                {
                                    if (jf == 0)
                                    {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    mw.S_i[mw.SprInc] = i;
                                    mw.p1[mw.SprInc] = 0;

                                    mw.ParmID[mw.SprInc] = int.Parse(newline[6]);

                                    mw.typ[mw.SprInc] = 5;//梁柱肢大概线支撑一片肢



                                }

                                //线支撑二单元
                                if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i])) < 0.001 && (double)(nu1 - mw.z[i]) > 0.001 && (double)nu1 - mw.z[i] < 0.200)
                                {
                                    if (jf == 0)
                                    {


                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    // End of slot SprInc, at or just below (x1,y1,z2). Slots
                                    // SprInc-1 and SprInc therefore cross as two diagonals of the
                                    // wall face.
                                    mw.S_j[mw.SprInc] = i;
                                    mw.p2[mw.SprInc] = 0;

                                }
                                else if ((Math.Abs(iu1 - lu1)) > 0.001 && ((double)(((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]))) < 0.001))
                                {
                                    if (jf == 0)
                                    {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    mw.S_j[mw.SprInc] = i;
                                    mw.p2[mw.SprInc] = 0;



                                }
                                else if (Math.Abs(ju1 - mu1) > 0.001 && ((double)(((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]))) < 0.001))
                                {
                                    if (jf == 0)
                                    {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    jf = 1;
                                    mw.S_j[mw.SprInc] = i;
                                    mw.p2[mw.SprInc] = 0;



                                }


                                //线支撑三单元
                                if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i])) < 0.001 && (double)(mw.z[i] - ku1) > 0.001 && (double)mw.z[i] - ku1 < 0.200)
                                {
                                    // The last four groups never add slots. Each of their
                                    // conditions repeats one of the four adding groups above for
                                    // the same node, so SprInc already counts slots SprInc-3 and
                                    // SprInc-2 whenever these groups write. Slot SprInc-3 starts
                                    // at the node found for (x1,y1,z1).
                                    mw.S_i[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;

                                    mw.ParmID[mw.SprInc - 3] = int.Parse(newline[6]);

                                    mw.typ[mw.SprInc - 3] = 5;//梁柱肢大概线支撑一片肢

                                }
                                else if ((Math.Abs(iu1 - lu1)) > 0.001 && ((double)(((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]))) < 0.001))
                                {
                                    mw.S_i[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;

                                    mw.ParmID[mw.SprInc - 3] = int.Parse(newline[6]);

                                    mw.typ[mw.SprInc - 3] = 5;//梁柱肢大概线支撑一片肢
                                }
                                else if (Math.Abs(ju1 - mu1) > 0.001 && ((double)(((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]))) < 0.001))
                                {
                                    mw.S_i[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;

                                    mw.ParmID[mw.SprInc - 3] = int.Parse(newline[6]);
                                    mw.typ[mw.SprInc - 3] = 5;//梁柱肢大概线支撑一片肢
                                }

                                //线支撑三单元
                                if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i])) < 0.001 && (double)(mw.z[i] - ku1) > 0.001 && (double)mw.z[i] - ku1 < 0.200)
                                {
                                    // Slot SprInc-3 ends at the node at or just above (x2,y2,z1),
                                    // so the slot runs along the bottom of the wall. For example,
                                    // with corners (0,0,0) and (6,0,3) and SprInc 14: slot 11 is
                                    // (0,0,0) to (6,0,0), slot 12 is (6,0,3) to (0,0,3), slot 13
                                    // is (0,0,0) to (6,0,3), and slot 14 is (6,0,0) to (0,0,3).
                                    mw.S_j[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;

                                }
                                else if ((Math.Abs(iu1 - lu1)) > 0.001 && ((double)(((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]))) < 0.001))
                                {
                                    mw.S_j[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;

                                }
                                else if (Math.Abs(ju1 - mu1) > 0.001 && ((double)(((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]))) < 0.001))
                                {
                                    mw.S_j[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;
                                }


                                if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i])) < 0.001 && (double)(nu1 - mw.z[i]) > 0.001 && (double)nu1 - mw.z[i] < 0.200)
                                {
                                    // Slot SprInc-2 starts at the node at or just below (x2,y2,z2)
                                    // and takes this row's ParmID and typ 5.
                                    mw.S_i[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;
                                    mw.ParmID[mw.SprInc - 2] = int.Parse(newline[6]);

                                    mw.typ[mw.SprInc - 2] = 5;//梁柱肢大概线支撑一片肢



                                }
                                else if ((Math.Abs(iu1 - lu1)) > 0.001 && ((double)(((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]))) < 0.001))
                                {
                                    mw.S_i[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;
                                    mw.ParmID[mw.SprInc - 2] = int.Parse(newline[6]);

                                    mw.typ[mw.SprInc - 2] = 5;//梁柱肢大概线支撑一片肢



                                }
                                else if (Math.Abs(ju1 - mu1) > 0.001 && ((double)(((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]))) < 0.001))
                                {
                                    mw.S_i[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;
                                    mw.ParmID[mw.SprInc - 2] = int.Parse(newline[6]);

                                    mw.typ[mw.SprInc - 2] = 5;//梁柱肢大概线支撑一片肢



                                }


                                if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i])) < 0.001 && (double)(nu1 - mw.z[i]) > 0.001 && (double)nu1 - mw.z[i] < 0.200)
                                {
                                    // Slot SprInc-2 ends at the node at or just below (x1,y1,z2),
                                    // so the slot runs along the top of the wall.
                                    mw.S_j[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;

                                }
                                else if ((Math.Abs(iu1 - lu1)) > 0.001 && ((double)(((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]))) < 0.001))
                                {
                                    mw.S_j[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;

                                }
                                else if (Math.Abs(ju1 - mu1) > 0.001 && ((double)(((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]))) < 0.001))
                                {
                                    mw.S_j[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;

                                }

                            }
                        }
                        else
                        {


                            // Flat wall, where z1 and z2 are within 0.001. The two plan diagonals
                            // fill slots SprInc-1 and SprInc with p set to 0, and no extra slots
                            // are taken. For example, corners (0,0,3) and (4,5,3) give (0,0,3) to
                            // (4,5,3) and (0,5,3) to (4,0,3).
                            if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i])) < 0.001)
                            {
                                mw.S_i[mw.SprInc - 1] = i;
                                mw.p1[mw.SprInc - 1] = 0;

                                mw.ParmID[mw.SprInc - 1] = int.Parse(newline[6]);

                                mw.typ[mw.SprInc - 1] = 5;//梁柱肢大概线支撑一片肢
                            }
                            if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i])) < 0.001)
                            {
                                mw.S_j[mw.SprInc - 1] = i;
                                mw.p2[mw.SprInc - 1] = 0;
                            }


                            // The second diagonal of the flat wall uses the mixed corners (x1,y2)
                            // and (x2,y1).
                            if ((double)((iu1 - mw.x[i]) * (iu1 - mw.x[i]) + (mu1 - mw.y[i]) * (mu1 - mw.y[i]) + (ku1 - mw.z[i]) * (ku1 - mw.z[i])) < 0.001)
                            {
                                mw.S_i[mw.SprInc] = i;
                                mw.p1[mw.SprInc] = 0;

                                mw.ParmID[mw.SprInc] = int.Parse(newline[6]);

                                mw.typ[mw.SprInc] = 5;//梁柱肢大概线支撑一片肢



                            }
                            if ((double)((lu1 - mw.x[i]) * (lu1 - mw.x[i]) + (ju1 - mw.y[i]) * (ju1 - mw.y[i]) + (nu1 - mw.z[i]) * (nu1 - mw.z[i])) < 0.001)
                            {
                                mw.S_j[mw.SprInc] = i;
                                mw.p2[mw.SprInc] = 0;
                            }

                        }
                    }
                }

            }
            // The reader is closed here, after the loop has reached the end of the stream.
            sr.Close();
        }

    }

}
