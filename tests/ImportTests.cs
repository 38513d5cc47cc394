/*
 * Runs the CAD import and the plan input routines against real files and the main form's static
 * arrays. The first two tests set a CAD file name and show the main form, which opens the import
 * form; the files the import writes are then checked. The other tests call input's wall, brace,
 * weight and edge routines directly on small hand-built node sets. Answer closes any message box a
 * step shows and returns its text. Each test instance saves parm.csv and the model counts when it
 * is created, and Dispose restores them and deletes the written files.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace wallstat1.Tests
{
	public class ImportTests : IDisposable
	{
		/// <summary>
		/// These are the files the import writes; Dispose deletes each one so no test reads another
		/// test's output.
		/// </summary>
		static readonly string[] made = { "frame1.csv", "wall1.csv", "wall2.csv", "brace1.csv", "test.mod", "weight.csv" };
		/// <summary>
		/// The import appends new ids to parm.csv, so its text is kept here to be written back.
		/// </summary>
		readonly string parm = File.ReadAllText("parm.csv");
		readonly DateTime parmTime = File.GetLastWriteTimeUtc("parm.csv");   // kept so that the build still refreshes the copy
		readonly bool areas = weight.detail;
		readonly int floors = mw.floor_number, fInc = mw.f_Inc, wInc = mw.w_Inc, w2Inc = mw.w2_Inc, bInc = mw.b_Inc;
		readonly double[] levels = (double[])mw.w_floor.Clone(), weights = (double[])mw.w_weight.Clone();

		public void Dispose()
		{
			File.WriteAllText("parm.csv", parm);
			File.SetLastWriteTimeUtc("parm.csv", parmTime);
			foreach (string f in made) File.Delete(f);
			mw.CEDXM_filename = ""; CEDXM.connect_N = 0; mw.EleInc = mw.SprInc = 0; weight.detail = areas;
			mw.floor_number = floors; mw.f_Inc = fInc; mw.w_Inc = wInc; mw.w2_Inc = w2Inc; mw.b_Inc = bInc;
			Array.Copy(levels, mw.w_floor, levels.Length); Array.Copy(weights, mw.w_weight, weights.Length);
		}

		// Closes the message box that opens during `action` and returns its text.
		static string Answer(Action action)
		{
			string seen = null;
			var t = new Timer { Interval = 200 };
			t.Tick += (s, e) =>
			{
				// Every message box found in one tick is closed, but the timer then stops, so
				// boxes that open later stay open.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
				{
					t.Stop();
					seen = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					f.Close();
				}
			};
			t.Start();
			try { action(); } finally { t.Stop(); }
			return seen;
		}

		static void Click(Form form, string text) => form.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();

		// The import's hardware table with one row, HD-15.
		static void HardwareTable()
		{
			// With connect_N = 1, index 1 is the only row of the table.
			CEDXM.connect_N = 1; CEDXM.connect_ID[1] = "HD-15"; CEDXM.connect_Name[1] = "HD";
			CEDXM.connect_Py[1] = 10; CEDXM.connect_Dy[1] = 2; CEDXM.connect_Pmax[1] = 15; CEDXM.connect_Dmax[1] = 7; CEDXM.connect_Pu[1] = 16; CEDXM.connect_Du[1] = 17;
		}

		[Fact]
		public void StartingWithCadFileImportsItIntoThePlan()
		{
			// The name is set before mw is built, because showing mw is what opens the import form
			// that Single expects.
			mw.CEDXM_filename = "sample_cedxm.xml";
			HardwareTable();
			using (var main = new mw())
			{
				main.Show();
				var import = Application.OpenForms.OfType<CEDXM>().Single();
				// The import form is disposed here because a lingering one would make Single throw
				// in the next import test.
				Click(import, "読込");
				import.Dispose();
			}
			var frame = File.ReadAllLines("frame1.csv");
			Assert.Equal(20, frame.Length);
			Assert.Equal("2,0,0,0,0,0,2.9,0,0,0.105,0.105,101,20001,201", frame[0].TrimStart('\uFEFF'));   // bottom hardware from the table
			Assert.Equal("1,0,0,2.9,3.64,0,2.9,0,0,0.105,0.21,102,201,201", frame[12]);
			Assert.Equal("0,0,0,3.64,0,2.9,5501", File.ReadAllText("wall1.csv").Trim('\uFEFF', '\r', '\n'));   // storey 1, ends ordered
			Assert.Equal("0,0,0,0,3.64,2.9,602", File.ReadAllText("brace1.csv").Trim('\uFEFF', '\r', '\n'));  // lower end first
			// Skipping as many lines as the saved text had line breaks leaves only the appended
			// rows: the hardware id, then the wall id.
			var added = File.ReadAllLines("parm.csv").Skip(parm.Split('\n').Length - 1).Select(l => l.Split(',')[0]);
			Assert.Equal(new[] { "20001", "5501" }, added);
			Assert.Equal(2, mw.floor_number);
			// The 20 frame members match the 20 lines of frame1.csv, and f_exist[21] being false
			// shows that no extra member was marked.
			Assert.Equal(new[] { 20, 1, 1 }, new[] { mw.f_Inc, mw.w_Inc, mw.b_Inc });
			Assert.True(mw.f_exist[20] && mw.w_exist[1] && mw.b_exist[1] && !mw.f_exist[21]);
		}

		[Fact]
		public void CadImportStartedFromAnotherFolderGivesUnknownBeamHardwareTheBeamEndDefault()
		{
			string cwd = Environment.CurrentDirectory, other = Path.Combine(Path.GetTempPath(), "wimport_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(other);
			mw.CEDXM_filename = Path.Combine(other, "cad.xml");
			// The hardware element goes right after this end point, giving that beam end the code
			// XX-1, which is not in the one-row table.
			const string end = "<終端3D 点=\"3640,0,2900\"><形状><コード>1</コード></形状>";   // the 2F beam on y = 0
			File.WriteAllText(mw.CEDXM_filename, File.ReadAllText("sample_cedxm.xml").Replace(end, end + "<CEDXM金物><CEDXM金物メーカー毎の金物製品コード>XX-1</CEDXM金物メーカー毎の金物製品コード></CEDXM金物>"));
			HardwareTable();
			// This static default is saved here and restored in the finally, since the test
			// changes it.
			int beamEnd = mw.last_f_SParmID2;
			Environment.CurrentDirectory = other;
			try
			{
				using (var main = new mw())
				{
					// A null result means the unknown code raised no message.
					Assert.Null(Answer(() =>
					{
						main.Show();
						// This is set after Show and before 読込, so 202 is the value in force when
						// the import runs.
						mw.last_f_SParmID2 = 202;
						var import = Application.OpenForms.OfType<CEDXM>().Single();
						Click(import, "読込");
						import.Dispose();
					}));
				}
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
				mw.last_f_SParmID2 = beamEnd;
				Directory.Delete(other, true);
			}
			// The end of the y = 0 beam that carries XX-1 now holds 202, the default set above.
			Assert.EndsWith(",102,201,202", File.ReadAllLines("frame1.csv")[12]);
		}

		[Fact]
		public void WallAndBraceEndsTakeTheNodesNearTheirCorners()
		{
			input.init_array(10, 10);
			double[,] n = { { 0, 0, 0 }, { 3.64, 0, 2.9 }, { 0, 0, 0.1 }, { 3.64, 0, 2.8 }, { 3.64, 0, 0.1 }, { 0, 0, 2.8 }, { 0, 0, 0.25 } };
			// Nodes 1 and 2 are the wall's exact corners, 3 and 5 lie 0.1 above the bottom, 4 and
			// 6 lie 0.1 below the top, and 7 lies 0.25 above the bottom.
			for (int i = 0; i < 7; i++) { mw.x[i + 1] = n[i, 0]; mw.y[i + 1] = n[i, 1]; mw.z[i + 1] = n[i, 2]; }
			mw.EleInc = 7; mw.SprInc = 0;
			string f = Path.GetTempFileName();
			try
			{
				// The same line serves as both the wall file and the brace file.
				File.WriteAllText(f, "0,0,0,3.64,0,2.9,525\r\n");
				input.wall(f);   // node 7 lies 0.25 above the bottom: too far
				input.brace(f);
			}
			finally { File.Delete(f); }
			Assert.Equal(6, mw.SprInc);
			int[,] ends = { { 3, 5 }, { 4, 6 }, { 3, 4 }, { 5, 6 }, { 3, 4 }, { 1, 2 } };  // bottom, top, two diagonals; brace near and exact
			for (int s = 1; s <= 6; s++) Assert.Equal(new[] { ends[s - 1, 0], ends[s - 1, 1] }, new[] { mw.S_i[s], mw.S_j[s] });
			// Type 5 marks the four wall springs; 6 and 7 mark the near and exact brace springs.
			Assert.Equal(new[] { 5, 5, 5, 5, 6, 7 }, mw.typ.Skip(1).Take(6));
			Assert.Equal(625, mw.ParmID[6]);   // the exact pair takes ParmID + 100
		}

		[Fact]
		public void SlopedWallWithoutTypeFieldPairsTheDefaultCorners()
		{
			input.init_array(10, 10);
			// The wall spans the box from (0,0,0) to (1,1,1), and nodes 3 to 6 sit at its other
			// corners.
			double[,] n = { { 0, 0, 0 }, { 1, 1, 1 }, { 1, 1, 0 }, { 0, 0, 1 }, { 1, 0, 0 }, { 0, 1, 1 } };
			for (int i = 0; i < 6; i++) { mw.x[i + 1] = n[i, 0]; mw.y[i + 1] = n[i, 1]; mw.z[i + 1] = n[i, 2]; }
			mw.EleInc = 6; mw.SprInc = 0;
			string f = Path.GetTempFileName();
			try
			{
				// The first line has an eighth field, 2; the second has none, so each line pairs a
				// different diagonal.
				File.WriteAllText(f, "0,0,0,1,1,1,525,2\r\n0,0,0,1,1,1,525\r\n");
				input.wall(f);
			}
			finally { File.Delete(f); }
			Assert.Equal(new[] { 5, 6 }, new[] { mw.S_i[2], mw.S_j[2] });   // type 2: (x2,y1,z1) to (x1,y2,z2)
			Assert.Equal(new[] { 3, 4 }, new[] { mw.S_i[4], mw.S_j[4] });   // no type: (x2,y2,z1) to (x1,y1,z2)
		}

		[Fact]
		public void FloorWeightsSpreadOverTheNodesOfEachFloorBand()
		{
			input.init_array(10, 10);
			double[] z = { 0, 0, 1.5, 3, 3, 6, 6.1 };
			for (int i = 0; i < z.Length; i++) mw.z[i + 1] = z[i];
			mw.EleInc = z.Length;
			string f = Path.GetTempFileName();
			try
			{
				File.WriteAllText(f, "2\r\n0,3,6\r\n30,60,90");
				input.add_weight(f);
			}
			finally { File.Delete(f); }
			// The bands split at the midpoints 1.5 and 4.5: 30 goes over nodes 1 and 2, 60 over
			// nodes 3 to 5, and 90 over nodes 6 and 7.
			Assert.Equal(new[] { 15.0, 15, 20, 20, 20, 45, 45 }, mw.mg.Skip(1).Take(7));   // 1.5, the midpoint, belongs to the floor above
			Assert.Equal(2, mw.floor_number);
			mw.z[8] = 4.5; mw.EleInc = 8;   // and so does 4.5, the top midpoint
			try
			{
				File.WriteAllText(f, "2\r\n0,3,6\r\n30,60,90");
				input.add_weight(f);
			}
			finally { File.Delete(f); }
			// Node 8 joins the top band, so 90 splits three ways, and the values replace the first
			// run's rather than adding to them.
			Assert.Equal(new[] { 30.0, 30, 30 }, new[] { mw.mg[6], mw.mg[7], mw.mg[8] });
		}

		[Fact]
		public void EdgeFlagsExactlyOneEndWhereMembersMeet()
		{
			input.init_array(10, 10);
			double[,] n = { { 0, 0 }, { 1, 0 }, { 1, 0 }, { 2, 0 }, { 1, 0 }, { 1, 1 }, { 2, 0 }, { 2, 1 } };
			for (int i = 0; i < 8; i++) { mw.x[i + 1] = n[i, 0]; mw.y[i + 1] = n[i, 1]; }
			// Springs join nodes 1–2, 3–4, 5–6 and 7–8; the ends of springs 1, 2 and 3 meet at (1,
			// 0), and the ends of 2 and 4 meet at (2, 0).
			for (int s = 1; s <= 4; s++) { mw.S_i[s] = 2 * s - 1; mw.S_j[s] = 2 * s; }
			mw.EleInc = 8; mw.SprInc = 4;
			mw.p2[2] = 1; mw.p1[4] = 1;   // two flags at (2,0)
			input.edge();
			// At (1, 0) the flag goes to spring 3's first end, at (2, 0) to spring 4's, and the
			// p2[2] flag set above is cleared.
			Assert.Equal(new[] { 0, 0, 1, 1 }, mw.p1.Skip(1).Take(4));   // the last member at each point
			Assert.Equal(new[] { 0, 0, 0, 0 }, mw.p2.Skip(1).Take(4));
		}
	}
}
