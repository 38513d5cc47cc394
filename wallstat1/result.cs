/*
 * Loads simulation output for display: a trj file of elements, springs and per-step values,
 * optional roof polygon files, and optionally a second trj model placed beside the first for
 * comparison. button1_Click reads the first model into mw's arrays, stores steps in columns
 * 1..1500 of the t_ arrays and copies the initial state into column 0. input_func, reached from
 * button4, appends a second model after the first model's element and spring indices, shifted by
 * the offsets typed into x1 and y1. func_roof, reached from button2 for the first model and
 * button5 for the second, adds roof polygons and ties each vertex to an element. input_func writes
 * into step arrays that button1_Click allocates, and func_roof matches vertices against x0, y0 and
 * z0 already loaded, so the first trj has to be read first.
 */
using System;
using System.Text;                    // 文字コードを指定するために必要
using System.IO;                      // StreamReaderを使うために必要
using System.Windows.Forms;           // MessageBoxを表示するのに必要
namespace wallstat1 
{
   /// <summary>
   /// Keeps little state of its own: EleInc_old, the Movie instance, and the public static G
   /// bounds, now_j and direction. Every loader writes its results into mw's fields.
   /// </summary>
   public class result : System.Windows.Forms.Form
   {
      private System.ComponentModel.IContainer components;

      private System.Windows.Forms.Button button1;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Button button2;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Button button3;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label y1_l;
      private System.Windows.Forms.Label x1_l;
      private System.Windows.Forms.TextBox y1;
      private System.Windows.Forms.TextBox x1;
      private System.Windows.Forms.Button button4;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.Button button5;
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.GroupBox groupBox2;

      /// <summary>
      /// Created together with the form and shown by button3_Click just before the form closes.
      /// </summary>
      Movie Movie = new Movie();
      // The first model's element count, kept by input_func; the second model's roof file gives
      // its element IDs in that model's own numbering, so they are offset by it.
      int EleInc_old;

      /// <summary>
      /// Set only in button1_Click from the GL_x, GL_y and GL_z values of each step. Gx1, Gy1 and
      /// Gz1 end as the largest value seen but never below -100, and Gx2, Gy2 and Gz2 end as the
      /// smallest value seen but never above 100.
      /// </summary>
      public static double Gx1,Gy1,Gz1,Gx2,Gy2,Gz2;
      /// <summary>
      /// direction is 1, or 2 when the GL_y span (Gy1 - Gy2) exceeds the GL_x span. It is assigned
      /// only after every step of a file in button1_Click parses without an exception.
      /// </summary>
      public static int now_j,direction;
      /// <summary>
      /// Disposes the designer components only on an explicit Dispose call, not during
      /// finalization, then passes the call on to Form.Dispose.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing && components != null ){  components.Dispose(); }
         base.Dispose( disposing );
      }


#region "Windows フォーム デザイナで生成されたコード "
      /// <summary>
      /// groupBox1 holds the first model's trj and roof buttons. groupBox2 holds the comparison
      /// model's buttons and the x1 and y1 offset boxes, which default to 12 and 0. button3 and the
      /// step-count label3 sit below both groups.
      /// </summary>
      private void InitializeComponent()
      {
         this.button1 = new System.Windows.Forms.Button();
         this.label1 = new System.Windows.Forms.Label();
         this.button2 = new System.Windows.Forms.Button();
         this.label2 = new System.Windows.Forms.Label();
         this.button3 = new System.Windows.Forms.Button();
         this.label3 = new System.Windows.Forms.Label();
         this.y1_l = new System.Windows.Forms.Label();
         this.x1_l = new System.Windows.Forms.Label();
         this.y1 = new System.Windows.Forms.TextBox();
         this.x1 = new System.Windows.Forms.TextBox();
         this.button4 = new System.Windows.Forms.Button();
         this.label4 = new System.Windows.Forms.Label();
         this.button5 = new System.Windows.Forms.Button();
         this.label5 = new System.Windows.Forms.Label();
         this.label6 = new System.Windows.Forms.Label();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.groupBox2 = new System.Windows.Forms.GroupBox();
         this.groupBox1.SuspendLayout();
         this.groupBox2.SuspendLayout();
         this.SuspendLayout();
         // 
         // button1
         // 
         this.button1.Location = new System.Drawing.Point(63, 18);
         this.button1.Name = "button1";
         this.button1.Size = new System.Drawing.Size(55, 28);
         this.button1.TabIndex = 0;
         this.button1.Text = "開く";
         this.button1.UseVisualStyleBackColor = true;
         this.button1.Click += new System.EventHandler(this.button1_Click);
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point(13, 26);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(44, 12);
         this.label1.TabIndex = 1;
         this.label1.Text = "trjﾌｧｲﾙ";
         // 
         // button2
         // 
         this.button2.Location = new System.Drawing.Point(29, 95);
         this.button2.Name = "button2";
         this.button2.Size = new System.Drawing.Size(55, 28);
         this.button2.TabIndex = 0;
         this.button2.Text = "開く";
         this.button2.UseVisualStyleBackColor = true;
         this.button2.Click += new System.EventHandler(this.button2_Click);
         // 
         // label2
         // 
         this.label2.AutoSize = true;
         this.label2.Location = new System.Drawing.Point(13, 74);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(89, 12);
         this.label2.TabIndex = 1;
         this.label2.Text = "屋根情報（任意）";
         // 
         // button3
         // 
         this.button3.Location = new System.Drawing.Point(41, 179);
         this.button3.Name = "button3";
         this.button3.Size = new System.Drawing.Size(74, 28);
         this.button3.TabIndex = 0;
         this.button3.Text = "結果表示";
         this.button3.UseVisualStyleBackColor = true;
         this.button3.Click += new System.EventHandler(this.button3_Click);
         // 
         // label3
         // 
         this.label3.AutoSize = true;
         this.label3.Location = new System.Drawing.Point(104, 225);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(11, 12);
         this.label3.TabIndex = 1;
         this.label3.Text = "0";
         // 
         // y1_l
         // 
         this.y1_l.AutoSize = true;
         this.y1_l.Location = new System.Drawing.Point(21, 163);
         this.y1_l.Name = "y1_l";
         this.y1_l.Size = new System.Drawing.Size(18, 12);
         this.y1_l.TabIndex = 21;
         this.y1_l.Text = "+Y";
         // 
         // x1_l
         // 
         this.x1_l.AutoSize = true;
         this.x1_l.Location = new System.Drawing.Point(21, 135);
         this.x1_l.Name = "x1_l";
         this.x1_l.Size = new System.Drawing.Size(18, 12);
         this.x1_l.TabIndex = 22;
         this.x1_l.Text = "+X";
         // 
         // y1
         // 
         this.y1.Location = new System.Drawing.Point(45, 160);
         this.y1.Name = "y1";
         this.y1.Size = new System.Drawing.Size(47, 19);
         this.y1.TabIndex = 17;
         this.y1.Text = "0";
         // 
         // x1
         // 
         this.x1.Location = new System.Drawing.Point(45, 132);
         this.x1.Name = "x1";
         this.x1.Size = new System.Drawing.Size(47, 19);
         this.x1.TabIndex = 19;
         this.x1.Text = "12";
         // 
         // button4
         // 
         this.button4.Location = new System.Drawing.Point(65, 18);
         this.button4.Name = "button4";
         this.button4.Size = new System.Drawing.Size(55, 28);
         this.button4.TabIndex = 0;
         this.button4.Text = "開く";
         this.button4.UseVisualStyleBackColor = true;
         this.button4.Click += new System.EventHandler(this.button4_Click);
         // 
         // label4
         // 
         this.label4.AutoSize = true;
         this.label4.Location = new System.Drawing.Point(15, 26);
         this.label4.Name = "label4";
         this.label4.Size = new System.Drawing.Size(44, 12);
         this.label4.TabIndex = 1;
         this.label4.Text = "trjﾌｧｲﾙ";
         // 
         // button5
         // 
         this.button5.Location = new System.Drawing.Point(37, 95);
         this.button5.Name = "button5";
         this.button5.Size = new System.Drawing.Size(55, 28);
         this.button5.TabIndex = 0;
         this.button5.Text = "開く";
         this.button5.UseVisualStyleBackColor = true;
         this.button5.Click += new System.EventHandler(this.button5_Click);
         // 
         // label5
         // 
         this.label5.AutoSize = true;
         this.label5.Location = new System.Drawing.Point(17, 74);
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size(89, 12);
         this.label5.TabIndex = 1;
         this.label5.Text = "屋根情報（任意）";
         // 
         // label6
         // 
         this.label6.AutoSize = true;
         this.label6.Location = new System.Drawing.Point(25, 225);
         this.label6.Name = "label6";
         this.label6.Size = new System.Drawing.Size(51, 12);
         this.label6.TabIndex = 1;
         this.label6.Text = "ステップ数";
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.label1);
         this.groupBox1.Controls.Add(this.button1);
         this.groupBox1.Controls.Add(this.label2);
         this.groupBox1.Controls.Add(this.button2);
         this.groupBox1.Location = new System.Drawing.Point(12, 16);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(124, 144);
         this.groupBox1.TabIndex = 23;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "計算結果";
         // 
         // groupBox2
         // 
         this.groupBox2.Controls.Add(this.y1_l);
         this.groupBox2.Controls.Add(this.x1_l);
         this.groupBox2.Controls.Add(this.y1);
         this.groupBox2.Controls.Add(this.x1);
         this.groupBox2.Controls.Add(this.label5);
         this.groupBox2.Controls.Add(this.button5);
         this.groupBox2.Controls.Add(this.label4);
         this.groupBox2.Controls.Add(this.button4);
         this.groupBox2.Location = new System.Drawing.Point(150, 16);
         this.groupBox2.Name = "groupBox2";
         this.groupBox2.Size = new System.Drawing.Size(134, 204);
         this.groupBox2.TabIndex = 24;
         this.groupBox2.TabStop = false;
         this.groupBox2.Text = "結果比較（任意）";
         // 
         // result
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(294, 248);
         this.Controls.Add(this.groupBox2);
         this.Controls.Add(this.groupBox1);
         this.Controls.Add(this.button3);
         this.Controls.Add(this.label6);
         this.Controls.Add(this.label3);
         this.Name = "result";

