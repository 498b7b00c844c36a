/*
 * Builds the accumulation input from a workspace model and serializes it as indented JSON in the
 * project folder. The input holds the project's scaling settings and the selected wave/wind
 * combinations. Each selected combination is reduced to a SlimWaveWindCombination carrying its
 * result file, fatigue window and coupled-analysis output location. Any failure is logged and
 * reported to the caller as an empty path instead of an exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using MELVENIX.Sesam.Results.Floating.Accumulation;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.DamageResults.Floating
{
    /// <summary>
    /// Writes the accumulation input of a workspace (its selected combinations and the scaling
    /// settings) as JSON, so the accumulation can be run outside the program.
    /// </summary>
    public static class AccumulationInputExporter
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Writes "AccumulationInput_&lt;report type&gt;.json" into the project folder and gives its
        /// path; resultFilePath gives the result file of each combination. An empty string when
        /// writing fails.
        /// </summary>
        public static string ExportSwimModelToAccumulationInput(string projectFolderPath, SesamWindExtensionSetUp model, FloatingFlsReportType reportType,
            Func<SesamWindExtensionSetUpWaveWindCombination, string> resultFilePath)
        {
            // A null model or null settings would throw on first use here, which the catch also
            // turns into an empty result.
            try
            {
                SesamWindExtensionSetUpProjectSettings settings = model.ProjectSettings;
                // SumOfAllOccurrences counts every combination, selected or not, while LoadCases
                // takes only the selected ones. For example, occurrences 10, 20 and 30 with only
                // the first selected give a sum of 60 and one load case. An unparsable
                // ProbabilityMode string falls back to the enum's default value. With no screening
                // model file, CapacityFilePath stays empty.
                var input = new ResultsAccumulationInput<SlimWaveWindCombination>
                {
                    CapacityFilePath = string.IsNullOrEmpty(settings.SesamCoreScreeningModelFile) ? string.Empty : Path.Combine(projectFolderPath, settings.SesamCoreScreeningModelFile),
                    FloatingFlsReportType = reportType,
                    SumProbabilitiesForSelectedOnly = settings.SumProbabilitiesForSelectedOnly,
                    SumOfAllOccurrences = model.WaveWindCombination.Sum(wwc => wwc.NumberofOccurrences),
                    AccumulationTime = settings.AccumulationTime,
                    ProbabilityMode = Enum.TryParse(settings.ProbabilityMode, out ProbabilityMode mode) ? mode : default,
                    LoadCases = model.WaveWindCombination
                        .Where(wwc => wwc.Selected)
                        .Select(wwc => SlimWaveWindCombination.ConvertFrom(wwc, resultFilePath(wwc), wwc.GetSimulationLength(settings),
                            wwc.OutputFilesFolder(settings.CoupledAnalysisType), wwc.OutputFilesName(settings.CoupledAnalysisType)))
                        .ToList()
                };

                // The report type's enum name is part of the file name, so each report type has
                // its own file, and exporting again overwrites it.
                string outputFile = Path.Combine(projectFolderPath, $"AccumulationInput_{reportType}.json");
                var options = new JsonSerializerOptions { WriteIndented = true };
                // Enums such as the report type and probability mode are written by name rather
                // than by number.
                options.Converters.Add(new JsonStringEnumConverter());
                File.WriteAllText(outputFile, JsonSerializer.Serialize(input, options));
                return outputFile;
            }
            catch (Exception exception)
            {
                Log.Error("Export of the accumulation input failed", exception);
                // Callers must treat an empty string as failure; the cause is only in the log.
                return string.Empty;
            }
        }
    }
}
