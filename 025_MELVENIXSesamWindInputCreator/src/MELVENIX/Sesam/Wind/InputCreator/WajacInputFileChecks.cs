using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.DesignLoadCase;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.SestraWajacInpFile;
using MELVENIX.Sesam.Wind.Helpers.String;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// Checks of the WAJAC*.INP files of a workspace against the combinations that use them.
    /// </summary>
    public static class WajacInputFileChecks
    {
        public const string CalmSeaFileName = "WAJAC_CalmSea.INP";
        private const int DoublePeakSpectrum = 4;

        /// <summary>
        /// The Wajac files the selected combinations use must exist (only WAJAC.INP when testing the
        /// default file only; WAJAC.INP always when testing it always), and the calm sea file when asked for.
        /// </summary>
        public static bool CheckFiles(string projectFolderPath, List<SesamWindExtensionSetUpWaveWindCombination> combinations, int numberOfAdditionalWajacFiles,
                                      bool testCalmSeaFile, bool testDefaultWajacFileOnly, bool testDefaultWajacFileAlways,
                                      out List<string> calmSeaFilesNames, out List<int> wajacInpFilesMissing)
        {
            calmSeaFilesNames = new List<string>();
            wajacInpFilesMissing = new List<int>();
            if (testCalmSeaFile && !System.IO.File.Exists(Path.Combine(projectFolderPath, CalmSeaFileName)))
            {
                calmSeaFilesNames.Add(CalmSeaFileName);
            }

            var numbers = new SortedSet<int>();
            if (testDefaultWajacFileOnly || testDefaultWajacFileAlways)
            {
                numbers.Add(0);
            }

            if (!testDefaultWajacFileOnly)
            {
                foreach (int number in (combinations ?? new List<SesamWindExtensionSetUpWaveWindCombination>()).Where(c => c.Selected).Select(c => c.SeaStateFileNumber))
                {
                    numbers.Add(number);
                }
            }

            foreach (int number in numbers)
            {
                if (number > numberOfAdditionalWajacFiles || !System.IO.File.Exists(WajacFile(projectFolderPath, number)))
                {
                    wajacInpFilesMissing.Add(number);
                }
            }

            return calmSeaFilesNames.Count == 0 && wajacInpFilesMissing.Count == 0;
        }

        /// <summary>
        /// A time simulation of the whole structure needs wave loads (OPT15 1) in the Wajac file of
        /// each selected combination, except for static ULS load cases and superelement analyses.
        /// </summary>
        public static List<string> CheckOpt15(string projectFolderPath, bool isSuperelementAnalysis, List<SesamWindExtensionSetUpWaveWindCombination> combinations, WorkspaceType workspaceType)
        {
            var messages = new List<string>();
            var files = (combinations ?? new List<SesamWindExtensionSetUpWaveWindCombination>())
                .Where(c => c.Selected && Utils.NeedToCheckForOpt15(Utils.IsThisAnUlsStaticLoadCase(c, workspaceType), isSuperelementAnalysis, true))
                .Select(c => WajacFile(projectFolderPath, c.SeaStateFileNumber))
                .Distinct(StringComparer.OrdinalIgnoreCase);
            foreach (string file in files.Where(System.IO.File.Exists))
            {
                string opt15 = WajacCommands.Field(WajacCommands.Fields(file, "OPT15"), 0);
                if (opt15 != "1")
                {
                    messages.Add($"{Path.GetFileName(file)}: OPT15 must be 1 (wave loads) for a time simulation, it is '{opt15}'.");
                }
            }

            return messages;
        }

        public static bool HasBuoyancySetTo(int value, string wajacInputFile)
        {
            return WajacCommands.Field(WajacCommands.Fields(wajacInputFile, "OPT15"), 0) == value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Constrained wave files (WCGEN) without the SESS command that gives the current.
        /// </summary>
        public static List<string> ConstrainedWaveFilesThatNeedUpdate(string projectFolderPath, int numberOfWajacFiles)
        {
            return WajacFiles(projectFolderPath, numberOfWajacFiles)
                .Where(f => WajacCommands.Fields(f, "WCGEN") != null && WajacCommands.Fields(f, "SESS") == null).ToList();
        }

        /// <summary>
        /// Files whose CURRENT command gives a fixed profile id instead of the id field.
        /// </summary>
        public static List<string> CurrentIdFilesNeedsUpdate(string projectFolderPath, int numberOfWajacFiles)
        {
            return WajacFiles(projectFolderPath, numberOfWajacFiles)
                .Where(f => WajacInputFile.ReadCurrentIdInp(f, out string id) && !ParametersAreSet(id)).ToList();
        }

        /// <summary>
        /// True when the field is the one the tool fills in per load case.
        /// </summary>
        public static bool ParametersAreSet(string currentId)
        {
            return currentId == WajacInputFile.CurrentIdField;
        }

        /// <summary>
        /// The wave direction field belongs third in SEASIM (second in BISEA for the second wave);
        /// true when it is there or when the file does not use the command.
        /// </summary>
        public static bool BetaOrBetInRightPlace(string wajacInputFile, bool secondWave)
        {
            string[] f = WajacCommands.Fields(wajacInputFile, secondWave ? "BISEA" : "SEASIM");
            return f == null || WajacCommands.Field(f, 2) == (secondWave ? "#...BETA2#" : "#....BETA#");
        }

        public static bool SeedInRightPlace(string wajacInputFile, bool secondWave)
        {
            string[] f = WajacCommands.Fields(wajacInputFile, secondWave ? "BISEA" : "SEASIM");
            return f == null || WajacCommands.Field(f, 0) == (secondWave ? "#...SEED2#" : "#....SEED#");
        }

        /// <summary>
        /// The wave data of the combination as numbers: heights, periods, peak shapes of the main wave,
        /// then of the second wave. A double peak spectrum (4) needs two values of each, the others one.
        /// </summary>
        public static (double[], double[], double[], double[], double[], double[]) CheckLengthAndConvertWaveData(
            SesamWindExtensionSetUpWaveWindCombination combination, out string errorMessage)
        {
            errorMessage = string.Empty;
            var data = (Values(combination.WaveHeight), Values(combination.ZeroCrossingPeriod), Values(combination.Gamma),
                        Values(combination.WaveHeight2), Values(combination.ZeroCrossingPeriod2), Values(combination.Gamma2));
            try
            {
                CheckIfWaveFilesHaveCorrectNumberOfValuesForGivenSpectrum(combination, data.Item1, data.Item2, data.Item3, data.Item4, data.Item5, data.Item6);
            }
            catch (WindDataException e)
            {
                errorMessage = e.Message;
            }

            return data;
        }

        public static void CheckIfWaveFilesHaveCorrectNumberOfValuesForGivenSpectrum(SesamWindExtensionSetUpWaveWindCombination combination,
                                                                                      double[] wave1Heights, double[] wave1Periods, double[] wave1Shapes,
                                                                                      double[] wave2Heights, double[] wave2Periods, double[] wave2Shapes)
        {
            int expected1 = combination.WaveSpectrum == DoublePeakSpectrum ? 2 : 1;
            int expected2 = combination.WaveSpectrum2 == DoublePeakSpectrum ? 2 : 1;
            var wrong = new List<string>();
            Check(wave1Heights, expected1, "wave height", wrong);
            Check(wave1Periods, expected1, "wave period", wrong);
            Check(wave1Shapes, expected1, "peak shape", wrong);
            Check(wave2Heights, expected2, "second wave height", wrong);
            Check(wave2Periods, expected2, "second wave period", wrong);
            Check(wave2Shapes, expected2, "second peak shape", wrong);
            if (wrong.Count > 0)
            {
                throw new WindDataException($"Load case {combination.Name}: wrong number of values for spectrum {combination.WaveSpectrum}: {string.Join(", ", wrong)}.");
            }
        }

        /// <summary>
        /// A value given in an enabled cell must have a field in the file to go to.
        /// </summary>
        public static void CheckIrregularWaveContent(string fileContent, double[] wave1Heights, bool waveHeightEnabled, double[] wave1Periods, bool wavePeriodEnabled,
                                                     double[] wave1Shapes, bool peakShapeEnabled, int waveSpectrum)
        {
            bool doublePeak = waveSpectrum == DoublePeakSpectrum;
            if (waveHeightEnabled && wave1Heights?.Length > 0 && !ContainsAny(fileContent, doublePeak ? new[] { "#.....HS1#" } : new[] { "#......HS#", "#.WAVHGHT#", "#.....HS1#" }))
            {
                throw new WindDataException("The Wajac file has no field for the wave height.");
            }

            if (wavePeriodEnabled && wave1Periods?.Length > 0 && !ContainsAny(fileContent, doublePeak ? new[] { "#.....TP1#" } : new[] { "#......TZ#", "#..WAVPRD#", "#.....TP1#" }))
            {
                throw new WindDataException("The Wajac file has no field for the wave period.");
            }

            if (peakShapeEnabled && wave1Shapes?.Length > 0 && !ContainsAny(fileContent, doublePeak ? new[] { "#.....SH1#" } : new[] { "#...GAMMA#", "#.....SH1#" }))
            {
                throw new WindDataException("The Wajac file has no field for the peak shape.");
            }
        }

        /// <summary>
        /// The Wajac file of the sea state must exist and tell its wave loads option (OPT15); with
        /// checkFields every #...NAME# field of it must be one the tool fills in.
        /// </summary>
        public static bool CheckIfWajacFilesAreCorrectForThisCombination(string projectFolderPath, int seaStateFileNumber, bool checkFields, out string error)
        {
            error = string.Empty;
            string file = WajacFile(projectFolderPath, seaStateFileNumber);
            if (!System.IO.File.Exists(file))
            {
                error = $"{Path.GetFileName(file)} does not exist.";
                return false;
            }

            if (WajacCommands.Fields(file, "OPT15") == null)
            {
                error = $"{Path.GetFileName(file)} has no OPT15 command.";
                return false;
            }

            if (checkFields)
            {
                string template = string.Join(Environment.NewLine, Enum.GetValues(typeof(WajacWaveSpecification)).Cast<WajacWaveSpecification>()
                                                                       .Select(s => TemplateFiles.Read(WajacInputFile.TemplateName(s)) ?? string.Empty));
                string unknown = System.IO.File.ReadAllText(file)
                                       .Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                                       .FirstOrDefault(t => WajacCommands.IsPlaceholder(t) && !template.Contains(t, StringComparison.Ordinal));
                if (unknown != null)
                {
                    error = $"{Path.GetFileName(file)}: unknown field {unknown}.";
                    return false;
                }
            }

            return true;
        }

        private static string WajacFile(string projectFolderPath, int number)
        {
            return Path.Combine(projectFolderPath, InputFileNameUtil.GenerateInputFileNameWithNumber("WAJAC.INP", number, false));
        }

        private static IEnumerable<string> WajacFiles(string projectFolderPath, int numberOfWajacFiles)
        {
            return Enumerable.Range(0, Math.Max(numberOfWajacFiles, 0)).Select(i => WajacFile(projectFolderPath, i)).Where(System.IO.File.Exists);
        }

        private static double[] Values(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? Array.Empty<double>() : StringToDouble.Convert(text, 0).ToArray();
        }

        private static void Check(double[] values, int expected, string name, List<string> wrong)
        {
            if (values.Length > 0 && values.Length != expected)
            {
                wrong.Add($"{name} has {values.Length}, expected {expected}");
            }
        }

        private static bool ContainsAny(string content, IEnumerable<string> fields)
        {
            return fields.Any(f => content.Contains(f, StringComparison.Ordinal));
        }
    }
}
