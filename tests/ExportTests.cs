/*
 * Drives the CAD export form and the wall capacity calculation through the main form's static
 * model arrays. Each test fills those arrays with Storeys, Frame and Wall, runs the form or the
 * method, and checks the written XML or the computed values. WithDialog answers the dialog a step
 * opens by polling the open forms from a timer. Fields read when xUnit builds each test instance
 * hold the counts and levels that Dispose puts back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace wallstat1.Tests
{
	public class ExportTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance per test, so these are read just before each test; Storeys
		/// zeroes every count, and Dispose restores these values afterwards.
		/// </summary>
		readonly int floors = mw.floor_number, fInc = mw.f_Inc, wInc = mw.w_Inc, w2Inc = mw.w2_Inc, w3Inc = mw.w3_Inc, bInc = mw.b_Inc, dInc = mw.d_Inc, multiN = mw.Multi_N;
		readonly double[] levels = (double[])mw.w_floor.Clone();

		public void Dispose()
		{
			// Exist flags are cleared rather than restored, for indices 1 to 10, which covers
			// every wall and brace index these tests set.
			for (int i = 1; i <= 10; i++) { mw.w_exist[i] = false; mw.w2_exist[i] = false; mw.b_exist[i] = false; }
			mw.floor_number = floors; mw.f_Inc = fInc; mw.w_Inc = wInc; mw.w2_Inc = w2Inc; mw.w3_Inc = w3Inc; mw.b_Inc = bInc; mw.d_Inc = dInc; mw.Multi_N = multiN;
			Array.Copy(levels, mw.w_floor, levels.Length);
		}

		// Answers the first dialog that opens during `action` (a file dialog or a message box).
		static string WithDialog(Action action, string saveAs)
		{
			// Stays null unless a message box was closed, so a null result means no message was
			// shown.
			string seen = null;
			// A Forms timer ticks on this thread whenever messages are pumped, including inside
			// the loop a modal dialog runs during action.
			var t = new Timer { Interval = 200 };
			t.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						// The timer stops at the first dialog it handles, so only one dialog is
						// answered per call.
						t.Stop();
						seen = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
						f.Close();
					}
					else if (f.GetType().Name == "DialogForm")
					{
						t.Stop();
						// The file name box is taken as the combo box whose top is closest to this
						// label's top.
						var name = f.Controls.OfType<Label>().First(l => l.Text == "File name:");
						f.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - name.Top)).First().Text = saveAs;
						f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
					}
				}
			};
			t.Start();
			// If action opens no dialog, the finally still stops the timer so it cannot fire
			// during a later call.
			try { action(); } finally { t.Stop(); }
			return seen;
		}

		static void Storeys(params double[] z)
		{
			mw.floor_number = z.Length - 1;
			for (int i = 0; i < z.Length; i++) mw.w_floor[i] = z[i];
			mw.f_Inc = mw.w_Inc = mw.w2_Inc = mw.w3_Inc = mw.b_Inc = mw.d_Inc = 0;
		}

		static void Frame(double x1, double y1, double z1, double x2, double y2, double z2, double h, int id)
		{
			// The count is incremented before use, so indices start at 1 after Storeys; only the
			// depth h varies between members.
			int i = ++mw.f_Inc;
			mw.f_x1[i] = x1; mw.f_y1[i] = y1; mw.f_z1[i] = z1; mw.f_x2[i] = x2; mw.f_y2[i] = y2; mw.f_z2[i] = z2;
			mw.f_b[i] = 0.105; mw.f_h[i] = h; mw.f_ParmID[i] = id;
		}

		static void Wall(bool second, double x1, double y1, double z1, double x2, double y2, double z2, int id)
		{
			int i = second ? ++mw.w2_Inc : ++mw.w_Inc;
			var a = second ? new[] { mw.w2_x1, mw.w2_y1, mw.w2_z1, mw.w2_x2, mw.w2_y2, mw.w2_z2 } : new[] { mw.w_x1, mw.w_y1, mw.w_z1, mw.w_x2, mw.w_y2, mw.w_z2 };
			a[0][i] = x1; a[1][i] = y1; a[2][i] = z1; a[3][i] = x2; a[4][i] = y2; a[5][i] = z2;
			(second ? mw.w2_ParmID : mw.w_ParmID)[i] = id;
			(second ? mw.w2_exist : mw.w_exist)[i] = true;
		}

		[Fact]
		public void MenuExportWritesXmlTheCadImportReads()
		{
			// A bearing-wall id and its multiplier from the shipped definition file, which the form reads on load.
			var row = File.ReadAllLines("壁倍率定義.csv")[0].Split(',');
			// The first row's id is used so the exported wall is sure to have a multiplier in the
			// definition file.
			int wallId = int.Parse(row[0]);
			Storeys(0, 2.8);
			Frame(0, 0, 0, 0, 0, 2.8, 0.105, 101);
			Frame(3.64, 0, 0, 3.64, 0, 2.8, 0.105, 101);
			Frame(0, 1.82, 0, 0, 1.82, 2.8, 0.105, 101);
			// This beam is 0.105 deep and the one at 2.8 is 0.24, which sets the column tops
			// asserted below.
			Frame(0, 0, 0, 3.64, 0, 0, 0.105, 102);
			Frame(0, 0, 2.8, 4.55, 0, 2.8, 0.24, 102); // its far end is the only one at x = 4.55
			Wall(false, 0, 0, 0, 3.64, 0, 2.8, wallId);
			Wall(false, 0, 0, 0, 0, 1.82, 2.8, 99999); // no multiplier: left out
			mw.b_Inc = 1; mw.b_exist[1] = true; mw.b_ParmID[1] = 602;
			mw.b_x1[1] = 0; mw.b_y1[1] = 0; mw.b_z1[1] = 0; mw.b_x2[1] = 3.64; mw.b_y2[1] = 0; mw.b_z2[1] = 2.8;
			string path = Path.Combine(Path.GetTempPath(), "wexport_" + Guid.NewGuid().ToString("N") + ".xml"), defs = Path.ChangeExtension(path, ".csv");
			var form = new CEDXM_out();
			try
			{
				// Any file dialog is given path, and a message box would make the result non-null
				// and fail the test.
				Assert.Null(WithDialog(form.Show, path));
				var out_ = form.Controls.OfType<Button>().First(b => b.Text == "出力");
				Assert.Null(WithDialog(out_.PerformClick, path));
				var xml = new XmlDocument();
				xml.Load(path); // as input.xmlflm/xmlwall/xmlbrace do
				string[] V(string xp) => xml.SelectNodes("//CADIF/" + xp).Cast<XmlNode>().Select(n => n.InnerXml).ToArray();
				Assert.Equal("2", ((XmlElement)xml.SelectSingleNode("//CADIF/物件情報/構造基準レベル")).GetAttribute("階数"));
				// Levels are written in millimetres, 600 above the model's: 0 becomes 600.000 and
				// 2.8 becomes 3400.000.
				Assert.Equal(new[] { "600.000", "3400.000" }, V("物件情報/構造基準レベル/レベル"));
				Assert.Equal(new[] { "0", "3640", "4550" }, V("入力点情報/通り芯/X番付/座標"));
				Assert.Equal(new[] { "0", "1820" }, V("入力点情報/通り芯/Y番付/座標"));
				// The columns at y = 0 sit under the 0.24 beam, so 3400 - 240 = 3160; the column
				// at y = 1.82 keeps 3400.
				Assert.Equal(new[] { "3160", "3160", "3400" }, V("構造材情報/柱材/上端/Z")); // lowered by the beam they carry
				Assert.Equal(new[] { "1", "4" }, V("構造材情報/横架材/種類/コード"));
				Assert.Equal(new[] { "45" }, V("補助部材情報/補助部材/寸法/寸法2"));
				// Only the first wall appears, at storey 1, because id 99999 has no multiplier.
				Assert.Equal(new[] { "1" }, V("耐力要素情報/耐力壁/層"));
				Assert.Equal(new[] { double.Parse(row[1]) }, V("耐力要素情報/耐力壁/壁倍率").Select(double.Parse));
				Assert.Equal("0,0 3640,0", ((XmlElement)xml.SelectSingleNode("//CADIF/耐力要素情報/耐力壁/線分2D")).GetAttribute("始点終点"));

				// Opened again, 変更 to another definition file: its multiplier is the one written.
				File.WriteAllText(defs, wallId + ",3.5\r\n");
				// A new form is shown so that 変更 can pick defs in its file dialog before the next
				// export.
				form = new CEDXM_out();
				Assert.Null(WithDialog(form.Show, path));
				Assert.Null(WithDialog(form.Controls.OfType<Button>().First(b => b.Text == "変更").PerformClick, defs));
				// Deleting the first export means the file loaded next can only come from this
				// one.
				File.Delete(path);
				Assert.Null(WithDialog(form.Controls.OfType<Button>().First(b => b.Text == "出力").PerformClick, path));
				xml.Load(path);
				Assert.Equal("3.5", xml.SelectSingleNode("//CADIF/耐力要素情報/耐力壁/壁倍率").InnerXml);
			}
			finally
			{
				form.Dispose();
				File.Delete(path);
				File.Delete(defs);
			}
		}

		[Fact]
		public void ExportWithoutDefinitionFileShowsMessage()
		{
			// Started from another folder, the file beside the program is still found.
			string cwd = Environment.CurrentDirectory, empty = Path.Combine(Path.GetTempPath(), "wexport_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(empty);
			// Only the working directory moves; no message means the definition file beside the
			// program was still found.
			Environment.CurrentDirectory = empty;
			var form = new CEDXM_out();
			try
			{
				Assert.Null(WithDialog(form.Show, null));
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
				form.Dispose();
				Directory.Delete(empty);
			}
			string defs = Path.Combine(Application.StartupPath, "壁倍率定義.csv");
			// Renaming the file hides it, and the finally renames it back so later tests still
			// find it.
			File.Move(defs, defs + ".off");
			form = new CEDXM_out();
			try
			{
				Assert.Equal("起動したフォルダに耐力壁定義ﾌｧｲﾙがみつかりません", WithDialog(form.Show, null));
				// The message does not close the form: it is still visible after the box is
				// dismissed.
				Assert.True(form.Visible);
			}
			finally
			{
				File.Move(defs + ".off", defs);
				form.Dispose();
			}
		}

		[Fact]
		public void WallCapacityGivesCentroidStiffnessCentreAndEccentricity()
		{
			string defs = Path.GetTempFileName();
			// Id 9001 has multiplier 2 and 9002 has 1; 9999 is absent.
			File.WriteAllText(defs, "9001,2\r\n9002,1");
			Storeys(0, 2.8);
			Wall(false, 0, 0, 2.8, 4, 3, 2.8, 301);      // floor 12 at (2, 1.5)
			Wall(true, 0, 0, 2.8, 4, 3, 2.8, 301);       // the same floor again: counted once
			Wall(true, 4, 0, 2.8, 6, 2, 2.8, 301);       // floor 4 at (5, 1)
			Wall(false, 0, 0, 0, 4, 0, 2.8, 9001);       // x: 4 * 2 at y = 0
			Wall(false, 0, 3, 0, 4, 3, 2.8, 9002);       // x: 4 at y = 3
			Wall(false, 0, 0, 0, 0, 3, 2.8, 9002);       // y: 3 at x = 0
			Wall(false, 4, 0, 0, 4, 3, 2.8, 9002);       // y: 3 at x = 4
			Wall(false, 6, 0, 0, 6, 2, 2.8, 9999);       // no multiplier: no stiffness
			try
			{
				mw.wall_capacity(defs);
			}
			finally { File.Delete(defs); }
			// Floor areas 4 × 3 = 12 at (2, 1.5) and 2 × 2 = 4 at (5, 1) give 16, and a centroid
			// of 44 / 16 = 2.75 by 22 / 16 = 1.375.
			Assert.Equal(16, mw.SA[1], 9);
			Assert.Equal(2.75, mw.Gx[1], 9);
			Assert.Equal(1.375, mw.Gy[1], 9);
			// Stiffness is length times multiplier: y walls of 3 at x = 0 and x = 4 give Sx = 2; x
			// walls of 8 at y = 0 and 4 at y = 3 give Sy = 12 / 12 = 1.
			Assert.Equal(2, mw.Sx[1], 9);
			Assert.Equal(1, mw.Sy[1], 9);
			// KR sums stiffness times squared distance from (2, 1): 8·1 + 4·4 + 3·4 + 3·4 = 48.
			Assert.Equal(48, mw.KR[1], 9);
			// Rex is |1.375 - 1| = 0.375 over √(48 / 12) = 2, giving 0.1875; Rey is |2.75 - 2| =
			// 0.75 over √(48 / 6) = √8.
			Assert.Equal(0.1875, mw.Rex[1], 9);
			Assert.Equal(0.75 / Math.Sqrt(8), mw.Rey[1], 9);
		}
	}
}
