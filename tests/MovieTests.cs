/*
 * Loads a small stored trajectory through the result window and checks what the Movie window draws
 * and reports. The checks cover member colours, the wall panel's damage colours across the slider,
 * the ground-motion chart, the roof element ids of a second model and the drift summary read from
 * dataout files. Rendering settings are static fields of on_off and func. The field initializers
 * save them, the constructor sets the values the main window would, and Dispose restores them
 * along with the forms and temporary files. Answer feeds modal file dialogs and closes message
 * boxes from a timer, Variant writes edited copies of the trajectory, and Read turns a captured
 * frame into colours that are classed by their ratios to red.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace wallstat1.Tests
{
	// tests/data/movie.trj: a one-storey box (4 columns, 4 beams) with one wall panel on its y = 0
	// face, 5 steps. The top drifts by 0, 0.02, 0.05, 0, 0 rad; at step 5 the wall springs are broken.
	public class MovieTests : IDisposable
	{
		/// <summary>
		/// The path resolves against the current directory, so the tests expect to run three
		/// folders below the test project.
		/// </summary>
		static readonly string Data = Path.GetFullPath("../../../data/");
		readonly bool[] flags = { on_off.Surface, on_off.Line, on_off.Panel, on_off.Plastic, on_off.Smooth, on_off.Wave, on_off.JumpUp };
		readonly double d1 = on_off.d1, d2 = on_off.d2, multi2 = on_off.multi2, theta = func.thetaC, phai = func.phaiC, near = func.nearZ, far = func.farZ, fov = func.fov;
		readonly double[] cnt = (double[])func.cnt.Clone();
		/// <summary>
		/// Each form opened is kept here so Dispose can release it, including the Movie windows
		/// that result creates.
		/// </summary>
		readonly List<Form> forms = new List<Form>();
		readonly List<string> temps = new List<string>();
		readonly int models = mw.model_number;

		public MovieTests()
		{
			// What mw's constructor and default.ini set before result is opened.
			on_off.Surface = on_off.Line = on_off.Panel = on_off.Plastic = true;
			on_off.Smooth = on_off.Wave = false;
			// These thresholds decide the colour bands in the wall test: a drift of 0.02 exceeds
			// d1 = 0.00833 and 0.05 exceeds d2 = 0.03833.
			on_off.d1 = 0.00833; on_off.d2 = 0.03833; on_off.multi2 = 10;
			func.thetaC = -2.5; func.phaiC = 0.3; func.nearZ = 5; func.farZ = 100; func.fov = 40;
			func.cnt = new double[] { 0, 0, 2.8 };
		}

		public void Dispose()
		{
			foreach (Form f in forms) f.Dispose();
			foreach (string t in temps) File.Delete(t);
			// roof_N and result.now_j are static as well and would otherwise carry over into the
			// next test.
			mw.model_number = models; mw.roof_N = 0;
			on_off.Surface = flags[0]; on_off.Line = flags[1]; on_off.Panel = flags[2]; on_off.Plastic = flags[3]; on_off.Smooth = flags[4]; on_off.Wave = flags[5]; on_off.JumpUp = flags[6];
			on_off.d1 = d1; on_off.d2 = d2; on_off.multi2 = multi2; result.now_j = 0;
			func.thetaC = theta; func.phaiC = phai; func.nearZ = near; func.farZ = far; func.fov = fov; func.cnt = cnt;
		}

		static object Get(object o, string name) =>
			o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

		static void Click(object form, string handler, EventArgs e = null) =>
			form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, e ?? EventArgs.Empty });

		// Runs `action`, giving each file dialog it opens the next of `files` and closing each
		// message box; returns the messages shown.
		static List<string> Answer(Action action, params string[] files)
		{
			var said = new List<string>();
			var queue = new Queue<string>(files);
			var t = new Timer { Interval = 100 };
			t.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						said.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
						f.Close();
					}
					else if (f.GetType().Name == "DialogForm")
					{
						// The exact ComboBox type and the DropDown style pick out the editable
						// name box. Each file dialog takes the next queued path, in the order the
						// dialogs appear.
						f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = queue.Dequeue();
						f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
					}
				}
			};
			t.Start();
			try { action(); } finally { t.Stop(); }
			return said;
		}

		// A copy of movie.trj whose line n (from 0) has its fields changed by `edit`.
		string Variant(int n, Action<string[]> edit)
		{
			// Splitting on commas and joining again leaves every other field and line as it was.
			string[] lines = File.ReadAllLines(Data + "movie.trj"), fields = lines[n].Split(',');
			edit(fields);
			lines[n] = string.Join(",", fields);
			string path = Path.GetTempFileName();
			// The path is recorded before writing, so Dispose deletes it even if the write fails.
			temps.Add(path);
			File.WriteAllLines(path, lines);
			return path;
		}

		// Opens movie.trj (or `trj`) in result and shows the movie as the user does; returns the Movie.
		Movie Open(string trj = null)
		{
			var res = new result();
			forms.Add(res);
			// Loading reports the step count in one message, and this trajectory has five steps.
			Assert.Equal(new[] { "5ステップ読み込みました" }, Answer(() => Click(res, "button1_Click"), trj ?? Data + "movie.trj"));
			// This button creates the movie, which is then read back from result's private Movie
			// field.
			Click(res, "button3_Click");
			var movie = (Movie)Get(res, "Movie");
			forms.Add(movie);
			// DoEvents lets the new window paint before the test inspects it.
			Application.DoEvents();
			return movie;
		}

		/// <summary>
		/// Pixels come out row by row: index i is column i % Width of row i / Width.
		/// </summary>
		static Color[] Read(Bitmap b) =>
			Enumerable.Range(0, b.Width * b.Height).Select(i => b.GetPixel(i % b.Width, i / b.Width)).ToArray();

		// Timber colour (200,164,110) of the members, and the damage colours of the wall panel.
		static bool Wood(Color c) => c.R > 40 && c.G > 0.7 * c.R && c.G < 0.9 * c.R && c.B > 0.4 * c.R && c.B < 0.7 * c.R;
		/// <summary>
		/// Each class compares green and blue against red, so it holds under shading, and the red
		/// floor keeps near-black pixels out. The timber colour 200,164,110 has G/R 0.82 and B/R
		/// 0.55, which falls inside Wood's bounds.
		/// </summary>
		static bool Yellow(Color c) => c.R > 30 && c.G > 0.85 * c.R && c.B < 0.15 * c.R;
		static bool Orange(Color c) => c.R > 30 && c.G > 0.3 * c.R && c.G < 0.65 * c.R && c.B < 0.25 * c.R;
		static bool Red(Color c) => c.R > 30 && c.G < 0.15 * c.R && c.B < 0.15 * c.R;

		[Fact]
		public void TrajectoryOpenedInResultIsDrawnInTheMovie()
		{
			Movie movie = Open();
			string shot = Path.GetFullPath("snapshot.bmp");
			File.Delete(shot);
			// The save button writes snapshot.bmp into the current folder, where the test reads it
			// back and then deletes it.
			Click(movie, "button4_Click");   // 画像保存
			Color[] px;
			using (var b = new Bitmap(shot)) px = Read(b);
			File.Delete(shot);
			// The columns and beams in timber colour.
			Assert.True(px.Count(Wood) > 2000, "members drawn: " + px.Count(Wood));
			var glsControl = (Control)Get(movie, "glsControl1");
			int w = glsControl.Width - 1, h = glsControl.Height;   // 3 bytes a pixel: rows padded to 4
			Color[] narrow, wide;
			using (var b = Movie.CaptureBufferAsBitmap(0, 0, w, h)) narrow = Read(b);
			using (var b = Movie.CaptureBufferAsBitmap(0, 0, w + 1, h)) wide = Read(b);
			// The w-wide capture must equal the first w columns of each row of the w+1-wide one,
			// which checks that row padding is handled when width times 3 is not a multiple of 4.
			Assert.Equal(narrow, wide.Where((c, i) => i % (w + 1) < w));
		}

		[Fact]
		public void TrajectoryLongerThanTheStepArraysStopsAtTheirEnd()
		{
			string[] lines = File.ReadAllLines(Data + "movie.trj");   // 19 lines of model, then 19 a step
			string trj = Path.GetTempFileName();
			// The 19 model lines plus 1501 copies of the first step make 1501 steps, one more than
			// the step arrays hold.
			File.WriteAllLines(trj, lines.Take(19).Concat(Enumerable.Repeat(lines.Skip(19).Take(19), 1501).SelectMany(s => s)));
			var res = new result();
			forms.Add(res);
			// Loading warns once and then reports the 1500 steps it kept.
			try { Assert.Equal(new[] { "軌跡が1500を超えました", "1500ステップ読み込みました" }, Answer(() => Click(res, "button1_Click"), trj)); }
			finally { File.Delete(trj); }
			Assert.Equal(1500, mw.Read_Nmax);
		}

		[Fact]
		public void WallColourFollowsShearAngleBandsAndKeepsTheWorstOverTheSliderRange()
		{
			Func<Movie, int, string> colours = (movie, j) =>
			{
				var bar = (HScrollBar)Get(movie, "hScrollBar1");
				var glsControl = (Control)Get(movie, "glsControl1");
				bar.Value = j;
				// Setting Value raises no Scroll event, so the handler is called directly to
				// redraw that step.
				Click(movie, "hScrollBar1_Scroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, j));
				Color[] px;
				using (var b = Movie.CaptureBufferAsBitmap(0, 0, glsControl.Width, glsControl.Height)) px = Read(b);
				// A colour counts only if it covers more than 2000 pixels, so edges and shading do
				// not register.
				return (px.Count(Yellow) > 2000 ? "Y" : "") + (px.Count(Orange) > 2000 ? "O" : "") + (px.Count(Red) > 2000 ? "R" : "");
			};
			Movie m = Open();
			var range = (HScrollBar)Get(m, "hScrollBar1");
			// The slider runs over step numbers 1 to 5.
			Assert.Equal(1, range.Minimum);
			Assert.Equal(5, range.Maximum);
			// 0 rad grey; 0.02 over d1 yellow; 0.05 over d2 orange; back to 0 stays orange; broken red.
			Assert.Equal(new[] { "", "Y", "O", "O", "R" }, Enumerable.Range(1, 5).Select(j => colours(m, j)));
			// At step 1 the panel's lower right corner lifts 0.035: the corner angle opens by about 0.019 rad.
			Assert.Equal("Y", colours(Open(Variant(21, f => f[2] = "0.035")), 1));
		}

		[Fact]
		public void JumpUpColumnsAreDrawnWithoutMovingTheNodes()
		{
			Movie movie = Open(Variant(1, f => f[4] = "0.15"));   // node 1 starts 0.15 above the ground
			// JumpUp is switched on after loading, and the scroll handler then redraws step 1 with
			// it.
			on_off.JumpUp = true;
			Click(movie, "hScrollBar1_Scroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, 1));
			double z = mw.z[1];
			var glsControl = (Control)Get(movie, "glsControl1");
			// Two repaints follow. If drawing wrote node 1's lifted position into mw.z, the
			// equality below would fail.
			glsControl.Refresh();
			glsControl.Refresh();
			Assert.Equal(z, mw.z[1]);
		}

		[Fact]
		public void RoofOfTheSecondModelTakesItsElementIdsInThatModel()
		{
			var res = new result();
			forms.Add(res);
			string roof = Path.GetTempFileName();
			temps.Add(roof);
			File.WriteAllText(roof, "0,0,2.73,5,6\r\n1.82,0,2.73,6,7\r\n1.82,1.82,2.73,7,8\r\n0,1.82,2.73,8,5\r\n");
			Answer(() => Click(res, "button1_Click"), Data + "movie.trj");
			Answer(() => Click(res, "button4_Click"), Data + "movie.trj");   // 8 more elements, from 9
			Answer(() => Click(res, "button5_Click"), roof);
			// The roof's ids 5 to 8 become 13 to 16 by adding the first model's 8 elements. The
			// second id on each row wraps around the four corners, which gives 14, 15, 16 and 13.
			Assert.Equal(new[] { 13, 14, 15, 16 }, Enumerable.Range(0, 4).Select(c => mw.roof_EleID[1, c]));
			Assert.Equal(new[] { 14, 15, 16, 13 }, Enumerable.Range(0, 4).Select(c => mw.roof_EleID2[1, c]));
		}

		[Fact]
		public void GroundMotionChartIsDrawnAndDisplayWindowOpensAgainAfterClose()
		{
			Movie movie = Open();
			var glsControl = (Control)Get(movie, "glsControl1");
			int w = glsControl.Width, h = glsControl.Height;
			// dark pixels where the chart goes (x 0.2..0.9 of the device width, bottom sixth; the capture may be upside down)
			Func<int> chart = () =>
			{
				// The repaint comes before the capture, so the frame reflects the current value of
				// on_off.Wave.
				glsControl.Refresh();
				using (var b = Movie.CaptureBufferAsBitmap(0, 0, w, h))
					return Read(b).Where((c, i) => i % w > 0.62 * w && i % w < 0.93 * w && (i / w < 0.17 * h || i / w > 0.83 * h)).Count(c => c.R < 100 && c.G < 100 && c.B < 100);
			};
			// Dark pixels already in that band form a baseline that is subtracted, so other
			// drawing there is not counted as chart.
			int without = chart();
			on_off.Wave = true;
			Assert.True(chart() - without > 500, "chart lines: " + (chart() - without));

			// The display settings window is one object held by Movie, and button3 must show it
			// again after it is closed.
			var panel = (Form)Get(movie, "on_off");
			Click(movie, "button3_Click");   // 外観
			panel.Close();
			Assert.False(panel.Visible);
			Click(movie, "button3_Click");
			Assert.True(panel.Visible);
		}

		[Theory]
		[InlineData("dataout10.csv", "1層 層間変形最大値[mm] X方向：重心 10.0  最大 12.0", "1層 層間変形最大値[mm] Y方向：重心 2.0  最大 3.0",
			"2層 層間変形最大値[mm] X方向：重心 6.0  最大 7.0", "2層 層間変形最大値[mm] Y方向：重心 10.0  最大 20.0")]
		[InlineData("dataout15.csv", "1層 層間変形最大値[mm] X方向：重心 5.0  最大 6.0", "1層 層間変形最大値[mm] Y方向：重心 3.0  最大 4.0",
			"2層 層間変形最大値[mm] X方向：重心 10.0  最大 11.0", "2層 層間変形最大値[mm] Y方向：重心 1.5  最大 2.0")]
		public void DriftSummaryReadsEachStoreyFromDataout(string file, string x1, string y1, string x2, string y2)
		{
			// The Movie is created without a trajectory; its drift button reads the chosen dataout
			// file and reports every storey in one message.
			var movie = new Movie();
			forms.Add(movie);
			var said = Answer(() => Click(movie, "button1_Click"), Data + file);   // 変形量
			// The message lines are separated by "\n\r". The first line is skipped, and the next
			// four are the X and Y rows of storeys 1 and 2.
			Assert.Equal(new[] { x1, y1, x2, y2 }, said.Single().Split(new[] { "\n\r" }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Take(4));
		}
	}
}
