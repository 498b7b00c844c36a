/*
 * Tests the fixed structure damage results. It writes fatigue and member check output into
 * per-combination run folders. FatDam and UlsDam collect the output into summaries, which are
 * scaled by the occurrence factor, tabled, filtered and written as reports. Scale reproduces the
 * per-second-times-occurrence scaling, so the table sums can be checked by hand. The timing and
 * occurrence factor rules are also checked on their own. SyncProgress reports synchronously, so
 * progress totals are complete when the awaited call returns.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Results.Floating.Helpers;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.DamageResults.ExportToFile;
using MELVENIX.Sesam.Wind.Helpers.File;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.DamageResults
{
    public class FixedDamageResultsTests : IDisposable
    {
        private readonly string projectFolder = Path.Combine(Path.GetTempPath(), "t026_" + Guid.NewGuid().ToString("N"));

        public FixedDamageResultsTests()
        {
            Directory.CreateDirectory(projectFolder);
        }

        public void Dispose()
        {
            Directory.Delete(projectFolder, true);
        }

        /// <summary>
        /// Every combination gets a 600 s simulation length. Scale hard-codes the same 600, so the
        /// two must agree.
        /// </summary>
        private static SesamWindExtensionSetUp Model(params SesamWindExtensionSetUpWaveWindCombination[] combinations)
        {
            return new SesamWindExtensionSetUp
            {
                ProjectSettings = new SesamWindExtensionSetUpProjectSettings { SeastatsSimulationLength = 600 },
                WaveWindCombination = combinations
            };
        }

        /// <summary>
        /// Each combination gets a fresh GUID, because damages, run folders and zip files are keyed
        /// by UniqueId.
        /// </summary>
        private static SesamWindExtensionSetUpWaveWindCombination Combination(string name, double occurrences, double offset = 0)
        {
            return new SesamWindExtensionSetUpWaveWindCombination { Name = name, UniqueId = Guid.NewGuid().ToString(), Selected = true, NumberofOccurrences = occurrences, OffsetTime = offset };
        }

        private string RunFolder(SesamWindExtensionSetUpWaveWindCombination combination, string runFolder)
        {
            // The combination's folder comes from FileUtils, so the run folder lies where the
            // summary step looks for it.
            string folder = Path.Combine(FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(projectFolder, combination), runFolder);
            Directory.CreateDirectory(folder);
            return folder;
        }

        private void FrameworkFatigueRun(SesamWindExtensionSetUpWaveWindCombination combination, int run, string content, ConcurrentBag<string> messages)
        {
            string folder = RunFolder(combination, "Framework" + run);
            File.WriteAllText(Path.Combine(folder, FatDam.FrameworkFatigueDamageFile), content);
            // Packs the Framework output into the form that CalculateSummaryOfResults reads later
            // in these tests. Problems are added to messages.
            FatDam.CreateFatDamZipFileFromFrameworkOutput(folder, combination.UniqueId, run, messages);
        }

        // Scales as the program does after reading: damage per second times the occurrence factor.
        private static void Scale(List<FatDam> results, SesamWindExtensionSetUp model)
        {
            foreach (FatDam fatDam in results)
            {
                foreach (Damage damage in fatDam.Damages)
                {
                    // Single throws if two combinations share a UniqueId or if none matches a
                    // damage's Lc.
                    var combination = model.WaveWindCombination.Single(c => c.UniqueId == damage.Lc);
                    // With a fatigue stop time of 0, the window runs from the offset to 600. For
                    // DLC1 that is 600 - 60 = 540 s.
                    double length = TimingsCalculator.GetRealSimulationLength(600, combination.OffsetTime, combination.FatigueStopTime);
                    damage.Scaled = damage.PerSec * OccurenceFactorCalculator.CalculateOccurrenceFactor(length, combination.NumberofOccurrences, 0, ProbabilityMode.VeryShortTerm, 0);
                    fatDam.DamSum += damage.Scaled;
                    // A slot is added when the run index reaches the current count, so runs
                    // numbered 0, 1, ... in order each get a sum.
                    if (fatDam.RunSum.Count <= damage.Run) fatDam.RunSum.Add(0);
                    fatDam.RunSum[damage.Run] += damage.Scaled;
                }
            }
        }

        [Fact]
        public void DamageIsSummedOverLoadCasesWithTheirOccurrenceFactors()
        {
            var a = Combination("DLC1", 100, offset: 60);
            var b = Combination("DLC2", 10);
            var model = Model(a, b);
            var messages = new ConcurrentBag<string>();
            // The first content line starts with # and is not counted as a damage. There are three
            // damage lines over both runs, which matches the 3 reported below.
            FrameworkFatigueRun(a, 0, "# Element Nr Joint Side Hotspot Damage\nB1 1 N1 Chord 1 2.0E-06\nB1 1 N1 Brace 2 1.0E-06\n", messages);
            FrameworkFatigueRun(b, 0, "B1 1 N1 Chord 1 5.0E-06\n", messages);
            int reported = 0;
            EventHandler<FatDam.FatDamResultsCalculatedEventArgs> handler = (_, e) => reported += e.ResultsCalculated;
            // ResultsCalculated is static, so the handler is removed right after the call.
            // Otherwise it would keep counting in later tests.
            FatDam.ResultsCalculated += handler;

            List<FatDam> results = FatDam.CalculateSummaryOfResults(model, projectFolder, ref messages);
            FatDam.ResultsCalculated -= handler;
            Scale(results, model);
            List<DamageResultsTableRow> table = Operations.CreateDamageResultsTable(results, model.WaveWindCombination);

            Assert.Empty(messages);
            Assert.Equal(3, reported);
            DamageResultsTableRow chord = table.Single(r => r.SideDescription == "Chord");
            // 100 * 2e-6 (the 540 s window cancels out) + 10 * 5e-6
            Assert.Equal(2.5E-04, chord.Damage, 12);
            Assert.Equal("DLC1", chord.WorstLoadCaseName);
            Assert.Equal(2, chord.Damages.Count);
        }

        [Fact]
        public void FilterKeepsTheHighestDamageOfEachNodeAboveTheBoundary()
        {
            var table = new List<DamageResultsTableRow>
            {
                new DamageResultsTableRow { JointName = "N1", HotspotNr = 1, Damage = 0.2 },
                new DamageResultsTableRow { JointName = "N1", HotspotNr = 2, Damage = 0.5 },
                new DamageResultsTableRow { JointName = "N2", HotspotNr = 1, Damage = 0.05 },
                new DamageResultsTableRow { JointName = "N3", HotspotNr = 1, Damage = 0.3 }
            };

            // With both flags true, the filter keeps only the highest hotspot of each joint whose
            // damage is above 0.1. N1 keeps hotspot 2 (0.5 beats 0.2), N2 (0.05) is dropped, and
            // N3 keeps hotspot 1.
            List<DamageResultsTableRow> worst = Operations.FilterResultsTable(table, true, 0.1, true);

            Assert.Equal(new[] { ("N1", 2), ("N3", 1) }, worst.Select(r => (r.JointName, r.HotspotNr)));
            // With both flags false, no row is removed. A null table gives an empty list, not an
            // exception.
            Assert.Equal(4, Operations.FilterResultsTable(table, false, 0.1, false).Count);
            Assert.Empty(Operations.FilterResultsTable(null, false, 0, false));
        }

        [Fact]
        public async Task UlsMemberCheckGivesTheHighestUtilisationPerMemberAndRun()
        {
            var a = Combination("ULS1", 1);
            var b = Combination("ULS2", 1);
            var model = Model(a, b);
            File.WriteAllText(Path.Combine(RunFolder(a, "Framework0"), UlsDam.MemberCheckResultFile), "# Member Position Utilization\nB1 0.0 0.40\nB1 1.0 0.75\nB2 0.5 0.30\n");
            // The second run's folder name carries factor suffixes, and the test still expects it
            // to be read as run 1.
            File.WriteAllText(Path.Combine(RunFolder(a, "Framework1_fEnv1.35_fGrav1_fBuo1"), UlsDam.MemberCheckResultFile), "B1 0.5 1.20\n");
            File.WriteAllText(Path.Combine(RunFolder(b, "Framework0"), UlsDam.MemberCheckResultFile), "B2 0.0 0.90\nB2 bad\n");
            int progress = 0;

            // The test expects progress reports that add up to 5, and one error for the second
            // line of ULS2's file.
            var (rows, errors) = await UlsDam.CalculateSummaryOfResults(model, projectFolder, false, new SyncProgress(v => progress += v));

            Assert.Equal(5, progress);
            Assert.Single(errors);
            Assert.Contains("Malformed line 2", errors[0]);
            Assert.Equal(new[] { "B1", "B2" }, rows.Select(r => r.Member));
            // B1's maximum over all runs is 1.20 from run 1, with its position kept as text. Per
            // run, the maxima are 0.75 and 1.20.
            Assert.Equal(1.20, rows[0].MaximumUlsOfRuns.Utilization);
            Assert.Equal("0.5", rows[0].MaximumUlsOfRuns.Position);
            Assert.Equal(new[] { 0.75, 1.20 }, rows[0].UtilizationRuns);
            // B1 fails with 1.20, and B2 passes with 0.90.
            Assert.False(rows[0].CheckPassed);
            Assert.True(rows[1].CheckPassed);

            var detailed = await GenerateResults.GenerateResultsTable(rows[1], model.WaveWindCombination.ToList(), model);
            // For B2, ULS2 (0.90) is listed before ULS1 (0.30), so the detailed rows come highest
            // first.
            Assert.Equal(new[] { "ULS2", "ULS1" }, detailed.Select(d => d.LoadCaseName));
        }

        [Fact]
        public void FlsReportIsWrittenAndReadBack()
        {
            string report = Path.Combine(projectFolder, "report.txt");
            var rows = new List<DamageResultsTableRow>
            {
                new DamageResultsTableRow { ElementName = "B1", JointName = "N1", SideDescription = "Chord", HotspotNr = 3, Damage = 0.125, DamageLifetime = new List<double> { 0.1, 0.025 }, WorstLoadCaseName = "DLC1", WorstLoadCaseId = "id-1" }
            };

            // The second argument gives relative lifetimes 20 and 5. The header names run 1 by the
            // second value, so runs count from 0.
            FixedResultsWriter.FlsToFile(rows, report, true, new List<double> { 20, 5 });

            string[] lines = File.ReadAllLines(report);
            string[] header = lines[1].Split('\t');
            string[] fields = lines[2].Split('\t');
            // The report has three lines: a first line, the tab-separated header, and one row.
            Assert.Equal(3, lines.Length);
            Assert.Equal("Damage run 1 (rel. lifetime 5)", header[6]);
            Assert.Equal(new[] { "B1", "N1", "Chord", "3" }, fields.Take(4));
            Assert.Equal(0.125, double.Parse(fields[4], System.Globalization.CultureInfo.InvariantCulture));
            // Field 6 is DamageLifetime[1]. Fields 7 and 8 hold the worst load case name and id.
            Assert.Equal(0.025, double.Parse(fields[6], System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(new[] { "DLC1", "id-1" }, fields.Skip(7));
        }

        [Fact]
        public void MissingAndMalformedFatigueOutputIsReported()
        {
            var a = Combination("DLC1", 1);
            var b = Combination("DLC2", 1);
            var model = Model(a, b);
            var messages = new ConcurrentBag<string>();
            // The run folder holds no fatigue file, so exactly one message is expected.
            FatDam.CreateFatDamZipFileFromFrameworkOutput(RunFolder(b, "Framework0"), b.UniqueId, 0, messages);
            Assert.Single(messages);
            messages.Clear();
            FrameworkFatigueRun(a, 0, "B1 1 N1 Chord 1 2.0E-06\nB1 1 N1 Chord x 2.0E-06\n", messages);

            // Of the two lines for DLC1, the second has x as its hotspot and is reported as
            // malformed. DLC2 has no output, so only one result comes back.
            List<FatDam> results = FatDam.CalculateSummaryOfResults(model, projectFolder, ref messages);

            Assert.Single(results);
            Assert.Equal(2, messages.Count);
            Assert.Contains(messages, m => m.Contains("Malformed line 2"));
            Assert.Contains(messages, m => m.Contains("No fatigue damage results for load case 'DLC2'"));
        }

        [Fact]
        public void FatigueWindowAndOccurrenceFactorFollowTheirRules()
        {
            // With end 0, the fatigue end is the full 600. Otherwise the given 500 is used, and
            // the real length is 500 - 60 = 440.
            Assert.Equal(600, TimingsCalculator.GetFatigueEndValue(600, 60, 0));
            Assert.Equal(500, TimingsCalculator.GetFatigueEndValue(600, 60, 500));
            Assert.Equal(440, TimingsCalculator.GetRealSimulationLength(600, 60, 500));
            // Time 100 on a 0 to 600 s axis with points 1 to 1201 lies at 100 / 600 * 1200 + 1 =
            // 201.
            Assert.Equal(201, TimingsCalculator.TimeTranslatesToLoadCaseNumber(0, 600, 1, 1201, 100));

            Assert.Equal(600, OccurenceFactorCalculator.CalculateOccurrenceFactor(600, 5, 10, ProbabilityMode.NoProbability, 25));
            // NoProbability gives the window length, 600. VeryShortTerm multiplies it by the 5
            // occurrences, giving 3000.
            Assert.Equal(3000, OccurenceFactorCalculator.CalculateOccurrenceFactor(600, 5, 10, ProbabilityMode.VeryShortTerm, 25));
            Assert.Equal(0.5 * 25 * OccurenceFactorCalculator.SecondsPerYear, OccurenceFactorCalculator.CalculateOccurrenceFactor(600, 5, 10, ProbabilityMode.WeibulFit, 25), 6);
            // ViaEnvironmentalContour with a third argument of 0 is expected to throw, not to
            // return a value.
            Assert.Throws<ArgumentOutOfRangeException>(() => OccurenceFactorCalculator.CalculateOccurrenceFactor(600, 5, 0, ProbabilityMode.ViaEnvironmentalContour, 25));
        }

        /// <summary>
        /// Progress&lt;T&gt; posts its reports through the synchronization context or the thread
        /// pool. This class calls the action directly, so the count is final when the await ends.
        /// </summary>
        private sealed class SyncProgress : IProgress<int>
        {
            private readonly Action<int> action;

            public SyncProgress(Action<int> action)
            {
                this.action = action;
            }

            public void Report(int value)
            {
                action(value);
            }
        }
    }
}
