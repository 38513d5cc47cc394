namespace wallstat1
{
    partial class Movie
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
         public static bool Measure = false;
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.glsControl1 = new GLSharp.GLSControl();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.label102 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.fps = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.delay = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.b1 = new System.Windows.Forms.Button();
            this.l1 = new System.Windows.Forms.Label();
            this.b2 = new System.Windows.Forms.Button();
            this.b3 = new System.Windows.Forms.Button();
            this.b4 = new System.Windows.Forms.Button();
            this.t1 = new System.Windows.Forms.TextBox();
            this.t2 = new System.Windows.Forms.TextBox();
            this.l3 = new System.Windows.Forms.Label();
            this.l4 = new System.Windows.Forms.Label();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.b5 = new System.Windows.Forms.Button();
            this.b6 = new System.Windows.Forms.Button();
            this.b7 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pixel_w = new System.Windows.Forms.Label();
            this.button7 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // glsControl1
            // 
            this.glsControl1.Location = new System.Drawing.Point(12, 12);
            this.glsControl1.Name = "glsControl1";
            this.glsControl1.PixelFormat.AccumBits = ((System.Byte)(64));
            this.glsControl1.PixelFormat.AlphaBits = ((System.Byte)(8));
            this.glsControl1.PixelFormat.AuxBuffers = ((System.Byte)(0));
            this.glsControl1.PixelFormat.ColorBits = ((System.Byte)(32));
            this.glsControl1.PixelFormat.DepthBits = ((System.Byte)(24));
            this.glsControl1.PixelFormat.DoubleBuffer = true;
            this.glsControl1.PixelFormat.PixelType = GLSharp.PfdPixelType.RGBA;
            this.glsControl1.PixelFormat.StencilBits = ((System.Byte)(8));
            this.glsControl1.PixelFormatAttribute.Acceleration = GLSharp.PFAAccelerationType.FULL_ACCELERATION_ARB;
            this.glsControl1.PixelFormatAttribute.SampleBuffers = 0;
            this.glsControl1.PixelFormatAttribute.Samples = 0;
            this.glsControl1.Size = new System.Drawing.Size(1024, 768);
            this.glsControl1.TabIndex = 2;
            this.glsControl1.SizeChanged += new System.EventHandler(this.glsControl1_SizeChanged);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(1053, 74);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(49, 19);
            this.textBox2.TabIndex = 26;
            this.textBox2.Text = "40";
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1051, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 12);
            this.label2.TabIndex = 25;
            this.label2.Text = "Visual Hull";
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(1051, 222);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(66, 28);
            this.button6.TabIndex = 24;
            this.button6.Text = "POV save";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(1051, 188);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(66, 28);
            this.button5.TabIndex = 22;
            this.button5.Text = "initial pos.";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(1051, 154);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(66, 28);
            this.button4.TabIndex = 23;
            this.button4.Text = "snapshot";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(1051, 12);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 28);
            this.button3.TabIndex = 21;
            this.button3.Text = "Appearance";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.LargeChange = 1;
            this.hScrollBar1.Location = new System.Drawing.Point(12, 792);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(1024, 19);
            this.hScrollBar1.TabIndex = 18;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(1049, 311);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(44, 12);
            this.label102.TabIndex = 19;
            this.label102.Text = "Number";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1094, 311);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 20;
            this.label3.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1051, 347);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(27, 12);
            this.label4.TabIndex = 21;
            this.label4.Text = "Now";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1094, 329);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 12);
            this.label5.TabIndex = 22;
            this.label5.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(1094, 347);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(1137, 311);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(27, 12);
            this.label7.TabIndex = 24;
            this.label7.Text = "step";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(1137, 329);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 12);
            this.label8.TabIndex = 25;
            this.label8.Text = "step";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(1137, 347);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 12);
            this.label9.TabIndex = 26;
            this.label9.Text = "sec.";
            // 
            // fps
            // 
            this.fps.Location = new System.Drawing.Point(1079, 617);
            this.fps.Name = "fps";
            this.fps.Size = new System.Drawing.Size(50, 19);
            this.fps.TabIndex = 29;
            this.fps.Text = "10";
            this.fps.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(1052, 100);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(24, 12);
            this.label10.TabIndex = 24;
            this.label10.Text = "late";
            this.label10.Visible = false;
            // 
            // delay
            // 
            this.delay.Location = new System.Drawing.Point(1053, 115);
            this.delay.Name = "delay";
            this.delay.Size = new System.Drawing.Size(50, 19);
            this.delay.TabIndex = 29;
            this.delay.Text = "150";
            this.delay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.delay.Visible = false;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(0, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 23);
            this.label11.TabIndex = 30;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(1056, 371);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(78, 16);
            this.checkBox1.TabIndex = 31;
            this.checkBox1.Text = "walk mode";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // b1
            // 
            this.b1.Location = new System.Drawing.Point(1065, 405);
            this.b1.Name = "b1";
            this.b1.Size = new System.Drawing.Size(42, 28);
            this.b1.TabIndex = 32;
            this.b1.Text = "up";
            this.b1.UseVisualStyleBackColor = true;
            this.b1.Click += new System.EventHandler(this.b1_Click);
            // 
            // l1
            // 
            this.l1.AutoSize = true;
            this.l1.Location = new System.Drawing.Point(1087, 390);
            this.l1.Name = "l1";
            this.l1.Size = new System.Drawing.Size(32, 12);
            this.l1.TabIndex = 19;
            this.l1.Text = "Move";
            // 
            // b2
            // 
            this.b2.Location = new System.Drawing.Point(1041, 437);
            this.b2.Name = "b2";
            this.b2.Size = new System.Drawing.Size(46, 28);
            this.b2.TabIndex = 32;
            this.b2.Text = "left";
            this.b2.UseVisualStyleBackColor = true;
            this.b2.Click += new System.EventHandler(this.b2_Click);
            // 
            // b3
            // 
            this.b3.Location = new System.Drawing.Point(1089, 437);
            this.b3.Name = "b3";
            this.b3.Size = new System.Drawing.Size(46, 28);
            this.b3.TabIndex = 32;
            this.b3.Text = "right";
            this.b3.UseVisualStyleBackColor = true;
            this.b3.Click += new System.EventHandler(this.b3_Click);
            // 
            // b4
            // 
            this.b4.Location = new System.Drawing.Point(1065, 472);
            this.b4.Name = "b4";
            this.b4.Size = new System.Drawing.Size(42, 28);
            this.b4.TabIndex = 32;
            this.b4.Text = "down";
            this.b4.UseVisualStyleBackColor = true;
            this.b4.Click += new System.EventHandler(this.b4_Click);
            // 
            // t1
            // 
            this.t1.Location = new System.Drawing.Point(1052, 558);
            this.t1.Name = "t1";
            this.t1.Size = new System.Drawing.Size(50, 19);
            this.t1.TabIndex = 29;
            this.t1.Text = "0.001";
            this.t1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // t2
            // 
            this.t2.Location = new System.Drawing.Point(1118, 558);
            this.t2.Name = "t2";
            this.t2.Size = new System.Drawing.Size(50, 19);
            this.t2.TabIndex = 29;
            this.t2.Text = "500";
            this.t2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // l3
            // 
            this.l3.AutoSize = true;
            this.l3.Location = new System.Drawing.Point(1051, 538);
            this.l3.Name = "l3";
            this.l3.Size = new System.Drawing.Size(36, 12);
            this.l3.TabIndex = 19;
            this.l3.Text = "Speed";
            // 
            // l4
            // 
            this.l4.AutoSize = true;
            this.l4.Location = new System.Drawing.Point(1117, 538);
            this.l4.Name = "l4";
            this.l4.Size = new System.Drawing.Size(39, 12);
            this.l4.TabIndex = 19;
            this.l4.Text = "Length";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(1056, 595);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(85, 16);
            this.checkBox2.TabIndex = 31;
            this.checkBox2.Text = "Make Movie";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // b5
            // 
            this.b5.Location = new System.Drawing.Point(1051, 267);
            this.b5.Name = "b5";
            this.b5.Size = new System.Drawing.Size(61, 28);
            this.b5.TabIndex = 33;
            this.b5.Text = "Play";
            this.b5.UseVisualStyleBackColor = true;
            this.b5.Click += new System.EventHandler(this.b5_Click);
            // 
            // b6
            // 
            this.b6.Location = new System.Drawing.Point(1053, 506);
            this.b6.Name = "b6";
            this.b6.Size = new System.Drawing.Size(55, 19);
            this.b6.TabIndex = 34;
            this.b6.Text = "Expand";
            this.b6.UseVisualStyleBackColor = true;
            this.b6.Click += new System.EventHandler(this.b6_Click);
            // 
            // b7
            // 
            this.b7.Location = new System.Drawing.Point(1114, 506);
            this.b7.Name = "b7";
            this.b7.Size = new System.Drawing.Size(54, 19);
            this.b7.TabIndex = 34;
            this.b7.Text = "Shrink";
            this.b7.UseVisualStyleBackColor = true;
            this.b7.Click += new System.EventHandler(this.b7_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1135, 620);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 12);
            this.label1.TabIndex = 19;
            this.label1.Text = "fps";
            // 
            // pixel_w
            // 
            this.pixel_w.AutoSize = true;
            this.pixel_w.Location = new System.Drawing.Point(1049, 661);
            this.pixel_w.Name = "pixel_w";
            this.pixel_w.Size = new System.Drawing.Size(33, 12);
            this.pixel_w.TabIndex = 35;
            this.pixel_w.Text = "横 px";
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(1119, 268);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(54, 27);
            this.button7.TabIndex = 36;
            this.button7.Text = "Stop";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // Movie
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1188, 826);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.pixel_w);
            this.Controls.Add(this.b7);
            this.Controls.Add(this.b6);
            this.Controls.Add(this.b5);
            this.Controls.Add(this.b3);
            this.Controls.Add(this.b2);
            this.Controls.Add(this.b4);
            this.Controls.Add(this.b1);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.glsControl1);
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.l4);
            this.Controls.Add(this.l3);
            this.Controls.Add(this.l1);
            this.Controls.Add(this.label102);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.t2);
            this.Controls.Add(this.t1);
            this.Controls.Add(this.fps);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.delay);
            this.Controls.Add(this.label11);
            this.Name = "Movie";
            this.Text = "Movie View";
            this.Load += new System.EventHandler(this.Movie_Load);
            this.SizeChanged += new System.EventHandler(this.Movie_SizeChanged);
            this.Activated += new System.EventHandler(this.Movie_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GLSharp.GLSControl glsControl1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox fps;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox delay;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button b1;
        private System.Windows.Forms.Label l1;
        private System.Windows.Forms.Button b2;
        private System.Windows.Forms.Button b3;
        private System.Windows.Forms.Button b4;
        private System.Windows.Forms.TextBox t1;
        private System.Windows.Forms.TextBox t2;
        private System.Windows.Forms.Label l3;
        private System.Windows.Forms.Label l4;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Button b5;
        private System.Windows.Forms.Button b6;
        private System.Windows.Forms.Button b7;
        public static int w_width = 1024;
        public static int w_height = 768;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label pixel_w;
        private on_off on_off=new on_off();
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public static int timer_j;
        private string[] tmp = new string[50];
        private System.Windows.Forms.Button button7;
    }
}
