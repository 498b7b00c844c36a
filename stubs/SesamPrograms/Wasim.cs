// Part of the Sesam programs stand-in (see Program.cs): the Wasim steps Wasim_Setup, Wasim_Solve,
// Wasim_Snapshots and Wasim_Stru of the floating analysis.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;

namespace SesamPrograms
{
    /// <summary>
    /// Each step reads the input named by /input= (name without extension, .inp added) and
    /// writes its listing (Wasim_setup.LIS, Wasim_solve.LIS, Wasim_snapshots.lis, Wasim_stru.LIS)
    /// and what the next step reads:
    /// setup: the journal (name.jou) of the commands read and setup_nml.log;
    /// solve: from TIME start end step, the heave and surge of the floater in the sea state file
    /// named on the COUPLED line (the Bladed .SEA or SIMA .wavecomponents file, relative to the
    /// working directory: a header line, then one wave component a line: amplitude, period,
    /// phase), one "time heave surge" line per step, in Wasim_solve.mot, plus Wasim_solve.log_1
    /// and time.info;
    /// snapshots: one snapshot file Wasim_snap_n.txt per output step from the motion file;
    /// stru: the loads file (structure prefix L n .FEM) with the heave and surge inertia loads of
    /// every snapshot on every structure node, one load case per snapshot.
    /// </summary>
    public static class Wasim
    {
        private const string MotionFile = "Wasim_solve.mot";
        private const string SnapshotPrefix = "Wasim_snap_";

        public static void Run(ProgramRun run, string step)
        {
            var input = run.Option("input") ?? throw new ProgramFailure("No input given (/input=)");
            var listing = run.OpenListing(input + (step == "snapshots" ? ".lis" : ".LIS"));
            var inputText = run.ReadInput(FindInput(run, input));
            var deck = new InputDeck(inputText);

            switch (step)
            {
                case "setup":
                    File.WriteAllLines(run.PathOf(input + ".jou"), inputText.Replace("\r\n", "\n").Split('\n').Where(l => l.Trim().Length > 0));
                    File.WriteAllText(run.PathOf("setup_nml.log"), $"Setup read {deck.Words.Count()} words from {input}.inp{Environment.NewLine}");
                    listing.Line("Hydrodynamic model set up");
                    break;
                case "solve":
                    Solve(run, deck, input);
                    break;
                case "snapshots":
                    Snapshots(run);
                    break;
                case "stru":
                    Stru(run);
                    break;
            }

            listing.Line($"Wasim {step} finished");
        }

        private static string FindInput(ProgramRun run, string input)
        {
            return run.Files(input + ".*").Select(Path.GetFileName)
                .FirstOrDefault(f => string.Equals(Path.GetExtension(f), ".inp", StringComparison.OrdinalIgnoreCase))
                ?? input + ".inp";
        }

        private static void Solve(ProgramRun run, InputDeck deck, string input)
        {
            // TIME start end step
            var times = deck.Numbers("TIME");
            if (times.Count < 3 || times[2] <= 0 || times[1] < times[0])
            {
                throw new ProgramFailure($"{input}.inp gives no TIME start, end and step");
            }

            var length = times[1] - times[0];
            var step = times[2];

            var seaStateFile = deck.WordsAfter("COUPLED")
                .FirstOrDefault(w => new[] { ".SEA", ".WAVECOMPONENTS" }.Contains(Path.GetExtension(w).ToUpperInvariant()))
                ?? throw new ProgramFailure($"{input}.inp names no sea state file (.SEA, .wavecomponents) on its COUPLED line");
            var components = WaveComponents(run.ReadInput(seaStateFile.Replace('\\', '/')));
            var steps = (int)Math.Round(length / step) + 1;
            using (var motion = new StreamWriter(run.PathOf(MotionFile)))
            {
                for (var i = 0; i < steps; i++)
                {
                    // A floater following the waves' orbits: heave = surface elevation, surge a
                    // quarter period behind.
                    var time = i * step;
                    var heave = components.Sum(c => c.Amplitude * Math.Cos(2 * Math.PI * time / c.Period + c.Phase));
                    var surge = components.Sum(c => c.Amplitude * Math.Sin(2 * Math.PI * time / c.Period + c.Phase));
                    motion.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", time, heave, surge));
                }
            }

            File.WriteAllText(run.PathOf(input + ".log_1"), $"{steps} time steps solved{Environment.NewLine}");
            File.WriteAllText(run.PathOf("time.info"), string.Format(CultureInfo.InvariantCulture, "{0} {1}{2}", length, step, Environment.NewLine));
        }

        /// <summary>
        /// The wave components of a sea state file: the lines after the header with amplitude,
        /// period and phase.
        /// </summary>
        internal static List<(double Amplitude, double Period, double Phase)> WaveComponents(string text)
        {
            return text.Replace("\r\n", "\n").Split('\n').Skip(1)
                .Select(l => l.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(w => w.Length >= 3)
                .Select(w => (double.Parse(w[0], CultureInfo.InvariantCulture), double.Parse(w[1], CultureInfo.InvariantCulture), double.Parse(w[2], CultureInfo.InvariantCulture)))
                .ToList();
        }

        private static void Snapshots(ProgramRun run)
        {
            if (!File.Exists(run.PathOf(MotionFile)))
            {
                throw new ProgramFailure($"No motion file {MotionFile}: run Wasim_Solve first");
            }

            var n = 0;
            foreach (var line in File.ReadLines(run.PathOf(MotionFile)).Where(l => l.Trim().Length > 0))
            {
                File.WriteAllText(run.PathOf($"{SnapshotPrefix}{++n}.txt"), line + Environment.NewLine);
            }
        }

        private static void Stru(ProgramRun run)
        {
            var structure = FemModel.FindStructureFile(run) ?? throw new ProgramFailure("No structure file (T-file) in the working directory");
            var model = FemModel.Read(structure.Path);
            var snapshots = run.Files(SnapshotPrefix + "*.txt")
                .Select(f => (Number: int.Parse(Path.GetFileNameWithoutExtension(f).Substring(SnapshotPrefix.Length), CultureInfo.InvariantCulture), Path: f))
                .OrderBy(s => s.Number)
                .ToList();
            if (snapshots.Count == 0)
            {
                throw new ProgramFailure("No snapshots: run Wasim_Snapshots first");
            }

            using var loads = new SifWriter(File.Create(run.PathOf($"{structure.Prefix}L{structure.Number}.FEM")));
            FemModel.WriteIdent(loads);
            foreach (var (number, path) in snapshots)
            {
                var motion = File.ReadAllText(path).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => double.Parse(w, CultureInfo.InvariantCulture)).ToList();
                foreach (var node in model.Nodes.Keys)
                {
                    loads.WriteCard("BNLOAD", number, 1, 0, 0, node, 6, -1000.0 * motion[2], 0, -1000.0 * motion[1], 0, 0, 0);
                }
            }

            loads.WriteCard("IEND", 0);
        }
    }
}
