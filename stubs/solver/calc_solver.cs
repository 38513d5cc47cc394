// Stand-in for the structural dynamics solver calc_1.exe / calc_2.exe that the calc form starts
// (the real solver is a separate program). It does no structural analysis: the model is carried
// rigidly by the load. It parses the command line calc writes (-t model, -o trajectory,
// -d dataout.csv, -i case file, -g floors with their four reference nodes, -calc 1 trial run,
// -ld/-is pushover; -p, -df and -lp are accepted and not used), reads the model (head of a .trj:
// counts line, node lines, spring lines), Nmax, dt, div from the case file's first line, and the
// x, y, z lines of load.csv (beside the executable):
//   1,wave file,samples per second,column,scale   wave file: one row per sample, values in gal
//   3,0,0,0,rate                                  uniform push, rate in g/sec
//   6,ai.csv,0,0,0                                push by the Ai distribution in ai.csv (kN/sec)
// Files are looked up beside the executable, then in its wave/ folder, then as written.
// Each step integrates the load to a displacement. Every div steps one frame is written: for a
// wave the ground line and every node move by that displacement; for a push the ground stays and
// the nodes move by it (times Ai of their floor). dataout.csv gets one row per frame: storey
// shears (weight above the storey times acceleration), ground displacement and the drifts of the
// -g nodes. The trial run stops after 10 frames, a pushover when a node has moved -ld from the
// ground. Without -t (calc_2.exe, a copy) it continues from the last frame of -o and appends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

