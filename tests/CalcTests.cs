/*
 * Runs the calc form end to end against a tiny generated model. The constructor writes a
 * three-node, two-spring .mod file into a fresh temp directory, points calc's static file paths
 * there and sets two floors on mw's statics; Dispose puts back the counters, coordinates and floor
 * arrays it saved, clears the paths and deletes the directory. Tests open the form while a timer
 * dismisses dialogs, then call its private button handlers through reflection. Press then polls
 * until the solver's .trj exists and no process under /proc still names it. Results are read from
 * mw's arrays and from the CSV files in Application.StartupPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace wallstat1.Tests
{
    public class CalcTests : IDisposable
    {
        /// <summary>
        /// A new Guid per instance keeps each test in its own directory, since xUnit builds a fresh
        /// class instance for every test.
        /// </summary>
        string dir = Path.Combine(Path.GetTempPath(), "calctest_" + Guid.NewGuid().ToString("N"));
        string sp = Application.StartupPath;
        calc form;
        /// <summary>
        /// These snapshots are taken by field initialisers, before the constructor body changes mw.
        /// w_floor and w_weight are cloned because tests write into those arrays in place, while x,
        /// y and z are replaced wholesale, so keeping the old references is enough.
        /// </summary>
        int eleInc = mw.EleInc, sprInc = mw.SprInc, wInc = mw.w_Inc, floors = mw.floor_number;
        double[] x = mw.x, y = mw.y, z = mw.z, wFloor = (double[])mw.w_floor.Clone(), wWeight = (double[])mw.w_weight.Clone();

        public CalcTests()
        {
            Directory.CreateDirectory(dir);
            // a column of three nodes (z 0, 2.8, 5.6; 10 kN each) and two springs, in the .trj head layout
            var lines = new List<string> { "3,2,0" };
            for (int i = 0; i < 3; i++)
            {
                string[] n = Enumerable.Repeat("0", 39).ToArray();
                // With i = 0, 1, 2 this gives heights 0, 2.8 and 5.6, which match the floor levels
                // set below.
                n[4] = n[31] = (2.8 * i).ToString(); n[26] = "10";
                lines.Add(string.Join(",", n));
            }
            for (int j = 1; j <= 2; j++)
            {
                string[] s = Enumerable.Repeat("0", 76).ToArray();
                // Spring j joins node j to node j + 1, so the two springs stack the three nodes
                // into one column.
                s[0] = j.ToString(); s[1] = (j + 1).ToString(); s[2] = "101"; s[21] = s[22] = s[26] = "1";
                lines.Add(string.Join(",", s));
            }
            File.WriteAllLines(Path.Combine(dir, "test.mod"), lines);
            calc.model = Path.Combine(dir, "test.mod");
            calc.trj = Path.Combine(dir, "out.trj");
            calc.dataout = Path.Combine(dir, "dataout.csv");
            mw.floor_number = 2;
            // Three levels for two floors: base 0, then 2.8 and 5.6, at the same heights as the
            // nodes.
            mw.w_floor[0] = 0; mw.w_floor[1] = 2.8; mw.w_floor[2] = 5.6;
        }

        public void Dispose()
        {
            if (form != null) form.Dispose();
            // All six paths are blanked so the next test cannot pick up files from this directory
            // after it is deleted.
            calc.model = calc.parm = calc.load = calc.trj = calc.dataout = calc.default1 = "";
            mw.EleInc = eleInc; mw.SprInc = sprInc; mw.w_Inc = wInc; mw.floor_number = floors;
            // Array.Copy writes back into the existing arrays, which must hold at least 100
            // entries each.
            mw.x = x; mw.y = y; mw.z = z; Array.Copy(wFloor, mw.w_floor, 100); Array.Copy(wWeight, mw.w_weight, 100);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Walks every descendant depth-first, so buttons and combo boxes nested inside panels are
        /// found too.
        /// </summary>
        static IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls) { yield return k; foreach (Control g in All(k)) yield return g; }
        }

        // Answers message boxes with OK and file dialogs with the given path while the action runs.
        static void Answering(string path, Action action)
        {
            // A Forms timer ticks on the UI thread only while messages are pumped, which happens
            // inside the modal loops of MessageBox.Show and ShowDialog, so it can answer dialogs
            // the action blocks on.
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // ToList takes a snapshot, because clicking OK closes the form and changes
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().DeclaringType != typeof(MessageBox) && f.GetType().DeclaringType != typeof(CommonDialog)) continue;
                    // Only an exact, editable ComboBox is taken as the file-name box; DropDownList
                    // combos such as the file-type filter are skipped.
                    var name = All(f).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList);
                    if (name != null) name.Text = path;
                    All(f).OfType<Button>().First(b => b.Text == "OK" || b.Text == "Open").PerformClick();
                }
            };
            t.Start();
            // The timer is stopped even if the action throws, so dialogs shown later are not
            // answered automatically.
            try { action(); } finally { t.Stop(); t.Dispose(); }
        }

        void Open() { Answering("", () => { form = new calc(); form.Show(); }); }
        T Ctl<T>(string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }
        void Press(string handler)
        {
            // Removing the old .trj means the first wait below ends only when the new run creates
            // the file.
            File.Delete(calc.trj);
            Answering("", () => typeof(calc).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }));
            // the solver runs on its own: wait until it has started and ended
            for (int n = 0; n < 300 && !File.Exists(calc.trj); n++) Thread.Sleep(100);
            // The waits allow up to 300 × 0.1 s = 30 s for the file to appear, then 60 s while any
            // command line still names it. Processes that end or cannot be read count as not
            // matching.
            for (int n = 0; n < 600 && Directory.GetDirectories("/proc").Any(d => { try { return File.ReadAllText(d + "/cmdline").Contains(calc.trj); } catch { return false; } }); n++) Thread.Sleep(100);
        }
        string[] Load() { return File.ReadAllLines(Path.Combine(sp, "load.csv")); }

        [Fact]
        public void TimeHistoryRunIsReadBackByResult()
        {
            Open();
            Press("button14_Click");   // 極稀地震, X, 第1種地盤
            Assert.True(File.Exists(calc.trj));
            // The result form's handler is answered with the .trj path, so it reads back the file
            // just written.
            Answering(calc.trj, () => typeof(result).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new result(), new object[] { null, EventArgs.Empty }));

            Assert.Equal(3, mw.EleInc);
            Assert.Equal(2, mw.SprInc);
            Assert.Equal(200, mw.Read_Nmax);   // 2000000 steps, one frame per 10000
            Assert.True(Enumerable.Range(1, 200).Max(j => Math.Abs(mw.GL_x[j])) > 0.01);
            Assert.Equal(0.0, Enumerable.Range(1, 200).Max(j => Math.Abs(mw.GL_y[j])));
            // Checked at frame 150: the top node's x equals GL_x to 4 places, and its z stays at
            // 5.6.
            Assert.Equal(mw.GL_x[150], mw.t_x[3, 150], 4);
            Assert.Equal(5.6, mw.t_z[3, 150], 4);
        }

        [Fact]
        public void ReferenceNodesAroundCentreOfGravityPerFloor()
        {
            // floor areas on both levels give G = (2, 1.5)
            mw.w_Inc = 2;
            for (int j = 1; j <= 2; j++)
            {
                mw.w_exist[j] = true; mw.w_x1[j] = 0; mw.w_y1[j] = 0; mw.w_x2[j] = 4; mw.w_y2[j] = 3;
                mw.w_z1[j] = mw.w_z2[j] = 2.8 * j;
            }
            // 1: under G on the base, 2: x+ y+ of G, 3: y- of G, 4: far, 5: on G at floor 2
            mw.x = new double[] { 0, 2, 2.35, 2, 2, 2 };
            mw.y = new double[] { 0, 1.5, 1.55, 1.1, 2.5, 1.5 };
            mw.z = new double[] { 0, 0, 2.8, 2.8, 2.8, 5.6 };
            mw.EleInc = 5;
            Open();

            // Reads the form's private int arrays by name; index 1 and index 2 are the two floors.
            Func<string, int[]> nodes = n => (int[])typeof(calc).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.Equal(new[] { 2, 3, 2, 3 }, new[] { nodes("x1")[1], nodes("x2")[1], nodes("y1")[1], nodes("y2")[1] });
            Assert.Equal(new[] { 5, 5, 5, 5 }, new[] { nodes("x1")[2], nodes("x2")[2], nodes("y1")[2], nodes("y2")[2] });
        }

        [Fact]
        public void PushoverByAiWritesAiCsv()
        {
            mw.w_weight[1] = 60; mw.w_weight[2] = 40;
            Open();
            Press("button4_Click");

            string[] ai = File.ReadAllLines(Path.Combine(sp, "ai.csv"));
            Assert.Equal("2", ai[0]);
            Assert.Equal("2.8,5.6,", ai[1]);
            string[] rate = ai[2].Split(',');
            Assert.Equal("10", rate[0]);
            Assert.Equal(1.2639, double.Parse(rate[1]), 3);   // a = 0.4, h = 5.6
            // Load() gives three lines, one per row of load.csv.
            Assert.Equal(new[] { "6, ai.csv, 0, 0, 0", "3, 0, 0, 0, 0", "3, 0, 0, 0, 0" }, Load());
            Assert.True(File.Exists(calc.dataout));
        }

        [Fact]
        public void LoadCsvLinesPerWaveChoice()
        {
            Open();
            Ctl<ComboBox>("wave").SelectedIndex = 1;       // 稀地震: a fifth of the scale
            Ctl<ComboBox>("direction").SelectedIndex = 1;  // Y
            Ctl<ComboBox>("soil").SelectedIndex = 2;       // 第3種地盤
            Ctl<TextBox>("textBox1").Text = "1";
            Press("button14_Click");
            // Only the second line is non-zero, 0.2, which is a fifth of textBox1's 1.
            Assert.Equal(new[] { "1, BSL3_d.csv, 100, 1, 0", "1, BSL3_d.csv, 100, 1, 0.2", "1, BSL3_d.csv, 100, 1, 0" }, Load());

            Ctl<ComboBox>("wave").SelectedIndex = 2;       // wave/load_正弦波.csv: factors 1, 0.5, 0
            Ctl<TextBox>("textBox1").Text = "2";
            Press("button14_Click");
            string[] load = Load();
            // The sine factors 1, 0.5 and 0 times textBox1's 2 give the trailing 2, 1 and 0 on the
            // three lines.
            Assert.EndsWith("\\studio\\wave\\sine.csv\",100,1,2", load[0]);
            Assert.EndsWith("sine.csv\",100,1,1", load[1]);
            Assert.EndsWith("sine.csv\",100,1,0", load[2]);
            // The header is dropped; 300 rows over 30 s is ten rows per second.
            Assert.Equal(300, File.ReadAllLines(calc.dataout).Length - 1);   // 30 s
        }
    }
}