         this.Text = "結果表示";
         this.groupBox1.ResumeLayout(false);
         this.groupBox1.PerformLayout();
         this.groupBox2.ResumeLayout(false);
         this.groupBox2.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
#endregion


      public result()
      {
         
         InitializeComponent();
      }

      /// <summary>
      /// Loads the first model. The trj starts with a header line (element count, spring count,
      /// template), then one 39-column line per element and one 76-column line per spring. Steps
      /// follow, each made of one 3-value GL line, one 6-value line per element and one 18-value
      /// line per spring. All arrays are 1-based.
      /// </summary>
      private void button1_Click(object sender, System.EventArgs e)
      {

         // Reset before the dialog opens, so even a cancelled open drops the roof polygons counted
         // so far.
         mw.roof_N = 0;
         OpenFileDialog dlg = new OpenFileDialog();           // OpenFileDialogインスタンスを生成

         dlg.Filter = "trj file(*.trj)|*.trj|All files(*.*)|*.*";

         dlg.Title = "out.trjﾌｧｲﾙを選んでください";                            // ダイアログボックスのタイトルを設定


         if (dlg.ShowDialog() == DialogResult.OK)          // Showメソッドでダイアログを開く
         {
            String newName = dlg.FileName;                 // 選択されたファイル名を得る
            if(File.Exists(newName))                       // おそらくOKボタン押下後に、ファイルが存在するかをチェック
            { 
               label1.Text = newName;                      // 選択されたファイル名をラベルに表示

               // j counts the steps read. It stays 0 when the file ends right after the spring
               // lines, and label3 and the closing message show it.
               int i,j = 0;
               //******* {inputから移動}
               int test_EleInc;
               int test_SprInc;
               System.IO.StreamReader sr = new System.IO.StreamReader(newName, Encoding.Default);

               string[] stArray;
               // Header parsing sits outside the try below, so a short or non-numeric header
               // throws out of the handler. double.Parse and Int32.Parse use the current culture's
               // number format.
               stArray  = sr.ReadLine().Split(',');
               mw.EleInc = Int32.Parse(stArray[0]);

               mw.SprInc = Int32.Parse(stArray[1]);
               mw.template = stArray[2];
               // The doubled counts size every element and spring array filled here, which leaves
               // room for input_func to append a second model's entries after index EleInc and
               // SprInc in the same arrays. The extra 1000 adds headroom: for example, 300
               // elements give 1600 rows, indices 0..1599.
               test_EleInc = mw.EleInc*2;

           
               test_SprInc = mw.SprInc*2;
               mw.Max_x      =0.0F;
               mw.Max_y      =0.0F;

               // Called with the same doubled-plus-1000 sizes that the t_ arrays below use.
               input.init_array(test_EleInc+1000,test_SprInc+1000);

               // Elements fill indices 1..EleInc. Column 0 is the unit ID, column 1 the member ID,
               // columns 2 through 28 fill x through h in groups of three, columns 29 to 31 fill
               // x0, y0 and z0 (which func_roof matches roof vertices against), columns 32 to 37
               // fill the a*0 values, and column 38 is fric as an integer.
               for(i = 1; i < mw.EleInc+1; i++)
               {
                  stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む
                  mw.UnitID[i]  =Int32.Parse(stArray[0]);
                  mw.MemberID[i]=Int32.Parse(stArray[1]);

                  mw.x[i]=double.Parse(stArray[2]);
                  mw.y[i]=double.Parse(stArray[3]);
                  mw.z[i]=double.Parse(stArray[4]);

                  mw.dx[i]=double.Parse(stArray[5]);
                  mw.dy[i]=double.Parse(stArray[6]);
                  mw.dz[i]=double.Parse(stArray[7]);

                  mw.vx[i]=double.Parse(stArray[8]);
                  mw.vy[i]=double.Parse(stArray[9]);
                  mw.vz[i]=double.Parse(stArray[10]);

                  mw.fx[i]=double.Parse(stArray[11]);
                  mw.fy[i]=double.Parse(stArray[12]);
                  mw.fz[i]=double.Parse(stArray[13]);

                  mw.tx[i]=double.Parse(stArray[14]);
                  mw.ty[i]=double.Parse(stArray[15]);
                  mw.tz[i]=double.Parse(stArray[16]);

                  mw.dtx[i]=double.Parse(stArray[17]);
                  mw.dty[i]=double.Parse(stArray[18]);
                  mw.dtz[i]=double.Parse(stArray[19]);

                  mw.vtx[i]=double.Parse(stArray[20]);
                  mw.vty[i]=double.Parse(stArray[21]);
                  mw.vtz[i]=double.Parse(stArray[22]);

                  mw.mx[i]=double.Parse(stArray[23]);
                  mw.my[i]=double.Parse(stArray[24]);
                  mw.mz[i]=double.Parse(stArray[25]);

                  mw.mg[i]=double.Parse(stArray[26]);
                  mw.b[i]=double.Parse(stArray[27]);
                  mw.h[i]=double.Parse(stArray[28]);

                  mw.x0[i]=double.Parse(stArray[29]);
                  mw.y0[i]=double.Parse(stArray[30]);
                  mw.z0[i]=double.Parse(stArray[31]);

                  mw.ax0[i]=double.Parse(stArray[32]);
                  mw.ay0[i]=double.Parse(stArray[33]);
                  mw.az0[i]=double.Parse(stArray[34]);

                  mw.atx0[i]=double.Parse(stArray[35]);
                  mw.aty0[i]=double.Parse(stArray[36]);
                  mw.atz0[i]=double.Parse(stArray[37]);

                  mw.fric[i]=Int32.Parse(stArray[38]);
                  // Max grows with both x and z, so it ends as the largest x or z seen, or the
                  // value it already held if that is larger.
                  if(mw.Max< mw.x[i])
                  {
                     mw.Max=mw.x[i];
                  }
                  if(mw.Max< mw.z[i])
                  {
                     mw.Max=mw.z[i];
                  }
                  // Per-axis bounds are narrowed with each element's position. The float casts
                  // store them at single precision.
                  if(mw.Max_x< mw.x[i])
                  {
                     mw.Max_x=(float)mw.x[i];
                  }
                  if(mw.Min_x> mw.x[i])
                  {
                     mw.Min_x= (float)mw.x[i];
                  }
                  if(mw.Max_y< mw.y[i])
                  {
                     mw.Max_y=(float)mw.y[i];
                  }
                  if(mw.Min_y> mw.y[i])
                  {
                     mw.Min_y=(float)mw.y[i];
                  }
                  if(mw.Max_z< mw.z[i])
                  {
                     mw.Max_z=(float)mw.z[i];
                  }
                  if(mw.Min_z > mw.z[i])
                  {
                     mw.Min_z = (float)mw.z[i];
                  }
               }

               // Springs fill indices 1..SprInc. Columns 0 to 4, 7, 8, 14 and 56 to 67 are parsed
               // as integers and all the rest as doubles. Columns 19 to 27 give the initial axis
               // vectors lx0 through nz0, which are replaced by step-1 values after the steps are
               // read.
               for(i = 1; i < mw.SprInc+1; i++)
               {
                  stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む

                  mw.S_i[i]=Int32.Parse( stArray[0]) ;
                  mw.S_j[i]=Int32.Parse(stArray[1]) ;
                  mw.ParmID[i]=Int32.Parse(stArray[2]) ;
                  mw.typ[i]=Int32.Parse(stArray[3]) ;
                  mw.br[i]=Int32.Parse(stArray[4]) ;

                  mw.S_t[i]=double.Parse(stArray[5]) ;
                  mw.mr[i]=double.Parse(stArray[6]) ;

                  mw.p1[i]=Int32.Parse(stArray[7]) ;
                  mw.p2[i]=Int32.Parse(stArray[8]) ;
                  mw.un[i]=double.Parse(stArray[9]) ;
                  mw.us[i]=double.Parse(stArray[10]) ;
                  mw.en[i]=double.Parse(stArray[11]) ;
                  mw.fn[i]=double.Parse(stArray[12]) ;
                  mw.D0[i]=double.Parse(stArray[13]) ;
                  mw.f[i]=Int32.Parse(stArray[14]) ;
                  mw.unMax[i]=double.Parse(stArray[15]);
                  mw.unMin[i]=double.Parse(stArray[16]);
                  mw.enMax[i]=double.Parse(stArray[17]);
                  mw.enMin[i]=double.Parse(stArray[18]);

                  mw.lx0[i]=double.Parse(stArray[19]);
                  mw.mx0[i]=double.Parse(stArray[20]);
                  mw.nx0[i]=double.Parse(stArray[21]);

                  mw.ly0[i]=double.Parse(stArray[22]);
                  mw.my0[i]=double.Parse(stArray[23]);
                  mw.ny0[i]=double.Parse(stArray[24]);

                  mw.lz0[i]=double.Parse(stArray[25]);
                  mw.mz0[i]=double.Parse(stArray[26]);
                  mw.nz0[i]=double.Parse(stArray[27]);

                  mw.px1[i]=double.Parse(stArray[28]);
                  mw.px2[i]=double.Parse(stArray[29]);
                  mw.py1[i]=double.Parse(stArray[30]);
                  mw.py2[i]=double.Parse(stArray[31]);
                  mw.pz1[i]=double.Parse(stArray[32]);
                  mw.pz2[i]=double.Parse(stArray[33]);
                  mw.mx1[i]=double.Parse(stArray[34]);
                  mw.mx2[i]=double.Parse(stArray[35]);
                  mw.my1[i]=double.Parse(stArray[36]);
                  mw.my2[i]=double.Parse(stArray[37]);
                  mw.mz1[i]=double.Parse(stArray[38]);
                  mw.mz2[i]=double.Parse(stArray[39]);

                  mw.u1[i]=double.Parse(stArray[40]);
                  mw.u2[i]=double.Parse(stArray[41]);
                  mw.v1[i]=double.Parse(stArray[42]);
                  mw.v2[i]=double.Parse(stArray[43]);
                  mw.w1[i]=double.Parse(stArray[44]);
                  mw.w2[i]=double.Parse(stArray[45]);
                  mw.tx1[i]=double.Parse(stArray[46]);
                  mw.tx2[i]=double.Parse(stArray[47]);
                  mw.ty1[i]=double.Parse(stArray[48]);
                  mw.ty2[i]=double.Parse(stArray[49]);
                  mw.tz1[i]=double.Parse(stArray[50]);
                  mw.tz2[i]=double.Parse(stArray[51]);

                  mw.ry1[i]=double.Parse(stArray[52]);
                  mw.ry2[i]=double.Parse(stArray[53]);
                  mw.rz1[i]=double.Parse(stArray[54]);
                  mw.rz2[i]=double.Parse(stArray[55]);

                  mw.pf_y1[i]=Int32.Parse(stArray[56]);
                  mw.pf_y2[i]=Int32.Parse(stArray[57]);
                  mw.pf_z1[i]=Int32.Parse(stArray[58]);
                  mw.pf_z2[i]=Int32.Parse(stArray[59]);
 
                  mw.mf_y1[i]=Int32.Parse(stArray[60]);
                  mw.mf_y2[i]=Int32.Parse(stArray[61]);
                  mw.mf_z1[i]=Int32.Parse(stArray[62]);
                  mw.mf_z2[i]=Int32.Parse(stArray[63]);

                  mw.down_y1[i]=Int32.Parse(stArray[64]);
                  mw.down_y2[i]=Int32.Parse(stArray[65]);
                  mw.down_z1[i]=Int32.Parse(stArray[66]);
                  mw.down_z2[i]=Int32.Parse(stArray[67]);

                  mw.Mpy1_max[i] = double.Parse(stArray[68]);
                  mw.Mpy1_min[i] = double.Parse(stArray[69]);
                  mw.Mpy2_max[i] = double.Parse(stArray[70]);
                  mw.Mpy2_min[i] = double.Parse(stArray[71]);
                  mw.Mpz1_max[i] = double.Parse(stArray[72]);
                  mw.Mpz1_min[i] = double.Parse(stArray[73]);
                  mw.Mpz2_max[i] = double.Parse(stArray[74]);
                  mw.Mpz2_min[i] = double.Parse(stArray[75]);

                  // br1 and br2 are not read from the file; every spring gets 50000.
                  mw.br1[i]=50000;
                  mw.br2[i]=50000;

               }

               // GL arrays hold 2001 slots, but the step loop below stops at 1500, so only indices
               // 0..1500 are filled here.
               mw.GL_x     = new double[2001];
               mw.GL_y     = new double[2001];
               mw.GL_z     = new double[2001];
               // 1501 step columns: column 0 takes the initial state after reading, and columns
               // 1..1500 take one step each.
               mw.t_x      =new float[test_EleInc+1000,1501];
               mw.t_y      =new float[test_EleInc+1000,1501];
               mw.t_z      =new float[test_EleInc+1000,1501];

               mw.t_fx     =new float[test_EleInc+1000,1501];
               mw.t_fy     =new float[test_EleInc+1000,1501];
               mw.t_fz     =new float[test_EleInc+1000,1501];

               mw.t_br     =new int[test_SprInc+1000,1501];
               mw.t_lx0    =new float[test_SprInc+1000,1501];
               mw.t_mx0    =new float[test_SprInc+1000,1501];
               mw.t_nx0    =new float[test_SprInc+1000,1501];
               mw.t_ly0    =new float[test_SprInc+1000,1501];
               mw.t_my0    =new float[test_SprInc+1000,1501];
               mw.t_ny0    =new float[test_SprInc+1000,1501];
               mw.t_lz0    =new float[test_SprInc+1000,1501];
               mw.t_mz0    =new float[test_SprInc+1000,1501];
               mw.t_nz0    =new float[test_SprInc+1000,1501];

               mw.t_pf_y1  =new int[test_SprInc+1000,1501];
               mw.t_pf_y2  =new int[test_SprInc+1000,1501];
               mw.t_pf_z1  =new int[test_SprInc+1000,1501];
               mw.t_pf_z2  =new int[test_SprInc+1000,1501];

               mw.t_mf_y1  =new int[test_SprInc+1000,1501];
               mw.t_mf_y2  =new int[test_SprInc+1000,1501];
               mw.t_mf_z1  =new int[test_SprInc+1000,1501];
               mw.t_mf_z2  =new int[test_SprInc+1000,1501];

               // A parse error, or a file ending in the middle of a step, ends the loop silently.
               // The empty catch keeps the steps already stored, and j still counts the step that
               // failed. direction is then left unassigned.
               try
               {
                  // Reset on every load, so the bounds describe only this file.
                  Gx1 = -100.0;
                  Gy1 = -100.0;
                  Gz1 = -100.0;
                  Gx2 = 100.0;
                  Gy2 = 100.0;
                  Gz2 = 100.0;

  
                  // Loops while any character remains. A trailing empty line starts one more step:
                  // double.Parse of the empty field throws, the catch ends reading, and that step
                  // is counted in j and Read_Nmax.
                  while (sr.Peek() > -1)              // 読み込むデータがある間
                   {
                     j++;
                     // Read_Nmax is updated after the limit check. When the limit is hit it ends
                     // as 1500, and label3 shows 1500.
                     if(j >1500){
                        j--;
                        MessageBox.Show("軌跡が1500を超えました");
                        break;
                     }
                     mw.Read_Nmax = j;

                     stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む
                     // Each step begins with one line whose first three columns are GL_x, GL_y and
                     // GL_z for that step.
                     mw.GL_x[j] = double.Parse(stArray[0]);
                     if(Gx1 < mw.GL_x[j]) Gx1 = mw.GL_x[j];
                     if(Gx2 > mw.GL_x[j]) Gx2 = mw.GL_x[j];


                     mw.GL_y[j] = double.Parse(stArray[1]);
                     if(Gy1 < mw.GL_y[j]) Gy1 = mw.GL_y[j];
                     if(Gy2 > mw.GL_y[j]) Gy2 = mw.GL_y[j];


                     mw.GL_z[j] = double.Parse(stArray[2]);
                     if(Gz1 < mw.GL_z[j]) Gz1 = mw.GL_z[j];
                     if(Gz2 > mw.GL_z[j]) Gz2 = mw.GL_z[j];


                     // One 6-column line per element: position into t_x, t_y and t_z, and fx, fy
                     // and fz into the t_f arrays, all at column j.
                     for(i = 1; i <= mw.EleInc; i++)  
                     {
                        stArray = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む
                        mw.t_x[i,j] = float.Parse(stArray[0])  ;
                        mw.t_y[i,j] = float.Parse(stArray[1])  ;
                        mw.t_z[i,j] = float.Parse(stArray[2])  ;
                        mw.t_fx[i,j] = float.Parse(stArray[3])  ;
                        mw.t_fy[i,j] = float.Parse(stArray[4])  ;
                        mw.t_fz[i,j] = float.Parse(stArray[5])  ;
                     }

                     // One 18-column line per spring: column 0 is t_br, columns 1 to 9 are the
                     // axis vectors, and columns 10 to 17 are the integer pf and mf flags.
                     for(i = 1; i <= mw.SprInc; i++)
                     {
                        stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む
                        mw.t_br[i,j] =Int32.Parse( stArray[0])  ;
                        mw.t_lx0[i,j]=float.Parse(stArray[1])  ;
                        mw.t_mx0[i,j]=float.Parse(stArray[2])  ;
                        mw.t_nx0[i,j]=float.Parse(stArray[3])  ;
                        mw.t_ly0[i,j]=float.Parse(stArray[4])  ;
                        mw.t_my0[i,j]=float.Parse(stArray[5])  ;
                        mw.t_ny0[i,j]=float.Parse(stArray[6])  ;
                        mw.t_lz0[i,j]=float.Parse(stArray[7])  ;
                        mw.t_mz0[i,j]=float.Parse(stArray[8])  ;
                        mw.t_nz0[i,j]=float.Parse(stArray[9])  ;
                        
                        mw.t_pf_y1[i,j]=Int32.Parse(stArray[10])  ;
                        mw.t_pf_y2[i,j]=Int32.Parse(stArray[11])    ;
                        mw.t_pf_z1[i,j]=Int32.Parse(stArray[12])    ;
                        mw.t_pf_z2[i,j]=Int32.Parse(stArray[13])    ;        
                        mw.t_mf_y1[i,j]=Int32.Parse(stArray[14])    ;
                        mw.t_mf_y2[i,j]=Int32.Parse(stArray[15])    ;
                        mw.t_mf_z1[i,j]=Int32.Parse(stArray[16])    ;
                        mw.t_mf_z2[i,j]=Int32.Parse(stArray[17])    ;
                     }
                  }

                // Example: GL_x running from 0 to 4 gives a span of 4, and GL_y running from -1 to
                // 5 gives a span of 6, so direction becomes 2. Equal spans keep 1.
                direction = 1;
                if((Gx1-Gx2) < (Gy1-Gy2))  direction = 2;

               }
               catch (System.Exception)              // 上記以外
               {
               }
               sr.Close();                            // 閉じる

               // Shows the step count, including a step that ended in an exception.
               label3.Text= j.ToString();

               // Slot 0 and the start values copy step 1. With no step read, slot 1 still holds
               // the zero a new double array starts with, so every start value becomes 0.
               mw.GL_x[0] = mw.GL_x[1] ;            
               mw.GL_y[0] = mw.GL_y[1] ;            
               mw.GL_z[0] = mw.GL_z[1] ;           
               mw.GL_x_start = mw.GL_x[1] ;           
               mw.GL_y_start = mw.GL_y[1] ;           
               mw.GL_z_start = mw.GL_z[1] ;           

               // Column 0 of the element step arrays takes the positions and forces from the
               // element lines. Column 0 and columns 1..j then form one sequence per element.
               for(i = 1; i <= mw.EleInc; i++)  
               {
                  mw.t_x[i,0]=(float)mw.x[i]  ;
                  mw.t_y[i,0]=(float)mw.y[i]  ;
                  mw.t_z[i,0]=(float)mw.z[i]  ;

                  mw.t_fx[i,0]=(float)mw.fx[i]  ;
                  mw.t_fy[i,0]=(float)mw.fy[i]  ;
                  mw.t_fz[i,0]=(float)mw.fz[i]  ;
               }
               // Only the pf and mf flags get a column-0 copy. The axis vectors and t_br keep the
               // zero they were allocated with at column 0.
               for(i = 1; i <= mw.SprInc; i++)
               {
                  mw.t_pf_y1[i,0]=mw.pf_y1[i]  ;
                  mw.t_pf_y2[i,0]=mw.pf_y2[i]  ;
                  mw.t_pf_z1[i,0]=mw.pf_z1[i]  ;
                  mw.t_pf_z2[i,0]=mw.pf_z2[i]  ;

                  mw.t_mf_y1[i,0]=mw.mf_y1[i]  ;
                  mw.t_mf_y2[i,0]=mw.mf_y2[i]  ;
                  mw.t_mf_z1[i,0]=mw.mf_z1[i]  ;
                  mw.t_mf_z2[i,0]=mw.mf_z2[i]  ;

               }

               if( mw.GL_x == null)
               {
                  mw.GL_x = new double[2001];
                  mw.GL_y = new double[2001];
                  mw.GL_z = new double[2001];
                  mw.GL_x[0] = 0.0;
                  mw.GL_y[0] = 0.0;
                  mw.GL_z[0] = 0.0;
                  mw.Read_Nmax = 2000; 
               }
               // Replaces each spring's initial axis vectors with their step-1 values.
               // button3_Click repeats this for every spring, including any added by input_func.
               // With no step read, the step-1 slots are still zero, so the vectors become zero.
               for(i = 1; i <= mw.SprInc; i++)
               {
                  mw.lx0[i]=mw.t_lx0[i,1];
                  mw.mx0[i]=mw.t_mx0[i,1];
                  mw.nx0[i]=mw.t_nx0[i,1];
                  mw.ly0[i]=mw.t_ly0[i,1];
                  mw.my0[i]=mw.t_my0[i,1];
                  mw.ny0[i]=mw.t_ny0[i,1];
                  mw.lz0[i]=mw.t_lz0[i,1];
                  mw.mz0[i]=mw.t_mz0[i,1];
                  mw.nz0[i]=mw.t_nz0[i,1];
               }
               MessageBox.Show(j.ToString()+"ステップ読み込みました");
            }
         } 
      }

