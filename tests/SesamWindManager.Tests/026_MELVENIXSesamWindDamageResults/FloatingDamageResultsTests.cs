/*
 * Tests the floating damage results. Per-load-case result files are read by
 * FloatingResultsProvider, which returns per-load-case results, probability-summed results and
 * errors. The results are converted to FatigueDamageResultModel, broken down per checkpoint and
 * written as reports for each report type. LoadCase builds a combination and its result file in a
 * temporary folder that is deleted on Dispose. The validator and the error paths for missing or
 * malformed files are tested separately.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MELVENIX.Sesam.Results.Floating;
using MELVENIX.Sesam.Results.Floating.Accumulation;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using SesamWindModel;
using Xunit;

namespace SesamWindManager.Tests.DamageResults
{
    public class FloatingDamageResultsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "t026f_" + Guid.NewGuid().ToString("N"));

        public FloatingDamageResultsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The result file name is the load case name plus the file name for this report type, so
        /// each case reads its own file. Passing null content leaves the file missing.
        /// </summary>
        private SlimWaveWindCombination LoadCase(string name, double occurrences, FloatingFlsReportType reportType, string content)
        {
            var combination = new SesamWindExtensionSetUpWaveWindCombination { Name = name, UniqueId = name + "-id", NumberofOccurrences = occurrences, OffsetTime = 100 };
            string file = Path.Combine(folder, name + "_" + FloatingHelper.GetSinFileNameForFloatingFlsReport(reportType, 1));
            if (content != null)
            {
                File.WriteAllText(file, content);
            }

            return SlimWaveWindCombination.ConvertFrom(combination, file, 700, "out", name);
        }

        [Theory]
        [InlineData(FloatingFlsReportType.Standard)]
        [InlineData(FloatingFlsReportType.HotSpotMultiDirectional)]
        [InlineData(FloatingFlsReportType.HotspotPlate)]
        [InlineData(FloatingFlsReportType.ElementScreening)]
        public async Task FloatingFlsReportOfEachTypeIsAccumulatedAndWritten(FloatingFlsReportType reportType)
        {
            File.WriteAllText(Path.Combine(folder, "capacity.json"), "{}");
            var input = new ResultsAccumulationInput<SlimWaveWindCombination>
            {
                CapacityFilePath = Path.Combine(folder, "capacity.json"),
                FloatingFlsReportType = reportType,
                ProbabilityMode = ProbabilityMode.VeryShortTerm,
                LoadCases = new List<SlimWaveWindCombination>
                {
                    LoadCase("A", 10, reportType, "# Checkpoint Element Side Type Damage\n7 70 Top Axial 1.0E-04\n7 70 Top BendingY 3.0E-04\n8 80 None Axial 1.0E-05\n"),
                    LoadCase("B", 3, reportType, "7 70 Top Axial 5.0E-04\n")
                }
            };
            int files = 0;

            // The progress counter goes up once per load case file, which gives the 2 below.
            var (results, sumProbResults, errors) = await new FloatingResultsProvider(new SyncProgress(() => files++)).GetCompleteResultsAsync(input);
            List<FatigueDamageResultModel> summed = sumProbResults.Select(FloatingResultsConverter.FromIAccumulatedResults).ToList();
            List<FatigueDamageResultModel> perLoadCase = results.Select(FloatingResultsConverter.FromIFatigueResult).ToList();

            Assert.Empty(errors);
            Assert.Equal(2, files);
            // Axial sums to 10 * 1e-4 + 3 * 5e-4 = 2.5e-3, BendingY to 10 * 3e-4 = 3e-3, so BendingY dominates.
            FatigueDamageResultModel top = summed[0];
            Assert.Equal((7, "Top", DamageType.BendingY), (top.CheckpointId, top.PlateSide, top.DominatingDamageType.Value));
            Assert.Equal(3.0E-03, top.Damage, 12);
            // For checkpoint 7, Top, Axial, the detailed list is sorted highest first: B gives 3 *
            // 5e-4 = 1.5e-3, and A gives 10 * 1e-4 = 1e-3.
            var detailed = DetailedFloatingResultsProvider.PrepareDetailedResults(perLoadCase, reportType, 7, CheckpointSideHelper.GetFatigueCheckPointSideFromName("top"), DamageType.Axial).ToList();
            Assert.Equal(new[] { "B", "A" }, detailed.Select(d => d.LoadCaseName));

            string report = Path.Combine(folder, "report.txt");
            FloatingResultsWriter.FloatingFlsToFile(summed, report, reportType, true, false);
            string[] lines = File.ReadAllLines(report);
            Assert.Equal(4, lines.Length);
            // The header has a plate side column for every type except ElementScreening. It has a
            // damage type column only for HotSpotMultiDirectional.
            Assert.Equal(reportType != FloatingFlsReportType.ElementScreening, lines[1].Contains("Plate side"));
            Assert.Equal(reportType == FloatingFlsReportType.HotSpotMultiDirectional, lines[1].Contains("Damage type"));
        }

        [Fact]
        public async Task MissingOrMalformedFloatingResultFilesAreReportedAndSkipped()
        {
            var input = new ResultsAccumulationInput<SlimWaveWindCombination>
            {
                FloatingFlsReportType = FloatingFlsReportType.Standard,
                ProbabilityMode = ProbabilityMode.NoProbability,
                LoadCases = new List<SlimWaveWindCombination>
                {
                    LoadCase("A", 1, FloatingFlsReportType.Standard, "7 70 Top Axial 1.0E-04\n7 70 Sideways Axial 1.0E-04\n7 70 Top Axial\n"),
                    LoadCase("B", 1, FloatingFlsReportType.Standard, null)
                }
            };

            // A null progress is accepted.
            var (results, _, errors) = await new FloatingResultsProvider(null).GetCompleteResultsAsync(input);

            Assert.Single(results);
            Assert.Equal(1.0E-04, results[0].Damage, 15);
            Assert.Equal(3, errors.Count);
            Assert.Contains(errors, e => e.Contains("Malformed line 2"));
            Assert.Contains(errors, e => e.Contains("Malformed line 3"));
            Assert.Contains(errors, e => e.Contains("Result file of load case 'B'"));

            input.FloatingFlsReportType = FloatingFlsReportType.ElementScreening;
            // ElementScreening with a missing capacity file gives no results at all and a single
            // error. It does not fall back to reading the load case files.
            input.CapacityFilePath = Path.Combine(folder, "missing.json");
            (results, _, errors) = await new FloatingResultsProvider(null).GetCompleteResultsAsync(input);
            Assert.Empty(results);
            Assert.Contains("capacity file", Assert.Single(errors));
        }

        [Fact]
        public async Task ProbabilitiesAreSharesOfAllOccurrencesUnlessSelectedOnlyIsSet()
        {
            var input = new ResultsAccumulationInput<SlimWaveWindCombination>
            {
                FloatingFlsReportType = FloatingFlsReportType.Standard,
                ProbabilityMode = ProbabilityMode.WeibulFit,
                AccumulationTime = 1,
                SumOfAllOccurrences = 8,
                LoadCases = new List<SlimWaveWindCombination>
                {
                    LoadCase("A", 3, FloatingFlsReportType.Standard, "1 10 Top BendingY 3.9E-05\n"),
                    LoadCase("B", 1, FloatingFlsReportType.Standard, "1 10 Top BendingY 3.9E-05\n")
                }
            };

            // (3 + 1) / 8 of a year in 600 s windows: 0.5 * 31557600 / 600 * 3.9e-5.
            Assert.Equal(1.025622, (await new FloatingResultsProvider(null).GetCompleteResultsAsync(input)).SumProbResults.Single().Damage, 9);
            input.SumProbabilitiesForSelectedOnly = true;
            // When only selected cases are summed, the share becomes (3 + 1) / 4 = 1. That doubles
            // the result: 31557600 / 600 * 3.9e-5 = 2.051244.
            Assert.Equal(2.051244, (await new FloatingResultsProvider(null).GetCompleteResultsAsync(input)).SumProbResults.Single().Damage, 9);
        }

        [Fact]
        public void AccumulationInputNeedsAReportTypeAndForScreeningAModelFile()
        {
            // A missing report type is invalid even when a model file is given. An empty model
            // file is invalid only for ElementScreening.
            Assert.False(AccumulationInputValidator.Validate(null, "screen.fem").Valid);
            Assert.False(AccumulationInputValidator.Validate(FloatingFlsReportType.ElementScreening, "").Valid);
            Assert.True(AccumulationInputValidator.Validate(FloatingFlsReportType.HotspotPlate, "").Valid);
        }

        private sealed class SyncProgress : IProgress<bool>
        {
            private readonly Action action;

            public SyncProgress(Action action)
            {
                this.action = action;
            }

            /// <summary>
            /// The reported bool is ignored, and only the number of calls is counted. The call is
            /// synchronous for the same reason as in the fixed tests.
            /// </summary>
            public void Report(bool value)
            {
                action();
            }
        }
    }
}
