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
    /// Reads the journal file given by /command= (FILE OPEN SIN-DIRECT-ACCESS prefix Rn, CREATE
    /// LOAD-COMBINATION n None STATIC ( ONLY case factor ... ), DEFINE LOADCASE name first last,
    /// PRINT MEMBER-CHECK file, PRINT PUNCH-CHECK file) and the results
    /// file it opens (else the newest results file, prefix R n .SIN, in the working directory or
    /// the folder above). A load combination's moment is the factored sum of its cases' moments.
    /// From the element moments of the load cases first to last it counts the stress ranges
    /// between successive turning points (half cycles) and sums the Miner damage of an S-N curve
    /// with m = 3, per element, into FATDAM.TXT (element name, number, joint, side, hotspot,
    /// damage), and writes the member check (member, position, utilisation = largest moment /
    /// capacity; ULS_MCHK1.LIS unless the journal names the file), the punch check (joint, chord,
    /// brace, utilisation; ULS_PCHK1.LIS) and the log FRAMEWORK.MLG.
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
            var open = deck.WordsAfter("FILE").SkipWhile(w => !w.StartsWith("SIN", StringComparison.OrdinalIgnoreCase)).Skip(1).ToList();
            var resultsPath = new[] { open.Count >= 2 ? open[0] + open[1] + ".SIN" : null }
                .Concat(deck.Words.Where(w => w.EndsWith(".SIN", StringComparison.OrdinalIgnoreCase)))
                .Where(w => w != null)
                .Select(w => Path.GetFullPath(Path.Combine(run.WorkingDirectory, w.Replace('\\', '/'))))
                .FirstOrDefault(File.Exists)
                ?? NewestResultsFile(run.WorkingDirectory)
                ?? NewestResultsFile(Path.GetDirectoryName(run.WorkingDirectory))
                ?? throw new ProgramFailure("No results file (SIN) found");
            listing.Line($"Results file: {resultsPath}");

            var moments = new SortedDictionary<int, SortedDictionary<int, double>>();
            var elementNodes = new Dictionary<int, int>();
            using (var reader = new SifReader(File.OpenRead(resultsPath)))
            {
                SifCard card;
                while ((card = reader.ReadCard()) != null)
                {
                    if (card.Ident == "RVFORCES" && card.Length >= 5)
                    {
                        if (!moments.TryGetValue((int)card[1], out var loadCaseMoments))
                        {
                            loadCaseMoments = new SortedDictionary<int, double>();
                            moments[(int)card[1]] = loadCaseMoments;
                        }

                        loadCaseMoments[(int)card[0]] = card[4];
                    }
                    else if (card.Ident == "GELMNT1" && card.Length >= 6)
                    {
                        elementNodes[(int)card[1]] = (int)card[4];
                    }
                }
            }

            var capacity = deck.Number(1.0e7, "CAPACITY", "MOMENTCAPACITY");
            var loadCases = deck.WordsAfter("DEFINE").SkipWhile(w => !w.Equals("LOADCASE", StringComparison.OrdinalIgnoreCase)).Skip(2)
                .Select(w => int.TryParse(w, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0).ToList();
            var first = loadCases.Count >= 2 && loadCases[0] > 0 ? loadCases[0] : 1;
            var last = loadCases.Count >= 2 && loadCases[1] >= first ? loadCases[1] : int.MaxValue;
            var combinations = deck.Lines("CREATE").Where(l => l.Length > 2 && l[1].Equals("LOAD-COMBINATION", StringComparison.OrdinalIgnoreCase))
                .ToDictionary(l => int.Parse(l[2], CultureInfo.InvariantCulture), l => l.SkipWhile(w => !w.Equals("ONLY", StringComparison.OrdinalIgnoreCase)).Skip(1)
                    .TakeWhile(w => w != ")").Select(w => double.Parse(w, CultureInfo.InvariantCulture)).Chunk(2).ToList());
            using (var damage = new StreamWriter(run.PathOf("FATDAM.TXT")))
            using (var memberCheck = new StreamWriter(run.PathOf(PrintFile(deck, "MEMBER-CHECK", "ULS_MCHK1.LIS"))))
            using (var punchCheck = new StreamWriter(run.PathOf(PrintFile(deck, "PUNCH-CHECK", "ULS_PCHK1.LIS"))))
            {
                damage.WriteLine("# Element ElementNo Joint Side Hotspot Damage");
                memberCheck.WriteLine("# Member Position Utilization");
                punchCheck.WriteLine("# Joint Chord Brace Utilization");
                foreach (var (element, loadCaseMoments) in moments)
                {
                    var series = loadCaseMoments.Keys.Union(combinations.Keys).Where(n => n >= first && n <= last).OrderBy(n => n)
                        .Select(n => Moment(loadCaseMoments, combinations, n)).ToList();
                    if (series.Count == 0)
                    {
                        continue;
                    }

                    var stresses = series.Select(m => m / SectionModulus / 1.0e6).ToList();
                    var sum = HalfCycleRanges(stresses).Sum(range => 0.5 * Math.Pow(range, SnCurveSlope) / SnCurveConstant);
                    elementNodes.TryGetValue(element, out var node);
                    damage.WriteLine(string.Format(CultureInfo.InvariantCulture, "E{0} {0} J{1} Brace 1 {2:E6}", element, node, sum));
                    memberCheck.WriteLine(string.Format(CultureInfo.InvariantCulture, "E{0} 0.0 {1:0.0000}", element, series.Max(Math.Abs) / capacity));
                    punchCheck.WriteLine(string.Format(CultureInfo.InvariantCulture, "J{0} E{1} E{1} {2:0.0000}", node, element, series.Max(Math.Abs) / capacity));
                }
            }

            listing.Line($"Fatigue damage of {moments.Count} elements written to FATDAM.TXT");
            listing.Line("Framework finished without errors");
        }

        /// <summary>
        /// The file "PRINT keyword prefix name" in the journal prints to (prefix name .LIS), else
        /// the fallback.
        /// </summary>
        private static string PrintFile(InputDeck deck, string keyword, string fallback)
        {
            var line = deck.Lines("PRINT").FirstOrDefault(l => l.Length > 2 && l[1].Equals(keyword, StringComparison.OrdinalIgnoreCase));
            if (line == null || line[2].StartsWith("#"))
            {
                return fallback;
            }

            var name = Path.GetFileName(string.Concat(line.Skip(2)).Replace('\\', '/'));
            return Path.HasExtension(name) ? name : name + ".LIS";
        }

        /// <summary>
        /// The moment of load case n: from the results file, or for a load combination the
        /// factored sum of the moments of its load cases.
        /// </summary>
        private static double Moment(SortedDictionary<int, double> loadCaseMoments, Dictionary<int, List<double[]>> combinations, int n)
        {
            if (!combinations.TryGetValue(n, out var terms))
            {
                return loadCaseMoments[n];
            }

            return terms.Sum(t => t[1] * (loadCaseMoments.TryGetValue((int)t[0], out var moment)
                ? moment
                : throw new ProgramFailure($"Load combination {n} refers to load case {t[0]}, which is not in the results file")));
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