      /// <summary>
      /// Loads roof polygons for the first model: no shift, no rotation and an element-ID offset of
      /// 0.
      /// </summary>
      private void button2_Click(object sender, System.EventArgs e)
      {
         // Reset so that this file replaces earlier polygons. button5 does not reset roof_N, so
         // the second model's polygons are appended after these.
         mw.roof_N = 0;
         OpenFileDialog dlg = new OpenFileDialog();           // OpenFileDialogインスタンスを生成

         dlg.Filter = "csv file(*.csv)|*.csv|All files(*.*)|*.*";

         dlg.Title = "屋根情報ﾌｧｲﾙを選んでください";                            // ダイアログボックスのタイトルを設定

         if (dlg.ShowDialog() == DialogResult.OK)          
         {
            func_roof( 0,0,0,dlg.FileName,0) ;
         } 
      }

      /// <summary>
      /// Sets on_off.Plastic, makes sure GL arrays exist, loads step-1 spring axes and shows Movie.
      /// It also runs when no trj has been loaded.
      /// </summary>
      private void button3_Click(object sender, System.EventArgs e)
      {
         on_off.Plastic = true;
         // When GL_x is null it creates 2001 zeroed slots and sets Read_Nmax to 2000.
         if( mw.GL_x == null)
         {
            mw.GL_x = new double[2001];
            mw.GL_y = new double[2001];
            mw.GL_z = new double[2001];
            mw.GL_x[0] = 0.0;
            mw.GL_y[0] = 0.0;
            mw.GL_z[0] = 0.0;
            mw.Read_Nmax = 2000; 
         }
         // Covers every spring from 1 to SprInc, which includes the second model's springs once
         // input_func has run. It needs t_lx0 and the other step arrays to exist whenever SprInc
         // is above 0.
         for(int i = 1; i <= mw.SprInc; i++)
         {
            mw.lx0[i]=mw.t_lx0[i,1];
            mw.mx0[i]=mw.t_mx0[i,1];
            mw.nx0[i]=mw.t_nx0[i,1];
            mw.ly0[i]=mw.t_ly0[i,1];
            mw.my0[i]=mw.t_my0[i,1];
            mw.ny0[i]=mw.t_ny0[i,1];
            mw.lz0[i]=mw.t_lz0[i,1];
            mw.mz0[i]=mw.t_mz0[i,1];
            mw.nz0[i]=mw.t_nz0[i,1];
         }

         // Movie is shown first, then this form closes.
         this.Movie.Show();
         Close();

      }

