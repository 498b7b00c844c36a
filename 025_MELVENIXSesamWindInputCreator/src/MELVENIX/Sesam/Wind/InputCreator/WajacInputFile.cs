using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.String;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// Writes the WAJAC.INP of a load case from the WAJAC*.INP of the project folder by filling in its
    /// 10 character #...NAME# fields, and reads those fields back for the wave/wind grid. Commands:
    /// FILES (structure and loads prefix), OPT15 (1 = wave loads, 2 = buoyancy), DEPTH, TIME,
    /// SEA (regular wave), SEASIM/SPECTR (main irregular wave), BISEA/SPECTR2 (second wave),
    /// WCGEN (constrained wave), SESS (current of the constrained wave), CURRENT (current profile id).
    /// </summary>
    public class WajacInputFile
    {
        public const string CurrentIdField = "#.CURRENT#";

        public WajacInputFile(string workingDirectory, string wajacInputFileName)
        {
            InputFilePath = Path.Combine(workingDirectory, Path.GetFileName(wajacInputFileName));
        }

        /// <summary>The WAJAC.INP written for the load case.</summary>
        public string InputFilePath { get; }

        /// <param name="fullSeriesChecked">Set with withoutCurrent by the BHawC superelement and static buoyancy runs; both check the full series of load cases afterwards, so it leaves TIME as it is.</param>
        public void CreateInputFile(string templatePath, string structurePrefix, string waveLoadsPrefix, SesamWindExtensionSetUpWaveWindCombination combination,
                                    int loadCaseNumber, double simulationLength, double smallestWavePeriod, double timeStep, double depth, double belowMud,
                                    double[] wave1Heights, double[] wave2Heights, double[] wave1Periods, double[] wave2Periods,
                                    double sigmaA, double sigmaB, double[] wave1Shapes, double[] wave2Shapes,
                                    bool buoyancyOnly, BuoyancyAndMarineGrowthType? buoyancyAndMarineGrowth,
                                    bool calmSea, bool withoutCurrent, bool fullSeriesChecked)
        {
            string[] lines = System.IO.File.ReadAllLines(templatePath);
            var values = new Dictionary<string, string>
            {
                ["#..PREFIX#"] = structurePrefix,
                ["#.LPREFIX#"] = waveLoadsPrefix,
                ["#..LCNUMB#"] = Format(loadCaseNumber),
                ["#..SIMLEN#"] = Format(simulationLength),
                ["#TIMESTEP#"] = Format(timeStep),
                ["#.TPSMALL#"] = Format(smallestWavePeriod),
                ["#...DEPTH#"] = Format(depth),
                ["#BELOWMUD#"] = Format(belowMud),
                ["#..SIGMAA#"] = Format(sigmaA),
                ["#..SIGMAB#"] = Format(sigmaB),
                ["#....SEED#"] = Format(combination?.WaveSeed ?? 0),
                ["#...SEED2#"] = Format(combination?.WaveSeed2 ?? 0),
                ["#....BETA#"] = Format(combination?.MainWaveDirection ?? 0),
                ["#...BETA2#"] = Format(combination?.MainWaveDirection2 ?? 0),
                ["#..ISPECT#"] = Format(combination?.WaveSpectrum ?? 0),
                ["#.ISPECT2#"] = Format(combination?.WaveSpectrum2 ?? 0),
                [CurrentIdField] = Format(withoutCurrent ? 0 : combination?.CurrentId ?? 0),
                ["#WAVCTime#"] = Format(combination?.WavePeakTime ?? 0),
                ["#...WAVCH#"] = Format(calmSea ? 0 : combination?.WavePeakHeight ?? 0),
                ["#...WAVCT#"] = Format(combination?.WavePeakPeriod ?? 0)
            };
            AddWave(values, calmSea ? null : wave1Heights, "#......HS#", "#.WAVHGHT#", "#.....HS1#", "#.....HS2#");
            AddWave(values, wave1Periods, "#......TZ#", "#..WAVPRD#", "#.....TP1#", "#.....TP2#");
            AddWave(values, wave1Shapes, "#...GAMMA#", "#.....SH1#", "#.....SH1#", "#.....SH2#");
            AddWave(values, calmSea ? null : wave2Heights, "#WAVHGHT2#", "#WAVHGHT2#", "#.....HS3#", "#.....HS4#");
            AddWave(values, wave2Periods, "#.WAVPRD2#", "#.WAVPRD2#", "#.....TP3#", "#.....TP4#");
            AddWave(values, wave2Shapes, "#..GAMMA2#", "#..GAMMA2#", "#.....SH3#", "#.....SH4#");

            var output = new List<string>();
            foreach (string line in lines)
            {
                if (buoyancyOnly && WajacCommands.Fields(new[] { line }, "OPT15") != null)
                {
                    output.Add("OPT15   2");
                    continue;
                }

                string result = line;
                foreach (KeyValuePair<string, string> value in values)
                {
                    result = result.Replace(value.Key, value.Value);
                }

                output.Add(result);
            }

            Directory.CreateDirectory(Path.GetDirectoryName(InputFilePath));
            System.IO.File.WriteAllLines(InputFilePath, output);
        }

        /// <summary>
        /// Writes the default template of the wave specification unless the file is there already.
        /// </summary>
        public static void CopyTemplateWajacInpToFolder(string folder, string wajacInputFileName, WajacWaveSpecification waveSpecification = default)
        {
            if (System.IO.File.Exists(Path.Combine(folder, wajacInputFileName)))
            {
                return;
            }

            if (!TemplateFiles.CopyTo(TemplateName(waveSpecification), folder, wajacInputFileName))
            {
                throw new FileNotFoundException($"No Wajac template for {waveSpecification}.");
            }
        }

        internal static string TemplateName(WajacWaveSpecification waveSpecification)
        {
            return $"WAJAC_{waveSpecification}.INP";
        }

        /// <summary>
        /// The SPECTR (main wave) or SPECTR2 (second wave) fields: height, period, shape, second height,
        /// second period, second shape and what follows them.
        /// </summary>
        public static (string, string, string, string, string, string, string) ReadSpectrInp(string wajacInputFile, bool secondWave)
        {
            string[] f = WajacCommands.Fields(wajacInputFile, secondWave ? "SPECTR2" : "SPECTR");
            return (WajacCommands.Field(f, 0), WajacCommands.Field(f, 1), WajacCommands.Field(f, 2), WajacCommands.Field(f, 3),
                    WajacCommands.Field(f, 4), WajacCommands.Field(f, 5), string.Join(" ", f?.Skip(6) ?? Enumerable.Empty<string>()));
        }

        /// <summary>
        /// The BISEA fields: seed, spectrum field, spectrum number (0 when not a number), direction, and whether the command is there.
        /// </summary>
        public static (string, string, int, string, bool) ReadBiSeaInp(string wajacInputFile)
        {
            string[] f = WajacCommands.Fields(wajacInputFile, "BISEA");
            return (WajacCommands.Field(f, 0), WajacCommands.Field(f, 1), WajacCommands.IntField(f, 1), WajacCommands.Field(f, 2), f != null);
        }

        /// <summary>
        /// The SEASIM fields: seed, spectrum field, spectrum number (0 when not a number), direction, sigma a, sigma b, time step, length.
        /// </summary>
        public static (string, string, int, string, string, string, string, string) ReadSeasimInp(string wajacInputFile)
        {
            string[] f = WajacCommands.Fields(wajacInputFile, "SEASIM");
            return (WajacCommands.Field(f, 0), WajacCommands.Field(f, 1), WajacCommands.IntField(f, 1), WajacCommands.Field(f, 2),
                    WajacCommands.Field(f, 3), WajacCommands.Field(f, 4), WajacCommands.Field(f, 5), WajacCommands.Field(f, 6));
        }

        /// <summary>
        /// The SEA (regular wave) fields: direction, seed, height, period and four more.
        /// </summary>
        public static (string, string, string, string, string, string, string, string) ReadSea(string wajacInputFile)
        {
            string[] f = WajacCommands.Fields(wajacInputFile, "SEA");
            return (WajacCommands.Field(f, 0), WajacCommands.Field(f, 1), WajacCommands.Field(f, 2), WajacCommands.Field(f, 3),
                    WajacCommands.Field(f, 4), WajacCommands.Field(f, 5), WajacCommands.Field(f, 6), WajacCommands.Field(f, 7));
        }

        /// <summary>
        /// The WCGEN fields: number of constraints, time, height, period, and whether the command is there.
        /// </summary>
        public static (string, string, string, string, bool) ReadConstrainedWaveInp(string wajacInputFile)
        {
            string[] f = WajacCommands.Fields(wajacInputFile, "WCGEN");
            return (WajacCommands.Field(f, 0), WajacCommands.Field(f, 1), WajacCommands.Field(f, 2), WajacCommands.Field(f, 3), f != null);
        }

        /// <summary>
        /// The field of the CURRENT command; false when there is none.
        /// </summary>
        public static bool ReadCurrentIdInp(string wajacInputFile, out string currentId)
        {
            string[] f = WajacCommands.Fields(wajacInputFile, "CURRENT");
            currentId = WajacCommands.Field(f, 0);
            return f != null;
        }

        /// <summary>
        /// Wave data not given (null) is taken from the combination: heights, periods and peak shapes of both waves.
        /// </summary>
        public static void IfWaveInputParametersAreNullThenReturnDefaultOnes(SesamWindExtensionSetUpWaveWindCombination combination,
                                                                              ref double[] wave1Heights, ref double[] wave1Periods, ref double[] wave1Shapes,
                                                                              ref double[] wave2Heights, ref double[] wave2Periods, ref double[] wave2Shapes,
                                                                              ref double sigmaA, ref double sigmaB, ref double sigmaA2, ref double sigmaB2)
        {
            wave1Heights ??= StringToDouble.Convert(combination.WaveHeight).ToArray();
            wave1Periods ??= StringToDouble.Convert(combination.ZeroCrossingPeriod).ToArray();
            wave1Shapes ??= StringToDouble.Convert(combination.Gamma).ToArray();
            wave2Heights ??= StringToDouble.Convert(combination.WaveHeight2).ToArray();
            wave2Periods ??= StringToDouble.Convert(combination.ZeroCrossingPeriod2).ToArray();
            wave2Shapes ??= StringToDouble.Convert(combination.Gamma2).ToArray();
        }

        /// <summary>
        /// Adds SESS with the current id field after WCGEN in the constrained wave files that lack it,
        /// and lets the combinations of those files give a current id.
        /// </summary>
        public static void UpdateConstrainedWaveFilesAndDlcs(string projectFolderPath, int numberOfWajacFiles, List<SesamWindExtensionSetUpWaveWindCombination> combinations)
        {
            foreach (string file in WajacInputFileChecks.ConstrainedWaveFilesThatNeedUpdate(projectFolderPath, numberOfWajacFiles))
            {
                List<string> lines = System.IO.File.ReadAllLines(file).ToList();
                int wcgen = lines.FindIndex(l => WajacCommands.Fields(new[] { l }, "WCGEN") != null);
                lines.Insert(wcgen + 1, "SESS    " + CurrentIdField);
                System.IO.File.WriteAllLines(file, lines);
                EnableCurrentId(combinations, file, null);
            }
        }

        /// <summary>
        /// Replaces a fixed current profile id of the CURRENT command with the id field and gives that
        /// id to the combinations of the file.
        /// </summary>
        public static void UpdateCurrentProfileIdFilesAndDlcs(string projectFolderPath, int numberOfWajacFiles, List<SesamWindExtensionSetUpWaveWindCombination> combinations)
        {
            foreach (string file in WajacInputFileChecks.CurrentIdFilesNeedsUpdate(projectFolderPath, numberOfWajacFiles))
            {
                ReadCurrentIdInp(file, out string currentId);
                string[] lines = System.IO.File.ReadAllLines(file)
                    .Select(l => WajacCommands.Fields(new[] { l }, "CURRENT") != null ? "CURRENT " + CurrentIdField : l).ToArray();
                System.IO.File.WriteAllLines(file, lines);
                EnableCurrentId(combinations, file, int.TryParse(currentId, out int id) ? id : null);
            }
        }

        private static void EnableCurrentId(List<SesamWindExtensionSetUpWaveWindCombination> combinations, string file, int? currentId)
        {
            foreach (SesamWindExtensionSetUpWaveWindCombination combination in combinations ?? new List<SesamWindExtensionSetUpWaveWindCombination>())
            {
                if (string.Equals(Path.GetFileName(file), InputFileNameUtil.GenerateInputFileNameWithNumber("WAJAC.INP", combination.SeaStateFileNumber, false), StringComparison.OrdinalIgnoreCase))
                {
                    combination.CurrentIdEnabled = "true";
                    if (currentId.HasValue)
                    {
                        combination.CurrentId = currentId.Value;
                    }
                }
            }
        }

        /// <summary>
        /// One value fills the single-peak fields; a second value fills the second peak field (double peak spectrum).
        /// </summary>
        private static void AddWave(Dictionary<string, string> values, double[] wave, string field, string alternativeField, string firstPeakField, string secondPeakField)
        {
            string first = Format(wave != null && wave.Length > 0 ? wave[0] : 0);
            values[field] = first;
            values[alternativeField] = first;
            values[firstPeakField] = first;
            values[secondPeakField] = Format(wave != null && wave.Length > 1 ? wave[1] : 0);
        }

        /// <summary>A number that fits the 10 characters of a field.</summary>
        internal static string Format(double value)
        {
            string text = value.ToString("G10", CultureInfo.InvariantCulture);
            for (int digits = 9; text.Length > 10 && digits > 1; digits--)
            {
                text = value.ToString("G" + digits, CultureInfo.InvariantCulture);
            }

            return text.PadRight(10);
        }
    }
}
