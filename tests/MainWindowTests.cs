/*
 * Drives the main window, mw, through its real startup, model loading, mouse editing, member
 * selection and export of the analysis model, then checks the static arrays and counters it leaves
 * behind. Most of that state lives in static fields of mw, so the field initializers save what a
 * test may change, and Dispose restores it, zeroes the member counters and deletes a default.ini
 * created during the test. Private members are reached by reflection. Messages runs code while a
 * timer closes each message box and records its text. With swaps files beside the runner and puts
 * them back. Start constructs and shows the form, and Click and Tool stand in for the user's
 * mouse. Every test calls Start before touching form.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace wallstat1.Tests
{
	public class MainWindowTests : IDisposable
	{
		/// <summary>
		/// The tests put default.ini, parm.csv and the model files in this folder, beside the
		/// runner.
		/// </summary>
		static readonly string Dir = Application.StartupPath;
		/// <summary>
		/// xUnit builds a new instance for each test, so these snapshots are taken just before that
		/// test and Dispose can put the statics back.
		/// </summary>
		readonly int floors = mw.floor_number, element = mw.element, viewFloor = mw.view_floor, viewMode = mw.view_mode, viewSize = mw.view_size;
		readonly double module = mw.module;
		/// <summary>
		/// The arrays are cloned because Dispose copies the saved values back into the same array
		/// objects, which loading a model writes in place.
		/// </summary>
		readonly double[] levels = (double[])mw.w_floor.Clone(), weights = (double[])mw.w_weight.Clone();
		/// <summary>
		/// Start points mw.mwInstance at the new form, as the first test asserts, so the earlier
		/// instance is kept here to restore.
		/// </summary>
		readonly mw instance = mw.mwInstance;
		/// <summary>
		/// This records whether default.ini existed before the test; if it did not, Dispose deletes
		/// the copy made at startup.
		/// </summary>
		readonly bool ini = File.Exists(Path.Combine(Dir, "default.ini"));
		mw form;

		public void Dispose()
		{
			if (form != null) form.Dispose();
			// The properties dialog is a static instance that is shown when a member is selected,
			// so it outlives the form and is disposed on its own.
			if (dialog1.dialog1ins != null) dialog1.dialog1ins.Dispose();
			// The member counters return to zero so that the next test starts from an empty model.
			mw.f_Inc = mw.w_Inc = mw.w2_Inc = mw.w3_Inc = mw.b_Inc = mw.d_Inc = mw.s_Inc = 0;
			mw.bx_N = mw.by_N = mw.bz_N = 0;
			mw.floor_number = floors; mw.element = element; mw.view_floor = viewFloor; mw.view_mode = viewMode; mw.view_size = viewSize; mw.module = module;
			mw.selected_N = 0; mw.first = true; mw.base_select = mw.module_select = true; mw.default_line = 0;
			Array.Copy(levels, mw.w_floor, levels.Length);
			Array.Copy(weights, mw.w_weight, weights.Length);
			mw.mwInstance = instance;
			if (!ini) File.Delete(Path.Combine(Dir, "default.ini")); // the constructor creates it
		}

		// Runs `action`, closing any message box it opens; returns the texts shown.
		static string[] Messages(Action action)
		{
			// This collects the texts of the message boxes in the order they are closed.
			var seen = new System.Collections.Generic.List<string>();
			// A WinForms Timer ticks on the UI thread, so it still fires while a modal message box
			// runs its own loop inside action, and the handler can close the box.
			var t = new Timer { Interval = 100 };
			t.Tick += (s, e) =>
			{
				// ToList copies the open forms first, because closing one changes
				// Application.OpenForms during the loop. Boxes are matched by type name and their
				// text is read from a private field, so this depends on the WinForms
				// implementation in use.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
				{
					seen.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
					f.Close();
				}
			};
			t.Start();
			// The timer stops even when action throws, so no later test is left with boxes being
			// closed by it.
			try { action(); } finally { t.Stop(); }
			return seen.ToArray();
		}

		// Writes files beside the runner for the duration of `action`, then puts the old ones back.
		static void With(string[] names, string[] texts, Action action)
		{
			// Old contents are kept as bytes so they come back exactly; null marks a file that did
			// not exist.
			var old = names.Select(n => File.Exists(Path.Combine(Dir, n)) ? File.ReadAllBytes(Path.Combine(Dir, n)) : null).ToArray();
			try
			{
				for (int i = 0; i < names.Length; i++)
				{
					// A null text means the file must be absent while action runs, as in the
					// missing parm.csv test.
					if (texts[i] == null) File.Delete(Path.Combine(Dir, names[i]));
					else File.WriteAllText(Path.Combine(Dir, names[i]), texts[i]);
				}
				action();
			}
			finally
			{
				// Because the restore runs in finally, a failed assertion inside action still puts
				// the runner's files back, and a file that had not existed is deleted again.
				for (int i = 0; i < names.Length; i++)
				{
					if (old[i] == null) File.Delete(Path.Combine(Dir, names[i]));
					else File.WriteAllBytes(Path.Combine(Dir, names[i]), old[i]);
				}
			}
		}

		// The program's start: constructor (default.ini), then Show raises Load (parm.csv).
		string[] Start()
		{
			// This count from default.ini is zeroed before each construction, because
			// CommentLineAboveEachDefaultIniLineIsSkipped checks its value afterwards.
			mw.default_line = 0;
			// DoEvents runs the pending messages while the timer is still active, so every message
			// shown during startup is collected.
			return Messages(() => { form = new mw(); form.Show(); Application.DoEvents(); });
		}

		/// <summary>
		/// This reads a private instance field of the current form by name; a misspelled name gives
		/// a null FieldInfo and the call throws.
		/// </summary>
		T Get<T>(string name) => (T)typeof(mw).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

		// A left click on the drawing at model point (a, b) of the view shown, moved by (dx, dy) pixels.
		void Click(double a, double b, int dx = 0, int dy = 0)
		{
			// Screen y grows downward, so b is subtracted from py0. For example, with view_size
			// 100, the point (1.82, 0) lands 182 px right of px0 on the py0 row.
			var e = new MouseEventArgs(MouseButtons.Left, 1, mw.px0 + (int)(a * mw.view_size) + dx, mw.py0 - (int)(b * mw.view_size) + dy, 0);
			// The handler is called directly with a null sender, so no real mouse event or hit
			// testing is involved.
			typeof(mw).GetMethod("pictureBox1_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, e });
		}

		void Tool(string member, bool add)
		{
			// The member kind is chosen by its menu text, and then one of the two buttons switches
			// between adding and selecting.
			Get<ContextMenuStrip>("contextMenuStrip1").Items.OfType<ToolStripMenuItem>().First(i => i.Text == member).PerformClick();
			Get<Button>(add ? "button_new" : "button_select").PerformClick();
		}

		[Fact]
		public void StartReadsDefaultIniAndParmCsv()
		{
			// On the first default.ini line come Nmax, dt and div, and on the second the view
			// angles, clip distances and field of view. Each parm.csv row is keyed by its first
			// field and named by its last.
			With(new[] { "default.ini", "parm.csv" }, new[] {
				"1000,0.001,50\r\n-1,0.5,2,50,30,1,2,3\r\n",
				"101,1,0,0,0,0,0,0,柱A\r\n9525,5,1.2,3.8,4.2,0,0.01,0.06,0.12,0.3,0.02,壁B\r\n" }, () =>
			{
				Assert.Empty(Start());
				Assert.Equal(1000, mw.Nmax);
				Assert.Equal(0.001, mw.dt);
				Assert.Equal(50, mw.div);
				Assert.Equal(new[] { -1, 0.5, 2, 50, 30 }, new[] { func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov });
				Assert.Equal("柱A", mw.parm_name[101]);
				Assert.Equal("壁B", mw.parm_name[9525]);
				Assert.Same(form, mw.mwInstance);
				Assert.Equal(new[] { "1F", "2F", "RF" }, Get<ComboBox>("comboBox2").Items.Cast<string>().Take(3));
			});
		}

		[Fact]
		public void CommentLineAboveEachDefaultIniLineIsSkipped()
		{
			// The comment lines are skipped, so the nine view values still reach their fields, and
			// the ninth sets mw.feq to 0.5.
			With(new[] { "default.ini" }, new[] { "# Nmax,dt,div\r\n3000,0.002,20\r\n# view\r\n-2,0.1,1,10,45,0,0,1,0.5\r\n" }, () =>
			{
				Assert.Empty(Start());
				Assert.Equal(2, mw.default_line);
				Assert.Equal(3000, mw.Nmax);
				Assert.Equal(20, mw.div);
				Assert.Equal(45, func.fov);
				Assert.Equal(0.5, mw.feq);
			});
			// A third data line that follows a comment is kept as raw text in mw.default3.
			With(new[] { "default.ini" }, new[] { "3000,0.002,20\r\n-2,0.1,1,10,45,0,0,1\r\n# wind\r\n1,2\r\n" }, () =>
			{
				Assert.Empty(Start());
				Assert.Equal("1,2", mw.default3);
			});
			// Startup reports the bad line in a message box instead of throwing, and that single
			// message is all the test expects.
			With(new[] { "default.ini" }, new[] { "3000,0.002,20\r\n\r\n-2,0.1,1,10,45,0,0,1\r\n" }, () =>
				Assert.Equal(new[] { "File Read Error Line:2" }, Start()));   // the blank line is read as the second line
		}

		[Fact]
		public void MissingParmCsvShowsMessageAndWindowStillOpens()
		{
			With(new[] { "parm.csv" }, new string[] { null }, () =>
			{
				var shown = Start();
				Assert.Single(shown);
				Assert.StartsWith("起動したフォルダにparm.csvがみつかりません", shown[0]);
				Assert.True(form.Visible);
			});
		}

		[Fact]
		public void OpenedModelIsEditedByClicks()
		{
			Start();
			form.open_model(Path.Combine(Dir, "sample.txt"));
			Assert.Equal(2, mw.floor_number);
			Assert.Equal(20, mw.f_Inc);
			// The rows at indices w_Inc and b_Inc are the last wall and brace read, and both are
			// flagged as existing.
			Assert.True(mw.f_exist[20] && mw.w_exist[mw.w_Inc] && mw.b_exist[mw.b_Inc]);
			Assert.Equal(3, mw.bx_N);

			Tool("横架材", true);
			Assert.Equal(Generic.elem.beam, mw.element);
			Click(0, 1.82);           // on the module grid: start
			// The offset of 6 px right and 4 px up stays inside the snap distance, so the end is
			// stored exactly at (1.82, 1.82).
			Click(1.82, 1.82, 6, -4); // near the crossing of base line x = 1.82 and the grid: end
			Assert.Equal(21, mw.f_Inc);
			Assert.Equal(new[] { 0, 1.82, 0, 1.82, 1.82, 0 }, new[] { mw.f_x1[21], mw.f_y1[21], mw.f_z1[21], mw.f_x2[21], mw.f_y2[21], mw.f_z2[21] });
			Assert.Equal(1, mw.f_ele[21]);
			Assert.Equal(mw.last_s_ParmID, mw.f_ParmID[21]); // the lowest level takes the sill defaults
			Assert.Equal(21, mw.selected_N);

			// In an elevation view the second coordinate of a click is height, so clicks at 2.8
			// draw a horizontal member at that level.
			Get<ComboBox>("comboBox1").SelectedIndex = 1; // frame at y = 0
			Click(0, 2.8);
			Click(1.82, 2.8);
			Assert.Equal(new[] { 22, 1 }, new[] { mw.f_Inc, mw.f_ele[22] });   // a beam, as in plan view
		}

		[Fact]
		public void ModelFileRowsTakeTheirOwnEndOrderAndAreasFollowedByASectionStay()
		{
			Start();
			// weight.detail is static and is set when an [area] section is read, so it is saved
			// here and restored in finally.
			bool areas = weight.detail;
			string f = Path.GetTempFileName();
			try
			{
				// The frame row gives its upper end first (z 2.8 before 0). The reader therefore
				// swaps the ends along with the element numbers 0 and 1 and the ParmIDs 201 and
				// 202, which gives e1 1, e2 0, SParmID1 202 and SParmID2 201. The wall3 row is
				// swapped the same way. The [brace],0 header after [area] must not clear detail.
				File.WriteAllText(f, "m,1,0.91\r\n0,2.8\r\n0,100\r\n[frame],1\r\n2,0,0,2.8,0,0,0,0,1,0.105,0.105,101,201,202\r\n" +
					"[wall3],1\r\n1.82,0,2.8,0,0,0,525\r\n[area],1\r\n0,0,2.7,3.7,2.8,2.9,100\r\n[brace],0\r\n");
				for (int n = 0; n < 2; n++)   // a second read of the same file gives the same
				{
					form.open_model(f);
					Assert.Equal(new double[] { 0, 2.8, 1, 0, 202, 201 }, new double[] { mw.f_z1[1], mw.f_z2[1], mw.f_e1[1], mw.f_e2[1], mw.f_SParmID1[1], mw.f_SParmID2[1] });
					Assert.Equal(new[] { 0, 0, 1.82, 2.8 }, new[] { mw.w3_x1[1], mw.w3_z1[1], mw.w3_x2[1], mw.w3_z2[1] });
					Assert.True(weight.detail);
				}
			}
			finally { File.Delete(f); weight.detail = areas; }
		}

		[Fact]
		public void ClickOffTheGridAndZeroLengthAddNothing()
		{
			Start();
			// Turning base_select off leaves only the module grid for snapping.
			mw.base_select = false;
			Tool("横架材", true);
			Click(0, 0, 11, 0); // a module line snaps from 10 px before it to 5 px after it
			Assert.False(Get<bool>("mouse_selected"));
			Click(0.91, 0.91);
			Click(0.91, 0.91, 3, 3); // the same point again
			Assert.Equal(0, mw.f_Inc);
			Assert.True(Get<bool>("mouse_selected")); // still waiting for the other end
			// A click 2 px left of x = 1.82 is inside the snap band, so the end is stored as 1.82,
			// checked to nine decimal places.
			Click(1.82, 0.91, -2, 0);
			Assert.Equal(1, mw.f_Inc);
			Assert.Equal(1.82, mw.f_x2[1], 9);
		}

		[Fact]
		public void ColumnOnRoofLevelIsRefused()
		{
			Start();
			Tool("柱", true);
			// Choosing RF sets view_floor to floor_number, the top level.
			Get<ComboBox>("comboBox2").SelectedItem = "RF";
			Assert.Equal(mw.floor_number, mw.view_floor);
			Assert.Equal(new[] { "RF階に柱を追加できません" }, Messages(() => Click(0.91, 0.91)));
			Assert.Equal(0, mw.f_Inc);
			Get<ComboBox>("comboBox2").SelectedItem = "1F";
			Click(0.91, 0.91);
			Assert.Equal(1, mw.f_Inc);
			// A column added on 1F reaches up to the next level's height, w_floor[1].
			Assert.Equal(mw.w_floor[1], mw.f_z2[1]);
		}

		[Fact]
		public void SelectingMembersFillsPropertiesDialog()
		{
			Start();
			form.open_model(Path.Combine(Dir, "sample.txt"));
			Tool("柱", false);
			Get<ComboBox>("comboBox2").SelectedItem = "2F";
			Click(3.64, 0, 10, -10);
			Assert.Equal(6, mw.selected_N); // the 2F column there, not the 1F one ending at 2F
			Assert.Equal("柱", dialog1.dialog1ins.nameText);
			Assert.Equal("5.6", dialog1.dialog1ins.j2_zText);
			Assert.True(dialog1.dialog1ins.Visible);

			Tool("横架材", false);
			Click(1, 0, 0, 15);
			Assert.Equal(13, mw.selected_N);
			Click(1, 0, 0, 25); // outside the 20 px band
			Assert.Equal(0, mw.selected_N);

			Get<ComboBox>("comboBox1").SelectedIndex = 1; // frame at y = 0
			Assert.Equal(0, Get<double>("view_y"));
			Tool("筋かい", false);
			Click(2.5, 1.4);
			Assert.Equal(1, mw.selected_N);
			Assert.Equal("筋かい", dialog1.dialog1ins.nameText);
			Assert.False(dialog1.dialog1ins.bVisible);
		}

		[Fact]
		public void OpenedModelAndItsEditsReachTheAnalysisModel()
		{
			Start();
			form.open_model(Path.Combine(Dir, "sample.txt"));
			// Every file the export writes is made absent for the test and restored afterwards, so
			// the runner's folder ends up unchanged.
			var made = new[] { "frame1.csv", "wall1.csv", "wall2.csv", "wall3.csv", "brace1.csv", "damper1.csv", "weight.csv", "test.mod" };
			With(made, new string[made.Length], () =>
			{
				Func<string[]> build = () =>
				{
					// Make_model is shown and its first button pressed, which writes test.mod; the
					// file is then read back as lines.
					using (var m = new Make_model()) { m.Show(); m.Controls.OfType<Button>().First().PerformClick(); }
					return File.ReadAllLines(Path.Combine(Dir, "test.mod"));
				};
				// the layout result.cs reads: counts, 39-field node lines, 76-field spring lines
				var before = build();
				// The header holds the node count, 68 for sample.txt, followed by the spring
				// count; a UTF-8 byte order mark is trimmed first.
				Assert.Equal(new[] { "68", mw.SprInc.ToString() }, before[0].TrimStart('\uFEFF').Split(',').Take(2));
				// The file has one header line, one line for each node and one for each spring.
				Assert.Equal(1 + 68 + mw.SprInc, before.Length);
				Assert.All(before.Skip(1).Take(68).Select(l => l.Split(',')), n =>
				{
					Assert.Equal(39, n.Length);
					Assert.Equal(n.Skip(2).Take(3), n.Skip(29).Take(3));   // initial coordinates are the node's own
				});
				Assert.All(before.Skip(69), l => Assert.Equal(76, l.Split(',').Length));
				int springs = mw.SprInc;

				Tool("柱", true);
				Click(1.82, 0);
				var after = build();
				Assert.Equal(74, mw.EleInc);   // the column's two ends and the joints it makes on the beams
				Assert.True(mw.SprInc > springs);
				// A node at the new column's top, (1.82, 0, 2.8), now appears among the node
				// lines.
				Assert.Contains(after.Skip(1).Take(74), l => l.Split(',').Skip(2).Take(3).SequenceEqual(new[] { "1.82", "0", "2.8" }));
			});
		}

		[Fact]
		public void PropertiesWindowWritesChangesBackToTheSelectedBeam()
		{
			Start();
			form.open_model(Path.Combine(Dir, "sample.txt"));
			Tool("横架材", false);
			Click(1, 0, 0, 15);
			// The click 15 px below the y = 0 line selects member 9 in this model.
			Assert.Equal(9, mw.selected_N);
			var d = dialog1.dialog1ins;
			Func<string, object> field = n => typeof(dialog1).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
			// raise calls a control's protected On method by reflection, which runs the dialog's
			// handlers the way a user action would.
			Action<Control, string, EventArgs> raise = (c, on, e) => c.GetType().GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

			var b = (TextBox)field("b");
			b.Text = "0.12";
			// Leaving the box writes its value to the selected member.
			raise(b, "OnLeave", EventArgs.Empty);
			b.Text = "x";   // not a number: left as it was
			raise(b, "OnLeave", EventArgs.Empty);
			((RadioButton)field("e1_0")).PerformClick();
			var grid = (DataGridView)field("dataGridView3");
			Assert.Equal("継手", grid.Rows[0].Cells[0].Value);
			// A double-click on the joint cell brings up the joints menu, and choosing 仕口 sets
			// that end's ParmID.
			raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 0));
			((ContextMenuStrip)field("joints")).Items.Cast<ToolStripItem>().First(i => i.Text == "仕口").PerformClick();

			// The width stays 0.12 despite the later "x"; end flag 0 comes from the radio button
			// and ParmID 301 from the joint choice.
			Assert.Equal(new[] { 0.12, 0, 1, 301 }, new double[] { mw.f_b[9], mw.f_e1[9], mw.f_e2[9], mw.f_SParmID2[9] });
			Click(1, 0, 0, 25);
			Click(1, 0, 0, 15);   // selected again, the window shows the new values
			Assert.Equal("0.12", d.bText);
			Assert.True(d.e1_0Checked && d.e2_1Checked);
			Assert.Equal("仕口", grid.Rows[0].Cells[0].Value);
		}

		[Fact]
		public void VersionBoxOpensAgainAfterClose()
		{
			Start();
			var open = typeof(mw).GetMethod("menuItem2_Click", BindingFlags.NonPublic | BindingFlags.Instance);
			// The menu handler reuses this one version object, so after Close it must still be
			// showable.
			var box = Get<version>("version");
			open.Invoke(form, new object[] { null, EventArgs.Empty });
			box.Close();
			Assert.False(box.Visible);
			open.Invoke(form, new object[] { null, EventArgs.Empty });
			Assert.True(box.Visible);
		}
	}
}
