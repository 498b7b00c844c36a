/*
 * Reads the fatigue result file of each load case on a background task and scales every damage by
 * the load case's occurrence factor divided by its window length. Each file's lines feed one
 * shared result list and one shared error list. The results are then grouped per checkpoint and
 * side, and each group keeps the damage type with the largest sum. Problems with a load case
 * become error texts rather than exceptions. Progress is reported once for each load case,
 * whatever happens to it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Results.Floating.Helpers;

namespace MELVENIX.Sesam.Results.Floating.Accumulation
{
    /// <summary>
    /// Reads the floating fatigue result file of each load case (the plain form described at
    /// FloatingHelper), scales each damage by the load case's occurrence factor and sums them per
    /// checkpoint and side.
    /// </summary>
    public class FloatingResultsProvider
    {
        /// <summary>
        /// May be null, in which case no progress is reported.
        /// </summary>
        private readonly IProgress<bool> progress;

        /// <summary>
        /// progress is told once per load case file handled.
        /// </summary>
        public FloatingResultsProvider(IProgress<bool> progress)
        {
            this.progress = progress;
        }

        /// <summary>
        /// Results: the scaled damage of each load case, checkpoint, side and damage type.
        /// SumProbResults: per checkpoint and side, the damage type with the largest sum over the
        /// load cases, largest damage first. Errors: missing or malformed files and lines (those
        /// are left out), a missing capacity file for element screening, scaling that cannot be
        /// done.
        /// </summary>
        public Task<(IReadOnlyList<IFatigueResult> Results, IReadOnlyList<IAccumulatedResults> SumProbResults, IReadOnlyList<string> Errors)> GetCompleteResultsAsync<TLoadCase>(
            ResultsAccumulationInput<TLoadCase> input) where TLoadCase : IAccumulationLoadCase
        {
            // The whole read and accumulation runs on the thread pool, so progress reports are
            // made from that worker thread.
            return Task.Run(() => GetCompleteResults(input));
        }

        private (IReadOnlyList<IFatigueResult> Results, IReadOnlyList<IAccumulatedResults> SumProbResults, IReadOnlyList<string> Errors) GetCompleteResults<TLoadCase>(
            ResultsAccumulationInput<TLoadCase> input) where TLoadCase : IAccumulationLoadCase
        {
            var results = new List<IFatigueResult>();
            var errors = new List<string>();

            // Element screening without a capacity file returns at once with only this error; no
            // load case is read and no progress is reported.
            if (input.FloatingFlsReportType == FloatingFlsReportType.ElementScreening && !File.Exists(input.CapacityFilePath))
            {
                errors.Add($"The capacity file for element screening does not exist: {input.CapacityFilePath}");
                return (results, new List<IAccumulatedResults>(), errors);
            }

            // A null list is treated as empty, which gives empty results and no errors.
            List<TLoadCase> loadCases = input.LoadCases ?? new List<TLoadCase>();
            // For example, with two selected cases of 3 and 7 occurrences, the sum is 10 whatever
            // SumOfAllOccurrences is. Only the contour and Weibull modes use this sum.
            double sumOfOccurrences = input.SumProbabilitiesForSelectedOnly ? loadCases.Sum(loadCase => loadCase.NumberOfOccurrences) : input.SumOfAllOccurrences;

            foreach (TLoadCase loadCase in loadCases)
            {
                try
                {
                    // Skipped because the scale divides by the window length.
                    if (loadCase.SimulationLength <= 0)
                    {
                        errors.Add($"The fatigue window of load case '{loadCase.Name}' ({loadCase.Id}) is empty.");
                        continue;
                    }

                    // The file's damage covers the window, so dividing by the window gives damage
                    // per second. For VeryShortTerm with 1000 occurrences and 600 s, the scale is
                    // 600000 / 600 = 1000. For a contour share of 5/100 over 25 years, the scale
                    // is 39447000 / 600 = 65745.
                    double scale = OccurenceFactorCalculator.CalculateOccurrenceFactor(loadCase.SimulationLength, loadCase.NumberOfOccurrences, sumOfOccurrences,
                                                                                       input.ProbabilityMode, input.AccumulationTime) / loadCase.SimulationLength;
                    ReadResultFile(loadCase, input.FloatingFlsReportType, scale, results, errors);
                }
                catch (Exception exception)
                {
                    // This catches, for example, the calculator's throw on a sum that is not
                    // positive. Lines already read from a file that fails midway stay in the
                    // results.
                    errors.Add($"Load case '{loadCase.Name}' ({loadCase.Id}): {exception.Message}");
                }
                finally
                {
                    // In finally, so skipped and failed cases are counted too.
                    progress?.Report(true);
                }
            }

            // Element id is not part of the key, so rows of one checkpoint and side from different
            // elements end up in the same group.
            List<IAccumulatedResults> accumulated = results
                .GroupBy(result => (result.CheckpointId, result.PlateSide))
                .Select(group =>
                {
                    // Sums each damage type over the load cases and takes the largest. On a tie,
                    // the type that appears first in the results wins, because the ordering is
                    // stable.
                    var dominating = group
                        .GroupBy(result => result.DamageType)
                        .Select(byType => (Type: byType.Key, Damage: byType.Sum(result => result.Damage)))
                        .OrderByDescending(byType => byType.Damage)
                        .First();

                    return (IAccumulatedResults)new AccumulatedResults
                    {
                        // ElementId comes from the first result in the group only.
                        CheckpointId = group.Key.CheckpointId,
                        ElementId = group.First().ElementId,
                        PlateSide = group.Key.PlateSide,
                        DominatingDamageType = dominating.Type,
                        Damage = dominating.Damage,
                        ReportType = input.FloatingFlsReportType,
                        NumberOfLoadCases = group.Select(result => result.LoadCaseId).Distinct().Count()
                    };
                })
                .OrderByDescending(result => result.Damage)
                .ToList();

            // Results stay in the order they were read, load case by load case.
            return (results, accumulated, errors);
        }

        private static void ReadResultFile(IAccumulationLoadCase loadCase, FloatingFlsReportType reportType, double scale, List<IFatigueResult> results, List<string> errors)
        {
            // A missing file adds an error and no results; the caller still counts the case in the
            // progress.
            if (!File.Exists(loadCase.ResultFilePath))
            {
                errors.Add($"Result file of load case '{loadCase.Name}' ({loadCase.Id}) not found: {loadCase.ResultFilePath}");
                return;
            }

            // Blank and comment lines are counted as well, so the number matches the 1-based line
            // number in the file.
            int lineNumber = 0;
            foreach (string line in File.ReadLines(loadCase.ResultFilePath))
            {
                lineNumber++;
                string trimmed = line.Trim();
                if (trimmed.Length == 0 || trimmed.StartsWith('#'))
                {
                    continue;
                }

                // A null separator array splits on any white space, and runs of spaces or tabs
                // count as one.
                string[] fields = trimmed.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                // Enum names match in any case. Numeric text also parses, so "1" is taken as Top,
                // but IsDefined rejects numbers that match no member, such as "7".
                if (fields.Length != 5
                    || !int.TryParse(fields[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int checkpointId)
                    || !int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int elementId)
                    || !Enum.TryParse(fields[2], true, out FatigueCheckPointSide side) || !Enum.IsDefined(side)
                    || !Enum.TryParse(fields[3], true, out DamageType damageType) || !Enum.IsDefined(damageType)
                    || !double.TryParse(fields[4], NumberStyles.Float, CultureInfo.InvariantCulture, out double damage))
                {
                    // The message quotes the line untrimmed, as it appears in the file.
                    errors.Add($"Malformed line {lineNumber} in {loadCase.ResultFilePath}: '{line}'");
                    continue;
                }

                results.Add(new FatigueResult
                {
                    LoadCaseId = loadCase.Id,
                    LoadCaseName = loadCase.Name,
                    CheckpointId = checkpointId,
                    ElementId = elementId,
                    PlateSide = side,
                    DamageType = damageType,
                    Damage = damage * scale,
                    ReportType = reportType,
                    ResultFilePath = loadCase.ResultFilePath
                });
            }
        }
    }
}
