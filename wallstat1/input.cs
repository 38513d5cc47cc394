/*
 * Reads a comma-separated frame file and appends each data row to shared static arrays in mw as
 * one two-node member: two element entries for its ends, one spring entry joining them, and one f_
 * record that keeps the row's values. The counters mw.EleInc, mw.SprInc and mw.f_Inc are raised
 * before writing, so each call continues after whatever earlier loads left in those arrays. A
 * running row number k becomes each member's unit ID and, at the end, input.unit_number.
 */
using System;
using System.IO; 
using System.Drawing.Drawing2D; 
using System.Windows.Forms;
using System.Text;

namespace wallstat1
{
    public partial class input
    {
        /// <summary>
        /// Shared static settings; within this method only unit_number is assigned.
        /// </summary>
        public static int SprOrg, EleOrg, unit_number, fl, column_eleinc, beam_eleinc,
                        brace_start, wall_start, floor_start, column_sprinc, beam_sprinc, fl_n;
        public static double module_x, module_y, start_x, start_y,
                            min_x, min_y,min_x1,min_y1,min_z, max_x, max_y, max_z;
       
        public input()
        {
        }

        public static void flm(string flame_file)
        {
            double g;
            int k = 1;
            
           
            // The file is decoded with Encoding.Default, the platform's default encoding.
            System.IO.StreamReader sr = new System.IO.StreamReader(@flame_file, System.Text.Encoding.Default);
              
            while (sr.Peek() > -1)
            {
                string[] words = sr.ReadLine().Split(',');
                // A row whose first field starts with '#' is skipped, and k is not advanced for it.
                if (words[0].Length > 0 && words[0][0] == '#')
                    continue;

                // Index 12 is read below, so a row needs at least 13 fields; a short row still
                // advances k, so its unit number is left unused by later rows.
                if (words.Length  < 13)
                {
                   System.Windows.Forms.MessageBox.Show("[flame] File Read Error Line:" + k.ToString());
                    k++;
                    continue; 
                }
                // EleInc rises twice per row: if it was 0, this row writes ends 1 and 2, and
                // spring 1 joins them.
                mw.SprInc++;
                mw.EleInc++;
                mw.EleInc++;
                mw.f_Inc++;
                // Both end elements carry the same unit ID k.
                mw.UnitID[mw.EleInc - 1] = k;       // Unit ID
                mw.UnitID[mw.EleInc] = k;

                mw.x[mw.EleInc - 1] = Convert.ToDouble(words[1]);     // Element X1,Y1,Z1
                mw.y[mw.EleInc - 1] = Convert.ToDouble(words[2]);
                mw.z[mw.EleInc - 1] = Convert.ToDouble(words[3]);
                mw.b[mw.EleInc - 1] = Convert.ToDouble(words[9]);     // Width of Layer
                mw.h[mw.EleInc - 1] = Convert.ToDouble(words[10]);    // Height of Layer

                mw.x[mw.EleInc] = Convert.ToDouble(words[4]);     // Element Part 2
                mw.y[mw.EleInc] = Convert.ToDouble(words[5]);
                mw.z[mw.EleInc] = Convert.ToDouble(words[6]);
                mw.b[mw.EleInc] = Convert.ToDouble(words[9]);
                mw.h[mw.EleInc] = Convert.ToDouble(words[10]);

                mw.f_ele[mw.f_Inc] = Convert.ToInt32(words[0]);
                mw.f_x1[mw.f_Inc] = Convert.ToDouble(words[1]);         // Element X1,Y1,Z1
                mw.f_y1[mw.f_Inc] = Convert.ToDouble(words[2]);
                mw.f_z1[mw.f_Inc] = Convert.ToDouble(words[3]);            
                mw.f_x2[mw.f_Inc] = Convert.ToDouble(words[4]);         // Element X2,Y2,Z2
                mw.f_y2[mw.f_Inc] = Convert.ToDouble(words[5]);
                mw.f_z2[mw.f_Inc] = Convert.ToDouble(words[6]);
                mw.f_b[mw.f_Inc] = Convert.ToDouble(words[9]);          // Width of element
                mw.f_h[mw.f_Inc] = Convert.ToDouble(words[10]);         // Height of element
              
                mw.Side_ParmID[mw.EleInc - 1] = Convert.ToInt32(words[12]);    // Side Parameter
                mw.f_SParmID1[mw.f_Inc] = Convert.ToInt32(words[12]);
                // The second end takes its side parameter from field 13 when it exists and is
                // non-empty; otherwise it reuses field 12.
                if (words.Length < 14)
                {
                    mw.Side_ParmID[mw.EleInc] = Convert.ToInt32(words[12]);
                    mw.f_SParmID2[mw.f_Inc] = Convert.ToInt32(words[12]);
                }
                else if (words[13] =="")
                {
                    mw.Side_ParmID[mw.EleInc] = Convert.ToInt32(words[12]);
                    mw.f_SParmID2[mw.f_Inc] = Convert.ToInt32(words[12]);
                }
                else
                {
                    mw.Side_ParmID[mw.EleInc] = Convert.ToInt32(words[13]);
                    mw.f_SParmID2[mw.f_Inc] = Convert.ToInt32(words[13]);
                }

                // Straight-line length between the two ends, e.g. (0,0,0) to (3,4,0) gives 5.
                g = Math.Sqrt((mw.x[mw.EleInc] - mw.x[mw.EleInc - 1]) * (mw.x[mw.EleInc] - mw.x[mw.EleInc - 1]) +      // Length of Element
                          (mw.y[mw.EleInc] - mw.y[mw.EleInc - 1]) * (mw.y[mw.EleInc] - mw.y[mw.EleInc - 1]) +
                          (mw.z[mw.EleInc] - mw.z[mw.EleInc - 1]) * (mw.z[mw.EleInc] - mw.z[mw.EleInc - 1]));
                // Each end gets width times height times length times 5; b and h are the same at
                // both ends, so with b=0.1, h=0.2 and g=5 each end gets 0.5.
                mw.mg[mw.EleInc - 1] = mw.b[mw.EleInc] * mw.h[mw.EleInc] * g * 5;
                mw.mg[mw.EleInc] = mw.b[mw.EleInc] * mw.h[mw.EleInc] * g * 5;

                // The spring's i and j nodes are the two element indices written for this row.
                mw.S_i[mw.SprInc] = mw.EleInc - 1;
                mw.S_j[mw.SprInc] = mw.EleInc;                         // Node Definition from Element
                mw.p1[mw.SprInc] = Convert.ToInt32(words[7]);
                mw.p2[mw.SprInc] = Convert.ToInt32(words[8]);        // Axial, Brace Parameter            
                mw.ParmID[mw.SprInc] = Convert.ToInt32(words[11]);           
                mw.f_ParmID[mw.f_Inc] = Convert.ToInt32(words[11]);
               
                mw.typ[mw.SprInc] = 1;
                mw.f_e1[mw.f_Inc] = Convert.ToInt32(words[7]);
                mw.f_e2[mw.f_Inc] = Convert.ToInt32(words[8]);
                               
                k++;              
     
            }
            sr.Close();
            // k started at 1, so k-1 counts every non-'#' row read, including rows rejected as too
            // short.
            input.unit_number = k - 1;
        }

        
    }
}