static class CalcSolver
{
    const double G = 9.80665;
    // the program starts us as StartupPath + "\\calc_1.exe", so the folder is cut at either slash
    static string exeDir = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0].Replace('\\', '/'));

    static string Find(string name)
    {
        name = name.Trim().Trim('"');
        string file = Path.GetFileName(name.Replace('\\', '/'));
        foreach (string p in new[] { Path.Combine(exeDir, file), Path.Combine(exeDir, "wave", file), name })
            if (File.Exists(p)) return p;
        return name;
    }

    static string F(double d) { return d.ToString("0.######"); }

    static int Main(string[] args)
    {
        var a = new Dictionary<string, string>();
        int N = 0; int[,] gn = new int[1, 4];
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "-g")
            {
                N = int.Parse(args[i + 1]); gn = new int[N + 1, 4];
                for (int f = 1; f <= N; f++)
                    for (int s = 0; s < 4; s++) gn[f, s] = int.Parse(args[i + 2 + 8 * (f - 1) + s]);
                break;
            }
            a[args[i]] = i + 1 < args.Length ? args[++i] : "";
        }
        bool cont = !a.ContainsKey("-t");
        string trj = a["-o"];

        // model: from -t, or the head of the trajectory being continued
        string[] src = File.ReadAllLines(cont ? trj : a["-t"]);
        string[] c = src[0].Split(',');
        int E = int.Parse(c[0]), S = int.Parse(c[1]), H = 1 + E + S;
        double[,] p = new double[3, E + 1], bas = new double[3, E + 1], fac = new double[3, E + 1], cur = new double[3, E + 1];
        double[] w = new double[E + 1], glb = new double[3];
        for (int i = 1; i <= E; i++)
        {
            string[] f = src[i].Split(',');
            for (int ax = 0; ax < 3; ax++) { p[ax, i] = bas[ax, i] = double.Parse(f[2 + ax]); fac[ax, i] = 1; }
            w[i] = double.Parse(f[26]);
        }
        // springs: ends, broken flag, plastic flags, and local axes as the 3D view takes them for
        // a member along x, y or z (x along the member, recomputed from the nodes every frame)
        int[] si = new int[S + 1], sj = new int[S + 1];
        string[] br = new string[S + 1], flags = new string[S + 1];
        double[][] axes = new double[S + 1][];
        for (int j = 1; j <= S; j++)
        {
            string[] f = src[E + j].Split(',');
            si[j] = int.Parse(f[0]); sj[j] = int.Parse(f[1]); br[j] = f[4]; flags[j] = string.Join(",", f, 56, 8);
            Func<int, bool> along = ax => Math.Abs(p[ax, sj[j]] - p[ax, si[j]]) > 0.001;
            axes[j] = along(0) ? new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 } : along(1) ? new double[] { 0, 1, 0, 1, 0, 0, 0, 0, 1 }
                : along(2) ? new double[] { 0, 0, 1, 1, 0, 0, 0, 1, 0 } : new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
        }
        if (cont && src.Length >= 2 * H)
        {
            int last = H + ((src.Length - H) / H - 1) * H;
            string[] gl = src[last].Split(',');
            for (int ax = 0; ax < 3; ax++) glb[ax] = double.Parse(gl[ax]);
            for (int i = 1; i <= E; i++)
            {
                string[] f = src[last + i].Split(',');
                for (int ax = 0; ax < 3; ax++) bas[ax, i] = double.Parse(f[ax]);
            }
        }

        // case file: Nmax, dt, div
        string[] ini = File.ReadAllLines(a["-i"]).First(l => !l.StartsWith("#")).Split(',');
        long Nmax = long.Parse(ini[0]); double dt = double.Parse(ini[1]); long div = long.Parse(ini[2]);
        if (a.ContainsKey("-calc")) Nmax = Math.Min(Nmax, 10 * div);
        double ld = a.ContainsKey("-ld") ? double.Parse(a["-ld"]) : 0;
        double settle = a.ContainsKey("-is") ? double.Parse(a["-is"]) : 0;

        // load.csv: one line per axis
        string[] load = File.ReadAllLines(Find("load.csv"));
        int[] kind = new int[3], col = new int[3];
        double[] rate = new double[3], scale = new double[3];
        double[][] wave = new double[3][];
        for (int ax = 0; ax < 3; ax++)
        {
            string[] f = load[ax].Split(',');
            kind[ax] = int.Parse(f[0]); scale[ax] = double.Parse(f[4]);
            if (kind[ax] == 1)
            {
                rate[ax] = double.Parse(f[2]); col[ax] = int.Parse(f[3]);
                double tmp;
                wave[ax] = File.ReadAllLines(Find(f[1])).Select(l => l.Split(','))
                    .Where(r => r.Length >= col[ax] && double.TryParse(r[col[ax] - 1], out tmp))
                    .Select(r => double.Parse(r[col[ax] - 1])).ToArray();
            }
            else if (kind[ax] == 6)
            {
                string[] ai = File.ReadAllLines(Find(f[1]));
                string[] lev = ai[1].Split(','), r = ai[2].Split(',');
                rate[ax] = double.Parse(r[0]) / w.Sum();
                for (int i = 1; i <= E; i++)
                    for (int k = 2; k <= r.Length; k++)
                        if (p[2, i] >= double.Parse(lev[k - 1]) - 0.01) fac[ax, i] = double.Parse(r[k - 1]);
            }
            else rate[ax] = scale[ax];
        }

        // storey levels: base = lowest node, floor f = its first reference node
        double[] lev0 = new double[N + 1];
        lev0[0] = E > 0 ? Enumerable.Range(1, E).Min(i => p[2, i]) : 0;
        for (int f = 1; f <= N; f++) lev0[f] = gn[f, 0] >= 1 && gn[f, 0] <= E ? p[2, gn[f, 0]] : lev0[f - 1];

        bool append = cont && File.Exists(a["-d"]);
        var sw = new StreamWriter(trj, cont);
        var sd = new StreamWriter(a["-d"], append);
        if (!cont) for (int l = 0; l < H; l++) sw.WriteLine(src[l]);
        if (!append)
        {
            var h = new List<string> { "ステップ", "時間[s]", "フレーム" };
            foreach (string ax in new[] { "x", "y" }) for (int f = 1; f <= N; f++) h.Add(f + "層_層せん断力Q" + ax);
            h.AddRange(new[] { "地動X", "地動Y", "地動Z" });
            foreach (string ax in new[] { "X", "Y" }) for (int f = 1; f <= N; f++) for (int s = 1; s <= 4; s++) h.Add(f + "層_層間変形" + ax + s);
            sd.WriteLine(string.Join(",", h));
        }

        double[] u = new double[3], v = new double[3], acc = new double[3], gl2 = new double[3];
        int frame = 0;
        for (long n = 1; n <= Nmax; n++)
        {
            double t = n * dt;
            for (int ax = 0; ax < 3; ax++)
            {
                if (kind[ax] == 1)
                {
                    double s = t * rate[ax]; long k = (long)s;
                    acc[ax] = k + 1 < wave[ax].Length ? (wave[ax][k] + (s - k) * (wave[ax][k + 1] - wave[ax][k])) * scale[ax] * 0.01 : 0;
                }
                else acc[ax] = t > settle ? (t - settle) * rate[ax] * G : 0;
                v[ax] += acc[ax] * dt; u[ax] += v[ax] * dt;
            }
            if (n % div != 0) continue;

            frame++;
            for (int ax = 0; ax < 3; ax++) gl2[ax] = glb[ax] + (kind[ax] == 1 ? u[ax] : 0);
            sw.WriteLine(F(gl2[0]) + "," + F(gl2[1]) + "," + F(gl2[2]));
            double moved = 0;
            for (int i = 1; i <= E; i++)
            {
                string line = "";
                for (int ax = 0; ax < 3; ax++) { cur[ax, i] = bas[ax, i] + fac[ax, i] * u[ax]; line += F(cur[ax, i]) + ","; }
                sw.WriteLine(line + F(-w[i] / G * fac[0, i] * acc[0]) + "," + F(-w[i] / G * fac[1, i] * acc[1]) + "," + F(-w[i] / G * fac[2, i] * acc[2]));
                for (int ax = 0; ax < 2; ax++) moved = Math.Max(moved, Math.Abs(cur[ax, i] - p[ax, i] - gl2[ax]));
            }
            for (int j = 1; j <= S; j++)
            {
                double[] la = (double[])axes[j].Clone();
                double len = Math.Sqrt(Enumerable.Range(0, 3).Sum(ax => Math.Pow(cur[ax, sj[j]] - cur[ax, si[j]], 2)));
                if (len > 0.001) for (int ax = 0; ax < 3; ax++) la[ax] = (cur[ax, sj[j]] - cur[ax, si[j]]) / len;
                sw.WriteLine(br[j] + "," + string.Join(",", la.Select(F)) + "," + flags[j]);
            }

            Func<int, int, double> rel = (i, ax) => i >= 1 && i <= E ? cur[ax, i] - p[ax, i] - gl2[ax] : 0;
            var row = new List<string> { n.ToString(), F(t), frame.ToString() };
            for (int ax = 0; ax < 2; ax++)
                for (int f = 1; f <= N; f++)
                {
                    double q = 0;
                    for (int i = 1; i <= E; i++) if (p[2, i] > lev0[f - 1] + 0.01) q += w[i] / G * fac[ax, i] * acc[ax];
                    row.Add(F(q));
                }
            row.AddRange(gl2.Select(F));
            for (int ax = 0; ax < 2; ax++)
                for (int f = 1; f <= N; f++)
                    for (int s = 0; s < 4; s++) row.Add(F(rel(gn[f, s], ax) - (f > 1 ? rel(gn[f - 1, s], ax) : 0)));
            sd.WriteLine(string.Join(",", row));
            if (ld > 0 && moved >= ld) break;
        }
        sw.Close(); sd.Close();
        Console.WriteLine(frame + " frames written to " + trj);
        return 0;
    }
}
