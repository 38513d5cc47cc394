/*
 * Builds the model from CSV files by adding to the shared node arrays (mw.x, mw.y, mw.z, mw.mg and
 * others, counted by mw.EleInc) and the shared spring arrays (mw.S_i, mw.S_j, mw.typ, mw.ParmID,
 * mw.p1, mw.p2, counted by mw.SprInc). node and spring add entries directly. ext_wall, brace and
 * spparm instead find their end nodes by comparing file coordinates with nodes already stored, so
 * they match nothing unless nodes were loaded first. node can also split an existing spring given
 * by index, which must already be filled in. add_weight then rewrites mw.mg for every node from
 * box loads or floor loads. Every reader uses the system default text encoding and splits lines on
 * commas.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace wallstat1
{
    public partial class input{

        /// <summary>
        /// Each row gives two opposite corners of a panel and a parameter ID in column 6. The four
        /// corner nodes are found among existing nodes and copied as four new nodes. The copies are
        /// joined to each other by six type 8 springs and tied back to the originals by twelve type
        /// 9 and 10 springs.
        /// </summary>
        public static void ext_wall(string ext_wall_file)
        {
            // a, b, c and e hold the indices of the existing nodes found at the four panel
            // corners.
            int a=0;
            int b=0;
            int c = 0;
            int e = 0;

            System.IO.StreamReader sr_ext = new System.IO.StreamReader(ext_wall_file, System.Text.Encoding.Default);
            
            int EleIntNow;

            // EleIntNow fixes the node count before any panel is added. The corner search
            // therefore sees only nodes that existed before this call, and the closing coincidence
            // pass sees only the copies made here.
            EleIntNow = mw.EleInc;
            while (sr_ext.Peek() > -1)
            {
                string[] line_ele = sr_ext.ReadLine().Split(',');
                int aaa = 0;
                // Columns 0 to 5 hold the corners (x_1,y_1,z_1) and (x_2,y_2,z_2). Column 6 is
                // parsed further down, so each row needs at least seven fields.
                double x_1 = double.Parse(line_ele[0]);
                double y_1 = double.Parse(line_ele[1]);
                double z_1 = double.Parse(line_ele[2]);
                double x_2 = double.Parse(line_ele[3]);
                double y_2 = double.Parse(line_ele[4]);
                double z_2 = double.Parse(line_ele[5]);

                // The corners are a=(x_1,y_1,z_1), b=(x_2,y_2,z_1), c=(x_1,y_1,z_2) and
                // e=(x_2,y_2,z_2). Each test compares a squared distance with 0.001, which allows
                // a gap of about 0.0316. If several nodes match one corner, the highest index wins
                // because later matches overwrite earlier ones.
                for (int i = 1; i < EleIntNow + 1; i++)
                {

                    if ((x_1 - mw.x[i])*(x_1 - mw.x[i]) + (y_1 - mw.y[i])*(y_1 - mw.y[i]) +(z_1 - mw.z[i])*(z_1 - mw.z[i]) < 0.001)
                    {
                        a = i;
                        aaa = 1;
                    }

                    if ((x_2 - mw.x[i])*(x_2 - mw.x[i]) + (y_2 - mw.y[i])*(y_2 - mw.y[i]) + (z_2 - mw.z[i])*(z_2 - mw.z[i]) < 0.001)
                    {
                        e=i;
                        aaa = 1;
                    }

                    if ((x_2 - mw.x[i])*(x_2 - mw.x[i]) + (y_2 - mw.y[i])*(y_2 - mw.y[i]) + (z_1 - mw.z[i])*(z_1 - mw.z[i]) < 0.001)
                    {
                        b=i;
                        aaa = 1;
                    }

                    if ((x_1 - mw.x[i])*(x_1 - mw.x[i]) + (y_1 - mw.y[i])*(y_1 - mw.y[i]) + (z_2 - mw.z[i])*(z_2 - mw.z[i]) < 0.001)
                    {
                        c=i;
                        aaa = 1;
                    }
                }
                // aaa is 1 once any corner matched, so the message appears only when none of the
                // four were found. The row is processed either way.
                if (aaa == 0)
                {
                    System.Windows.Forms.MessageBox.Show("外装材に連結する要素が見つかりません");
                }

                // Four nodes are added in the order a, b, c, e at EleInc-3 to EleInc. Each has
                // UnitID 0 and sits on its corner's coordinates.
                mw.EleInc = mw.EleInc + 4;
                mw.UnitID[mw.EleInc - 3] = 0;
                mw.UnitID[mw.EleInc - 2] = 0;
                mw.UnitID[mw.EleInc - 1] = 0;
                mw.UnitID[mw.EleInc] = 0;
                mw.x[mw.EleInc - 3] = mw.x[a];
                mw.y[mw.EleInc - 3] = mw.y[a];
                mw.z[mw.EleInc - 3] = mw.z[a];
                mw.x[mw.EleInc - 2] = mw.x[b];
                mw.y[mw.EleInc - 2] = mw.y[b];
                mw.z[mw.EleInc - 2] = mw.z[b];
                mw.x[mw.EleInc - 1] = mw.x[c];
                mw.y[mw.EleInc - 1] = mw.y[c];
                mw.z[mw.EleInc - 1] = mw.z[c];
                mw.x[mw.EleInc] = mw.x[e];
                mw.y[mw.EleInc] = mw.y[e];
                mw.z[mw.EleInc] = mw.z[e];
                
                // Call the new nodes A, B, C, E. The six type 8 springs join every pair: SprInc-5
                // is A-B, -3 is A-C, -1 is A-E, -2 is B-E, 0 is B-C and -4 is C-E. A-B, C-E, A-C
                // and B-E are the panel edges, and A-E and B-C are its diagonals.
                mw.SprInc = mw.SprInc + 6;
                mw.S_i[mw.SprInc - 5] = mw.EleInc - 3; mw.p1[mw.SprInc - 5] = 0; mw.ParmID[mw.SprInc - 5] = Int32.Parse(line_ele[6]); mw.typ[mw.SprInc - 5] = 8;
                mw.S_i[mw.SprInc - 3] = mw.EleInc - 3; mw.p1[mw.SprInc - 3] = 0; mw.ParmID[mw.SprInc - 3] = Int32.Parse(line_ele[6]); mw.typ[mw.SprInc - 3] = 8;
                mw.S_i[mw.SprInc - 1] = mw.EleInc - 3; mw.p1[mw.SprInc - 1] = 0; mw.ParmID[mw.SprInc - 1] = Int32.Parse(line_ele[6]); mw.typ[mw.SprInc - 1] = 8;
                mw.S_j[mw.SprInc - 5] = mw.EleInc - 2; mw.p2[mw.SprInc - 5] = 0;
                mw.S_i[mw.SprInc - 2] = mw.EleInc - 2; mw.p1[mw.SprInc - 2] = 0; mw.ParmID[mw.SprInc - 2] = Int32.Parse(line_ele[6]); mw.typ[mw.SprInc - 2] = 8;
                mw.S_i[mw.SprInc] = mw.EleInc - 2; mw.p1[mw.SprInc] = 0; mw.ParmID[mw.SprInc] = Int32.Parse(line_ele[6]); mw.typ[mw.SprInc] = 8;
                mw.S_i[mw.SprInc - 4] = mw.EleInc - 1; mw.p1[mw.SprInc - 4] = 0; mw.ParmID[mw.SprInc - 4] = Int32.Parse(line_ele[6]); mw.typ[mw.SprInc - 4] = 8;
                mw.S_j[mw.SprInc - 3] = mw.EleInc - 1; mw.p2[mw.SprInc - 3] = 0;
                mw.S_j[mw.SprInc] = mw.EleInc - 1; mw.p2[mw.SprInc] = 0;
                mw.S_j[mw.SprInc - 4] = mw.EleInc; mw.p2[mw.SprInc - 4] = 0;
                mw.S_j[mw.SprInc - 2] = mw.EleInc; mw.p2[mw.SprInc - 2] = 0;
                mw.S_j[mw.SprInc - 1] = mw.EleInc; mw.p2[mw.SprInc - 1] = 0;

                // After this second advance, SprInc-k-12 is the type 8 spring that sat at SprInc-k
                // above; for example, SprInc-5-12 is the A-B edge. Each corner gets three springs
                // from the original node to its copy. Two are type 9 (ParmID 901), each pointing
                // through p2 at one of the two edges meeting there. The third is type 10 (ParmID
                // 902) and holds both edges in p1 and p2.
                mw.SprInc = mw.SprInc + 12;

                mw.S_i[mw.SprInc - 11] = a; mw.S_j[mw.SprInc - 11] = mw.EleInc - 3; mw.p1[mw.SprInc - 11] = 0; mw.p2[mw.SprInc - 11] = mw.SprInc - 5-12;
                mw.ParmID[mw.SprInc - 11] = 901; mw.typ[mw.SprInc - 11] = 9;
                // down_y1 points to this corner's type 10 spring and down_y2 to its other type 9
                // spring, so each corner's two type 9 springs refer to each other.
                mw.down_y1[mw.SprInc - 11] = mw.SprInc - 9; mw.down_y2[mw.SprInc - 11] = mw.SprInc - 10;
                // Mpy1_max is the panel's horizontal length and Mpy1_min its height. Corners
                // (0,0,0) and (3,4,2.5) give 5 and 2.5, and all twelve springs get the same pair.
                mw.Mpy1_max[mw.SprInc - 11] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 11] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   

                mw.S_i[mw.SprInc - 10] = a; mw.S_j[mw.SprInc - 10] = mw.EleInc - 3; mw.p1[mw.SprInc - 10] = 0; mw.p2[mw.SprInc - 10] = mw.SprInc - 3-12;
                mw.ParmID[mw.SprInc - 10] = 901; mw.typ[mw.SprInc - 10] = 9;
                mw.down_y1[mw.SprInc - 10] = mw.SprInc - 9; mw.down_y2[mw.SprInc - 10] = mw.SprInc - 11;
                mw.Mpy1_max[mw.SprInc - 10] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 10] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   

                mw.S_i[mw.SprInc - 9] = a; mw.S_j[mw.SprInc - 9] = mw.EleInc - 3; mw.p1[mw.SprInc - 9] = mw.SprInc - 5-12; mw.p2[mw.SprInc - 9] = mw.SprInc - 3-12;
                mw.ParmID[mw.SprInc - 9] = 902; mw.typ[mw.SprInc - 9] = 10;
                mw.Mpy1_max[mw.SprInc - 9] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 9] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   



                // Corner b refers to the A-B edge and to the B-E edge at SprInc-2-12.
                mw.S_i[mw.SprInc - 8] = b; mw.S_j[mw.SprInc - 8] = mw.EleInc - 2; mw.p1[mw.SprInc - 8] = 0; mw.p2[mw.SprInc - 8] = mw.SprInc - 5-12;
                mw.ParmID[mw.SprInc - 8] = 901; mw.typ[mw.SprInc - 8] = 9;
                mw.down_y1[mw.SprInc - 8] = mw.SprInc - 6; mw.down_y2[mw.SprInc - 8] = mw.SprInc - 7;
                mw.Mpy1_max[mw.SprInc - 8] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 8] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   

                mw.S_i[mw.SprInc - 7] = b; mw.S_j[mw.SprInc - 7] = mw.EleInc - 2; mw.p1[mw.SprInc - 7] = 0; mw.p2[mw.SprInc - 7] = mw.SprInc - 2-12;
                mw.ParmID[mw.SprInc - 7] = 901; mw.typ[mw.SprInc - 7] = 9;
                mw.down_y1[mw.SprInc - 7] = mw.SprInc - 6; mw.down_y2[mw.SprInc - 7] = mw.SprInc - 8;
                mw.Mpy1_max[mw.SprInc - 7] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 7] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   

                mw.S_i[mw.SprInc - 6] = b; mw.S_j[mw.SprInc - 6] = mw.EleInc - 2; mw.p1[mw.SprInc - 6] = mw.SprInc - 5-12; mw.p2[mw.SprInc - 6] = mw.SprInc - 2-12;
                mw.ParmID[mw.SprInc - 6] = 902; mw.typ[mw.SprInc - 6] = 10;
                mw.Mpy1_max[mw.SprInc - 6] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 6] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   



                // Corner c refers to the C-E edge at SprInc-4-12 and to the A-C edge at
                // SprInc-3-12.
                mw.S_i[mw.SprInc - 5] = c; mw.S_j[mw.SprInc - 5] = mw.EleInc - 1; mw.p1[mw.SprInc - 5] = 0; mw.p2[mw.SprInc - 5] = mw.SprInc - 4-12;
                mw.ParmID[mw.SprInc - 5] = 901; mw.typ[mw.SprInc - 5] = 9;
                mw.down_y1[mw.SprInc - 5] = mw.SprInc - 3; mw.down_y2[mw.SprInc - 5] = mw.SprInc - 4;
                mw.Mpy1_max[mw.SprInc - 5] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 5] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   

                mw.S_i[mw.SprInc - 4] = c; mw.S_j[mw.SprInc - 4] = mw.EleInc - 1; mw.p1[mw.SprInc - 4] = 0; mw.p2[mw.SprInc - 4] = mw.SprInc - 3-12;
                mw.ParmID[mw.SprInc - 4] = 901; mw.typ[mw.SprInc - 4] = 9;
                mw.down_y1[mw.SprInc - 4] = mw.SprInc - 3; mw.down_y2[mw.SprInc - 4] = mw.SprInc - 5;
                mw.Mpy1_max[mw.SprInc - 4] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 4] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   

                mw.S_i[mw.SprInc - 3] = c; mw.S_j[mw.SprInc - 3] = mw.EleInc - 1; mw.p1[mw.SprInc - 3] = mw.SprInc - 4-12; mw.p2[mw.SprInc - 3] = mw.SprInc - 3-12;
                mw.ParmID[mw.SprInc - 3] = 902; mw.typ[mw.SprInc - 3] = 10;
                mw.Mpy1_max[mw.SprInc - 3] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 3] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   



                // Corner e refers to the C-E and B-E edges, the two that end at E.
                mw.S_i[mw.SprInc - 2] = e; mw.S_j[mw.SprInc - 2] = mw.EleInc; mw.p1[mw.SprInc - 2] = 0; mw.p2[mw.SprInc - 2] = mw.SprInc - 4-12;
                mw.ParmID[mw.SprInc - 2] = 901; mw.typ[mw.SprInc - 2] = 9;
                mw.down_y1[mw.SprInc - 2] = mw.SprInc; mw.down_y2[mw.SprInc - 2] = mw.SprInc - 1;
                mw.Mpy1_max[mw.SprInc - 2] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 2] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   

                mw.S_i[mw.SprInc - 1] = e; mw.S_j[mw.SprInc - 1] = mw.EleInc; mw.p1[mw.SprInc - 1] = 0; mw.p2[mw.SprInc - 1] = mw.SprInc - 2-12;
                mw.ParmID[mw.SprInc - 1] = 901; mw.typ[mw.SprInc - 1] = 9;
                mw.down_y1[mw.SprInc - 1] = mw.SprInc; mw.down_y2[mw.SprInc - 1] = mw.SprInc - 2;
                mw.Mpy1_max[mw.SprInc - 1] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc - 1] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));   

                mw.S_i[mw.SprInc] = e; mw.S_j[mw.SprInc] = mw.EleInc; mw.p1[mw.SprInc] = mw.SprInc - 4-12; mw.p2[mw.SprInc] = mw.SprInc - 2-12;
                mw.ParmID[mw.SprInc] = 902; mw.typ[mw.SprInc] = 10;
                mw.Mpy1_max[mw.SprInc] = Math.Sqrt((x_2 - x_1) * (x_2 - x_1) + (y_2 - y_1) * (y_2 - y_1));    
                mw.Mpy1_min[mw.SprInc] = Math.Sqrt((z_2 - z_1) * (z_2 - z_1));               
            }
            sr_ext.Close();

            // Corner copies from adjacent panels that land on the same point are tied together
            // with a type 11 spring (ParmID 903). Only nodes indexed above EleIntNow are
            // compared.
            for (int i = EleIntNow + 1; i < mw.EleInc; i++)
            {
                // Only pairs with j > i are tested, so each coincident pair gets exactly one
                // spring. Three copies on one point give three springs, one per pair. The scan
                // grows with the square of the number of new nodes.
                for (int j = i + 1; j <= mw.EleInc; j++)
                {
                    if ((mw.x[j] - mw.x[i]) * (mw.x[j] - mw.x[i]) + (mw.y[j] - mw.y[i]) * (mw.y[j] - mw.y[i]) + (mw.z[j] - mw.z[i]) * (mw.z[j] - mw.z[i]) < 0.001)
                    {
                        mw.SprInc = mw.SprInc + 1;
                        mw.S_i[mw.SprInc] = i; mw.S_j[mw.SprInc] = j; mw.p1[mw.SprInc] = 0; mw.ParmID[mw.SprInc] = 903; mw.typ[mw.SprInc] = 11;
                    }
                }
            }
        }

        /// <summary>
        /// Each non-comment row with seven fields adds one brace as two springs. SprInc-1 is a type
        /// 6 spring with the ParmID from column 6, and SprInc is a type 7 spring with that ID plus
        /// 100, so 5 becomes 105. The end points and ID are also stored in the b_ arrays under
        /// b_Inc.
        /// </summary>
        public static void brace(string brace_file)
        {
            System.IO.StreamReader sr_ki = new System.IO.StreamReader(brace_file, System.Text.Encoding.Default);

            int a = 0;
            while (sr_ki.Peek() > -1)
            {
                // a counts every line in the file, comment lines included, so error messages give
                // the 1-based line number.
                a++;
                string[] line_ele = sr_ki.ReadLine().Split(',');
                // A line starting with '#' is skipped.
                if (line_ele[0].Length > 0 && line_ele[0].ToCharArray()[0] == '#') 
                {
                    continue;
                }
                // A short row only raises a message; no springs or brace slot are reserved for it.
                if (line_ele.Length < 7)
                { 
                    System.Windows.Forms.MessageBox.Show("[brace] File Read Error Line:" + a.ToString()); 
                }
                else
                {
                    mw.SprInc = mw.SprInc + 2;
                    mw.b_Inc = mw.b_Inc + 1;
                    double x_1 = double.Parse(line_ele[0]);
                    double y_1 = double.Parse(line_ele[1]);
                    double z_1 = double.Parse(line_ele[2]);
                    double x_2 = double.Parse(line_ele[3]);
                    double y_2 = double.Parse(line_ele[4]);
                    double z_2 = double.Parse(line_ele[5]);
                    mw.b_x1[mw.b_Inc] = double.Parse(line_ele[0]);
                    mw.b_y1[mw.b_Inc] = double.Parse(line_ele[1]);
                    mw.b_z1[mw.b_Inc] = double.Parse(line_ele[2]);
                    mw.b_x2[mw.b_Inc] = double.Parse(line_ele[3]);
                    mw.b_y2[mw.b_Inc] = double.Parse(line_ele[4]);
                    mw.b_z2[mw.b_Inc] = double.Parse(line_ele[5]);
                    mw.b_ParmID[mw.b_Inc] = Int32.Parse(line_ele[6]);


                    // Every node is tested against both ends, and later matches overwrite earlier
                    // ones, so each slot ends up with the highest matching index. A squared
                    // tolerance of 0.001 allows a gap of about 0.0316.
                    for (int i = 1; i < mw.EleInc + 1; i++)
                    {
                        // For the type 6 spring, end i takes a node straight above (x_1,y_1) by
                        // more than 0.001 and less than 0.2; a brace starting at z_1=0 binds to a
                        // node at z=0.1. A node exactly on the end point counts only when the
                        // brace spans in x or in y.
                        if ((x_1 - mw.x[i]) * (x_1 - mw.x[i]) + (y_1 - mw.y[i]) * (y_1 - mw.y[i]) < 0.001 && (mw.z[i] - z_1) > 0.001 && (mw.z[i] - z_1) < 0.2)
                        {
                            mw.S_i[mw.SprInc - 1] = i; mw.p1[mw.SprInc - 1] = 0; mw.ParmID[mw.SprInc - 1] = Int32.Parse(line_ele[6]); mw.typ[mw.SprInc - 1] = 6;
                        }
                        else if (Math.Abs(x_1 - x_2) > 0.001 && (x_1 - mw.x[i]) * (x_1 - mw.x[i]) + (z_1 - mw.z[i]) * (z_1 - mw.z[i]) + (y_1 - mw.y[i]) * (y_1 - mw.y[i]) < 0.001)
                        {
                            mw.S_i[mw.SprInc - 1] = i; mw.p1[mw.SprInc - 1] = 0; mw.ParmID[mw.SprInc - 1] = Int32.Parse(line_ele[6]); mw.typ[mw.SprInc - 1] = 6;
                        }
                        else if (Math.Abs(y_1 - y_2) > 0.001 && (x_1 - mw.x[i]) * (x_1 - mw.x[i]) + (z_1 - mw.z[i]) * (z_1 - mw.z[i]) + (y_1 - mw.y[i]) * (y_1 - mw.y[i]) < 0.001)
                        {
                            mw.S_i[mw.SprInc - 1] = i; mw.p1[mw.SprInc - 1] = 0; mw.ParmID[mw.SprInc - 1] = Int32.Parse(line_ele[6]); mw.typ[mw.SprInc - 1] = 6;
                        }

                        // End j mirrors end i but looks below (x_2,y_2), for a node more than
                        // 0.001 and less than 0.2 under z_2.
                        if ((x_2 - mw.x[i]) * (x_2 - mw.x[i]) + (y_2 - mw.y[i]) * (y_2 - mw.y[i]) < 0.001 && (z_2 - mw.z[i]) > 0.001 && (z_2 - mw.z[i]) < 0.2)
                        {
                            mw.S_j[mw.SprInc - 1] = i; mw.p2[mw.SprInc - 1] = 0;
                        }
                        else if (Math.Abs(x_1 - x_2) > 0.001 && (x_2 - mw.x[i]) * (x_2 - mw.x[i]) + (z_2 - mw.z[i]) * (z_2 - mw.z[i]) + (y_2 - mw.y[i]) * (y_2 - mw.y[i]) < 0.001)
                        {
                            mw.S_j[mw.SprInc - 1] = i; mw.p2[mw.SprInc - 1] = 0;
                        }
                        else if (Math.Abs(y_1 - y_2) > 0.001 && (x_2 - mw.x[i]) * (x_2 - mw.x[i]) + (z_2 - mw.z[i]) * (z_2 - mw.z[i]) + (y_2 - mw.y[i]) * (y_2 - mw.y[i]) < 0.001)
                        {
                            mw.S_j[mw.SprInc - 1] = i; mw.p2[mw.SprInc - 1] = 0;
                        }

                        // The type 7 spring uses only exact coincidence at each end, so it joins
                        // the nodes lying on the brace end points themselves.
                        if ((x_1 - mw.x[i]) * (x_1 - mw.x[i]) + (z_1 - mw.z[i]) * (z_1 - mw.z[i]) + (y_1 - mw.y[i]) * (y_1 - mw.y[i]) < 0.001)
                        {
                            mw.S_i[mw.SprInc] = i; mw.p1[mw.SprInc] = 0; mw.ParmID[mw.SprInc] = Int32.Parse(line_ele[6])+100; mw.typ[mw.SprInc] = 7;
                        }

                        if ((x_2 - mw.x[i]) * (x_2 - mw.x[i]) + (z_2 - mw.z[i]) * (z_2 - mw.z[i]) + (y_2 - mw.y[i]) * (y_2 - mw.y[i]) < 0.001)
                        {
                            mw.S_j[mw.SprInc] = i; mw.p2[mw.SprInc] = 0;
                        }
                    }
                }
            }
            
            sr_ki.Close();
        }

        /// <summary>
        /// Reads optional spring rows from spparm.csv in the current working directory and does
        /// nothing when the file is absent. Each row adds one type 9 spring with p1 and p2 set to 2
        /// and ParmID from column 6. Comment lines are not skipped and field counts are not
        /// checked, so every line needs seven numeric fields.
        /// </summary>
        public static void spparm()
        {
            if (File.Exists("spparm.csv"))
            {
                System.IO.StreamReader sr_ki = new System.IO.StreamReader("spparm.csv", System.Text.Encoding.Default);

                while (sr_ki.Peek() > -1)
                {
                    string[] line_ele = sr_ki.ReadLine().Split(',');
                    mw.SprInc = mw.SprInc + 1;
                    double x_1 = double.Parse(line_ele[0]);
                    double y_1 = double.Parse(line_ele[1]);
                    double z_1 = double.Parse(line_ele[2]);
                    double x_2 = double.Parse(line_ele[3]);
                    double y_2 = double.Parse(line_ele[4]);
                    double z_2 = double.Parse(line_ele[5]);



                    // An end matches node i when the file point lies 2*h[i] below that node, that
                    // is z_1 = z[i] - 2*h[i]. A node at z=3.0 with h=0.15 matches a point at
                    // z=2.7. As elsewhere, the last matching index wins.
                    for (int i = 1; i < mw.EleInc + 1; i++)
                    {
                        if ((x_1 - mw.x[i]) * (x_1 - mw.x[i]) + (y_1 - mw.y[i]) * (y_1 - mw.y[i]) + (z_1 - mw.z[i] + mw.h[i]*2) * (z_1 - mw.z[i] + mw.h[i]*2) < 0.001)
                        {
                            mw.S_i[mw.SprInc] = i; mw.p1[mw.SprInc] = 2; mw.ParmID[mw.SprInc] = Int32.Parse(line_ele[6]); mw.typ[mw.SprInc] = 9;
                        }
                        if ((x_2 - mw.x[i]) * (x_2 - mw.x[i]) + (y_2 - mw.y[i]) * (y_2 - mw.y[i]) + (z_2 - mw.z[i] + mw.h[i]*2) * (z_2 - mw.z[i] + mw.h[i]*2) < 0.001)
                        {
                            mw.S_j[mw.SprInc] = i; mw.p2[mw.SprInc] = 2;
                        }
                    }
                }
                sr_ki.Close();
            }
        }

        /// <summary>
        /// Adds one node for each row with four or more fields, taking x, y, z and mg from columns
        /// 0 to 3. A non-empty fifth column names an existing spring, which is split at the new
        /// node.
        /// </summary>
        public static void node(string node_file)
        {
            // a counts non-comment rows, rejected ones included. It becomes each node's UnitID, so
            // the first row gets UnitID 0.
            int a =0;
            System.IO.StreamReader sr_ki = new System.IO.StreamReader(node_file, System.Text.Encoding.Default);

            while (sr_ki.Peek() > -1)
            {
                string[] line_ele = sr_ki.ReadLine().Split(',');
                if (line_ele[0].Length > 0 && line_ele[0].ToCharArray()[0] == '#') 
                {
                    continue;
                }
                // The message shows a, the number of earlier non-comment rows counted from 0, not
                // the line number in the file.
                if (line_ele.Length < 4)
                {
                    System.Windows.Forms.MessageBox.Show("[node] File Read Error Line:" + a.ToString()); 
                }
                else if (line_ele.Length < 5)
                {
                    mw.EleInc = mw.EleInc + 1;
                    mw.UnitID[mw.EleInc] = a;
                    mw.x[mw.EleInc] = double.Parse(line_ele[0]);
                    mw.y[mw.EleInc] = double.Parse(line_ele[1]);
                    mw.z[mw.EleInc] = double.Parse(line_ele[2]);
                    mw.mg[mw.EleInc] = double.Parse(line_ele[3]);
                    
                }
                else
                {
                    mw.EleInc = mw.EleInc + 1;
                    // SprInc advances for every row with a fifth column, whether that column is
                    // empty or not.
                    mw.SprInc = mw.SprInc + 1;
                    mw.UnitID[mw.EleInc] = a;
                    mw.x[mw.EleInc] = double.Parse(line_ele[0]);
                    mw.y[mw.EleInc] = double.Parse(line_ele[1]);
                    mw.z[mw.EleInc] = double.Parse(line_ele[2]);
                    mw.mg[mw.EleInc] = double.Parse(line_ele[3]);
                    if (line_ele[4] != "")
                    {
                        // The new node takes b and h from the spring's i-node. A new spring from
                        // the new node copies the old spring's j-node, ParmID, typ, p1 and p2.
                        // Splitting spring 7 (node 3 to node 9) at new node 20 leaves spring 7 as
                        // 3-20 and adds 20-9.
                        int spring_number = Int32.Parse(line_ele[4]);
                        mw.b[mw.EleInc] = mw.b[mw.S_i[spring_number]];
                        mw.h[mw.EleInc] = mw.h[mw.S_i[spring_number]];
                        mw.S_i[mw.SprInc] = mw.EleInc; mw.S_j[mw.SprInc] = mw.S_j[spring_number]; mw.ParmID[mw.SprInc] = mw.ParmID[spring_number]; mw.typ[mw.SprInc] = mw.typ[spring_number];
                        mw.p1[mw.SprInc] = mw.p1[spring_number]; mw.p2[mw.SprInc] = mw.p2[spring_number];
                        // This must follow the copy of S_j on the line above; in the other order,
                        // the new spring would start and end at the new node.
                        mw.S_j[spring_number] = mw.EleInc;
                    }
                }
                a = a + 1;
            }
            sr_ki.Close();
            // unit_number gets the count of non-comment rows minus one, which equals the last
            // UnitID given out.
            unit_number = a-1;
        }

        /// <summary>
        /// Appends one spring for each row with at least four fields: S_i, S_j, typ and ParmID as
        /// integers from columns 0 to 3. Columns 4 and 5 go into p2 and p1 only for the listed type
        /// codes. For other types, p1 and p2 keep whatever the slot already held.
        /// </summary>
        public static void spring(string spring_file)
        {
            
            System.IO.StreamReader sr_ki = new System.IO.StreamReader(spring_file, System.Text.Encoding.Default);

            // a starts at 1 and skips comment lines, so the numbers in messages count non-comment
            // rows from 1.
            int a = 1;
            while (sr_ki.Peek() > -1)
            {
                string[] line_ele = sr_ki.ReadLine().Split(',');
                if (line_ele[0].Length > 0 && line_ele[0].ToCharArray()[0] == '#') 
                {
                    continue;
                }
                if (line_ele.Length < 4)
                {
                    System.Windows.Forms.MessageBox.Show("[spring] File Read Error Line:" + a.ToString()); 
                }
                else
                {
                    mw.SprInc = mw.SprInc + 1;
                    mw.S_i[mw.SprInc] = Int32.Parse(line_ele[0]);
                    mw.S_j[mw.SprInc] = Int32.Parse(line_ele[1]);
                    mw.typ[mw.SprInc] = Int32.Parse(line_ele[2]);
                    mw.ParmID[mw.SprInc] = Int32.Parse(line_ele[3]);

                    if (line_ele.Length > 4)
                    {
                        if (line_ele[4] != "")
                        {
                            
                            // For types 3, 34, 35, 211, 215 and 221, a non-empty column 4 sets p2
                            // and sets p1 to 1.
                            if (mw.typ[mw.SprInc] == 3 || mw.typ[mw.SprInc] == 34 || mw.typ[mw.SprInc] == 35 || mw.typ[mw.SprInc] == 211 || mw.typ[mw.SprInc] == 215 || mw.typ[mw.SprInc] == 221)//typ3はshear type steel wall
                            {
                                mw.p2[mw.SprInc] = Int32.Parse(line_ele[4]);
                                mw.p1[mw.SprInc] = 1;
                            }
                        }
                    }
                    if (line_ele.Length > 5)
                    {
                        if (line_ele[5] != "")
                        {
                            // For the same types except 3, a non-empty column 5 replaces p1.
                            // Column 4 is parsed again into p2, so it must hold an integer
                            // whenever column 5 is filled. Type 3 keeps p1 at 1.
                            if (mw.typ[mw.SprInc] == 211 || mw.typ[mw.SprInc] == 215 || mw.typ[mw.SprInc] == 221 || mw.typ[mw.SprInc] == 34 || mw.typ[mw.SprInc] == 35)
                            {
                                mw.p2[mw.SprInc] = Int32.Parse(line_ele[4]);
                                mw.p1[mw.SprInc] = Int32.Parse(line_ele[5]);
                            }
                        }
                    }
                }
                a++;
            }
            sr_ki.Close();
        }

        /// <summary>
        /// Replaces every node's mg. A first field of "area" selects box loads; any other first
        /// field is read as the floor count for floor loads.
        /// </summary>
        public static void add_weight(string weight_file)
        {
            double aa = 0;
            // Wkazu holds node counts for up to 100 floor levels. The W arrays take box rows at
            // indices 1 to 9999.
            int[] Wkazu = new int [100];
            int[] Wkazu2 = new int [10000];
            double[] Wx1 = new double [10000];
            double[] Wx2 = new double [10000];
            double[] Wz1 = new double [10000];
            double[] Wz2 = new double [10000];
            double[] Wy1 = new double [10000];
            double[] Wy2 = new double [10000];
            double[] Ww1 = new double [10000];

            System.IO.StreamReader weight_sr = new System.IO.StreamReader(weight_file, System.Text.Encoding.Default);
            // Only one leading comment line is skipped.
            string[] line_weight = weight_sr.ReadLine().Split(',');
            if (line_weight[0].Length > 0 && line_weight[0].ToCharArray()[0] == '#') 
            {
                line_weight = weight_sr.ReadLine().Split(',');
            }


            // In floor mode, nodes outside every band keep this 0. Area mode raises such nodes to
            // 0.03 later.
            for (int i = 1; i < mw.EleInc + 1; i++)
            {
                mw.mg[i] = 0;
            }


            // Area mode reads a header "area,fl", then a line of fl+1 values copied into d and
            // mw.w_floor, then box rows x1,y1,z1,x2,y2,z2,weight.
            if (line_weight[0] == "area")
            {
                fl = int.Parse(line_weight[1]);
                mw.floor_number = fl;
                line_weight = weight_sr.ReadLine().Split(',');

                for (int j = 0; j <= fl; j++)
                {
                    d[j] = double.Parse(line_weight[j]);
                    mw.w_floor[j] = d[j];
                }

                int num_lines = 0;

                while (weight_sr.Peek() > -1)
                {
                    // num_lines counts rejected rows too. Their slots stay zero and form an empty
                    // box that no node can fall in, since x >= 0 and x < 0 cannot both hold.
                    num_lines = num_lines + 1;
                    line_weight = weight_sr.ReadLine().Split(',');
                    if (line_weight.Length < 7)
                    { System.Windows.Forms.MessageBox.Show("[weight] File Read Error"); }
                    else
                    {
                        Wx1[num_lines] = double.Parse(line_weight[0]);
                        Wy1[num_lines] = double.Parse(line_weight[1]);
                        Wz1[num_lines] = double.Parse(line_weight[2]);
                        Wx2[num_lines] = double.Parse(line_weight[3]);
                        Wy2[num_lines] = double.Parse(line_weight[4]);
                        Wz2[num_lines] = double.Parse(line_weight[5]);
                        Ww1[num_lines] = double.Parse(line_weight[6]);
                    }
                }
                weight_sr.Close();


                for (int q = 1; q < num_lines + 1; q++)
                {
                    Wkazu2[q] = 0;
                }

                // The first pass counts the nodes in each half-open box [x1,x2)x[y1,y2)x[z1,z2). A
                // node on a box's upper face belongs to the next box, not this one.
                for (int w = 1; w < mw.EleInc + 1; w++)
                {
                    for (int q = 1; q < num_lines + 1; q++)
                    {
                        if (mw.x[w] >= Wx1[q] && mw.x[w] < Wx2[q] && mw.y[w] >= Wy1[q] && mw.y[w] < Wy2[q] && mw.z[w] >= Wz1[q] && mw.z[w] < Wz2[q])
                        {
                            Wkazu2[q]++;
                        }
                    }
                }




                // The second pass splits each box's weight evenly among its nodes, and a node in
                // several boxes adds up their shares. A box of weight 12 holding 4 nodes gives
                // each node 3. The division runs only for a node inside box q, so Wkazu2[q] is at
                // least 1 there. These tests must match the first pass exactly.
                for (int w = 1; w < mw.EleInc + 1; w++)
                {
                    for (int q = 1; q < num_lines + 1; q++)
                    {
                        if (mw.x[w] >= Wx1[q] && mw.x[w] < Wx2[q] && mw.y[w] >= Wy1[q] && mw.y[w] < Wy2[q] && mw.z[w] >= Wz1[q] && mw.z[w] < Wz2[q])
                        {
                            mw.mg[w] = mw.mg[w] + Ww1[q] / Wkazu2[q];
                        }
                    }
                }

                // Every node ends with at least 0.03, including nodes outside all boxes.
                for (int i = 1; i < mw.EleInc + 1; i++)
                {
                    if (mw.mg[i] < 0.03) { mw.mg[i] = 0.03; }
                }
                

            }

            else
            {
                // Floor mode reads fl from the first line, fl+1 elevations from the second line
                // into d and mw.w_floor, and fl+1 floor weights from the third line into w and
                // mw.w_weight.
                fl = Int32.Parse(line_weight[0]);
                mw.floor_number = fl;
                line_weight = weight_sr.ReadLine().Split(',');

                for (int i = 0; i <= fl; i++)
                {
                    d[i] = double.Parse(line_weight[i]);
                    mw.w_floor[i] = d[i];
                }

                line_weight = weight_sr.ReadLine().Split(',');
                for (int i = 0; i <= fl; i++)
                {
                    w[i] = double.Parse(line_weight[i]);
                    mw.w_weight[i] = w[i];
                }

                weight_sr.Close();

                for (int i = 0; i < 100; i++)
                {
                    Wkazu[i] = 0;
                }

                // Each floor level owns the nodes between the midpoints to its neighbouring
                // elevations. With d = {0,3,6} and fl = 2, level 0 covers -0.0001 to 1.5 and level
                // 1 covers 1.5 to 4.5. Level 2 covers 4.5 and everything above.
                for (int j = 1; j < mw.EleInc + 1; j++)
                {
                    if (mw.z[j] > d[0] - 0.0001 && mw.z[j] < (d[0] + d[1]) / 2)
                    {
                        Wkazu[0]++;
                    }
                    for (int i = 1; i < fl; i++)
                    {
                        if (mw.z[j] >= (d[i] + d[i - 1]) / 2 && mw.z[j] < (d[i + 1] + d[i]) / 2)
                        {
                            Wkazu[i]++;
                        }
                    }
                    if (mw.z[j] >= (d[fl] + d[fl - 1]) / 2)
                    {
                        Wkazu[fl]++;
                    }
                }




                aa = 0;
                // Each node in band i gets w[i] divided by that band's node count; with w =
                // {10,20,30} and five nodes in band 1, each of them gets 4. The band tests must
                // match the counting pass exactly, or a band's count would not fit the nodes
                // sharing it. Nodes at or below d[0]-0.0001 match no band.
                for (int j = 1; j < mw.EleInc + 1; j++)
                {
                    if (mw.z[j] > d[0] - 0.0001 && mw.z[j] < (d[0] + d[1]) / 2)
                    {
                        mw.mg[j] = w[0] / Wkazu[0];
                    }
                    for (int i = 1; i < fl; i++)
                    {
                        if (mw.z[j] >= (d[i] + d[i - 1]) / 2 && mw.z[j] < (d[i + 1] + d[i]) / 2)
                        {
                            mw.mg[j] = w[i] / Wkazu[i];
                        }
                    }
                    if (mw.z[j] >= (d[fl] + d[fl - 1]) / 2)
                    {
                        mw.mg[j] = w[fl] / Wkazu[fl];
                    }


                    // aa sums the mg values assigned in this pass.
                    aa = aa + mw.mg[j];
                }
            }



        }

    }
}
