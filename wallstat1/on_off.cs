/*
 * Lets the user toggle and tune 3D display settings that are held in static fields, and applies
 * each change at once. The constructor calls Check and Number once per setting, passing a getter
 * and a setter lambda, so one helper serves every field. Each helper lays out its control. On
 * Load, it fills the control from the field and only then subscribes a change handler. That
 * handler writes the field back and refreshes every open Movie form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	/// <summary>
	/// 3D表示の表示切替（外観）。Movieの「外観」ボタンで開き、変えるとすぐに再描画する
	/// </summary>
	public partial class on_off : Form
	{
		public static bool Frame, Wall, Joint, Ele, Surface, Panel, Line, Truss, Plastic, LineFrame, ShowForce, JumpUp,
			material_trans, Roof, Wave, Disp, Smooth, Relative, Initialpos, Broken, Angle, SprNo, EleNo;
		/// <summary>
		/// Only multi3 starts at 1; multi, multi2, d1 and d2 start at 0 until set.
		/// </summary>
		public static double multi, multi2, multi3 = 1, d1, d2;
		public static double trans = 1; // 壁の色の不透明度
		public static float light_x = -5, light_y = -5, light_z = 10; // model_viewのlight_positionと同じ向き
		public static int mesh_x = 30, mesh_y = 30; // 30×30は建物に合わせた地面

		private int checks, numbers; // 並べたチェックボックス、数値欄の数

		public on_off()
		{
			Text = "外観";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			// The height fits the 18 checkboxes stacked 22 px apart: 12 + 22 × 18 = 408.
			ClientSize = new Size(390, 12 + 22 * 18);
			Check("部材（面）", () => Surface, v => Surface = v);
			Check("部材の輪郭線", () => Line, v => Line = v);
			Check("部材の半透明", () => material_trans, v => material_trans = v);
			Check("線材表示", () => LineFrame, v => LineFrame = v);
			Check("壁パネル", () => Panel, v => Panel = v);
			Check("筋かい・トラス", () => Truss, v => Truss = v);
			Check("損傷の色分け", () => Plastic, v => Plastic = v);
			Check("色分けを連続的に", () => Smooth, v => Smooth = v);
			Check("変形角の数値", () => Angle, v => Angle = v);
			Check("破壊箇所", () => Broken, v => Broken = v);
			Check("屋根", () => Roof, v => Roof = v);
			Check("荷重", () => ShowForce, v => ShowForce = v);
			Check("地震波形", () => Wave, v => Wave = v);
			Check("初期位置", () => Initialpos, v => Initialpos = v);
			Check("相対変位（地盤基準）", () => Relative, v => Relative = v);
			Check("ジャンプアップ", () => JumpUp, v => JumpUp = v);
			Check("ばね番号", () => SprNo, v => SprNo = v);
			Check("節点番号", () => EleNo, v => EleNo = v);
			Number("損傷の境界角1[rad]", () => d1, v => d1 = v);
			Number("損傷の境界角2[rad]", () => d2, v => d2 = v);
			Number("不透明度", () => trans, v => trans = v);
			Number("荷重表示の倍率", () => multi, v => multi = v);
			Number("ジャンプアップ倍率", () => multi2, v => multi2 = v);
			Number("相対変位の倍率", () => multi3, v => multi3 = v);
			// Number edits every value as a double, so the light setters narrow it to float.
			Number("光源 x", () => light_x, v => light_x = (float)v);
			Number("光源 y", () => light_y, v => light_y = (float)v);
			Number("光源 z", () => light_z, v => light_z = (float)v);
			// The cast truncates, so typing 30.9 stores 30.
			Number("地面の格子数 x", () => mesh_x, v => mesh_x = (int)v);
			Number("地面の格子数 y", () => mesh_y, v => mesh_y = (int)v);
		}

		// 値は開いたときの設定を映し、変えると設定してMovieを描き直す
		private void Check(string text, Func<bool> get, Action<bool> set)
		{
			CheckBox c = new CheckBox();
			c.Text = text;
			c.AutoSize = true;
			// checks++ gives each box the next row, so the 3rd box sits at y = 10 + 22 × 2 = 54.
			c.Location = new Point(12, 10 + 22 * checks++);
			Controls.Add(c);
			Load += delegate
			{
				// The value is assigned before CheckedChanged is subscribed, so filling the box
				// does not call set or Redraw.
				c.Checked = get();
				c.CheckedChanged += delegate { set(c.Checked); Redraw(); };
			};
		}

		private void Number(string text, Func<double> get, Action<double> set)
		{
			Label l = new Label();
			l.Text = text;
			l.AutoSize = true;
			l.Location = new Point(190, 14 + 26 * numbers);
			TextBox t = new TextBox();
			// The label and the box share one row index, and numbers is incremented only here,
			// after the label has used it, so both sit at the same height.
			t.Location = new Point(320, 10 + 26 * numbers++);
			t.Size = new Size(58, 19);
			t.TextAlign = HorizontalAlignment.Right;
			Controls.Add(l);
			Controls.Add(t);
			Load += delegate
			{
				t.Text = get().ToString();
				t.TextChanged += delegate
				{
					double value;
					// Text that does not parse, such as an empty box or a lone minus sign while
					// typing, leaves the field unchanged and skips the redraw.
					if (double.TryParse(t.Text, out value))
					{
						set(value);
						Redraw();
					}
				};
			};
		}

		// 閉じずに隠す：Movieの「外観」は同じフォームをもう一度表示する
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling and then hiding keeps this instance and its control states alive for the
			// next time it is shown.
			e.Cancel = true;
			Hide();
		}

		private static void Redraw()
		{
			// Every open Movie form is refreshed, not only the one that opened this window.
			foreach (Form f in Application.OpenForms)
				if (f is Movie)
					f.Refresh();
		}
	}
}
