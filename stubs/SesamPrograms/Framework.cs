// Part of the Sesam programs stand-in (see Program.cs): Framework, the fatigue and code check
// post-processor.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GALDALOR.Sesam.Commons.IO;

namespace SesamPrograms
{
    /// <summary>
    /// Reads the journal file given by /command= and the results file it names (else the newest
    /// results file, prefix R n .SIN, in the working directory or the folder above). From the
    /// element moments of every load case it counts the stress ranges between successive turning
    /// points (half cycles) and sums the Miner damage of an S-N curve with m = 3, per element end,
    /// into FATDAM.TXT (element name, number, joint, side, hotspot, damage), and writes the member
    /// check ULS_MCHK1.LIS (member, position, utilisation = largest moment / capacity) and the log
    /// FRAMEWORK.MLG.
    /// </summary>
    public static class Framework
    {
        private const double SectionModulus = 0.01;
        private const double SnCurveConstant = 1.0e12;
        private const double SnCurveSlope = 3.0;

        public static void Run(ProgramRun run)
        {
            var listing = run.OpenListing("FRAMEWORK.MLG");
            var journal = run.Option("command") ?? throw new ProgramFailure("No journal file given (/command=)");
            var deck = new InputDeck(run.ReadInput(journal.Replace('\\', '/')));
            var resultsPath = deck.Words
                .Where(w => w.EndsWith(".SIN", StringComparison.OrdinalIgnoreCase))
                .Select(w => Path.GetFullPath(Path.Combine(run.WorkingDirectory, w.Replace('\\', '/'))))
                .FirstOrDefault(File.Exists)
                ?? NewestResultsFile(run.WorkingDirectory)
                ?? NewestResultsFile(Path.GetDirectoryName(run.WorkingDirectory))
                ?? throw new ProgramFailure("No results file (SIN) found");
            listing.Line($"Results file: {resultsPath}");

            var moments = new SortedDictionary<int, List<double>>();
            var elementNodes = new Dictionary<int, int>();
            using (var reader = new SifReader(File.OpenRead(resultsPath)))
            {
                SifCard card;
                while ((card = reader.ReadCard()) != null)
                {
                    if (card.Ident == "RVFORCES" && card.Length >= 5)
                    {
                        if (!moments.TryGetValue((int)card[1], out var series))
                        {
                            series = new List<double>();
                            moments[(int)card[1]] = series;
                        }

                        series.Add(card[4]);
                    }
                    else if (card.Ident == "GELMNT1" && card.Length >= 6)
                    {
                        elementNodes[(int)card[1]] = (int)card[4];
                    }
                }
            }

            var capacity = deck.Number(1.0e7, "CAPACITY", "MOMENTCAPACITY");
            using (var damage = new StreamWriter(run.PathOf("FATDAM.TXT")))
            using (var memberCheck = new StreamWriter(run.PathOf("ULS_MCHK1.LIS")))
            {
                damage.WriteLine("# Element ElementNo Joint Side Hotspot Damage");
                memberCheck.WriteLine("# Member Position Utilization");
                foreach (var (element, series) in moments)
                {
                    var stresses = series.Select(m => m / SectionModulus / 1.0e6).ToList();
                    var sum = HalfCycleRanges(stresses).Sum(range => 0.5 * Math.Pow(range, SnCurveSlope) / SnCurveConstant);
                    elementNodes.TryGetValue(element, out var node);
                    damage.WriteLine(string.Format(CultureInfo.InvariantCulture, "E{0} {0} J{1} Brace 1 {2:E6}", element, node, sum));
                    memberCheck.WriteLine(string.Format(CultureInfo.InvariantCulture, "E{0} 0.0 {1:0.0000}", element, series.Max(Math.Abs) / capacity));
                }
            }

            listing.Line($"Fatigue damage of {moments.Count} elements written to FATDAM.TXT");
            listing.Line("Framework finished without errors");
        }

        private static string NewestResultsFile(string folder)
        {
            return folder == null || !Directory.Exists(folder)
                ? null
                : Directory.GetFiles(folder, "*R*.SIN").OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
        }

        /// <summary>
        /// The ranges between successive turning points of the series.
        /// </summary>
        private static IEnumerable<double> HalfCycleRanges(List<double> series)
        {
            var turningPoints = new List<double>();
            foreach (var value in series)
            {
                if (turningPoints.Count >= 2 && Math.Sign(value - turningPoints[^1]) == Math.Sign(turningPoints[^1] - turningPoints[^2]))
                {
                    turningPoints[^1] = value;
                }
                else if (turningPoints.Count == 0 || value != turningPoints[^1])
                {
                    turningPoints.Add(value);
                }
            }

            for (var i = 1; i < turningPoints.Count; i++)
            {
                yield return Math.Abs(turningPoints[i] - turningPoints[i - 1]);
            }
        }
    }
}
