using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MELVENIX.Sesam.Wind.Helpers.File;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// The ultimate limit state (ULS) summary of the member check or the punch check.
    ///
    /// Files read:
    /// Framework writes the code check results of its run into the run folder of the load case
    /// (Framework0, Framework1_fEnv1.35_fGrav1_fBuo1, ...; the number after "Framework" is the
    /// run, a folder without it counts as run 0): ULS_MCHK1.LIS for the member check and
    /// ULS_PCHK1.LIS for the punch check. They are plain text, one utilisation a line, fields
    /// separated by white space, numbers with a decimal point; empty lines and lines that start
    /// with '#' are skipped:
    ///     ULS_MCHK1.LIS:  Member Position Utilization        e.g.  B101 0.5 0.87
    ///     ULS_PCHK1.LIS:  Joint Chord Brace Utilization      e.g.  N12 B101 B205 1.02
    /// A utilisation above 1 fails the check.
    /// </summary>
    public static class UlsDam
    {
        public const string MemberCheckResultFile = "ULS_MCHK1.LIS";

        public const string PunchCheckResultFile = "ULS_PCHK1.LIS";

        private static readonly Regex RunFolder = new Regex(@"^Framework(\d+)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public record UlsSummaryResult(List<UlsResultsTableRow> Rows, List<string> ErrorMessages);

        /// <summary>
        /// Reads the member (punch = false) or punch check results of the selected combinations
        /// and gives one row per member or joint, highest utilisation first. progress gets the
        /// number of utilisations read from each combination.
        /// </summary>
        public static Task<UlsSummaryResult> CalculateSummaryOfResults(SesamWindExtensionSetUp model, string projectFolderPath, bool punch, IProgress<int> progress)
        {
            return Task.Run(() =>
            {
                var errorMessages = new List<string>();
                var results = new List<UlsResult>();
                string fileName = punch ? PunchCheckResultFile : MemberCheckResultFile;
                var combinations = model?.WaveWindCombination?.Where(wwc => wwc.Selected) ?? Enumerable.Empty<SesamWindExtensionSetUpWaveWindCombination>();

                foreach (SesamWindExtensionSetUpWaveWindCombination combination in combinations)
                {
                    string folder = FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(projectFolderPath, combination);
                    string[] files = Directory.Exists(folder)
                        ? Directory.GetFiles(folder, fileName, SearchOption.AllDirectories)
                        : Array.Empty<string>();

                    if (files.Length == 0)
                    {
                        errorMessages.Add($"No {fileName} for load case '{combination.Name}' ({combination.UniqueId}) in folder: {folder}");
                        continue;
                    }

                    int count = 0;
                    foreach (string file in files)
                    {
                        count += ReadResultFile(file, punch, combination, results, errorMessages);
                    }

                    progress?.Report(count);
                }

                return new UlsSummaryResult(CreateRows(results, punch), errorMessages);
            });
        }

        internal static List<UlsResultsTableRow> CreateRows(List<UlsResult> results, bool punch)
        {
            return results
                .GroupBy(result => punch ? result.Joint : result.Member)
                .Select(group =>
                {
                    int runs = group.Max(result => result.Run) + 1;
                    var row = new UlsResultsTableRow
                    {
                        Member = punch ? string.Empty : group.Key,
                        Joint = punch ? group.Key : string.Empty,
                        MaximumUlsOfRuns = group.OrderByDescending(result => result.Utilization).First(),
                        Results = group.ToList()
                    };
                    for (int run = 0; run < runs; run++)
                    {
                        row.UtilizationRuns.Add(group.Where(result => result.Run == run).Select(result => result.Utilization).DefaultIfEmpty(0.0).Max());
                    }

                    return row;
                })
                .OrderByDescending(row => row.MaximumUlsOfRuns.Utilization)
                .ToList();
        }

        private static int ReadResultFile(string file, bool punch, SesamWindExtensionSetUpWaveWindCombination combination, List<UlsResult> results, List<string> errorMessages)
        {
            Match match = RunFolder.Match(Path.GetFileName(Path.GetDirectoryName(file)) ?? string.Empty);
            int run = match.Success ? int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
            int count = 0;
            int lineNumber = 0;

            try
            {
                foreach (string line in File.ReadLines(file))
                {
                    lineNumber++;
                    string trimmed = line.Trim();
                    if (trimmed.Length == 0 || trimmed.StartsWith('#'))
                    {
                        continue;
                    }

                    string[] fields = trimmed.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length != (punch ? 4 : 3)
                        || !double.TryParse(fields[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out double utilization))
                    {
                        errorMessages.Add($"Malformed line {lineNumber} in {file}: '{line}'");
                        continue;
                    }

                    results.Add(new UlsResult
                    {
                        LoadCaseId = combination.UniqueId,
                        LoadCaseName = combination.Name,
                        Run = run,
                        Member = punch ? string.Empty : fields[0],
                        Position = punch ? string.Empty : fields[1],
                        Joint = punch ? fields[0] : string.Empty,
                        Chord = punch ? fields[1] : string.Empty,
                        Brace = punch ? fields[2] : string.Empty,
                        Utilization = utilization
                    });
                    count++;
                }
            }
            catch (Exception exception)
            {
                errorMessages.Add($"Cannot read {file}: {exception.Message}");
            }

            return count;
        }
    }
}
