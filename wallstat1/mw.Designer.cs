using System;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	public partial class mw : Form
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new MainMenu(this.components);
			this.menuItem1 = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.menuItem3 = new MenuItem();
			this.menuItem4 = new MenuItem();
			this.menuItem5 = new MenuItem();
			this.menuItem6 = new MenuItem();
			this.menuItem7 = new MenuItem();
			this.menuItem8 = new MenuItem();
			this.menuItem9 = new MenuItem();
			this.menuItem10 = new MenuItem();
			this.menuItem11 = new MenuItem();
			this.menuItem12 = new MenuItem();
			this.menuItem13 = new MenuItem();
			this.menuItem14 = new MenuItem();
			this.menuItem15 = new MenuItem();
			this.menuItem16 = new MenuItem();
			this.menuItem17 = new MenuItem();
			this.menuItem18 = new MenuItem();
			this.menuItem19 = new MenuItem();
			this.menuItem20 = new MenuItem();
			this.menuItem21 = new MenuItem();
			this.menuItem22 = new MenuItem();
			this.menuItem23 = new MenuItem();
			this.pictureBox1 = new PictureBox();
			this.button15 = new Button();
			this.button16 = new Button();
			this.label29 = new Label();
			this.label21 = new Label();
			this.label26 = new Label();
			this.label27 = new Label();
			this.label42 = new Label();
			this.label43 = new Label();
			this.label44 = new Label();
			this.label45 = new Label();
			this.label46 = new Label();
			this.label47 = new Label();
			this.textWeight = new TextBox();
			this.textFloor = new TextBox();
			this.textModule = new TextBox();
			this.textBox11 = new TextBox();
			this.groupBox1 = new GroupBox();
			this.groupBox2 = new GroupBox();
			this.button_select = new Button();
			this.button_new = new Button();
			this.button_m = new Button();
			this.button_p = new Button();
			this.radio1 = new RadioButton();
			this.radio2 = new RadioButton();
			this.radio3 = new RadioButton();
			this.radio4 = new RadioButton();
			this.radio5 = new RadioButton();
			this.radio6 = new RadioButton();
			this.radio7 = new RadioButton();
			this.radio8 = new RadioButton();
			this.radio9 = new RadioButton();
			this.radio10 = new RadioButton();
			this.radio11 = new RadioButton();
			this.comboBox1 = new ComboBox();
			this.comboBox2 = new ComboBox();
			this.cB_baseline = new CheckBox();
			this.cB_grid = new CheckBox();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.Menu_Select = new ToolStripMenuItem();
			this.Menu_New = new ToolStripMenuItem();
			this.柱ToolStripMenuItem = new ToolStripMenuItem();
			this.横架材ToolStripMenuItem = new ToolStripMenuItem();
			this.筋かいToolStripMenuItem = new ToolStripMenuItem();
			this.壁ToolStripMenuItem = new ToolStripMenuItem();
			this.壁2ToolStripMenuItem = new ToolStripMenuItem();
			this.壁3ToolStripMenuItem = new ToolStripMenuItem();
			this.床ToolStripMenuItem = new ToolStripMenuItem();
			this.床2ToolStripMenuItem = new ToolStripMenuItem();

			// メニュー
			this.mainMenu1.MenuItems.AddRange(new MenuItem[] { this.menuItem1, this.menuItem8, this.menuItem10, this.menuItem12, this.menuItem3 });
			this.menuItem1.Text = "ファイル(&F)";
			this.menuItem1.MenuItems.AddRange(new MenuItem[] { this.menuItem5, this.menuItem6, this.menuItem22, this.menuItem7, this.menuItem4 });
			this.menuItem5.Text = "モデルを開く(&O)...";
			this.menuItem5.Click += new EventHandler(this.menuItem5_Click);
			this.menuItem6.Text = "CEDXMの読み込み...";
			this.menuItem6.Click += new EventHandler(this.menuItem6_Click);
			this.menuItem22.Text = "CEDXMの書き出し...";
			this.menuItem22.Click += new EventHandler(this.menuItem22_Click);
			this.menuItem7.Text = "-";
			this.menuItem4.Text = "終了(&X)";
			this.menuItem4.Click += new EventHandler(this.menuItem4_Click);
			this.menuItem8.Text = "モデル(&M)";
			this.menuItem8.MenuItems.AddRange(new MenuItem[] { this.menuItem9, this.menuItem21 });
			this.menuItem9.Text = "基準線...";
			this.menuItem9.Click += new EventHandler(this.menuItem9_Click);
			this.menuItem21.Text = "重量...";
			this.menuItem21.Click += new EventHandler(this.menuItem21_Click);
			this.menuItem10.Text = "表示(&V)";
			this.menuItem10.MenuItems.AddRange(new MenuItem[] { this.menuItem23, this.menuItem11, this.menuItem18, this.menuItem20, this.menuItem19 });
			this.menuItem23.Text = "横架材の寸法";
			this.menuItem23.Click += new EventHandler(this.menuItem23_Click);
			this.menuItem11.Text = "壁の名称";
			this.menuItem11.Click += new EventHandler(this.menuItem11_Click);
			this.menuItem18.Text = "接合部の名称";
			this.menuItem18.Click += new EventHandler(this.menuItem18_Click);
			this.menuItem20.Text = "-";
			this.menuItem19.Text = "背景を黒";
			this.menuItem19.Click += new EventHandler(this.menuItem19_Click);
			this.menuItem12.Text = "解析(&A)";
			this.menuItem12.MenuItems.AddRange(new MenuItem[] { this.menuItem15, this.menuItem16, this.menuItem13, this.menuItem17, this.menuItem14 });
			this.menuItem15.Text = "解析モデルの作成...";
			this.menuItem15.Click += new EventHandler(this.button16_Click);
			this.menuItem16.Text = "-";
			this.menuItem13.Text = "計算...";
			this.menuItem13.Click += new EventHandler(this.menuItem13_Click);
			this.menuItem17.Text = "-";
			this.menuItem14.Text = "結果...";
			this.menuItem14.Click += new EventHandler(this.menuItem14_Click);
			this.menuItem3.Text = "ヘルプ(&H)";
			this.menuItem3.MenuItems.AddRange(new MenuItem[] { this.menuItem2 });
			this.menuItem2.Text = "バージョン情報...";
			this.menuItem2.Click += new EventHandler(this.menuItem2_Click);

			// 右クリックメニュー
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.Menu_Select, this.Menu_New, new ToolStripSeparator(),
				this.柱ToolStripMenuItem, this.横架材ToolStripMenuItem, this.筋かいToolStripMenuItem, this.壁ToolStripMenuItem,
				this.壁2ToolStripMenuItem, this.壁3ToolStripMenuItem, this.床ToolStripMenuItem, this.床2ToolStripMenuItem });
			this.Menu_Select.Text = "選択";
			this.Menu_Select.Click += new EventHandler(this.button_select_Click);
			this.Menu_New.Text = "追加";
			this.Menu_New.Click += new EventHandler(this.button_new_Click);
			this.柱ToolStripMenuItem.Text = "柱";
			this.柱ToolStripMenuItem.Tag = this.radio1;
			this.横架材ToolStripMenuItem.Text = "横架材";
			this.横架材ToolStripMenuItem.Tag = this.radio2;
			this.筋かいToolStripMenuItem.Text = "筋かい";
			this.筋かいToolStripMenuItem.Tag = this.radio5;
			this.壁ToolStripMenuItem.Text = "壁";
			this.壁ToolStripMenuItem.Tag = this.radio3;
			this.壁2ToolStripMenuItem.Text = "壁2";
			this.壁2ToolStripMenuItem.Tag = this.radio6;
			this.壁3ToolStripMenuItem.Text = "壁3";
			this.壁3ToolStripMenuItem.Tag = this.radio10;
			this.床ToolStripMenuItem.Text = "床";
			this.床ToolStripMenuItem.Tag = this.radio4;
			this.床2ToolStripMenuItem.Text = "床2";
			this.床2ToolStripMenuItem.Tag = this.radio11;
			foreach (ToolStripItem t in new ToolStripItem[] { this.柱ToolStripMenuItem, this.横架材ToolStripMenuItem, this.筋かいToolStripMenuItem,
				this.壁ToolStripMenuItem, this.壁2ToolStripMenuItem, this.壁3ToolStripMenuItem, this.床ToolStripMenuItem, this.床2ToolStripMenuItem })
			{
				t.Click += new EventHandler(this.element_menu_Click);
			}

			// 左の操作欄
			this.label29.Text = "表示";
			this.label29.Location = new Point(8, 12);
			this.label29.AutoSize = true;
			this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] { "平面図", "軸組図 (X-Z)", "立面図 (Y-Z)" });
			this.comboBox1.Location = new Point(70, 8);
			this.comboBox1.Width = 140;
			this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
			this.label21.Text = "階・通り";
			this.label21.Location = new Point(8, 42);
			this.label21.AutoSize = true;
			this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox2.Location = new Point(70, 38);
			this.comboBox2.Width = 140;
			this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
			this.label26.Text = "縮尺";
			this.label26.Location = new Point(8, 72);
			this.label26.AutoSize = true;
			this.button_m.Text = "-";
			this.button_m.Location = new Point(70, 67);
			this.button_m.Size = new Size(30, 24);
			this.button_m.Click += new EventHandler(this.button_m_Click);
			this.textBox11.Location = new Point(104, 68);
			this.textBox11.Width = 50;
			this.textBox11.ReadOnly = true;
			this.textBox11.Text = view_size.ToString();
			this.button_p.Text = "+";
			this.button_p.Location = new Point(158, 67);
			this.button_p.Size = new Size(30, 24);
			this.button_p.Click += new EventHandler(this.button_p_Click);
			this.label47.Text = "px/m";
			this.label47.Location = new Point(190, 72);
			this.label47.AutoSize = true;
			this.label27.Text = "モジュール";
			this.label27.Location = new Point(8, 102);
			this.label27.AutoSize = true;
			this.textModule.Location = new Point(104, 98);
			this.textModule.Width = 84;
			this.textModule.Text = module.ToString();
			this.label44.Text = "m";
			this.label44.Location = new Point(190, 102);
			this.label44.AutoSize = true;
			this.label42.Text = "床の高さ";
			this.label42.Location = new Point(8, 132);
			this.label42.AutoSize = true;
			this.textFloor.Location = new Point(104, 128);
			this.textFloor.Width = 84;
			this.label45.Text = "m";
			this.label45.Location = new Point(190, 132);
			this.label45.AutoSize = true;
			this.label43.Text = "重量";
			this.label43.Location = new Point(8, 162);
			this.label43.AutoSize = true;
			this.textWeight.Location = new Point(104, 158);
			this.textWeight.Width = 84;
			this.label46.Text = "kN";
			this.label46.Location = new Point(190, 162);
			this.label46.AutoSize = true;
			foreach (TextBox t in new TextBox[] { this.textModule, this.textFloor, this.textWeight })
			{
				t.Leave += new EventHandler(this.text_Leave);
				t.KeyDown += new KeyEventHandler(this.text_KeyDown);
			}

			// 操作（選択・追加）
			this.groupBox2.Text = "操作";
			this.groupBox2.Location = new Point(8, 190);
			this.groupBox2.Size = new Size(210, 55);
			this.button_select.Text = "選択";
			this.button_select.Location = new Point(10, 20);
			this.button_select.Size = new Size(90, 26);
			this.button_select.Click += new EventHandler(this.button_select_Click);
			this.button_new.Text = "追加";
			this.button_new.Location = new Point(108, 20);
			this.button_new.Size = new Size(90, 26);
			this.button_new.Click += new EventHandler(this.button_new_Click);
			this.groupBox2.Controls.AddRange(new Control[] { this.button_select, this.button_new });

			// 部材の種類（Tag は mw.element のコード）
			this.groupBox1.Text = "部材";
			this.groupBox1.Location = new Point(8, 252);
			this.groupBox1.Size = new Size(210, 300);
			RadioButton[] radios = { this.radio1, this.radio2, this.radio3, this.radio4, this.radio5, this.radio6, this.radio7, this.radio8, this.radio10, this.radio11, this.radio9 };
			string[] names = { "柱", "横架材", "壁", "床", "筋かい", "壁2", "間柱", "制振壁", "壁3", "床2", "なし" };
			int[] codes = { Generic.elem.column, Generic.elem.beam, Generic.elem.wall, Generic.elem.floor, Generic.elem.brace, Generic.elem.wall2,
				Generic.elem.post, Generic.elem.damper, Generic.elem.wall3, Generic.elem.floor2, 0 };
			for (int i = 0; i < radios.Length; i++)
			{
				radios[i].Text = names[i];
				radios[i].Tag = codes[i];
				radios[i].Location = new Point(12, 20 + i * 25);
				radios[i].AutoSize = true;
				radios[i].CheckedChanged += new EventHandler(this.radio_CheckedChanged);
			}
			this.groupBox1.Controls.AddRange(radios);
			this.radio9.Checked = true;

			this.cB_baseline.Text = "基準線";
			this.cB_baseline.Location = new Point(12, 560);
			this.cB_baseline.AutoSize = true;
			this.cB_baseline.Checked = base_select;
			this.cB_baseline.CheckedChanged += new EventHandler(this.cB_baseline_CheckedChanged);
			this.cB_grid.Text = "グリッド";
			this.cB_grid.Location = new Point(110, 560);
			this.cB_grid.AutoSize = true;
			this.cB_grid.Checked = module_select;
			this.cB_grid.CheckedChanged += new EventHandler(this.cB_grid_CheckedChanged);

			this.button16.Text = "解析モデルの作成";
			this.button16.Location = new Point(8, 592);
			this.button16.Size = new Size(210, 30);
			this.button16.Click += new EventHandler(this.button16_Click);
			this.button15.Text = "計算";
			this.button15.Location = new Point(8, 628);
			this.button15.Size = new Size(210, 30);
			this.button15.Click += new EventHandler(this.menuItem13_Click);

			// 作図領域
			this.pictureBox1.BackColor = Color.White;
			this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
			this.pictureBox1.Location = new Point(228, 8);
			this.pictureBox1.Size = new Size(1040, 730);
			this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
			this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
			this.pictureBox1.MouseMove += new MouseEventHandler(this.pictureBox1_MouseMove);

			this.ClientSize = new Size(1276, 746);
			this.Menu = this.mainMenu1;
			this.Text = "木造軸組の編集";
			this.StartPosition = FormStartPosition.Manual;
			this.Location = new Point(0, 0);
			this.Controls.AddRange(new Control[] { this.label29, this.comboBox1, this.label21, this.comboBox2, this.label26, this.button_m,
				this.textBox11, this.button_p, this.label47, this.label27, this.textModule, this.label44, this.label42, this.textFloor,
				this.label45, this.label43, this.textWeight, this.label46, this.groupBox2, this.groupBox1, this.cB_baseline, this.cB_grid,
				this.button16, this.button15, this.pictureBox1 });
			this.Load += new EventHandler(this.mw_Load);
		}

		/// <summary>
		/// 編集用のモデルファイルを読み込んで表示する
		/// </summary>
		private void menuItem5_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "モデルファイル(*.txt)|*.txt|すべてのファイル(*.*)|*.*";
			ofd.InitialDirectory = Application.StartupPath;
			if (ofd.ShowDialog() != DialogResult.OK) return;
			open_model(ofd.FileName);
		}

		public void open_model(string filename)
		{
			input.edit(filename);
			// input.edit は存在フラグを立てないので，読んだ部材をすべて存在させる
			for (int i = 1; i <= f_Inc; i++) f_exist[i] = true;
			for (int i = 1; i <= w_Inc; i++) w_exist[i] = true;
			for (int i = 1; i <= w2_Inc; i++) w2_exist[i] = true;
			for (int i = 1; i <= w3_Inc; i++) w3_exist[i] = true;
			for (int i = 1; i <= b_Inc; i++) b_exist[i] = true;
			for (int i = 1; i <= d_Inc; i++) d_exist[i] = true;
			selected_N = 0;
			mouse_selected = false;
			textModule.Text = module.ToString();
			comboBox1.SelectedIndex = -1;
			refresh_view();
		}

		/// <summary>
		/// 階・通りの一覧を作り直して再描画する（表示中の図の種類は変えない）
		/// </summary>
		public void refresh_view()
		{
			int m = comboBox1.SelectedIndex;
			comboBox1.SelectedIndex = -1;
			comboBox1.SelectedIndex = m < 0 ? 0 : m;
		}

		private void menuItem6_Click(object sender, EventArgs e)
		{
			CEDXM cEDXM = new CEDXM();
			cEDXM.Show();
		}

		private void menuItem9_Click(object sender, EventArgs e)
		{
			if (base_line.IsDisposed) base_line = new base_line();
			base_line.Show();
			base_line.Activate();
		}

		private void menuItem13_Click(object sender, EventArgs e)
		{
			calc c = new calc();
			c.Show();
		}

		private void menuItem14_Click(object sender, EventArgs e)
		{
			result r = new result();
			r.Show();
		}

		private void menuItem11_Click(object sender, EventArgs e)
		{
			menuItem11.Checked = !menuItem11.Checked;
			wall_show = menuItem11.Checked;
			model_show();
		}

		private void menuItem18_Click(object sender, EventArgs e)
		{
			menuItem18.Checked = !menuItem18.Checked;
			joint_show = menuItem18.Checked;
			model_show();
		}

		private void menuItem19_Click(object sender, EventArgs e)
		{
			menuItem19.Checked = !menuItem19.Checked;
			back_black = menuItem19.Checked;
			model_show();
		}

		private void element_menu_Click(object sender, EventArgs e)
		{
			((RadioButton)((ToolStripItem)sender).Tag).Checked = true;
		}

		private void radio_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton r = (RadioButton)sender;
			if (r.Checked) element = (int)r.Tag;
		}

		private void button_select_Click(object sender, EventArgs e)
		{
			set_make(false);
		}

		private void button_new_Click(object sender, EventArgs e)
		{
			set_make(true);
		}

		private void set_make(bool m)
		{
			make = m;
			button_new.BackColor = make ? Color.LightPink : SystemColors.Control;
			button_select.BackColor = make ? SystemColors.Control : Color.LightSkyBlue;
			Menu_New.Checked = make;
			Menu_Select.Checked = !make;
			model_show();
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBox1.SelectedIndex < 0) return;
			view_mode = comboBox1.SelectedIndex;
			items_update();
			comboBox2.SelectedIndex = -1;
			comboBox2.SelectedIndex = 0;
		}

		private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBox2.SelectedIndex < 0) return;
			if (view_mode == 0) view_floor = comboBox2.SelectedIndex;
			else if (view_mode == 1) view_y = double.Parse(comboBox2.Text);
			else view_x = double.Parse(comboBox2.Text);
			model_show();
		}

		private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			now_x = e.X;
			now_y = e.Y;
			if (make && mouse_selected) model_show();
		}

		private void button_m_Click(object sender, EventArgs e)
		{
			if (view_size > 10) view_size -= 10;
			textBox11.Text = view_size.ToString();
			model_show();
		}

		private void button_p_Click(object sender, EventArgs e)
		{
			view_size += 10;
			textBox11.Text = view_size.ToString();
			model_show();
		}

		private void cB_baseline_CheckedChanged(object sender, EventArgs e)
		{
			base_select = cB_baseline.Checked;
			model_show();
		}

		private void cB_grid_CheckedChanged(object sender, EventArgs e)
		{
			module_select = cB_grid.Checked;
			model_show();
		}

		/// <summary>
		/// モジュール，表示中の階の高さと重量を入力欄から設定する
		/// </summary>
		private void text_Leave(object sender, EventArgs e)
		{
			double v;
			if (double.TryParse(textModule.Text, out v) && v > 0) module = v;
			if (double.TryParse(textFloor.Text, out v)) w_floor[view_floor] = v;
			if (double.TryParse(textWeight.Text, out v)) w_weight[view_floor] = v;
			model_show();
		}

		private void text_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) text_Leave(sender, e);
		}
	}
}