      /// <summary>
      /// Loads the comparison model, shifted by the x1 and y1 box values and not rotated.
      /// </summary>
      private void button4_Click(object sender, System.EventArgs e)
      {
         OpenFileDialog dlg = new OpenFileDialog();           // OpenFileDialogインスタンスを生成

         dlg.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";

         dlg.Title = "軌跡ﾌｧｲﾙを選んでください";                            // ダイアログボックスのタイトルを設定

         // Set before the dialog opens, so it stays 2 even when the dialog is cancelled.
         mw.model_number = 2;
         if (dlg.ShowDialog() == DialogResult.OK)          
         {

            // deg is 0.0, so every rotation in input_func reduces to cos 1 and sin 0 and leaves
            // only the shift. Text in x1 or y1 that double.Parse rejects throws before input_func
            // runs.
            input_func(System.Double.Parse(x1.Text),System.Double.Parse(y1.Text),0.0,dlg.FileName) ;
         }

         // Runs even on cancel. It stores SprInc_old, which input_func set to the first model's
         // spring count before adding its own; on cancel it keeps whatever earlier value
         // SprInc_old held.
         mw.SprInc_models[1] = mw.SprInc_old;
      }

      /// <summary>
      /// Loads roof polygons for the comparison model with the same x1 and y1 shift. EleInc_old
      /// maps explicit element IDs into the second model's index range.
      /// </summary>
      private void button5_Click(object sender, System.EventArgs e)
      {
         OpenFileDialog dlg = new OpenFileDialog();           // OpenFileDialogインスタンスを生成

         dlg.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";

         dlg.Title = "Please choose roof file"; 

         if (dlg.ShowDialog() == DialogResult.OK)          
         {
            func_roof( System.Double.Parse(x1.Text),System.Double.Parse(y1.Text),0.0,dlg.FileName,EleInc_old) ;
         }
      }


