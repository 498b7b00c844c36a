using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.DamageResults
{
    /// <summary>
    /// The fatigue damage of one hotspot (element, joint, side, hotspot number) over all load cases
    /// and Framework runs.
    ///
    /// Files read:
    /// Framework writes the fatigue damage of its run into FATDAM.TXT in its run folder
    /// (Framework0, Framework1, ... in the load case folder). It is plain text, one hotspot a line,
    /// fields separated by white space, numbers with a decimal point; empty lines and lines that
    /// start with '#' are skipped:
    ///     ElementName ElementNumber JointName Side HotspotNr Damage
    ///     B101        101           N12       Chord 1       1.234E-05
    /// Damage is the damage of the fatigue window (#FATIGUESTART# to #FATIGUEEND#) of the run.
    /// After the run the file is packed into "&lt;load case unique id&gt;_&lt;run&gt;.fatdam.zip" in the same
    /// folder (CreateFatDamZipFileFromFrameworkOutput); the summary reads those archives.
    /// </summary>
    public class FatDam
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public const string FrameworkFatigueDamageFile = "FATDAM.TXT";

        public const string FatDamZipFileExtension = ".fatdam.zip";

        public static event EventHandler<FatDamResultsCalculatedEventArgs> ResultsCalculated;

        public string ElementName { get; set; }

        public int ElementNumber { get; set; }

        public string JointName { get; set; }

        public string SideDescription { get; set; }

        public int HotspotNr { get; set; }

        public List<Damage> Damages { get; } = new List<Damage>();

        /// <summary>
        /// Sum of the scaled damages.
        /// </summary>
        public double DamSum { get; set; }

        /// <summary>
        /// Sum of the scaled damages of each Framework run, index = run number.
        /// </summary>
        public List<double> RunSum { get; } = new List<double>();

        public class FatDamResultsCalculatedEventArgs : EventArgs
        {
            public FatDamResultsCalculatedEventArgs(int resultsCalculated)
            {
                ResultsCalculated = resultsCalculated;
            }

            public int ResultsCalculated { get; }
        }

        /// <summary>
        /// Packs FATDAM.TXT of the Framework run in workingDirectory into
        /// "&lt;uniqueId&gt;_&lt;run&gt;.fatdam.zip" there, replacing an older archive. A missing output
        /// file is reported in messages.
        /// </summary>
        public static void CreateFatDamZipFileFromFrameworkOutput(string workingDirectory, string uniqueId, int run, ConcurrentBag<string> messages)
        {
            try
            {
                string damageFile = Path.Combine(workingDirectory, FrameworkFatigueDamageFile);
                if (!File.Exists(damageFile))
                {
                    messages.Add($"No fatigue damage output {FrameworkFatigueDamageFile} in folder: {workingDirectory}");
                    return;
                }

                string zipFile = Path.Combine(workingDirectory, GetFatDamZipFileName(uniqueId, run));
                if (File.Exists(zipFile))
                {
                    File.Delete(zipFile);
                }

                using ZipArchive archive = ZipFile.Open(zipFile, ZipArchiveMode.Create);
                archive.CreateEntryFromFile(damageFile, FrameworkFatigueDamageFile);
            }
            catch (Exception exception)
            {
                messages.Add($"Could not create the fatigue damage archive in folder: {workingDirectory}. {exception.Message}");
            }
        }

        public static string GetFatDamZipFileName(string uniqueId, int run)
        {
            return $"{uniqueId}_{run.ToString(CultureInfo.InvariantCulture)}{FatDamZipFileExtension}";
        }

        /// <summary>
        /// Reads the fatigue damage archives of the selected combinations (their folder and its
        /// subfolders) and gathers the damage per second of every hotspot, one Damage per load
        /// case and run. Scaling is left to the caller. Combinations without results, unreadable
        /// archives and bad lines are reported in messages.
        /// </summary>
        public static List<FatDam> CalculateSummaryOfResults(SesamWindExtensionSetUp model, string projectFolderPath, ref ConcurrentBag<string> messages)
        {
            var results = new Dictionary<(string, string, string, int), FatDam>();
            var combinations = model?.WaveWindCombination?.Where(wwc => wwc.Selected) ?? Enumerable.Empty<SesamWindExtensionSetUpWaveWindCombination>();

            foreach (SesamWindExtensionSetUpWaveWindCombination combination in combinations)
            {
                string folder = FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(projectFolderPath, combination);
                string[] zipFiles = Directory.Exists(folder)
                    ? Directory.GetFiles(folder, "*" + FatDamZipFileExtension, SearchOption.AllDirectories)
                    : Array.Empty<string>();

                if (zipFiles.Length == 0)
                {
                    messages.Add($"No fatigue damage results for load case '{combination.Name}' ({combination.UniqueId}) in folder: {folder}");
                    continue;
                }

                double realSimulationLength = TimingsCalculator.GetRealSimulationLength(combination.GetSimulationLength(model.ProjectSettings),
                                                                                       combination.OffsetTime,
                                                                                       combination.FatigueStopTime);
                if (realSimulationLength <= 0)
                {
                    messages.Add($"The fatigue window of load case '{combination.Name}' ({combination.UniqueId}) is empty.");
                    continue;
                }

                int count = 0;
                foreach (string zipFile in zipFiles)
                {
                    count += ReadFatDamZipFile(zipFile, combination.UniqueId, realSimulationLength, results, messages);
                }

                ResultsCalculated?.Invoke(null, new FatDamResultsCalculatedEventArgs(count));
            }

            return results.Values.ToList();
        }

        private static int ReadFatDamZipFile(string zipFile, string loadCaseId, double realSimulationLength,
            Dictionary<(string, string, string, int), FatDam> results, ConcurrentBag<string> messages)
        {
            int run = GetRunFromZipFileName(zipFile);
            int count = 0;
            try
            {
                using ZipArchive archive = ZipFile.OpenRead(zipFile);
                ZipArchiveEntry entry = archive.GetEntry(FrameworkFatigueDamageFile) ?? throw new InvalidDataException($"{FrameworkFatigueDamageFile} is missing");
                using var reader = new StreamReader(entry.Open());

                int lineNumber = 0;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lineNumber++;
                    string trimmed = line.Trim();
                    if (trimmed.Length == 0 || trimmed.StartsWith('#'))
                    {
                        continue;
                    }

                    string[] fields = trimmed.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length != 6
                        || !int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int elementNumber)
                        || !int.TryParse(fields[4], NumberStyles.Integer, CultureInfo.InvariantCulture, out int hotspot)
                        || !double.TryParse(fields[5], NumberStyles.Float, CultureInfo.InvariantCulture, out double damage))
                    {
                        messages.Add($"Malformed line {lineNumber} in {zipFile}: '{line}'");
                        continue;
                    }

                    var key = (fields[0], fields[2], fields[3], hotspot);
                    if (!results.TryGetValue(key, out FatDam fatDam))
                    {
                        fatDam = new FatDam
                        {
                            ElementName = fields[0],
                            ElementNumber = elementNumber,
                            JointName = fields[2],
                            SideDescription = fields[3],
                            HotspotNr = hotspot
                        };
                        results.Add(key, fatDam);
                    }

                    fatDam.Damages.Add(new Damage { Lc = loadCaseId, Run = run, PerSec = damage / realSimulationLength });
                    count++;
                }
            }
            catch (Exception exception)
            {
                Log.Error($"Cannot read fatigue damage archive {zipFile}", exception);
                messages.Add($"Cannot read fatigue damage archive {zipFile}: {exception.Message}");
            }

            return count;
        }

        private static int GetRunFromZipFileName(string zipFile)
        {
            string name = Path.GetFileName(zipFile);
            name = name.Substring(0, name.Length - FatDamZipFileExtension.Length);
            int separator = name.LastIndexOf('_');
            return separator >= 0 && int.TryParse(name.Substring(separator + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int run) ? run : 0;
        }
    }
}
