namespace wallstat1
{
    partial class calc
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.direction = new System.Windows.Forms.ComboBox();
            this.wave = new System.Windows.Forms.ComboBox();
            this.button14 = new System.Windows.Forms.Button();
            this.direction_label = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.soil = new System.Windows.Forms.ComboBox();
            this.soil_label = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.time = new System.Windows.Forms.TextBox();
            this.time2 = new System.Windows.Forms.Label();
            this.time1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.h_value = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.speed = new System.Windows.Forms.TextBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.push_direction = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // direction
            // 
            this.direction.FormattingEnabled = true;
            this.direction.Items.AddRange(new object[] {
            "X方向",
            "Y方向"});
            this.direction.Location = new System.Drawing.Point(69, 66);
            this.direction.Name = "direction";
            this.direction.Size = new System.Drawing.Size(80, 20);
            this.direction.TabIndex = 34;
            this.direction.Text = "X方向";
            // 
            // wave
            // 
            this.wave.FormattingEnabled = true;
            this.wave.Items.AddRange(new object[] {
            "極稀地震",
            "稀地震",
            "JMA神戸",
            "JMA輪島"});
            this.wave.Location = new System.Drawing.Point(69, 14);
            this.wave.Name = "wave";
            this.wave.Size = new System.Drawing.Size(110, 20);
            this.wave.TabIndex = 33;
            this.wave.Text = "極稀地震";
            this.wave.SelectedIndexChanged += new System.EventHandler(this.wave_SelectedIndexChanged);
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(178, 281);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(78, 31);
            this.button14.TabIndex = 32;
            this.button14.Text = "計算開始";
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // direction_label
            // 
            this.direction_label.AutoSize = true;
            this.direction_label.Location = new System.Drawing.Point(38, 69);
            this.direction_label.Name = "direction_label";
            this.direction_label.Size = new System.Drawing.Size(29, 12);
            this.direction_label.TabIndex = 36;
            this.direction_label.Text = "方向";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(27, 17);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(41, 12);
            this.label24.TabIndex = 35;
            this.label24.Text = "地震動";
            // 
            // soil
            // 
            this.soil.FormattingEnabled = true;
            this.soil.Items.AddRange(new object[] {
            "第1種地盤",
            "第2種地盤",
            "第3種地盤"});
            this.soil.Location = new System.Drawing.Point(69, 40);
            this.soil.Name = "soil";
            this.soil.Size = new System.Drawing.Size(80, 20);
            this.soil.TabIndex = 34;
            this.soil.Text = "第1種地盤";
            // 
            // soil_label
            // 
            this.soil_label.AutoSize = true;
            this.soil_label.Location = new System.Drawing.Point(16, 43);
            this.soil_label.Name = "soil_label";
            this.soil_label.Size = new System.Drawing.Size(53, 12);
            this.soil_label.TabIndex = 36;
            this.soil_label.Text = "地盤条件";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(185, 14);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(30, 19);
            this.textBox1.TabIndex = 37;
            this.textBox1.Text = "1";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(221, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 35;
            this.label3.Text = "倍";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(162, 54);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(77, 32);
            this.button1.TabIndex = 38;
            this.button1.Text = "入出力設定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(100, 281);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(66, 31);
            this.button2.TabIndex = 32;
            this.button2.Text = "キャンセル";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(150, 318);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(106, 16);
            this.checkBox1.TabIndex = 39;
            this.checkBox1.Text = "前回計算の継続";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(178, 217);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(77, 32);
            this.button3.TabIndex = 40;
            this.button3.Text = "試計算";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(99, 252);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(156, 12);
            this.label1.TabIndex = 41;
            this.label1.Text = "※初回は試計算をお勧めします";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(7, 6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(272, 375);
            this.tabControl1.TabIndex = 42;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.textBox3);
            this.tabPage1.Controls.Add(this.textBox2);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.checkBox3);
            this.tabPage1.Controls.Add(this.label24);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.button14);
            this.tabPage1.Controls.Add(this.button3);
            this.tabPage1.Controls.Add(this.button2);
            this.tabPage1.Controls.Add(this.checkBox1);
            this.tabPage1.Controls.Add(this.wave);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.direction);
            this.tabPage1.Controls.Add(this.time);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Controls.Add(this.soil);
            this.tabPage1.Controls.Add(this.time2);
            this.tabPage1.Controls.Add(this.soil_label);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.time1);
            this.tabPage1.Controls.Add(this.direction_label);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(264, 349);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "地震動入力";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(154, 150);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(37, 19);
            this.textBox3.TabIndex = 44;
            this.textBox3.Text = "0.4";
            this.textBox3.Visible = false;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(154, 125);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(37, 19);
            this.textBox2.TabIndex = 44;
            this.textBox2.Text = "0.5";
            this.textBox2.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(107, 152);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 12);
            this.label9.TabIndex = 43;
            this.label9.Text = "動摩擦";
            this.label9.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(95, 129);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 43;
            this.label8.Text = "静止摩擦";
            this.label8.Visible = false;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(16, 128);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(73, 16);
            this.checkBox3.TabIndex = 42;
            this.checkBox3.Text = "脚部フリー";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // time
            // 
            this.time.Location = new System.Drawing.Point(69, 92);
            this.time.Name = "time";
            this.time.Size = new System.Drawing.Size(42, 19);
            this.time.TabIndex = 37;
            this.time.Text = "30";
            this.time.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.time.Visible = false;
            // 
            // time2
            // 
            this.time2.AutoSize = true;
            this.time2.Location = new System.Drawing.Point(117, 95);
            this.time2.Name = "time2";
            this.time2.Size = new System.Drawing.Size(17, 12);
            this.time2.TabIndex = 35;
            this.time2.Text = "秒";
            this.time2.Visible = false;
            // 
            // time1
            // 
            this.time1.AutoSize = true;
            this.time1.Location = new System.Drawing.Point(14, 95);
            this.time1.Name = "time1";
            this.time1.Size = new System.Drawing.Size(53, 12);
            this.time1.TabIndex = 36;
            this.time1.Text = "計算時間";
            this.time1.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.h_value);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.textBox6);
            this.tabPage2.Controls.Add(this.speed);
            this.tabPage2.Controls.Add(this.checkBox2);
            this.tabPage2.Controls.Add(this.label17);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.label20);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.button4);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.button6);
            this.tabPage2.Controls.Add(this.button7);
            this.tabPage2.Controls.Add(this.comboBox1);
            this.tabPage2.Controls.Add(this.push_direction);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(264, 349);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "プッシュオーバー";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // h_value
            // 
            this.h_value.Location = new System.Drawing.Point(95, 113);
            this.h_value.Name = "h_value";
            this.h_value.Size = new System.Drawing.Size(51, 19);
            this.h_value.TabIndex = 53;
            this.h_value.Text = "5.8";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(40, 116);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(49, 12);
            this.label15.TabIndex = 52;
            this.label15.Text = "建物高さ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox7);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.textBox5);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.textBox4);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Location = new System.Drawing.Point(15, 144);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(185, 75);
            this.groupBox1.TabIndex = 51;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "終了条件";
            // 
            // textBox5
            // 
            this.textBox5.Location = new System.Drawing.Point(82, 79);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(51, 19);
            this.textBox5.TabIndex = 50;
            this.textBox5.Text = "80";
            this.textBox5.Visible = false;
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(80, 22);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(51, 19);
            this.textBox4.TabIndex = 50;
            this.textBox4.Text = "0.5";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(24, 82);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 48;
            this.label10.Text = "荷重低下";
            this.label10.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(139, 82);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(11, 12);
            this.label13.TabIndex = 48;
            this.label13.Text = "%";
            this.label13.Visible = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(157, 40);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(15, 12);
            this.label14.TabIndex = 48;
            this.label14.Text = "or";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(134, 25);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(14, 12);
            this.label12.TabIndex = 48;
            this.label12.Text = "m";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(22, 25);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 48;
            this.label11.Text = "層間変形";
            // 
            // textBox6
            // 
            this.textBox6.Location = new System.Drawing.Point(95, 88);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new System.Drawing.Size(51, 19);
            this.textBox6.TabIndex = 50;
            this.textBox6.Text = "1";
            // 
            // speed
            // 
            this.speed.Location = new System.Drawing.Point(95, 63);
            this.speed.Name = "speed";
            this.speed.Size = new System.Drawing.Size(51, 19);
            this.speed.TabIndex = 50;
            this.speed.Text = "0.1";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(151, 323);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(100, 16);
            this.checkBox2.TabIndex = 49;
            this.checkBox2.Text = "引き続きプッシュ";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.Visible = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(148, 92);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(23, 12);
            this.label17.TabIndex = 48;
            this.label17.Text = "sec";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(148, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(23, 12);
            this.label6.TabIndex = 48;
            this.label6.Text = "g/s";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(94, 267);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 12);
            this.label2.TabIndex = 48;
            this.label2.Text = "※初回は試計算をお勧めします";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(173, 286);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(78, 31);
            this.button4.TabIndex = 42;
            this.button4.Text = "計算開始";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(173, 232);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(77, 32);
            this.button5.TabIndex = 47;
            this.button5.Text = "試計算";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(95, 286);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(66, 31);
            this.button6.TabIndex = 43;
            this.button6.Text = "キャンセル";
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(181, 72);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(77, 32);
            this.button7.TabIndex = 46;
            this.button7.Text = "入出力設定";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Ai分布",
            "全節点に横G"});
            this.comboBox1.Location = new System.Drawing.Point(95, 11);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(100, 20);
            this.comboBox1.TabIndex = 44;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // push_direction
            // 
            this.push_direction.FormattingEnabled = true;
            this.push_direction.Items.AddRange(new object[] {
            "X方向",
            "Y方向"});
            this.push_direction.Location = new System.Drawing.Point(95, 37);
            this.push_direction.Name = "push_direction";
            this.push_direction.Size = new System.Drawing.Size(80, 20);
            this.push_direction.TabIndex = 44;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(36, 14);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 45;
            this.label7.Text = "加力方法";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(36, 92);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 45;
            this.label16.Text = "静止時間";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(36, 67);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 45;
            this.label5.Text = "加力速度";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(60, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 45;
            this.label4.Text = "方向";
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(80, 47);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(51, 19);
            this.textBox7.TabIndex = 56;
            this.textBox7.Text = "30";
            this.textBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(134, 50);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(17, 12);
            this.label18.TabIndex = 54;
            this.label18.Text = "秒";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(21, 50);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(53, 12);
            this.label19.TabIndex = 55;
            this.label19.Text = "計算時間";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(148, 116);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(14, 12);
            this.label20.TabIndex = 48;
            this.label20.Text = "m";
            // 
            // calc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(285, 393);
            this.Controls.Add(this.tabControl1);
            this.Name = "calc";
            this.Text = "計算設定";
            this.Load += new System.EventHandler(this.calc_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ComboBox direction;
        private System.Windows.Forms.ComboBox wave;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.Label direction_label;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox soil;
        private System.Windows.Forms.Label soil_label;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.ComboBox push_direction;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox speed;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox time;
        private System.Windows.Forms.Label time2;
        private System.Windows.Forms.Label time1;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox h_value;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
    }
}