      /// <summary>
      /// Appends a second trj after the current model. Positions and spring axis vectors are
      /// rotated by deg radians in the x-y plane, and positions are also shifted by dis_x and
      /// dis_y. z values pass through unchanged. Step j of this file goes to column j of the same
      /// t_ arrays, so step j of both models shares a column.
      /// </summary>
      private void input_func(double dis_x,double dis_y,double deg, String trj_file)
      {
         int i,j = 0;

         //******* {inputから移動}
         System.IO.StreamReader sr = new System.IO.StreamReader(trj_file, Encoding.Default);

         string[] stArray;
         stArray  = sr.ReadLine().Split(',');
         // The first model's element count; every new element index and the S_i and S_j offsets
         // below build on it.
         int EleInc = mw.EleInc;                              //2009.7.19追加
         EleInc_old = EleInc;

         mw.SprInc_old = mw.SprInc;
         // Example: 300 existing elements plus 250 in this file give EleInc 550, and the new
         // elements take indices 301..550.
         mw.EleInc += Int32.Parse(stArray[0]);
         mw.SprInc += Int32.Parse(stArray[1]);
         // The template from this file replaces the first model's.
         mw.template = stArray[2];

         // Bounds are reset so they describe only the new model. Each maximum starts at 0 and each
         // minimum at 100, and a bound keeps its start value unless some element passes it.
         mw.Max_x      =0.0F;
         mw.Max_y      =0.0F;
         mw.Max_z      =0.0F;

         mw.Min_x       = 100.0F;
         mw.Min_y       = 100.0F;
         mw.Min_z       = 100.0F;


         for(i = EleInc+1; i < mw.EleInc+1; i++)
         {
            stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む
            mw.UnitID[i]  =Int32.Parse(stArray[0]);
            mw.MemberID[i]=Int32.Parse(stArray[1]);

            // Example: file x=2, y=3 with deg 0, dis_x 12 and dis_y 0 gives x=14, y=3. With deg
            // π/2 the same point gives x = 2·0 − 3·1 + 12 = 9 and y = 2·1 + 3·0 = 2.
            mw.x[i]=double.Parse(stArray[2])*Math.Cos(deg)-double.Parse(stArray[3])*Math.Sin(deg)+dis_x;
            mw.y[i]=double.Parse(stArray[2])*Math.Sin(deg)+double.Parse(stArray[3])*Math.Cos(deg)+dis_y;
            mw.z[i]=double.Parse(stArray[4]);

            mw.dx[i]=double.Parse(stArray[5]);
            mw.dy[i]=double.Parse(stArray[6]);
            mw.dz[i]=double.Parse(stArray[7]);

            mw.vx[i]=double.Parse(stArray[8]);
            mw.vy[i]=double.Parse(stArray[9]);
            mw.vz[i]=double.Parse(stArray[10]);

            mw.fx[i]=double.Parse(stArray[11]);
            mw.fy[i]=double.Parse(stArray[12]);
            mw.fz[i]=double.Parse(stArray[13]);

            mw.tx[i]=double.Parse(stArray[14]);
            mw.ty[i]=double.Parse(stArray[15]);
            mw.tz[i]=double.Parse(stArray[16]);

            mw.dtx[i]=double.Parse(stArray[17]);
            mw.dty[i]=double.Parse(stArray[18]);
            mw.dtz[i]=double.Parse(stArray[19]);

            mw.vtx[i]=double.Parse(stArray[20]);
            mw.vty[i]=double.Parse(stArray[21]);
            mw.vtz[i]=double.Parse(stArray[22]);

            mw.mx[i]=double.Parse(stArray[23]);
            mw.my[i]=double.Parse(stArray[24]);
            mw.mz[i]=double.Parse(stArray[25]);

            mw.mg[i]=double.Parse(stArray[26]);
            mw.b[i]=double.Parse(stArray[27]);
            mw.h[i]=double.Parse(stArray[28]);

            // x0 and y0 get the same transform, so func_roof's nearest-element search sees the
            // moved positions.
            mw.x0[i]=double.Parse(stArray[29])*Math.Cos(deg)-double.Parse(stArray[30])*Math.Sin(deg)+dis_x;
            mw.y0[i]=double.Parse(stArray[29])*Math.Sin(deg)+double.Parse(stArray[30])*Math.Cos(deg)+dis_y;

            mw.z0[i]=double.Parse(stArray[31]);

            mw.ax0[i]=double.Parse(stArray[32]);
            mw.ay0[i]=double.Parse(stArray[33]);
            mw.az0[i]=double.Parse(stArray[34]);

            mw.atx0[i]=double.Parse(stArray[35]);
            mw.aty0[i]=double.Parse(stArray[36]);
            mw.atz0[i]=double.Parse(stArray[37]);

            mw.fric[i]=Int32.Parse(stArray[38]);
            // Max is not reset above, so it keeps growing across both models.
            if(mw.Max< mw.x[i])
            {
               mw.Max=mw.x[i];
            }
            if(mw.Max< mw.z[i])
            {
               mw.Max=mw.z[i];
            }
            if(mw.Max_x< mw.x[i])
            {
               mw.Max_x=(float)mw.x[i];
            }
            if(mw.Min_x> mw.x[i])
            {
               mw.Min_x= (float)mw.x[i];
            }
            if(mw.Max_y< mw.y[i])
            {
               mw.Max_y=(float)mw.y[i];
            }
            if(mw.Min_y> mw.y[i])
            {
               mw.Min_y=(float)mw.y[i];
            }
            if(mw.Max_z< mw.z[i])
            {
               mw.Max_z=(float)mw.z[i];
            }
            if(mw.Min_z > mw.z[i])
            {
               mw.Min_z = (float)mw.z[i];
            }

         }
         // Midpoint of the new model's box. Example: Max_x 30 and Min_x 12 give Ct_x[2] = 21.
         mw.Ct_x[2] = (mw.Max_x + mw.Min_x)/2;
         mw.Ct_y[2] = (mw.Max_y + mw.Min_y)/2;
         mw.Ct_z[2] = (mw.Max_z + mw.Min_z)/2;

         // New springs take indices SprInc_old+1..SprInc.
         for(i = mw.SprInc_old+1; i < mw.SprInc+1; i++)
         {
            stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む

            // End element numbers are shifted into the appended range. Example: with 300 existing
            // elements, a spring joining 1 and 2 now joins 301 and 302.
            mw.S_i[i]=Int32.Parse( stArray[0]) + EleInc;
            mw.S_j[i]=Int32.Parse(stArray[1]) + EleInc;
            mw.ParmID[i]=Int32.Parse(stArray[2]) ;
            mw.typ[i]=Int32.Parse(stArray[3]) ;
            mw.br[i]=Int32.Parse(stArray[4]) ;

            mw.S_t[i]=double.Parse(stArray[5]) ;
            mw.mr[i]=double.Parse(stArray[6]) ;

            mw.p1[i]=Int32.Parse(stArray[7]) ;
            mw.p2[i]=Int32.Parse(stArray[8]) ;
            mw.un[i]=double.Parse(stArray[9]) ;
            mw.us[i]=double.Parse(stArray[10]) ;
            mw.en[i]=double.Parse(stArray[11]) ;
            mw.fn[i]=double.Parse(stArray[12]) ;
            mw.D0[i]=double.Parse(stArray[13]) ;
            mw.f[i]=Int32.Parse(stArray[14]) ;
            mw.unMax[i]=double.Parse(stArray[15]);
            mw.unMin[i]=double.Parse(stArray[16]);
            mw.enMax[i]=double.Parse(stArray[17]);
            mw.enMin[i]=double.Parse(stArray[18]);

            // Axis vectors are rotated like positions but not shifted, since they are directions.
            mw.lx0[i]=double.Parse(stArray[19])*Math.Cos(deg)-double.Parse(stArray[20])*Math.Sin(deg);
            mw.mx0[i]=double.Parse(stArray[19])*Math.Sin(deg)+double.Parse(stArray[20])*Math.Cos(deg);
            mw.nx0[i]=double.Parse(stArray[21]);

            mw.ly0[i]=double.Parse(stArray[22])*Math.Cos(deg)-double.Parse(stArray[23])*Math.Sin(deg);
            mw.my0[i]=double.Parse(stArray[22])*Math.Sin(deg)+double.Parse(stArray[23])*Math.Cos(deg);
            mw.ny0[i]=double.Parse(stArray[24]);

            mw.lz0[i]=double.Parse(stArray[25])*Math.Cos(deg)-double.Parse(stArray[26])*Math.Sin(deg);
            mw.mz0[i]=double.Parse(stArray[25])*Math.Sin(deg)+double.Parse(stArray[26])*Math.Cos(deg);
            mw.nz0[i]=double.Parse(stArray[27]);

            mw.px1[i]=double.Parse(stArray[28]);
            mw.px2[i]=double.Parse(stArray[29]);
            mw.py1[i]=double.Parse(stArray[30]);
            mw.py2[i]=double.Parse(stArray[31]);
            mw.pz1[i]=double.Parse(stArray[32]);
            mw.pz2[i]=double.Parse(stArray[33]);
            mw.mx1[i]=double.Parse(stArray[34]);
            mw.mx2[i]=double.Parse(stArray[35]);
            mw.my1[i]=double.Parse(stArray[36]);
            mw.my2[i]=double.Parse(stArray[37]);
            mw.mz1[i]=double.Parse(stArray[38]);
            mw.mz2[i]=double.Parse(stArray[39]);

            mw.u1[i]=double.Parse(stArray[40]);
            mw.u2[i]=double.Parse(stArray[41]);
            mw.v1[i]=double.Parse(stArray[42]);
            mw.v2[i]=double.Parse(stArray[43]);
            mw.w1[i]=double.Parse(stArray[44]);
            mw.w2[i]=double.Parse(stArray[45]);
            mw.tx1[i]=double.Parse(stArray[46]);
            mw.tx2[i]=double.Parse(stArray[47]);
            mw.ty1[i]=double.Parse(stArray[48]);
            mw.ty2[i]=double.Parse(stArray[49]);
            mw.tz1[i]=double.Parse(stArray[50]);
            mw.tz2[i]=double.Parse(stArray[51]);

            mw.ry1[i]=double.Parse(stArray[52]);
            mw.ry2[i]=double.Parse(stArray[53]);
            mw.rz1[i]=double.Parse(stArray[54]);
            mw.rz2[i]=double.Parse(stArray[55]);

            mw.pf_y1[i]=Int32.Parse(stArray[56]);
            mw.pf_y2[i]=Int32.Parse(stArray[57]);
            mw.pf_z1[i]=Int32.Parse(stArray[58]);
            mw.pf_z2[i]=Int32.Parse(stArray[59]);
  
            mw.mf_y1[i]=Int32.Parse(stArray[60]);
            mw.mf_y2[i]=Int32.Parse(stArray[61]);
            mw.mf_z1[i]=Int32.Parse(stArray[62]);
            mw.mf_z2[i]=Int32.Parse(stArray[63]);

            mw.down_y1[i]=Int32.Parse(stArray[64]);
            mw.down_y2[i]=Int32.Parse(stArray[65]);
            mw.down_z1[i]=Int32.Parse(stArray[66]);
            mw.down_z2[i]=Int32.Parse(stArray[67]);

            mw.Mpy1_max[i] = double.Parse(stArray[68]);
            mw.Mpy1_min[i] = double.Parse(stArray[69]);
            mw.Mpy2_max[i] = double.Parse(stArray[70]);
            mw.Mpy2_min[i] = double.Parse(stArray[71]);
            mw.Mpz1_max[i] = double.Parse(stArray[72]);
            mw.Mpz1_min[i] = double.Parse(stArray[73]);
            mw.Mpz2_max[i] = double.Parse(stArray[74]);
            mw.Mpz2_min[i] = double.Parse(stArray[75]);

            // As for the first model, br1 and br2 are fixed at 50000.
            mw.br1[i]=50000;
            mw.br2[i]=50000;

         }
         

         // Same reading and silent-stop rules as button1_Click's step loop.
         try
         {
            while (sr.Peek() > -1)              // 読み込むデータがある間
            {
               j++;
               if(j >1500){
                  j--;
                  MessageBox.Show("軌跡が1500を超えました");
                  break;
               }
               // Read_Nmax ends as this file's step count, replacing the one from button1_Click.
               mw.Read_Nmax = j;

               // This step's GL line is read and discarded, so the GL arrays keep the first
               // model's values.
               stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む

               // Writes only the new element indices at column j. Rows and columns must fit the
               // arrays button1_Click allocated from the first model's doubled counts and 1501
               // steps.
               for(i = EleInc+1; i <= mw.EleInc; i++)  
               {
                  stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む
                  mw.t_x[i,j]=float.Parse(stArray[0])*(float)Math.Cos(deg)-float.Parse(stArray[1])*(float)Math.Sin(deg)+(float)dis_x;
                  mw.t_y[i,j]=float.Parse(stArray[0])*(float)Math.Sin(deg)+float.Parse(stArray[1])*(float)Math.Cos(deg)+(float)dis_y;
                  mw.t_z[i,j]=float.Parse(stArray[2])  ;
                  mw.t_fx[i,j]=float.Parse(stArray[3])  ;
                  mw.t_fy[i,j]=float.Parse(stArray[4])  ;
                  mw.t_fz[i,j]=float.Parse(stArray[5])  ;
               }

               // Spring axis vectors are rotated in x-y like the initial ones. The flags and t_br
               // are copied as read.
               for(i = mw.SprInc_old+1; i <= mw.SprInc; i++)
               {
                  stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む
                  mw.t_br[i,j]=Int32.Parse( stArray[0])  ;
                  mw.t_lx0[i,j]=float.Parse(stArray[1])*(float)Math.Cos(deg)-float.Parse(stArray[2])*(float)Math.Sin(deg) ;
                  mw.t_mx0[i,j]=float.Parse(stArray[1])*(float)Math.Sin(deg)+float.Parse(stArray[2])*(float)Math.Cos(deg) ;
                  mw.t_nx0[i,j]=float.Parse(stArray[3])  ;
                  mw.t_ly0[i,j]=float.Parse(stArray[4])*(float)Math.Cos(deg)-float.Parse(stArray[5])*(float)Math.Sin(deg) ;
                  mw.t_my0[i,j]=float.Parse(stArray[4])*(float)Math.Sin(deg)+float.Parse(stArray[5])*(float)Math.Cos(deg) ;
                  mw.t_ny0[i,j]=float.Parse(stArray[6])  ;
                  mw.t_lz0[i,j]=float.Parse(stArray[7])*(float)Math.Cos(deg)-float.Parse(stArray[8])*(float)Math.Sin(deg) ;
                  mw.t_mz0[i,j]=float.Parse(stArray[7])*(float)Math.Sin(deg)+float.Parse(stArray[8])*(float)Math.Cos(deg) ;
                  mw.t_nz0[i,j]=float.Parse(stArray[9])  ;
                  
                  mw.t_pf_y1[i,j]=Int32.Parse(stArray[10])  ;
                  mw.t_pf_y2[i,j]=Int32.Parse(stArray[11])    ;
                  mw.t_pf_z1[i,j]=Int32.Parse(stArray[12])    ;
                  mw.t_pf_z2[i,j]=Int32.Parse(stArray[13])    ;        
                  mw.t_mf_y1[i,j]=Int32.Parse(stArray[14])    ;
                  mw.t_mf_y2[i,j]=Int32.Parse(stArray[15])    ;
                  mw.t_mf_z1[i,j]=Int32.Parse(stArray[16])    ;
                  mw.t_mf_z2[i,j]=Int32.Parse(stArray[17])    ;
               }
            }
         }
         catch (System.Exception)              // 上記以外
         {

         }

         sr.Close();                            // 閉じる


         // label3 now shows the comparison file's step count.
         label3.Text= j.ToString();

         // No new GL data was read, so this repeats the copy from step 1 made in button1_Click.
         mw.GL_x[0] = mw.GL_x[1] ;            
         mw.GL_y[0] = mw.GL_y[1] ;            
         mw.GL_z[0] = mw.GL_z[1] ;           
         mw.GL_x_start = mw.GL_x[1] ;           
         mw.GL_y_start = mw.GL_y[1] ;           
         mw.GL_z_start = mw.GL_z[1] ;           

         // Column 0 is filled only for the appended elements and springs; the first model's column
         // 0 stays as it was.
         for(i = EleInc+1; i <= mw.EleInc; i++)  
         {
            mw.t_x[i,0]=(float)mw.x[i]  ;
            mw.t_y[i,0]=(float)mw.y[i]  ;
            mw.t_z[i,0]=(float)mw.z[i]  ;

            mw.t_fx[i,0]=(float)mw.fx[i]  ;
            mw.t_fy[i,0]=(float)mw.fy[i]  ;
            mw.t_fz[i,0]=(float)mw.fz[i]  ;
         }
         for(i = mw.SprInc_old+1; i <= mw.SprInc; i++)
         {
            mw.t_pf_y1[i,0]=mw.pf_y1[i]  ;
            mw.t_pf_y2[i,0]=mw.pf_y2[i]  ;
            mw.t_pf_z1[i,0]=mw.pf_z1[i]  ;
            mw.t_pf_z2[i,0]=mw.pf_z2[i]  ;

            mw.t_mf_y1[i,0]=mw.mf_y1[i]  ;
            mw.t_mf_y2[i,0]=mw.mf_y2[i]  ;
            mw.t_mf_z1[i,0]=mw.mf_z1[i]  ;
            mw.t_mf_z2[i,0]=mw.mf_z2[i]  ;

         }
         MessageBox.Show(j.ToString()+"ステップ読み込みました");

      }

