/*
 * Properties panel for the element at mw.selected_N. The layout is built in code, and callers fill
 * it through the public text, visibility and checked properties. Edits are written back into mw's
 * frame and wall arrays. Every frame edit goes through frame_N, which yields the selected index
 * only for an existing column or beam, and then calls redraw to repaint the editor. The single
 * live instance is exposed through dialog1ins. The slope combo writes back only while
 * direction_change is true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static Generic;

namespace wallstat1
{
	/// <summary>
	/// 部材のプロパティ（選択中の部材 mw.selected_N を表示し，変更を書き戻す）
	/// </summary>
	public partial class dialog1 : Form
	{
		/// <summary>
		/// Set by the constructor, so it always points at the most recently created panel.
		/// </summary>
		public static dialog1 dialog1ins;
		/// <summary>
		/// The caller sets this to true when a combo selection should change the floor's slope
		/// direction.
		/// </summary>
		public bool direction_change;

		private TextBox name, j1_x, j1_y, j1_z, j2_x, j2_y, j2_z, b, h, ratio;
		private ComboBox direction;
		private Label j1_label, j2_label, label2, e1_name, e2_name, b_label, h_label, label3, ratio_label;
		private GroupBox e1_gB, e2_gB;
		private RadioButton e1_0, e1_1, e2_0, e2_1;
		private CheckBox cc;
		private DataGridView dataGridView2, dataGridView3;
		private ContextMenuStrip joints;

		public dialog1()
		{
			dialog1ins = this;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.Text = "部材のプロパティ";
			this.ClientSize = new Size(330, 470);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			// 最初の選択で一度だけ表示され（mw.first），以後は内容だけが書き換わるので閉じない
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Location = new Point(900, 80);

			name = Box(10, 10, 150);
			Label lj1 = Lbl("1端(x, y, z)", 10, 45);
			j1_x = Box(10, 65, 95); j1_y = Box(110, 65, 95); j1_z = Box(210, 65, 95);
			Label lj2 = Lbl("2端(x, y, z)", 10, 95);
			j2_x = Box(10, 115, 95); j2_y = Box(110, 115, 95); j2_z = Box(210, 115, 95);
			b_label = Lbl("幅", 10, 150); b = Box(60, 147, 80);
			h_label = Lbl("高さ", 160, 150); h = Box(210, 147, 80);
			b.ReadOnly = h.ReadOnly = false;
			b.Leave += new EventHandler(size_Leave); h.Leave += new EventHandler(size_Leave);
			b.KeyDown += new KeyEventHandler(size_KeyDown); h.KeyDown += new KeyEventHandler(size_KeyDown);
			cc = new CheckBox();
			cc.Text = "通し柱（2層）";
			cc.Location = new Point(10, 178);
			cc.AutoSize = true;
			cc.Click += new EventHandler(cc_Click);
			label3 = Lbl("勾配の方向", 10, 208);
			direction = new ComboBox();
			direction.DropDownStyle = ComboBoxStyle.DropDownList;
			direction.Items.AddRange(new object[] { "X方向", "Y方向" });
			direction.Location = new Point(110, 205);
			direction.Width = 95;
			direction.SelectedIndexChanged += new EventHandler(direction_SelectedIndexChanged);
			ratio_label = Lbl("倍率", 10, 238); ratio = Box(110, 235, 95);
			e1_gB = Group(10, 265, out e1_name, out e1_0, out e1_1);
			e2_gB = Group(170, 265, out e2_name, out e2_0, out e2_1);
			j1_label = Lbl("", 10, 345); j2_label = Lbl("", 170, 345);
			dataGridView2 = Grid(10, 365); dataGridView3 = Grid(170, 365);
			e1_0.Click += new EventHandler(end_Click); e1_1.Click += new EventHandler(end_Click);
			e2_0.Click += new EventHandler(end_Click); e2_1.Click += new EventHandler(end_Click);
			dataGridView2.CellDoubleClick += new DataGridViewCellEventHandler(joint_DoubleClick);
			dataGridView3.CellDoubleClick += new DataGridViewCellEventHandler(joint_DoubleClick);
			label2 = Lbl("", 10, 448);
			this.Controls.AddRange(new Control[] { name, lj1, j1_x, j1_y, j1_z, lj2, j2_x, j2_y, j2_z, b_label, b, h_label, h, cc,
				label3, direction, ratio_label, ratio, e1_gB, e2_gB, j1_label, j2_label, dataGridView2, dataGridView3, label2 });
		}

		/// <summary>
		/// Boxes are read-only by default; only b and h are made editable afterwards.
		/// </summary>
		private TextBox Box(int x, int y, int w)
		{
			TextBox t = new TextBox();
			t.Location = new Point(x, y);
			t.Width = w;
			t.ReadOnly = true;
			return t;
		}

		private Label Lbl(string text, int x, int y)
		{
			Label l = new Label();
			l.Text = text;
			l.Location = new Point(x, y);
			l.AutoSize = true;
			return l;
		}

		/// <summary>端部の条件（0 / 1）</summary>
		private GroupBox Group(int x, int y, out Label n, out RadioButton r0, out RadioButton r1)
		{
			GroupBox g = new GroupBox();
			g.Location = new Point(x, y);
			g.Size = new Size(150, 72);
			g.Text = "端部";
			n = Lbl("", 10, 20);
			r0 = new RadioButton(); r0.Text = "0"; r0.Location = new Point(60, 18); r0.AutoSize = true;
			r1 = new RadioButton(); r1.Text = "1"; r1.Location = new Point(60, 42); r1.AutoSize = true;
			g.Controls.AddRange(new Control[] { n, r0, r1 });
			return g;
		}

		/// <summary>
		/// A one-column, read-only grid that shows one joint name.
		/// </summary>
		private DataGridView Grid(int x, int y)
		{
			DataGridView d = new DataGridView();
			d.Location = new Point(x, y);
			d.Size = new Size(150, 78);
			d.ReadOnly = true;
			d.AllowUserToAddRows = false;
			d.RowHeadersVisible = false;
			d.ColumnCount = 1;
			d.Columns[0].HeaderText = "接合部";
			d.Columns[0].Width = 145;
			return d;
		}

		/// <summary>選択中の柱・横架材（なければ0）</summary>
		private static int frame_N()
		{
			// Arrays are 1-based, so 0 means no frame element. If mw.element is a wall, it returns
			// 0 even when selected_N is 5. Because of &&, f_exist is checked only when the kind
			// matches.
			return (mw.element == elem.column || mw.element == elem.beam) && mw.f_exist[mw.selected_N] ? mw.selected_N : 0;
		}

		/// <summary>変更を平面図に反映する</summary>
		private static void redraw()
		{
			// Skips repainting when no main window exists.
			if (mw.mwInstance != null) mw.mwInstance.model_show();
		}

		private void size_Leave(object sender, EventArgs e)
		{
			double v;
			int i = frame_N();
			if (i == 0) return;
			// Each box is parsed separately; text that is not a number leaves that size unchanged.
			if (double.TryParse(b.Text, out v)) mw.f_b[i] = v;
			if (double.TryParse(h.Text, out v)) mw.f_h[i] = v;
			redraw();
		}

		private void size_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter applies the size at once instead of waiting for focus to leave.
			if (e.KeyCode == Keys.Enter) size_Leave(sender, e);
		}

		private void end_Click(object sender, EventArgs e)
		{
			int i = frame_N();
			if (i == 0) return;
			// Both ends are written from the radio state on every click, as 1 if the "1" button is
			// checked and 0 otherwise.
			mw.f_e1[i] = e1_1.Checked ? 1 : 0;
			mw.f_e2[i] = e2_1.Checked ? 1 : 0;
			redraw();
		}

		/// <summary>通し柱：柱頭を2つ上の階に（外すと1つ上の階に）</summary>
		private void cc_Click(object sender, EventArgs e)
		{
			int i = frame_N();
			if (i == 0 || mw.element != elem.column) return;
			// The column top is taken from the floor-height table. With view_floor = 1, checking
			// gives w_floor[3] and unchecking gives w_floor[2].
			mw.f_z2[i] = mw.w_floor[mw.view_floor + (cc.Checked ? 2 : 1)];
			j2_z.Text = mw.f_z2[i].ToString();
			redraw();
		}

		private void direction_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skips when the caller has not enabled write-back, when the element is not a floor,
			// when the floor no longer exists, or when no item is selected.
			if (!direction_change || mw.element != elem.floor || !mw.w_exist[mw.selected_N] || direction.SelectedIndex < 0) return;
			// Index 0 stores 3 and index 1 stores 2.
			mw.w_diag[mw.selected_N] = direction.SelectedIndex == 0 ? 3 : 2;
			redraw();
		}

		/// <summary>両端の接合部（parm.csvの接合部の名前）を表示する</summary>
		private void show_joints()
		{
			int i = frame_N();
			if (i == 0) return;
			// Joint IDs index parm_name directly, one row per end.
			dataGridView2.Rows.Clear(); dataGridView2.Rows.Add(mw.parm_name[mw.f_SParmID1[i]]);
			dataGridView3.Rows.Clear(); dataGridView3.Rows.Add(mw.parm_name[mw.f_SParmID2[i]]);
		}

		/// <summary>ダブルクリックで，parm.csvから読んだ接合部（種別24～26）の一覧から選ぶ</summary>
		private void joint_DoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			int i = frame_N();
			if (i == 0) return;
			// The left grid is end 1 and the right grid is end 2.
			bool end1 = sender == dataGridView2;
			// The old menu is disposed so that each double-click builds a new list.
			if (joints != null) joints.Dispose();
			joints = new ContextMenuStrip();
			for (int k = 1; k <= mw.parm_N; k++)
			{
				int id = mw.parm_id[k];
				// parm_id maps a list position k to an ID; the type filter keeps IDs whose type is
				// 24 to 26.
				if (mw.parm_type[id] < 24 || mw.parm_type[id] > 26) continue;
				// id is declared inside the loop, so each menu item's delegate keeps its own ID
				// together with i and end1.
				joints.Items.Add(mw.parm_name[id], null, delegate
				{
					if (end1) mw.f_SParmID1[i] = id; else mw.f_SParmID2[i] = id;
					show_joints();
					redraw();
				});
			}
			joints.Show((Control)sender, new Point(10, 20));
		}

		public string nameText { get { return name.Text; } set { name.Text = value; } }
		public string j1_labelText { get { return j1_label.Text; } set { j1_label.Text = value; } }
		public string j2_labelText { get { return j2_label.Text; } set { j2_label.Text = value; } }
		public string label2Text { get { return label2.Text; } set { label2.Text = value; } }
		public string e1_nameText { get { return e1_name.Text; } set { e1_name.Text = value; } }
		public string e2_nameText { get { return e2_name.Text; } set { e2_name.Text = value; } }
		public string j1_xText { get { return j1_x.Text; } set { j1_x.Text = value; } }
		public string j1_yText { get { return j1_y.Text; } set { j1_y.Text = value; } }
		public string j1_zText { get { return j1_z.Text; } set { j1_z.Text = value; } }
		public string j2_xText { get { return j2_x.Text; } set { j2_x.Text = value; } }
		public string j2_yText { get { return j2_y.Text; } set { j2_y.Text = value; } }
		public string j2_zText { get { return j2_z.Text; } set { j2_z.Text = value; } }
		public string b_labelText { get { return b_label.Text; } set { b_label.Text = value; } }
		public string h_labelText { get { return h_label.Text; } set { h_label.Text = value; } }
		public string bText { get { return b.Text; } set { b.Text = value; } }
		public string hText { get { return h.Text; } set { h.Text = value; } }
		/// <summary>
		/// On this DropDownList combo, setting Text to an item's text selects that item and can
		/// raise SelectedIndexChanged; direction_change decides whether that writes back.
		/// </summary>
		public string directionText { get { return direction.Text; } set { direction.Text = value; } }
		public bool e1_gBVisible { get { return e1_gB.Visible; } set { e1_gB.Visible = value; } }
		public bool e2_gBVisible { get { return e2_gB.Visible; } set { e2_gB.Visible = value; } }
		/// <summary>
		/// Showing dataGridView2 also refills both joint grids; the setter for dataGridView3 does
		/// not.
		/// </summary>
		public bool dataGridView2Visible { get { return dataGridView2.Visible; } set { dataGridView2.Visible = value; if (value) show_joints(); } }
		public bool dataGridView3Visible { get { return dataGridView3.Visible; } set { dataGridView3.Visible = value; } }
		public bool bVisible { get { return b.Visible; } set { b.Visible = value; } }
		public bool hVisible { get { return h.Visible; } set { h.Visible = value; } }
		public bool ccVisible { get { return cc.Visible; } set { cc.Visible = value; } }
		public bool label3Visible { get { return label3.Visible; } set { label3.Visible = value; } }
		public bool directionVisible { get { return direction.Visible; } set { direction.Visible = value; } }
		public bool ratio_labelVisible { get { return ratio_label.Visible; } set { ratio_label.Visible = value; } }
		public bool ratioVisible { get { return ratio.Visible; } set { ratio.Visible = value; } }
		public bool ccChecked { get { return cc.Checked; } set { cc.Checked = value; } }
		public bool e1_0Checked { get { return e1_0.Checked; } set { e1_0.Checked = value; } }
		public bool e1_1Checked { get { return e1_1.Checked; } set { e1_1.Checked = value; } }
		public bool e2_0Checked { get { return e2_0.Checked; } set { e2_0.Checked = value; } }
		public bool e2_1Checked { get { return e2_1.Checked; } set { e2_1.Checked = value; } }
	}
}
