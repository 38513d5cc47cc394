/*
 * Reads wall and damper definitions from comma-separated text files into the shared static tables
 * of mw. Each definition becomes one or more spring slots, and the two ends of each slot are nodes
 * found by matching coordinates against the node table mw.x, mw.y and mw.z for indices 1 to
 * mw.EleInc. Both methods follow the same path: skip blank and '#' lines, warn on lines with fewer
 * than seven fields, store the raw endpoints in per-wall or per-damper arrays, advance mw.SprInc
 * to reserve slots, then scan every node to fill S_i/S_j, p1/p2, ParmID and typ for those slots.
 * The node table must be filled before either method runs, and damper also reads mw.parm_type, so
 * that table must be loaded first. The counters mw.SprInc, mw.w_Inc and mw.d_Inc are only ever
 * increased here, so each call appends after whatever entries are already counted.
 */
namespace wallstat1 {
    using System;
    using System.Windows.Forms;
    using System.IO;

    public partial class input {
        /// <summary>
        /// Parses a wall file one line at a time. Fields 0–5 are two corner points (x1,y1,z1) and
        /// (x2,y2,z2), field 6 is the parameter ID, and an optional field 7 chooses a corner
        /// pairing. Each accepted line takes two spring slots, or four when the wall is vertical,
        /// straight in plan and some node matches. A node counts as lying at a point when its
        /// squared distance is under 0.001, that is within about 0.0316. Slots are reserved even
        /// when no node matches, including when mw.EleInc is 0.
        /// </summary>
        public static void wall(string wall_file) {
            // Every branch below reassigns this before the node loop, so no value carries over
            // from one line to the next. Only the values 1, 2 and 3 select a pairing in the
            // diagonal-in-plan case.
            int parm_type = 1;
            // The file is decoded with System.Text.Encoding.Default, which depends on the platform
            // and machine rather than on the file itself.
            StreamReader st_r = new StreamReader(wall_file, System.Text.Encoding.Default);
            // The counter goes up for every line read at the top of the loop, so reported line
            // numbers follow the real ones.
            int line = 0;
            // Peek returns -1 at end of stream, so the loop runs once per remaining line,
            // including a last line with no trailing newline.
            while (st_r.Peek() > -1) {
                line++;
                // Fields are split on every comma with no quoting or trimming, so a trailing comma
                // adds an empty last field and changes the count tested below; for example
                // '1,2,3,4,5,6,7,' yields eight fields with field 7 empty.
                string[] wall_all = st_r.ReadLine().Split(',');
                // A blank line or a line starting with '#' is skipped.
                if (wall_all[0] == "" || wall_all[0].ToCharArray()[0] == '#') {
                    // Only the first field is checked. A line starting with a comma is therefore
                    // dropped as well, while spaces before '#' stop the line from counting as a
                    // comment. Because || short-circuits, ToCharArray()[0] is reached only for a
                    // non-empty field.
                    continue;
                }

                // A short line only raises a message box naming its line and is then skipped, so
                // no counter moves and no slot is reserved. Longer lines go through double.Parse
                // and int.Parse, which throw FormatException on non-numeric text, and that
                // exception leaves the method.
                if (wall_all.Length < 7) {
                    MessageBox.Show("[wall] File Read Error Line:" + line.ToString());
                }
                else {
                    // Reserves this wall's first two spring slots, SprInc-1 and SprInc; with
                    // SprInc at 10 before the line, the wall owns slots 11 and 12. The node loop
                    // addresses slots relative to SprInc, so the counter must move here, before
                    // any matching.
                    mw.SprInc = mw.SprInc + 2;
                    // Set to 1 on the first node match in the vertical, straight-in-plan case, so
                    // the extra pair of slots is reserved at most once per wall. Declaring it here
                    // resets it for each line.
                    int tog = 0;
                    // w_Inc is advanced before storing, so if it starts at 0 the wall records
                    // begin at index 1.
                    mw.w_Inc = mw.w_Inc + 1;
                    double wall_x1, wall_y1, wall_z1, wall_x2, wall_y2, wall_z2;
                    // More than seven fields means field 7 exists, though it may be empty. Both
                    // branches store the same endpoints and parameter ID; they differ in whether
                    // and how w_diag, w_zm and parm_type are set.
                    if (wall_all.Length > 7) {
                        // The node matching below uses these locals, not the stored arrays. That
                        // matters because w_z2 may be rewritten further down while wall_z2 keeps
                        // the value read.
                        wall_x1 = double.Parse(wall_all[0]);
                        wall_y1 = double.Parse(wall_all[1]);
                        wall_z1 = double.Parse(wall_all[2]);
                        wall_x2 = double.Parse(wall_all[3]);
                        wall_y2 = double.Parse(wall_all[4]);
                        wall_z2 = double.Parse(wall_all[5]);
                        mw.w_x1[mw.w_Inc] = double.Parse(wall_all[0]);
                        mw.w_y1[mw.w_Inc] = double.Parse(wall_all[1]);
                        mw.w_z1[mw.w_Inc] = double.Parse(wall_all[2]);
                        mw.w_x2[mw.w_Inc] = double.Parse(wall_all[3]);
                        mw.w_y2[mw.w_Inc] = double.Parse(wall_all[4]);
                        mw.w_z2[mw.w_Inc] = double.Parse(wall_all[5]);
                        // The parameter ID is kept per wall and is also copied into ParmID of each
                        // slot, but only together with its i end; a slot whose i end is never
                        // matched gets no ParmID or typ from this method.
                        mw.w_ParmID[mw.w_Inc] = int.Parse(wall_all[6]);

                        // An empty field 7, as left by a trailing comma, matches nodes like the
                        // seven-field case with parm_type 1, but w_diag and w_zm for this wall are
                        // not assigned here.
                        if (wall_all[7] == "") {
                            parm_type = 1;
                        }
                        else {
                            // A non-empty field 7 is the pairing code and is kept in w_diag. The
                            // stored record becomes a base plus a height: w_zm takes z2 - z1 and
                            // w_z2 is set to w_z1. For example, z1 = 0 and z2 = 2.8 store w_zm =
                            // 2.8 and w_z2 = 0, while the local wall_z2 stays 2.8 for matching.
                            parm_type = int.Parse(wall_all[7]);
                            mw.w_diag[mw.w_Inc] = parm_type;
                            mw.w_zm[mw.w_Inc] = mw.w_z2[mw.w_Inc] - mw.w_z1[mw.w_Inc];
                            mw.w_z2[mw.w_Inc] = mw.w_z1[mw.w_Inc];
                        }
                    }
                    else {
                        // Exactly seven fields means no pairing code, so w_diag and w_zm are set
                        // to 0 and the diagonal-in-plan case uses pairing 1.
                        wall_x1 = double.Parse(wall_all[0]);
                        wall_y1 = double.Parse(wall_all[1]);
                        wall_z1 = double.Parse(wall_all[2]);
                        wall_x2 = double.Parse(wall_all[3]);
                        wall_y2 = double.Parse(wall_all[4]);
                        wall_z2 = double.Parse(wall_all[5]);
                        mw.w_x1[mw.w_Inc] = double.Parse(wall_all[0]);
                        mw.w_y1[mw.w_Inc] = double.Parse(wall_all[1]);
                        mw.w_z1[mw.w_Inc] = double.Parse(wall_all[2]);
                        mw.w_x2[mw.w_Inc] = double.Parse(wall_all[3]);
                        mw.w_y2[mw.w_Inc] = double.Parse(wall_all[4]);
                        mw.w_z2[mw.w_Inc] = double.Parse(wall_all[5]);
                        mw.w_ParmID[mw.w_Inc] = int.Parse(wall_all[6]);
                        mw.w_diag[mw.w_Inc] = 0;
                        mw.w_zm[mw.w_Inc] = 0;
                        parm_type = 1;
                    }

                    // Scans nodes 1 to EleInc, so node 0 is never examined. Each node is tested
                    // against every corner independently, so when several nodes match the same
                    // corner, the one with the highest index is written last and kept.
                    for (int i = 1; i < mw.EleInc + 1; i++) {
                        //竖直面 第一个面
                        if (Math.Abs(wall_z1 - wall_z2) > 0.001) {
                            // A wall whose ends differ in z and in both x and y, so that it runs
                            // diagonally in plan, gets two crossing springs in slots SprInc-1 and
                            // SprInc, with p1 and p2 set to 2 and typ 5. Slot SprInc-1 always runs
                            // from (x1,y1,z1) to (x2,y2,z2); the pairing code decides which two
                            // other corners form slot SprInc. For parm_type values other than 1, 2
                            // or 3, nothing is assigned in this case.
                            if (Math.Abs(wall_x1 - wall_x2) > 0.001 && Math.Abs(wall_y1 - wall_y2) > 0.001) {
                                // Pairing 1 keeps the plan ends and swaps the heights, so slot
                                // SprInc runs from (x2,y2,z1) up to (x1,y1,z2). With corners
                                // (0,0,0) and (3,4,2.8), that is from (3,4,0) to (0,0,2.8).
                                if (parm_type == 1) {
                                    if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) < 0.001) {
                                        mw.S_i[mw.SprInc - 1] = i;
                                        mw.p1[mw.SprInc - 1] = 2;
                                        mw.ParmID[mw.SprInc - 1] = int.Parse(wall_all[6]);
                                        mw.typ[mw.SprInc - 1] = 5;
                                    }
                                    if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) < 0.001) {
                                        mw.S_j[mw.SprInc - 1] = i;
                                        mw.p2[mw.SprInc - 1] = 2;
                                    }
                                    if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) < 0.001) {
                                        mw.S_i[mw.SprInc] = i;
                                        mw.p1[mw.SprInc] = 2;
                                        mw.ParmID[mw.SprInc] = int.Parse(wall_all[6]);
                                        mw.typ[mw.SprInc] = 5;
                                    }
                                    if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) < 0.001) {
                                        mw.S_j[mw.SprInc] = i;
                                        mw.p2[mw.SprInc] = 2;
                                    }
                                }
                                else if (parm_type == 2) {
                                    // Pairing 2 mixes the plan coordinates, so slot SprInc runs
                                    // from (x2,y1,z1) to (x1,y2,z2). With the same corners (0,0,0)
                                    // and (3,4,2.8), that is from (3,0,0) to (0,4,2.8).
                                    if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) < 0.001) {
                                        mw.S_i[mw.SprInc - 1] = i;
                                        mw.p1[mw.SprInc - 1] = 2;
                                        mw.ParmID[mw.SprInc - 1] = int.Parse(wall_all[6]);
                                        mw.typ[mw.SprInc - 1] = 5;
                                    }
                                    if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) < 0.001) {
                                        mw.S_j[mw.SprInc - 1] = i;
                                        mw.p2[mw.SprInc - 1] = 2;
                                    }
                                    if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) < 0.001) {
                                        mw.S_i[mw.SprInc] = i;
                                        mw.p1[mw.SprInc] = 2;
                                        mw.ParmID[mw.SprInc] = int.Parse(wall_all[6]);
                                        mw.typ[mw.SprInc] = 5;
                                    }
                                    if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) < 0.001) {
                                        mw.S_j[mw.SprInc] = i;
                                        mw.p2[mw.SprInc] = 2;
                                    }
                                }
                                else if (parm_type == 3) {
                                    // Pairing 3 mirrors pairing 2, so slot SprInc runs from
                                    // (x1,y2,z1) to (x2,y1,z2), here from (0,4,0) to (3,0,2.8).
                                    if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) < 0.001) {
                                        mw.S_i[mw.SprInc - 1] = i;
                                        mw.p1[mw.SprInc - 1] = 2;
                                        mw.ParmID[mw.SprInc - 1] = int.Parse(wall_all[6]);
                                        mw.typ[mw.SprInc - 1] = 5;
                                    }
                                    if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) < 0.001) {
                                        mw.S_j[mw.SprInc - 1] = i;
                                        mw.p2[mw.SprInc - 1] = 2;
                                    }
                                    if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) < 0.001) {
                                        mw.S_i[mw.SprInc] = i;
                                        mw.p1[mw.SprInc] = 2;
                                        mw.ParmID[mw.SprInc] = int.Parse(wall_all[6]);
                                        mw.typ[mw.SprInc] = 5;
                                    }
                                    if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) < 0.001) {
                                        mw.S_j[mw.SprInc] = i;
                                        mw.p2[mw.SprInc] = 2;
                                    }
                                }
                            }

                            else {
                                // Covers a vertical wall that is straight along x or y, or a
                                // single vertical line. Once the extra pair is reserved, SprInc-1
                                // and SprInc become the two diagonals, and the pair reserved when
                                // the line was accepted, now SprInc-3 and SprInc-2, becomes the
                                // bottom and top edges. Each end is found by one of three tests.
                                // The node may share the corner's x and y and lie 0.001 to 0.2
                                // above z1 for a bottom end, or below z2 for a top end. When the
                                // wall spans x or spans y, the node may instead lie exactly at the
                                // corner.
                                if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001 && mw.z[i] - wall_z1 > 0.001 && mw.z[i] - wall_z1 < 0.2) {
                                    //墙与柱重合 柱的底部在墙坐标第一个点处 
                                    if (tog == 0) {
                                        // On the first match for this wall, SprInc moves on by two
                                        // more. SprInc-1 and SprInc then name a fresh pair, and
                                        // the earlier pair shifts to SprInc-3 and SprInc-2. Traced
                                        // with SprInc 12 before, it becomes 14, and slots 13 and
                                        // 14 take the diagonals.
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_i[mw.SprInc - 1] = i;
                                    mw.p1[mw.SprInc - 1] = 0;
                                    mw.ParmID[mw.SprInc - 1] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc - 1] = 5;
                                }
                                else if (Math.Abs(wall_x1 - wall_x2) > 0.001 && (wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001) {
                                    // This alternative needs an exact 3-D match at point 1 and is
                                    // reached only when the plan-and-height test failed. That
                                    // happens, for example, for a node at (0,0,0) on a wall from
                                    // (0,0,0) to (3,0,2.8), whose z is not more than 0.001 above
                                    // z1.
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_i[mw.SprInc - 1] = i;
                                    mw.p1[mw.SprInc - 1] = 0;
                                    mw.ParmID[mw.SprInc - 1] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc - 1] = 5;
                                }
                                else if (Math.Abs(wall_y1 - wall_y2) > 0.001 && (wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001) {
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_i[mw.SprInc - 1] = i;
                                    mw.p1[mw.SprInc - 1] = 0;
                                    mw.ParmID[mw.SprInc - 1] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc - 1] = 5;
                                }

                                //左右两个柱头
                                if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001 && wall_z2 - mw.z[i] > 0.001 && wall_z2 - mw.z[i] < 0.2) {
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_j[mw.SprInc - 1] = i;
                                    mw.p2[mw.SprInc - 1] = 0;
                                }
                                else if (Math.Abs(wall_x1 - wall_x2) > 0.001 && (wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001) {
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_j[mw.SprInc - 1] = i;
                                    mw.p2[mw.SprInc - 1] = 0;
                                }
                                else if (Math.Abs(wall_y1 - wall_y2) > 0.001 && (wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001) {
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_j[mw.SprInc - 1] = i;
                                    mw.p2[mw.SprInc - 1] = 0;
                                }

                                // 对边方向
                                if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001 && mw.z[i] - wall_z1 > 0.001 && mw.z[i] - wall_z1 < 0.2) {
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_i[mw.SprInc] = i;
                                    mw.p1[mw.SprInc] = 0;
                                    mw.ParmID[mw.SprInc] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc] = 5;
                                }
                                else if (Math.Abs(wall_x1 - wall_x2) > 0.001 && (wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001) {
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_i[mw.SprInc] = i;
                                    mw.p1[mw.SprInc] = 0;
                                    mw.ParmID[mw.SprInc] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc] = 5;
                                }
                                else if (Math.Abs(wall_y1 - wall_y2) > 0.001 && (wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001) {
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_i[mw.SprInc] = i;
                                    mw.p1[mw.SprInc] = 0;
                                    mw.ParmID[mw.SprInc] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc] = 5;
                                }

                                // The j end of slot SprInc is the node near the top of point 1, at
                                // (x1,y1) just below z2 or exactly at (x1,y1,z2), which completes
                                // the second diagonal.
                                if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001 && wall_z2 - mw.z[i] > 0.001 && wall_z2 - mw.z[i] < 0.2) {
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_j[mw.SprInc] = i;
                                    mw.p2[mw.SprInc] = 0;
                                }
                                else if (Math.Abs(wall_x1 - wall_x2) > 0.001 && (wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001) {
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_j[mw.SprInc] = i;
                                    mw.p2[mw.SprInc] = 0;
                                }
                                else if (Math.Abs(wall_y1 - wall_y2) > 0.001 && (wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001) {
                                    if (tog == 0) {
                                        mw.SprInc = mw.SprInc + 2;
                                    }
                                    tog = 1;
                                    mw.S_j[mw.SprInc] = i;
                                    mw.p2[mw.SprInc] = 0;
                                }


                                // The next four blocks repeat the tests of the four above without
                                // touching tog and write the earlier pair at SprInc-3 and
                                // SprInc-2. Each of their conditions equals one of those earlier
                                // blocks, so whenever one fires, the extra pair was already
                                // reserved in the same node's pass. SprInc-3 is therefore always
                                // this wall's first slot. In the trace with SprInc 14, the node at
                                // (0,0,0) becomes S_i of slot 11.
                                if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001 && mw.z[i] - wall_z1 > 0.001 && mw.z[i] - wall_z1 < 0.2) {
                                    mw.S_i[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;
                                    mw.ParmID[mw.SprInc - 3] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc - 3] = 5;
                                }
                                else if (Math.Abs(wall_x1 - wall_x2) > 0.001 && (wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001) {
                                    mw.S_i[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;
                                    mw.ParmID[mw.SprInc - 3] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc - 3] = 5;
                                }
                                else if (Math.Abs(wall_y1 - wall_y2) > 0.001 && (wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001) {
                                    mw.S_i[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;
                                    mw.ParmID[mw.SprInc - 3] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc - 3] = 5;
                                }

                                // The j end of slot SprInc-3 is the node near the bottom of point
                                // 2, so this slot runs along the base from point 1 to point 2.
                                if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001 && mw.z[i] - wall_z1 > 0.001 && mw.z[i] - wall_z1 < 0.2) {
                                    mw.S_j[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;
                                }
                                else if (Math.Abs(wall_x1 - wall_x2) > 0.001 && (wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001) {
                                    mw.S_j[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;
                                }
                                else if (Math.Abs(wall_y1 - wall_y2) > 0.001 && (wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001) {
                                    mw.S_j[mw.SprInc - 3] = i;
                                    mw.p1[mw.SprInc - 3] = 0;
                                }

                                // Slot SprInc-2 runs along the top. Its i end is the node near the
                                // top of point 2, and it takes the parameter ID and typ 5 with
                                // that end; in the trace, (3,0,2.8) becomes S_i of slot 12.
                                if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001 && wall_z2 - mw.z[i] > 0.001 && wall_z2 - mw.z[i] < 0.2) {
                                    mw.S_i[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;
                                    mw.ParmID[mw.SprInc - 2] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc - 2] = 5;
                                }
                                else if (Math.Abs(wall_x1 - wall_x2) > 0.001 && (wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001) {
                                    mw.S_i[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;
                                    mw.ParmID[mw.SprInc - 2] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc - 2] = 5;
                                }
                                else if (Math.Abs(wall_y1 - wall_y2) > 0.001 && (wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) < 0.001) {
                                    mw.S_i[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;
                                    mw.ParmID[mw.SprInc - 2] = int.Parse(wall_all[6]);
                                    mw.typ[mw.SprInc - 2] = 5;
                                }

                                // The j end of slot SprInc-2 is the node near the top of point 1.
                                // In the trace, the node at (0,0,2.8) becomes S_j of slot 12 and,
                                // through the earlier block, S_j of slot 14.
                                if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001 && wall_z2 - mw.z[i] > 0.001 && wall_z2 - mw.z[i] < 0.2) {
                                    mw.S_j[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;
                                }
                                else if (Math.Abs(wall_x1 - wall_x2) > 0.001 && (wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001) {
                                    mw.S_j[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;
                                }
                                else if (Math.Abs(wall_y1 - wall_y2) > 0.001 && (wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) < 0.001) {
                                    mw.S_j[mw.SprInc - 2] = i;
                                    mw.p2[mw.SprInc - 2] = 0;
                                }
                            }
                        }
                        else {
                            // Covers a flat wall whose ends share z within 0.001: the two
                            // diagonals of the plan rectangle. Slot SprInc-1 runs from (x1,y1,z1)
                            // to (x2,y2,z2), and slot SprInc from (x1,y2,z1) to (x2,y1,z2). Every
                            // match here is an exact 3-D match, and p1 and p2 are set to 0.
                            if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) < 0.001) {
                                mw.S_i[mw.SprInc - 1] = i;
                                mw.p1[mw.SprInc - 1] = 0;
                                mw.ParmID[mw.SprInc - 1] = int.Parse(wall_all[6]);
                                mw.typ[mw.SprInc - 1] = 5;
                            }
                            if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) < 0.001) {
                                mw.S_j[mw.SprInc - 1] = i;
                                mw.p2[mw.SprInc - 1] = 0;
                            }
                            // This uses the other two rectangle corners; for corners (0,0,3) and
                            // (4,5,3), slot SprInc joins (0,5,3) to (4,0,3).
                            if ((wall_x1 - mw.x[i]) * (wall_x1 - mw.x[i]) + (wall_y2 - mw.y[i]) * (wall_y2 - mw.y[i]) + (wall_z1 - mw.z[i]) * (wall_z1 - mw.z[i]) < 0.001) {
                                mw.S_i[mw.SprInc] = i;
                                mw.p1[mw.SprInc] = 0;
                                mw.ParmID[mw.SprInc] = int.Parse(wall_all[6]);
                                mw.typ[mw.SprInc] = 5;
                            }
                            if ((wall_x2 - mw.x[i]) * (wall_x2 - mw.x[i]) + (wall_y1 - mw.y[i]) * (wall_y1 - mw.y[i]) + (wall_z2 - mw.z[i]) * (wall_z2 - mw.z[i]) < 0.001) {
                                mw.S_j[mw.SprInc] = i;
                                mw.p2[mw.SprInc] = 0;
                            }

                        }
                    }
                }
            }
            // Reached only when the whole file has been read without an exception.
            st_r.Close();
        }

        /// <summary>
        /// Parses a damper file with the same format up to field 6, the parameter ID; any fields
        /// after it are ignored. The ID also indexes mw.parm_type, which chooses the layout and the
        /// typ written to each slot. Types 501 and 503 get two crossing springs, and every other
        /// type gets one spring from the bottom of point 1 to the top of point 2. The ID must be a
        /// valid index into mw.parm_type, or the lookup throws IndexOutOfRangeException.
        /// </summary>
        public static void damper(string damper_file) {
            // The file is decoded the same way as the wall file.
            StreamReader st_r = new StreamReader(damper_file, System.Text.Encoding.Default);
            int line = 0;
            while (st_r.Peek() > -1) {
                line++;
                string[] damper_all = st_r.ReadLine().Split(',');
                // The skip rule is the same as for walls, and the line counter has already moved,
                // so reported numbers follow the file.
                if (damper_all[0] == "" || damper_all[0].ToCharArray()[0] == '#') {
                    continue;
                }
                // A short line is reported and dropped without advancing d_Inc or SprInc.
                if (damper_all.Length < 7) {
                    MessageBox.Show("[damper] File Read Error Line:" + line.ToString());
                }
                else {
                    // d_Inc is advanced before storing, as w_Inc is for walls. The local
                    // coordinates, not the stored arrays, drive the matching.
                    mw.d_Inc = mw.d_Inc + 1;
                    double damper_x1 = double.Parse(damper_all[0]);
                    double damper_y1 = double.Parse(damper_all[1]);
                    double damper_z1 = double.Parse(damper_all[2]);
                    double damper_x2 = double.Parse(damper_all[3]);
                    double damper_y2 = double.Parse(damper_all[4]);
                    double damper_z2 = double.Parse(damper_all[5]);
                    mw.d_x1[mw.d_Inc] = double.Parse(damper_all[0]);
                    mw.d_y1[mw.d_Inc] = double.Parse(damper_all[1]);
                    mw.d_z1[mw.d_Inc] = double.Parse(damper_all[2]);
                    mw.d_x2[mw.d_Inc] = double.Parse(damper_all[3]);
                    mw.d_y2[mw.d_Inc] = double.Parse(damper_all[4]);
                    mw.d_z2[mw.d_Inc] = double.Parse(damper_all[5]);
                    mw.d_ParmID[mw.d_Inc] = int.Parse(damper_all[6]);

                    // Plays the role tog plays in wall: it makes sure the extra pair of slots is
                    // reserved at most once per damper.
                    int type_0 = 0;

                    int j;

                    // The spring type comes from the parameter table, not from the file. It is
                    // copied into typ for each slot whose i end is found, so damper slots carry
                    // the table's code rather than the fixed 5 used for walls.
                    if (mw.parm_type[int.Parse(damper_all[6])] == 501 || mw.parm_type[int.Parse(damper_all[6])] == 503) {
                        // Reserves a first pair here; the first node match then reserves a second
                        // pair, and every write in this branch is relative to the current SprInc.
                        // Traced with SprInc 20, it becomes 22 here and 24 at the first match, and
                        // the assignments below address slots 23 and 24. If no node matches,
                        // SprInc stays at 22.
                        mw.SprInc = mw.SprInc + 2;
                        type_0 = 0;
                        for (j = 1; j < mw.EleInc + 1; j++) {

                            //左右两个柱头
                            if ((damper_x1 - mw.x[j]) * (damper_x1 - mw.x[j]) + (damper_y1 - mw.y[j]) * (damper_y1 - mw.y[j]) < 0.001 && mw.z[j] - damper_z1 > 0.001 && mw.z[j] - damper_z1 < 0.2) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_i[mw.SprInc - 1] = j;
                                mw.p1[mw.SprInc - 1] = 0;
                                mw.ParmID[mw.SprInc - 1] = int.Parse(damper_all[6]);
                                mw.typ[mw.SprInc - 1] = mw.parm_type[int.Parse(damper_all[6])];
                            }
                            else if (Math.Abs(damper_x1 - damper_x2) > 0.001 && (damper_x1 - mw.x[j]) * (damper_x1 - mw.x[j]) + (damper_z1 - mw.z[j]) * (damper_z1 - mw.z[j]) + (damper_y1 - mw.y[j]) * (damper_y1 - mw.y[j]) < 0.001) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_i[mw.SprInc - 1] = j;
                                mw.p1[mw.SprInc - 1] = 0;
                                mw.ParmID[mw.SprInc - 1] = int.Parse(damper_all[6]);
                                mw.typ[mw.SprInc - 1] = mw.parm_type[int.Parse(damper_all[6])];
                            }
                            else if (Math.Abs(damper_y1 - damper_y2) > 0.001 && (damper_x1 - mw.x[j]) * (damper_x1 - mw.x[j]) + (damper_z1 - mw.z[j]) * (damper_z1 - mw.z[j]) + (damper_y1 - mw.y[j]) * (damper_y1 - mw.y[j]) < 0.001) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_i[mw.SprInc - 1] = j;
                                mw.p1[mw.SprInc - 1] = 0;
                                mw.ParmID[mw.SprInc - 1] = int.Parse(damper_all[6]);
                                mw.typ[mw.SprInc - 1] = mw.parm_type[int.Parse(damper_all[6])];
                            }


                            // The j end of slot SprInc-1 is the node near the top of point 2,
                            // giving a diagonal from the bottom of point 1 to the top of point 2.
                            if ((damper_x2 - mw.x[j]) * (damper_x2 - mw.x[j]) + (damper_y2 - mw.y[j]) * (damper_y2 - mw.y[j]) < 0.001 && damper_z2 - mw.z[j] > 0.001 && damper_z2 - mw.z[j] < 0.2) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_j[mw.SprInc - 1] = j;
                                mw.p2[mw.SprInc - 1] = 0;
                            }
                            else if (Math.Abs(damper_x1 - damper_x2) > 0.001 && (damper_x2 - mw.x[j]) * (damper_x2 - mw.x[j]) + (damper_z2 - mw.z[j]) * (damper_z2 - mw.z[j]) + (damper_y2 - mw.y[j]) * (damper_y2 - mw.y[j]) < 0.001) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_j[mw.SprInc - 1] = j;
                                mw.p2[mw.SprInc - 1] = 0;
                            }
                            else if (Math.Abs(damper_y1 - damper_y2) > 0.001 && (damper_x2 - mw.x[j]) * (damper_x2 - mw.x[j]) + (damper_z2 - mw.z[j]) * (damper_z2 - mw.z[j]) + (damper_y2 - mw.y[j]) * (damper_y2 - mw.y[j]) < 0.001) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_j[mw.SprInc - 1] = j;
                                mw.p2[mw.SprInc - 1] = 0;
                            }

                            // 对边方向
                            if ((damper_x2 - mw.x[j]) * (damper_x2 - mw.x[j]) + (damper_y2 - mw.y[j]) * (damper_y2 - mw.y[j]) < 0.001 && mw.z[j] - damper_z1 > 0.001 && mw.z[j] - damper_z1 < 0.2) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_i[mw.SprInc] = j;
                                mw.p1[mw.SprInc] = 0;
                                mw.ParmID[mw.SprInc] = int.Parse(damper_all[6]);
                                mw.typ[mw.SprInc] = mw.parm_type[int.Parse(damper_all[6])];
                            }
                            else if (Math.Abs(damper_x1 - damper_x2) > 0.001 && (damper_x2 - mw.x[j]) * (damper_x2 - mw.x[j]) + (damper_z1 - mw.z[j]) * (damper_z1 - mw.z[j]) + (damper_y2 - mw.y[j]) * (damper_y2 - mw.y[j]) < 0.001) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_i[mw.SprInc] = j;
                                mw.p1[mw.SprInc] = 0;
                                mw.ParmID[mw.SprInc] = int.Parse(damper_all[6]);
                                mw.typ[mw.SprInc] = mw.parm_type[int.Parse(damper_all[6])];
                            }
                            else if (Math.Abs(damper_y1 - damper_y2) > 0.001 && (damper_x2 - mw.x[j]) * (damper_x2 - mw.x[j]) + (damper_z1 - mw.z[j]) * (damper_z1 - mw.z[j]) + (damper_y2 - mw.y[j]) * (damper_y2 - mw.y[j]) < 0.001) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_i[mw.SprInc] = j;
                                mw.p1[mw.SprInc] = 0;
                                mw.ParmID[mw.SprInc] = int.Parse(damper_all[6]);
                                mw.typ[mw.SprInc] = mw.parm_type[int.Parse(damper_all[6])];
                            }

                            // The j end of slot SprInc is the node near the top of point 1, just
                            // below z2 at (x1,y1) or exactly at (x1,y1,z2).
                            if ((damper_x1 - mw.x[j]) * (damper_x1 - mw.x[j]) + (damper_y1 - mw.y[j]) * (damper_y1 - mw.y[j]) < 0.001 && damper_z2 - mw.z[j] > 0.001 && damper_z2 - mw.z[j] < 0.2) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_j[mw.SprInc] = j;
                                mw.p2[mw.SprInc] = 0;
                            }
                            else if (Math.Abs(damper_x1 - damper_x2) > 0.001 && (damper_x1 - mw.x[j]) * (damper_x1 - mw.x[j]) + (damper_z2 - mw.z[j]) * (damper_z2 - mw.z[j]) + (damper_y1 - mw.y[j]) * (damper_y1 - mw.y[j]) < 0.001) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_j[mw.SprInc] = j;
                                mw.p2[mw.SprInc] = 0;
                            }
                            else if (Math.Abs(damper_y1 - damper_y2) > 0.001 && (damper_x1 - mw.x[j]) * (damper_x1 - mw.x[j]) + (damper_z2 - mw.z[j]) * (damper_z2 - mw.z[j]) + (damper_y1 - mw.y[j]) * (damper_y1 - mw.y[j]) < 0.001) {
                                if (type_0 == 0) {
                                    mw.SprInc = mw.SprInc + 2;
                                }
                                type_0 = 1;
                                mw.S_j[mw.SprInc] = j;
                                mw.p2[mw.SprInc] = 0;
                            }
                        }
                    }
                    else {
                        // Any other type takes one slot, SprInc, reserved before the scan whether
                        // or not a node matches; for example, 20 becomes 21.
                        mw.SprInc = mw.SprInc + 1;
                        // Builds a single spring whose i end is near the bottom of point 1 and
                        // whose j end is near the top of point 2, using the same three tests as
                        // above. A later matching node overwrites an earlier one.
                        for (j = 1; j < mw.EleInc + 1; j++) {
                            //左右两个柱头
                            if ((damper_x1 - mw.x[j]) * (damper_x1 - mw.x[j]) + (damper_y1 - mw.y[j]) * (damper_y1 - mw.y[j]) < 0.001 && mw.z[j] - damper_z1 > 0.001 && mw.z[j] - damper_z1 < 0.2) {
                                mw.S_i[mw.SprInc] = j;
                                mw.p1[mw.SprInc] = 0;
                                mw.ParmID[mw.SprInc] = int.Parse(damper_all[6]);
                                mw.typ[mw.SprInc] = mw.parm_type[int.Parse(damper_all[6])];
                            }
                            else if (Math.Abs(damper_x1 - damper_x2) > 0.001 && (damper_x1 - mw.x[j]) * (damper_x1 - mw.x[j]) + (damper_z1 - mw.z[j]) * (damper_z1 - mw.z[j]) + (damper_y1 - mw.y[j]) * (damper_y1 - mw.y[j]) < 0.001) {
                                mw.S_i[mw.SprInc] = j;
                                mw.p1[mw.SprInc] = 0;
                                mw.ParmID[mw.SprInc] = int.Parse(damper_all[6]);
                                mw.typ[mw.SprInc] = mw.parm_type[int.Parse(damper_all[6])];
                            }
                            else if (Math.Abs(damper_y1 - damper_y2) > 0.001 && (damper_x1 - mw.x[j]) * (damper_x1 - mw.x[j]) + (damper_z1 - mw.z[j]) * (damper_z1 - mw.z[j]) + (damper_y1 - mw.y[j]) * (damper_y1 - mw.y[j]) < 0.001) {
                                mw.S_i[mw.SprInc] = j;
                                mw.p1[mw.SprInc] = 0;
                                mw.ParmID[mw.SprInc] = int.Parse(damper_all[6]);
                                mw.typ[mw.SprInc] = mw.parm_type[int.Parse(damper_all[6])];
                            }

                            // For a damper that is vertical in plan, with the same x and y at both
                            // ends, only the plan-and-height test can match, because the
                            // exact-point alternatives require a span in x or y.
                            if ((damper_x2 - mw.x[j]) * (damper_x2 - mw.x[j]) + (damper_y2 - mw.y[j]) * (damper_y2 - mw.y[j]) < 0.001 && damper_z2 - mw.z[j] > 0.001 && damper_z2 - mw.z[j] < 0.2) {
                                mw.S_j[mw.SprInc] = j;
                                mw.p2[mw.SprInc] = 0;
                            }
                            else if (Math.Abs(damper_x1 - damper_x2) > 0.001 && (damper_x2 - mw.x[j]) * (damper_x2 - mw.x[j]) + (damper_z2 - mw.z[j]) * (damper_z2 - mw.z[j]) + (damper_y2 - mw.y[j]) * (damper_y2 - mw.y[j]) < 0.001) {
                                mw.S_j[mw.SprInc] = j;
                                mw.p2[mw.SprInc] = 0;
                            }
                            else if (Math.Abs(damper_y1 - damper_y2) > 0.001 && (damper_x2 - mw.x[j]) * (damper_x2 - mw.x[j]) + (damper_z2 - mw.z[j]) * (damper_z2 - mw.z[j]) + (damper_y2 - mw.y[j]) * (damper_y2 - mw.y[j]) < 0.001) {
                                mw.S_j[mw.SprInc] = j;
                                mw.p2[mw.SprInc] = 0;
                            }
                        }
                    }


                }
            }
            // Reached only when every line has parsed, since any parse or lookup exception leaves
            // the method first.
            st_r.Close();
        }
    }


}