      /// <summary>
      /// Reads roof polygons into roof_x, roof_y and roof_z, indexed by polygon and vertex,
      /// numbering the polygons onward from the current roof_N. If the first field of the first
      /// line is "roof", each polygon is a count line followed by that many vertex lines. Otherwise
      /// the file is re-read from its start in groups of four vertex lines, one polygon per group.
      /// Vertices are rotated by deg and shifted like input_func's positions, and nothing here
      /// catches parse errors.
      /// </summary>
      private void func_roof(double dis_x,double dis_y,double deg, String roof_text, int EleInc)        {
         String[] stArray = new string[50];
         int j=0;
         int i;
         // Smallest squared distance found so far in the nearest-element searches.
         double kyori;

         System.IO.StreamReader sr = new System.IO.StreamReader(roof_text, Encoding.Default);

         stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む

         // The "roof" layout sets only roof_EleID. roof_EleID2, roof_file and the EleInc parameter
         // are not used in this branch.
         if(stArray[0] == "roof"){
           while (sr.Peek() > -1)           {
             // roof_N rises by one per polygon and so continues from whatever value it held on
             // entry.
             mw.roof_N ++;
             stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む
             mw.roof_number[mw.roof_N] = Int32.Parse(stArray[0]);
             // Vertex indices run 0..count-1 within the polygon.
             for(i=0;i<mw.roof_number[mw.roof_N];i++)               {
               stArray  = sr.ReadLine().Split(',');   // CSVファイルから1行を読み込む
               mw.roof_x[mw.roof_N,i]= float.Parse(stArray[0])*(float)Math.Cos(deg)-float.Parse(stArray[1])*(float)Math.Sin(deg)+(float)dis_x;
               mw.roof_y[mw.roof_N,i]= float.Parse(stArray[0])*(float)Math.Sin(deg)+float.Parse(stArray[1])*(float)Math.Cos(deg)+(float)dis_y;
               mw.roof_z[mw.roof_N,i]= (float)double.Parse(stArray[2]);
               //** {２０１１．０１．２３　不具合対応（対象三角形）}
               kyori  = 100;                                              
               // Picks the element whose x0, y0, z0 lies nearest the vertex, searching all EleInc
               // elements of both models, and accepts only squared distances below 100 (distance
               // below 10). Example: elements at squared distance 30 and 12 leave the one at 12.
               // The comparison is strict, so a tie keeps the lower index. With no element that
               // close, roof_EleID keeps its earlier value.
               for(j=1;j< mw.EleInc+1;j++){
                  if(kyori > (mw.x0[j]-mw.roof_x[mw.roof_N,i])*(mw.x0[j]-mw.roof_x[mw.roof_N,i])
                     +(mw.y0[j]-mw.roof_y[mw.roof_N,i])*(mw.y0[j]-mw.roof_y[mw.roof_N,i])
                     +(mw.z0[j]-mw.roof_z[mw.roof_N,i])*(mw.z0[j]-mw.roof_z[mw.roof_N,i])){
                      kyori  = (mw.x0[j]-mw.roof_x[mw.roof_N,i])*(mw.x0[j]-mw.roof_x[mw.roof_N,i])
                              +(mw.y0[j]-mw.roof_y[mw.roof_N,i])*(mw.y0[j]-mw.roof_y[mw.roof_N,i])
                              +(mw.z0[j]-mw.roof_z[mw.roof_N,i])*(mw.z0[j]-mw.roof_z[mw.roof_N,i]);
                      mw.roof_EleID[mw.roof_N,i]=j;
                   }
               }


            }
         }
       }
       else
       {
         // Reopened so that the first line, already consumed by the "roof" check, is read again as
         // the first vertex.
         sr.Close(); // CSV file close
         System.IO.StreamReader sr2 = new System.IO.StreamReader(roof_text, Encoding.Default);
        while (sr2.Peek() > -1)           
       {
           // Every polygon in this layout has exactly four vertices, taken from four consecutive
           // lines.
           mw.roof_N ++;
           mw.roof_number[mw.roof_N] = 4;

           // ３角形が4つある場合
           //--------- 判別用
           stArray  = sr2.ReadLine().Split(',');   // CSVファイルから1行を読み込む

           mw.roof_x[mw.roof_N,0]= float.Parse(stArray[0])*(float)Math.Cos(deg)-float.Parse(stArray[1])*(float)Math.Sin(deg)+(float)dis_x;
           mw.roof_y[mw.roof_N,0]= float.Parse(stArray[0])*(float)Math.Sin(deg)+float.Parse(stArray[1])*(float)Math.Cos(deg)+(float)dis_y;
           mw.roof_z[mw.roof_N,0]= (float)double.Parse(stArray[2]);
           // With only x,y,z on the line, the nearest element is used for both IDs. With columns 3
           // and 4 present, those element numbers are offset by EleInc, as input_func offsets the
           // model's own.
           if(stArray.Length < 4)
           {
            // Same nearest search as the "roof" layout, but both roof_EleID and roof_EleID2 are
            // set to the element found.
            kyori  = 100;
             for(j=1;j< mw.EleInc+1;j++){
               if(kyori > (mw.x0[j]-mw.roof_x[mw.roof_N,0])*(mw.x0[j]-mw.roof_x[mw.roof_N,0])
                  +(mw.y0[j]-mw.roof_y[mw.roof_N,0])*(mw.y0[j]-mw.roof_y[mw.roof_N,0])
                  +(mw.z0[j]-mw.roof_z[mw.roof_N,0])*(mw.z0[j]-mw.roof_z[mw.roof_N,0])){
                   kyori  = (mw.x0[j]-mw.roof_x[mw.roof_N,0])*(mw.x0[j]-mw.roof_x[mw.roof_N,0])
                           +(mw.y0[j]-mw.roof_y[mw.roof_N,0])*(mw.y0[j]-mw.roof_y[mw.roof_N,0])
                           +(mw.z0[j]-mw.roof_z[mw.roof_N,0])*(mw.z0[j]-mw.roof_z[mw.roof_N,0]);
                   mw.roof_EleID[mw.roof_N,0]=j;
                   mw.roof_EleID2[mw.roof_N,0]=j;
                }
               }
           }
           else
           {
             // Example: with EleInc 300, columns 3 and 4 holding 5 and 7 give 305 and 307.
             mw.roof_EleID[mw.roof_N,0]=Int32.Parse(stArray[3]) + EleInc;
             mw.roof_EleID2[mw.roof_N,0]=Int32.Parse(stArray[4]) + EleInc;
           }
           // Checked on each of the four lines, so the last line of the polygon that has a sixth
           // column decides roof_file.
           if(stArray.Length > 5)
           {
              mw.roof_file[mw.roof_N]=stArray[5];
           }

           //--------- 判別用
           stArray  = sr2.ReadLine().Split(',');   // CSVファイルから1行を読み込む
           // Vertex 1 follows the same rules as vertex 0.
           mw.roof_x[mw.roof_N,1]= float.Parse(stArray[0])*(float)Math.Cos(deg)-float.Parse(stArray[1])*(float)Math.Sin(deg)+(float)dis_x;
           mw.roof_y[mw.roof_N,1]= float.Parse(stArray[0])*(float)Math.Sin(deg)+float.Parse(stArray[1])*(float)Math.Cos(deg)+(float)dis_y;
           mw.roof_z[mw.roof_N,1]= (float)double.Parse(stArray[2]);
           if(stArray.Length < 4)
           {
            kyori  = 100;
             for(j=1;j< mw.EleInc+1;j++){
               if(kyori > (mw.x0[j]-mw.roof_x[mw.roof_N,1])*(mw.x0[j]-mw.roof_x[mw.roof_N,1])
                  +(mw.y0[j]-mw.roof_y[mw.roof_N,1])*(mw.y0[j]-mw.roof_y[mw.roof_N,1])
                  +(mw.z0[j]-mw.roof_z[mw.roof_N,1])*(mw.z0[j]-mw.roof_z[mw.roof_N,1])){
                   kyori  = (mw.x0[j]-mw.roof_x[mw.roof_N,1])*(mw.x0[j]-mw.roof_x[mw.roof_N,1])
                           +(mw.y0[j]-mw.roof_y[mw.roof_N,1])*(mw.y0[j]-mw.roof_y[mw.roof_N,1])
                           +(mw.z0[j]-mw.roof_z[mw.roof_N,1])*(mw.z0[j]-mw.roof_z[mw.roof_N,1]);
                   mw.roof_EleID[mw.roof_N,1]=j;
                   mw.roof_EleID2[mw.roof_N,1]=j;
                }
               }
           }
           else
           {
             mw.roof_EleID[mw.roof_N,1]=Int32.Parse(stArray[3]) + EleInc;
             mw.roof_EleID2[mw.roof_N,1]=Int32.Parse(stArray[4]) + EleInc;
           }
           if(stArray.Length > 5)
           {
              mw.roof_file[mw.roof_N]=stArray[5];
           }

           //--------- 判別用
           stArray  = sr2.ReadLine().Split(',');   // CSVファイルから1行を読み込む
           // Vertex 2 follows the same rules as vertex 0.
           mw.roof_x[mw.roof_N,2]= float.Parse(stArray[0])*(float)Math.Cos(deg)-float.Parse(stArray[1])*(float)Math.Sin(deg)+(float)dis_x;
           mw.roof_y[mw.roof_N,2]= float.Parse(stArray[0])*(float)Math.Sin(deg)+float.Parse(stArray[1])*(float)Math.Cos(deg)+(float)dis_y;
           mw.roof_z[mw.roof_N,2]= (float)double.Parse(stArray[2]);
           if(stArray.Length < 4)
           {
            kyori  = 100;
             for(j=1;j< mw.EleInc+1;j++){
               if(kyori > (mw.x0[j]-mw.roof_x[mw.roof_N,2])*(mw.x0[j]-mw.roof_x[mw.roof_N,2])
                  +(mw.y0[j]-mw.roof_y[mw.roof_N,2])*(mw.y0[j]-mw.roof_y[mw.roof_N,2])
                  +(mw.z0[j]-mw.roof_z[mw.roof_N,2])*(mw.z0[j]-mw.roof_z[mw.roof_N,2])){
                   kyori  = (mw.x0[j]-mw.roof_x[mw.roof_N,2])*(mw.x0[j]-mw.roof_x[mw.roof_N,2])
                           +(mw.y0[j]-mw.roof_y[mw.roof_N,2])*(mw.y0[j]-mw.roof_y[mw.roof_N,2])
                           +(mw.z0[j]-mw.roof_z[mw.roof_N,2])*(mw.z0[j]-mw.roof_z[mw.roof_N,2]);
                   mw.roof_EleID[mw.roof_N,2]=j;
                   mw.roof_EleID2[mw.roof_N,2]=j;
                }
               }
           }
           else
           {
             mw.roof_EleID[mw.roof_N,2]=Int32.Parse(stArray[3]) + EleInc;
             mw.roof_EleID2[mw.roof_N,2]=Int32.Parse(stArray[4]) + EleInc;
           }
           if(stArray.Length > 5)
           {
              mw.roof_file[mw.roof_N]=stArray[5];
           }

           //--------- 判別用
           stArray  = sr2.ReadLine().Split(',');   // CSVファイルから1行を読み込む
           // Vertex 3 follows the same rules as vertex 0.
           mw.roof_x[mw.roof_N,3]= float.Parse(stArray[0])*(float)Math.Cos(deg)-float.Parse(stArray[1])*(float)Math.Sin(deg)+(float)dis_x;
           mw.roof_y[mw.roof_N,3]= float.Parse(stArray[0])*(float)Math.Sin(deg)+float.Parse(stArray[1])*(float)Math.Cos(deg)+(float)dis_y;
           mw.roof_z[mw.roof_N,3]= (float)double.Parse(stArray[2]);
           if(stArray.Length < 4)
           {
            kyori  = 100;
             for(j=1;j< mw.EleInc+1;j++){
               if(kyori > (mw.x0[j]-mw.roof_x[mw.roof_N,3])*(mw.x0[j]-mw.roof_x[mw.roof_N,3])
                  +(mw.y0[j]-mw.roof_y[mw.roof_N,3])*(mw.y0[j]-mw.roof_y[mw.roof_N,3])
                  +(mw.z0[j]-mw.roof_z[mw.roof_N,3])*(mw.z0[j]-mw.roof_z[mw.roof_N,3])){
                   kyori  = (mw.x0[j]-mw.roof_x[mw.roof_N,3])*(mw.x0[j]-mw.roof_x[mw.roof_N,3])
                           +(mw.y0[j]-mw.roof_y[mw.roof_N,3])*(mw.y0[j]-mw.roof_y[mw.roof_N,3])
                           +(mw.z0[j]-mw.roof_z[mw.roof_N,3])*(mw.z0[j]-mw.roof_z[mw.roof_N,3]);
                   mw.roof_EleID[mw.roof_N,3]=j;
                   mw.roof_EleID2[mw.roof_N,3]=j;
                }
               }
           }
           else
           {
             mw.roof_EleID[mw.roof_N,3]=Int32.Parse(stArray[3]) + EleInc;
             mw.roof_EleID2[mw.roof_N,3]=Int32.Parse(stArray[4]) + EleInc;
           }
           if(stArray.Length > 5)
           {
              mw.roof_file[mw.roof_N]=stArray[5];
           }


         }
         sr2.Close();
       }
       // Closes the first reader in both layouts.
       sr.Close();                            // 閉じる
      }
   }
}
