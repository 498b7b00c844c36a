/*
 * Builds, for each numbered WAJAC sea-state file, a record of which wave input cells should be
 * editable, based on which fields in that file still hold marker tokens. It also validates the
 * selected load cases' wave data against those files before a run, and starts floating analyses
 * either locally or through a remote compute client. The visibility path runs from
 * CreateWaveWindCombinationCellVisibilityDictionary into the per-wave-type readers. Validation
 * collects one shared message string and one shared error list, then either logs them or asks the
 * user. The floating path gathers a de-duplicated list of required files and asks the compute
 * client whether submission is possible. RunAllFloatingAsync then branches on the shared
 * JobInCloud flag, while ActualStatus and TasksInExecution carry progress for the UI.
 */
namespace SesamWindManager.ViewModel;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using MELVENIX.One.Licensing.Thales.Component;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.String;
using MELVENIX.Sesam.Wind.Helpers.SestraWajacInpFile;
using MELVENIX.Sesam.Wind.Helpers.Windows;
using MELVENIX.Sesam.Wind.Helpers.Windows.File;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.StructureCompute;
using MELVENIX.Sesam.Wind.Workflow;

using OBBEBEX.One.TaskExecution;

using GALDALOR.Sesam.Wind.ExecutionModel;

using SesamWindManager.Models;
using SesamWindManager.Validation.Workspace;

using SesamWindModel;

public partial class MainWindowViewModel : ScalableBaseViewModel
{
    /// <summary>
    /// Returns one entry per WAJAC file number, from 0 through NumberOfAdditionalSeaStateFiles
    /// inclusive. With 2 additional files, files 0, 1 and 2 are read. If Model or ProjectSettings
    /// is null, the lifted comparison is false, the loop never runs and the dictionary comes back
    /// empty. Each entry combines the constrained-wave flags, the current-id check, the beta and
    /// seed placement checks, and the per-spectrum flags gathered from every combination that uses
    /// that file.
    /// </summary>
    internal Dictionary<int, WaveWindCombinationCellVisibilityState> CreateWaveWindCombinationCellVisibilityDictionary(SesamWindExtensionSetUpWaveWindCombination[] combinations)
    {
        var waveWindCombinationCellVisibilityDictionary = new Dictionary<int, WaveWindCombinationCellVisibilityState>();

        // The bound is inclusive because file number 0 is the base file and the setting counts
        // only the additional ones.
        for (int wajacInpFileNumber = 0; wajacInpFileNumber <= Model?.ProjectSettings?.NumberOfAdditionalSeaStateFiles; wajacInpFileNumber++)
        {
            var biSeaFound = false;
            var wajacFileName = InputFileNameUtil.GenerateInputFileNameWithNumber("WAJAC.INP", wajacInpFileNumber, false);
            var wajacInpFilePath = Path.Combine(ProjectFolderPath, wajacFileName);

            //! Important some of this logic may be difficult to follow, this is because we use
            //! the values in the .INP file we attempt to read but if data is not found
            //! we assume a default value of the same data type, the expectation is that when data is not found
            //! in the analysis .INP we will be defaulting the values with the current values in the GUI.

            var waveType = WajacUtils.GetWaveType(wajacInpFilePath);
            // These three flags stay false unless the file's wave type is constrained and its
            // constrained-wave block is found and parsed.
            var periodVariableExists = false;

            var heightVariableExists = false;
            var timeVariableExists = false;
            CellVisibilitiesForConstrainedWaves(waveType, wajacInpFilePath, ref heightVariableExists, ref periodVariableExists, ref timeVariableExists);

            // Both ispect values stay 0 unless some combination using this file number reaches the
            // irregular or secondary readers, which overwrite them.
            var ispectUserDefinedInFile = 0;
            var ispect2UserDefinedInFile = 0;
            var mainSpectrumInformation = new Dictionary<int, WaveSpectrumData>();
            var secondarySpectrumInformation = new Dictionary<int, WaveSpectrumData>();

            // The && short-circuits, so ParametersAreSet is only consulted when the current-id
            // block was actually read.
            var currentIdFound = WajacInputFile.ReadCurrentIdInp(wajacInpFilePath, out var currentId) && WajacInputFileChecks.ParametersAreSet(currentId);

            // The false/true argument pairs with the main/secondary WaveData built below: the
            // false results go to MainWave and the true results to SecondaryWave.
            var waveBetaOrBetInRightPlace = WajacInputFileChecks.BetaOrBetInRightPlace(wajacInpFilePath, false);
            var secondaryWaveBetaOrBetInRightPlace = WajacInputFileChecks.BetaOrBetInRightPlace(wajacInpFilePath, true);

            var waveSeedInRightPlace = WajacInputFileChecks.SeedInRightPlace(wajacInpFilePath, false);
            var secondaryWaveSeedInRightPlace = WajacInputFileChecks.SeedInRightPlace(wajacInpFilePath, true);


            // Fills both spectrum dictionaries and may overwrite biSeaFound and the two ispect
            // values for this file.
            CellVisibilityDictionariesForAllDlcsUsingThisWajacInpFile(combinations, wajacInpFileNumber, waveType, wajacInpFilePath, ref biSeaFound, ref ispectUserDefinedInFile, ref ispect2UserDefinedInFile, mainSpectrumInformation, secondarySpectrumInformation);


            // Add cannot hit a duplicate key here because the key is the loop counter.
            waveWindCombinationCellVisibilityDictionary.Add(wajacInpFileNumber, new WaveWindCombinationCellVisibilityState()
            {
                ConstrainedWaveHeight = heightVariableExists,
                ConstrainedWavePeriod = periodVariableExists,
                ConstrainedWaveTime = timeVariableExists,
                BiSeaFound = biSeaFound,
                CurrentId = currentIdFound,
                MainWave = new WaveData(waveBetaOrBetInRightPlace, waveSeedInRightPlace, ispectUserDefinedInFile, mainSpectrumInformation),
                SecondaryWave = new WaveData(secondaryWaveBetaOrBetInRightPlace, secondaryWaveSeedInRightPlace, ispect2UserDefinedInFile, secondarySpectrumInformation)
            });
        }

        return waveWindCombinationCellVisibilityDictionary;
    }

    /// <summary>
    /// Visits only combinations whose SeaStateFileNumber equals this file number. Each distinct
    /// WaveSpectrum and WaveSpectrum2 value is evaluated once, and the first combination seen with
    /// that value decides its entry. A null combinations array leaves both dictionaries empty and
    /// the ref values untouched. Because the ref and out values are assigned on every new spectrum,
    /// the last newly seen spectrum determines the file-level biSeaFound and ispect values.
    /// </summary>
    private static void CellVisibilityDictionariesForAllDlcsUsingThisWajacInpFile(SesamWindExtensionSetUpWaveWindCombination[] combinations, int wajacInpFileNumber, WajacWaveType waveType, string wajacFilePath, ref bool biSeaFound, ref int ispectUserDefinedInFile, ref int ispect2UserDefinedInFile, Dictionary<int, WaveSpectrumData> mainSpectrumInformation, Dictionary<int, WaveSpectrumData> secondarySpectrumInformation)
    {
        if (combinations == null)
        {
            return;
        }

        foreach (var dlc in combinations.Where(dlc => dlc.SeaStateFileNumber == wajacInpFileNumber))
        {
            // Reset for every combination, so the regular-wave path, which never sets it, always
            // records false as the first WaveSpectrumData argument.
            var ispectUserDefinedInFileHasBeenFound = false;
            if (!mainSpectrumInformation.ContainsKey(dlc.WaveSpectrum))
            {
                var tempHeightVariableExists = false;
                var tempPeriodVariableExists = false;
                var tempPeakShapeVariableExists = false;

                // Regular waves use the sea block and have no spectrum choice. Every other type
                // reads the spectrum and sea-simulation blocks for the combination's spectrum
                // number.
                if (waveType == WajacWaveType.Regular)
                {
                    CellVisibilitiesForRegularWaves(waveType, wajacFilePath, ref tempHeightVariableExists, ref tempPeriodVariableExists, ref tempPeakShapeVariableExists);
                }
                else
                {
                    // The out parameter overwrites the file-level ispectUserDefinedInFile each
                    // time a new main spectrum is evaluated.
                    CellVisibilitiesForAllOtherWaveTypes(wajacFilePath, dlc, out tempHeightVariableExists, out tempPeriodVariableExists, out tempPeakShapeVariableExists, out ispectUserDefinedInFileHasBeenFound, out ispectUserDefinedInFile);
                }

                // The key was checked as absent just above, so this TryAdd always adds.
                mainSpectrumInformation.TryAdd(dlc.WaveSpectrum, new WaveSpectrumData(ispectUserDefinedInFileHasBeenFound, tempHeightVariableExists, tempPeriodVariableExists, tempPeakShapeVariableExists));
            }

            // The secondary dictionary is keyed by WaveSpectrum2, independently of the main key,
            // so one combination can add to both, either, or neither.
            if (!secondarySpectrumInformation.ContainsKey(dlc.WaveSpectrum2))
            {
                // Runs for every wave type, regular included. Its biSeaFound and ispect2 outputs
                // replace any values from an earlier secondary spectrum of this file.
                CellVisibilitiesForSecondWaves(wajacFilePath, dlc, out var secondaryPeriodVariableExists, out var secondaryHeightVariableExists, out var secondaryPeakShapeVariableExists, out biSeaFound, out var spectrum2VariableExists, out ispect2UserDefinedInFile);


                // The arguments follow the same order as the main entry: spectrum flag, height,
                // period, peak shape.
                secondarySpectrumInformation.TryAdd(dlc.WaveSpectrum2, new WaveSpectrumData(spectrum2VariableExists, secondaryHeightVariableExists, secondaryPeriodVariableExists, secondaryPeakShapeVariableExists));
            }
        }
    }

    /// <summary>
    /// Reads the secondary spectrum block (ReadSpectrInp with true) and decides, for the
    /// combination's WaveSpectrum2 number, which fields must still hold their marker tokens.
    /// Spectrum 4 needs both the third and fourth height, period and shape tokens. Spectra 1 and 2
    /// need only the WAVHGHT2/WAVPRD2 tokens. Spectra 5 and 6 need only the third ones. Any other
    /// number, such as 0 or 3, accepts either form. The spectrum flag and the recorded spectrum
    /// number come from the bi-sea block.
    /// </summary>
    private static void CellVisibilitiesForSecondWaves(string wajacFilePath, SesamWindExtensionSetUpWaveWindCombination dlc, out bool wavePeriod2VariableExists, out bool waveHeight2VariableExists, out bool peakShape2VariableExists, out bool biSeaFound, out bool spectrum2VariableExists, out int ispect2UserDefinedInFile)
    {
        //the purpose of this method is to evaluate if the cell should be visible

        //! Important, we do not want the to show the value if there is a chance we change the file
        var (WAVHGHT2, WAVPRD2, SH3, HS4, TP4, GAMMA2, _) = WajacInputFile.ReadSpectrInp(wajacFilePath, true);
        // Example: WaveSpectrum2 = 4 gives true only if WAVHGHT2 holds "#.....HS3#" and HS4 holds
        // "#.....HS4#". If either field holds a literal, the result is false.
        waveHeight2VariableExists = dlc.WaveSpectrum2 switch
        {
            1 => WAVHGHT2 == "#WAVHGHT2#",
            2 => WAVHGHT2 == "#WAVHGHT2#",
            4 => WAVHGHT2 == "#.....HS3#" && HS4 == "#.....HS4#",
            5 or 6 => WAVHGHT2 == "#.....HS3#",
            _ => (WAVHGHT2 == "#WAVHGHT2#" || WAVHGHT2 == "#.....HS3#")
        };
        // Mirrors the height rule with the period fields. Case 4 again needs both the TP3 and TP4
        // tokens.
        wavePeriod2VariableExists = dlc.WaveSpectrum2 switch
        {
            1 => WAVPRD2 == "#.WAVPRD2#",
            2 => WAVPRD2 == "#.WAVPRD2#",
            4 => WAVPRD2 == "#.....TP3#" && TP4 == "#.....TP4#",
            5 or 6 => WAVPRD2 == "#.....TP3#",
            _ => (WAVPRD2 == "#.WAVPRD2#" || WAVPRD2 == "#.....TP3#")
        };
        // Peak shape is never editable for spectra 1, 5 and 6. For case 4, the GAMMA2 slot of the
        // tuple must hold the SH4 token, not the GAMMA2 token.
        peakShape2VariableExists = dlc.WaveSpectrum2 switch
        {
            1 => false,
            2 => GAMMA2 == "#..GAMMA2#",
            4 => SH3 == "#.....SH3#" && GAMMA2 == "#.....SH4#",
            5 or 6 => false,
            _ => (SH3 == "#.....SH3#" || SH3 == "#..GAMMA2#")
        };

        //IBISEA1 or IBISEA2
        var (_, ispect2, BISEA1_or_2, _, userdefspectr2UserDefined) = WajacInputFile.ReadBiSeaInp(wajacFilePath);
        // biSeaFound is taken from the last tuple element, not from the BISEA1_or_2 number tested
        // below.
        biSeaFound = userdefspectr2UserDefined;

        // A literal spectrum number in the file (1, 2, 4, 5 or 6) marks the spectrum as set and
        // records that number. Any other value, e.g. 3, records 0 and leaves visibility to whether
        // the ISPECT2 field holds its token.
        if (BISEA1_or_2 is 1 or 2 or 4 or 5 or 6)
        {
            spectrum2VariableExists = true;
            ispect2UserDefinedInFile = BISEA1_or_2;
        }
        else
        {
            spectrum2VariableExists = ispect2 == "#.ISPECT2#";
            ispect2UserDefinedInFile = 0;
        }
    }

    /// <summary>
    /// Main-wave counterpart of the secondary reader. It reads the primary spectrum block
    /// (ReadSpectrInp with false) and the sea-simulation block. For spectra 1 and 2, the height and
    /// period fields may hold either the HS/TZ tokens or the WAVHGHT/WAVPRD tokens. Spectrum 4
    /// needs the first and second HS, TP and SH tokens together. The default arm accepts any of the
    /// three forms.
    /// </summary>
    private static void CellVisibilitiesForAllOtherWaveTypes(string wajacFilePath, SesamWindExtensionSetUpWaveWindCombination dlc, out bool waveHeightVariableExists, out bool wavePeriodVariableExists, out bool peakShapeVariableExists, out bool spectrumVariableExists, out int ispectUserDefinedInFile)
    {
        var (_HS, _TZ, TH02, HS2, TP2, GAMMA, _) = WajacInputFile.ReadSpectrInp(wajacFilePath, false);
        waveHeightVariableExists = dlc.WaveSpectrum switch
        {
            1 => _HS == "#......HS#" || _HS == "#.WAVHGHT#",
            2 => _HS == "#......HS#" || _HS == "#.WAVHGHT#",
            4 => _HS == "#.....HS1#" && HS2 == "#.....HS2#",
            5 or 6 => _HS == "#.....HS1#",
            _ => (_HS == "#......HS#" || _HS == "#.....HS1#" || _HS == "#.WAVHGHT#")
        };
        wavePeriodVariableExists = dlc.WaveSpectrum switch
        {
            1 => _TZ == "#......TZ#" || _TZ == "#..WAVPRD#",
            2 => _TZ == "#......TZ#" || _TZ == "#..WAVPRD#",
            4 => _TZ == "#.....TP1#" && TP2 == "#.....TP2#",
            5 or 6 => _TZ == "#.....TP1#",
            _ => (_TZ == "#......TZ#" || _TZ == "#.....TP1#" || _TZ == "#..WAVPRD#")
        };

        // The third tuple slot is compared with the SH1 token for spectrum 4 and, in the default
        // arm, with either SH1 or GAMMA. Spectra 1, 5 and 6 never show a peak shape.
        peakShapeVariableExists = dlc.WaveSpectrum switch
        {
            1 => false,
            2 => GAMMA == "#...GAMMA#",
            4 => TH02 == "#.....SH1#" && GAMMA == "#.....SH2#",
            5 or 6 => false,
            _ => (TH02 == "#.....SH1#" || TH02 == "#...GAMMA#")
        };
        //Check if waveType 4 => no ispect, rest have ispect => only show the combobox if the value is #..ISPECT#
        var (_, USERDEFSPECTR, _ISPECT, _, _, _, _, _) = WajacInputFile.ReadSeasimInp(wajacFilePath);
        // As in the secondary reader, a literal spectrum number wins and is recorded. Otherwise 0
        // is recorded and visibility depends on the "#..ISPECT#" token.
        if (_ISPECT is 1 or 2 or 4 or 5 or 6)
        {
            spectrumVariableExists = true;
            ispectUserDefinedInFile = _ISPECT;
        }
        else
        {
            spectrumVariableExists = USERDEFSPECTR == "#..ISPECT#";
            ispectUserDefinedInFile = 0;
        }
    }

    /// <summary>
    /// Reads the sea block and accepts any of three height tokens and any of three period tokens.
    /// Peak shape is always false for regular waves. The inner wave-type check repeats the caller's
    /// test, so for any other type the ref flags are left as they were.
    /// </summary>
    private static void CellVisibilitiesForRegularWaves(WajacWaveType waveType, string wajacFilePath, ref bool waveHeightVariableExists, ref bool wavePeriodVariableExists, ref bool peakShapeVariableExists)
    {
        if (waveType == WajacWaveType.Regular)
        {
            var (_, _, HSIGN, TZERO, _, _, _, _) = WajacInputFile.ReadSea(wajacFilePath);
            waveHeightVariableExists = HSIGN == "#......HS#" || HSIGN == "#.....HS1#" || HSIGN == "#.WAVHGHT#";
            wavePeriodVariableExists = TZERO == "#......TZ#" || TZERO == "#.....TP1#" || TZERO == "#..WAVPRD#";
            peakShapeVariableExists = false;
        }
    }

    /// <summary>
    /// Only for constrained waves with a found block. The reading count is trimmed of whitespace
    /// and then of dots at both ends before parsing, e.g. "....2" becomes "2". A count of 1 or more
    /// enables the time and height checks, and 2 or more adds the period check. An unparsable count
    /// becomes 0, and all three flags keep their incoming values.
    /// </summary>
    private static void CellVisibilitiesForConstrainedWaves(WajacWaveType waveType, string wajacFilePath, ref bool heightVariableExists, ref bool periodVariableExists, ref bool timeVariableExists)
    {
        if (waveType == WajacWaveType.Constrained)
        {
            var (rdreading, wcgenTimeVariable, wcgenHeightVariable, wcgenPeriodVariable, found) = WajacInputFile.ReadConstrainedWaveInp(wajacFilePath);
            if (found)
            {
                rdreading = rdreading.Trim().Trim('.');
                if (!int.TryParse(rdreading, out var value))
                {
                    value = 0;
                }

                if (value >= 1)
                {
                    timeVariableExists = wcgenTimeVariable == "#WAVCTime#";
                    heightVariableExists = wcgenHeightVariable == "#...WAVCH#";
                }

                if (value >= 2)
                {
                    periodVariableExists = wcgenPeriodVariable == "#...WAVCT#";
                }
            }
        }
    }
    /// <summary>
    /// For each selected combination, converts its wave data and checks its length. A conversion
    /// message, or any exception from the count or content checks, faults the combination, adds it
    /// to the error list and increments the count. A missing WAJAC file is only logged and skipped;
    /// it is not counted as an error. A summary sentence is appended to the shared message only
    /// when the count is above zero.
    /// </summary>
    private void CheckWajacFilesAndInputs(ref string message, ref List<SesamWindExtensionSetUpWaveWindCombination> loadCasesWithInputDataErrors)
    {
        var countOfLoadCasesWithinputErrors = 0;
        foreach (var dlc in Model.WaveWindCombination.Where(dlc => dlc.Selected))
        {
            // Item1 to Item6 are unpacked by position. Their order must match what
            // CheckLengthAndConvertWaveData returns.
            var waveData = WajacInputFileChecks.CheckLengthAndConvertWaveData(dlc, out var messages);
            var wave_height_variable_period = waveData.Item1; //! This is wave_c
            var wave_height = waveData.Item2;
            var BETA = waveData.Item3; //!Same for all types of sea states
            var wave_period = waveData.Item4;
            var HS2 = waveData.Item5;
            var TP2 = waveData.Item6;

            if (!string.IsNullOrEmpty(messages))
            {
                AddErrorMessageSetProgressAndStateToFaulted(dlc, messages);
                AddLoadCaseToLoadCasesWithInputDataErrors(dlc, ref loadCasesWithInputDataErrors);
                countOfLoadCasesWithinputErrors += 1;
            }
            else
            {
                var wajacFileName = InputFileNameUtil.GenerateInputFileNameWithNumber("WAJAC.INP", dlc.SeaStateFileNumber, false);
                // The file name is resolved under the project root before the existence test, so
                // only a path that validates is read.
                var validatedWajacFilePath = FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, wajacFileName);
                if (!File.Exists(validatedWajacFilePath))
                {
                    Log.Error($"Wajac file {wajacFileName} not found. No input data checks performed for {dlc.UniqueId}.");
                    continue;
                }

                // These four values start at 0 and are passed by ref into the defaulting call
                // below, which fills in the wave parameters that are still null.
                var waveHeightVariablePeriodSet = 0.0;
                var waveHeightSet = 0.0;
                var waveBetaSet = 0.0;
                var wavePeriodSet = 0.0;
                WajacInputFile.IfWaveInputParametersAreNullThenReturnDefaultOnes(dlc,
                    ref wave_height_variable_period,
                    ref wave_height,
                    ref BETA,
                    ref wave_period,
                    ref HS2,
                    ref TP2,
                    ref waveHeightVariablePeriodSet,
                    ref waveHeightSet,
                    ref waveBetaSet,
                    ref wavePeriodSet
                    );

                // The file is read outside the try, so an I/O exception here is not turned into a
                // faulted combination by the catch below; it leaves this method.
                var fileContent = File.ReadAllText(validatedWajacFilePath);
                try
                {
                    // The value-count check runs before the content check. If it throws, the
                    // content check is skipped and the combination is faulted with the text
                    // returned by Log.Debug.
                    WajacInputFileChecks.CheckIfWaveFilesHaveCorrectNumberOfValuesForGivenSpectrum(dlc, wave_height_variable_period, wave_height, BETA, wave_period, HS2, TP2);

                    WajacInputFileChecks.CheckIrregularWaveContent(
                                    fileContent,
                                    wave_height_variable_period,
                                    dlc.WaveHeightEnabled,
                                    wave_height,
                                    dlc.WavePeriodEnabled,
                                    BETA,
                                    dlc.PeakShapeEnabled,
                                    dlc.WaveSpectrum);
                }
                catch (Exception exception)
                {
                    AddErrorMessageSetProgressAndStateToFaulted(dlc, Log.Debug(exception));
                    AddLoadCaseToLoadCasesWithInputDataErrors(dlc, ref loadCasesWithInputDataErrors);
                    countOfLoadCasesWithinputErrors += 1;
                }
            }
        }

        // Two blank lines separate this summary from earlier simulation-length messages in the
        // same string. The count helpers choose the singular or plural wording.
        if (countOfLoadCasesWithinputErrors > 0)
        {
            message += Environment.NewLine;
            message += Environment.NewLine;
            message += $"There {countOfLoadCasesWithinputErrors.IsOrAre()} {countOfLoadCasesWithinputErrors} load case{countOfLoadCasesWithinputErrors.PluralS()} with wave data input error{countOfLoadCasesWithinputErrors.PluralS()}.";
            message += Environment.NewLine;
        }
    }

    /// <summary>
    /// Returns whether the analysis may proceed, together with the load cases found faulty.
    /// Simulation-length checks always run. WAJAC checks run only for the superelement-sequential
    /// workflow with wave loads enabled. An empty message means proceed. In DOS modes, or when no
    /// window is wanted, the message is logged and the result is false. Otherwise a dialog decides:
    /// a timing error allows only OK and never proceeds, and without one OK proceeds so the caller
    /// can skip the listed faulty cases.
    /// </summary>
    private (bool Continue, List<SesamWindExtensionSetUpWaveWindCombination> LoadCasesWithInputDataErrors) CheckSimulationLengthAndWaveInputFiles(bool showMessageWindow = true,
        SuperelementFormatType superelementFormatType = SuperelementFormatType.None)
    {
        var message = string.Empty;
        var loadCasesWithInputDataErrors = new List<SesamWindExtensionSetUpWaveWindCombination>();
        GetSimulationLengthMessagesAndSetDlcStatusAndProgress(superelementFormatType, ref message, ref loadCasesWithInputDataErrors, Model);

        if (Model.ProjectSettings?.WorkflowType == WorkflowType.SuperelementSequential && Model.General.ShallAddWaveLoads)
        {
            CheckWajacFilesAndInputs(ref message, ref loadCasesWithInputDataErrors);
        }

        if (string.IsNullOrEmpty(message))
        {
            return (true, loadCasesWithInputDataErrors);
        }

        if (IsDosMode || IsDosAndCloudMode || !showMessageWindow)
        {
            Log.Error(message);

            return (false, loadCasesWithInputDataErrors);
        }

        message += Environment.NewLine;
        message += Environment.NewLine;

        var messageBoxButton = MessageBoxButton.OKCancel;

        // When set, the final result is false whatever button was pressed.
        var analysisOnly = false;

        if (TimingError)
        {
            messageBoxButton = MessageBoxButton.OK;
            message += "Analysis will not start.";
            analysisOnly = true;
        }
        else
        {
            message += "Selecting 'OK' will only start runs without errors." + Environment.NewLine +
                       "Selecting 'Cancel' will not start the analysis.";
        }

        var messageWindow = new MessageWindow(message, "Input Data Errors", messageBoxButton, Properties.Settings.Default.WindowScaleFactor);
        _ = messageWindow.ShowDialog();

        // Cancel, or closing the dialog without OK, gives false. The error list is returned in
        // every case.
        return (!analysisOnly && messageWindow.Result == MessageBoxResult.OK, loadCasesWithInputDataErrors);
    }

    /// <summary>
    /// Returns true when the WAJAC files for this combination's sea-state number fail the check. In
    /// that case the error is logged and written to JobStatus, Progress is set to 100 and the state
    /// to Faulted, so the combination shows as finished with a fault. Returns false and leaves the
    /// combination untouched when the check passes.
    /// </summary>
    private bool AreWajacFileAreNotCorrectForThisCombinationThenSetProgressAndAnalysisStateAccordingly(SesamWindExtensionSetUpWaveWindCombination combination)
    {
        var error = string.Empty;
        if (WajacInputFileChecks.CheckIfWajacFilesAreCorrectForThisCombination(ProjectFolderPath, combination.SeaStateFileNumber,
                true, out error))
        {
            return false;
        }

        Log.Error(error);
        combination.JobStatus = error;
        combination.Progress = 100;
        combination.AnalysisState = AnalysisState.Faulted;
        return true;
    }

    #region "Floating Feature"

    /// <summary>
    /// Entry point for floating runs. It asks for confirmation, then in DOS, DOS-and-cloud or cloud
    /// mode builds the required-file list and asks the compute client whether the job can be
    /// submitted. It runs in the cloud when allowed and otherwise locally with one parallel task.
    /// Outside those modes it runs locally straight away. selectedOnly is true whenever any
    /// combination is selected.
    /// </summary>
    internal async Task RunAllFloatingParallelGuardAsync()
    {
        var selectedOnly = SelectedWaveWindCombinations.Any(); //Run the selected ones

        //Check total number of analysis to run in parallel

        var actualTotalRows = FilterAnalysisState.Rows.Count;
        var requestedNumberOfParallel = NumberOfParallelTasks;

        //Open dialog here
        var message = string.Format(
            "All {0} jobs will be started in parallel",
            actualTotalRows, requestedNumberOfParallel);

        // A true result means the user declined, so the method returns before the try. In that
        // case the finally block's status refresh does not run either.
        if (ShowMessageAndAskUserIfAnalysisShallBeStarted(message)) return;
        try
        {
            if (IsDosMode || IsDosAndCloudMode || JobInCloud)
            {
                Log.Debug($"'{nameof(RunAllFloatingParallelGuardAsync)}' : Trying to CHECK FILES on {NumberOfParallelTasks} ");
                // Starts from the static requirement file list. A copy of it is taken further
                // down, after the ReconstructionInput.json paths are appended.
                var requiredInputFile = SesamWindModel.SesamRequirementData.GetFiles().ToList();

                AddAdditionalSesamCoreInputFilesFromDlcSpecificFolders(requiredInputFile);
                // The array length is 23 fixed slots plus the three FloatingWasim lists. For
                // example, list lengths 4, 3 and 2 give 32 slots.
                var alwaysRequiredFilesAlso = new string[23 + FloatingWasim.RequirementDataCommonInputFiles.Length + FloatingWasim.RequirementDataWasimStruInputFiles.Length + FloatingWasim.RequirementDataWasimStruTemplateFiles.Length];
                // The gathered list is kept aside and appended after the fixed entries when the
                // request list is rebuilt for a selection. Slots that no branch assigns and no copy
                // reaches stay null.
                var gatheredInputFiles = new List<string>(requiredInputFile);
                // Slots 0 to 6 always hold the FloatingWasim executables.
                alwaysRequiredFilesAlso[0] = FloatingWasim.WasimBjrExe;
                alwaysRequiredFilesAlso[1] = FloatingWasim.WasimSetupExe;
                alwaysRequiredFilesAlso[2] = FloatingWasim.WasimSolveExe;
                alwaysRequiredFilesAlso[3] = FloatingWasim.WasimSnapshotsExe;
                alwaysRequiredFilesAlso[4] = FloatingWasim.WasimStruExe;
                alwaysRequiredFilesAlso[5] = FloatingWasim.WasimReconExes;
                alwaysRequiredFilesAlso[6] = FloatingWasim.WasimReconExeW32;

                // Slots 7 to 17 always hold the same eleven DLL names.
                alwaysRequiredFilesAlso[7] = "BJR.DLL";
                alwaysRequiredFilesAlso[8] = "BSD15.DLL";
                alwaysRequiredFilesAlso[9] = "BSD15UMB.DLL";
                alwaysRequiredFilesAlso[10] = "BSD16.DLL";
                alwaysRequiredFilesAlso[11] = "BSD16UMB.DLL";
                alwaysRequiredFilesAlso[12] = "BSD17.DLL";
                alwaysRequiredFilesAlso[13] = "BSD17UMB.DLL";
                alwaysRequiredFilesAlso[14] = "BSD20.DLL";
                alwaysRequiredFilesAlso[15] = "BSD20UMB.DLL";
                alwaysRequiredFilesAlso[16] = "BSD21.DLL";
                alwaysRequiredFilesAlso[17] = "BSD21UMB.DLL";

                // Semi-submersible and TLP fill slots 18-20, spar types fill only 18-19, and the
                // standard branch fills 18-22; anything not assigned stays null.
                if (Model?.ProjectSettings?.StructureType == StructureType.SemiSubmersible || Model?.ProjectSettings?.StructureType == StructureType.TLP)
                {
                    alwaysRequiredFilesAlso[18] = "BSD15_GENSOD.BAT";
                    alwaysRequiredFilesAlso[19] = "BSD16_GENSOD.BAT";
                    alwaysRequiredFilesAlso[20] = "BSD17_GENSOD.BAT";
                }
                else if (Model?.ProjectSettings?.StructureType == StructureType.SparMooredFpso || Model?.ProjectSettings?.StructureType == StructureType.SparBuoy)
                {
                    alwaysRequiredFilesAlso[18] = "BSD20_GENSOD.BAT";
                    alwaysRequiredFilesAlso[19] = "BSD21_GENSOD.BAT";
                }
                else //standard
                {
                    alwaysRequiredFilesAlso[18] = "BSD15.MAT";
                    alwaysRequiredFilesAlso[19] = "BSD16.MAT";
                    alwaysRequiredFilesAlso[20] = "BSD17.MAT";
                    alwaysRequiredFilesAlso[21] = "BSD20.MAT";
                    alwaysRequiredFilesAlso[22] = "BSD21.MAT";
                }

                // The three lists are copied back to back after slot 22. With lengths 4, 3 and 2,
                // they occupy slots 23 to 26, 27 to 29 and 30 to 31.
                Array.Copy(FloatingWasim.RequirementDataCommonInputFiles, 0, alwaysRequiredFilesAlso, 23, FloatingWasim.RequirementDataCommonInputFiles.Length);
                Array.Copy(FloatingWasim.RequirementDataWasimStruInputFiles, 0, alwaysRequiredFilesAlso, 23 + FloatingWasim.RequirementDataCommonInputFiles.Length, FloatingWasim.RequirementDataWasimStruInputFiles.Length);
                Array.Copy(FloatingWasim.RequirementDataWasimStruTemplateFiles, 0, alwaysRequiredFilesAlso, 23 + FloatingWasim.RequirementDataCommonInputFiles.Length + FloatingWasim.RequirementDataWasimStruInputFiles.Length, FloatingWasim.RequirementDataWasimStruTemplateFiles.Length);

                // With a selection, the request list is rebuilt from the fixed array, followed by
                // the SesamRequirementData files and the ReconstructionInput.json paths gathered
                // above.
                if (selectedOnly)
                {
                    // Both branches produce a list with the same contents as the fixed array,
                    // including any null slots.
                    if (SelectedWaveWindCombinations.Any(c => c.WindInputFile.EndsWith("_ReconstructionOutput.SIN", StringComparison.OrdinalIgnoreCase)))
                    {
                        requiredInputFile = new List<string>(alwaysRequiredFilesAlso);
                    }
                    else
                    {
                        requiredInputFile = new List<string>();
                        requiredInputFile.AddRange(alwaysRequiredFilesAlso);
                    }

                    // The gathered requirement and reconstruction paths follow the fixed entries,
                    // so for a selection the earlier list order is replaced.
                    requiredInputFile.AddRange(gatheredInputFiles);
                }
                // Wave elevation and spectra files are added unless a selection exists and at
                // least one selected combination uses a "_ReconstructionOutput.SIN" wind file.
                if (!selectedOnly || !SelectedWaveWindCombinations.Any(c => c.WindInputFile.EndsWith("_ReconstructionOutput.SIN", StringComparison.OrdinalIgnoreCase)))
                {

                    //FS files input
                    var mainWave = Model.ProjectSettings?.WaveElevationsFileMainWave;
                    var additionalWaves = Model.ProjectSettings?.WaveElevationsFileAdditionalWaves;
                    var fetchFiles = true;
                    var useNonSesamWaveFiles = false;
                    // The main elevation file is considered only if it exists under the project
                    // folder, and it is added by its stored name rather than its full path. A
                    // ".FrequencyDataExtract" extension, compared case-sensitively, stops the
                    // fetch of additional elevation files and switches to the non-EXTRACT branch
                    // below.
                    if (!string.IsNullOrEmpty(mainWave) && File.Exists(Path.Combine(ProjectFolderPath, mainWave)))
                    {
                        var extension = Path.GetExtension(mainWave);
                        if (extension == ".FrequencyDataExtract")
                        {
                            fetchFiles = false;
                            useNonSesamWaveFiles = true;
                        }

                        AddIfNotEmpty(mainWave, requiredInputFile);
                    }

                    if (fetchFiles)
                    {
                        if (additionalWaves != null)
                        {
                            foreach (var additionalWave in additionalWaves)
                            {
                                if (!string.IsNullOrEmpty(additionalWave) && File.Exists(Path.Combine(ProjectFolderPath, additionalWave)))
                                {
                                    var extension = Path.GetExtension(additionalWave);
                                    // The first additional file with that extension ends the loop
                                    // without being added. Additional files before it remain in
                                    // the list.
                                    if (extension == ".FrequencyDataExtract")
                                    {
                                        useNonSesamWaveFiles = true;
                                        break;
                                    }

                                    AddIfNotEmpty(additionalWave, requiredInputFile);
                                }
                            }
                        }
                    }

                    // Spectra files are added as full project-folder paths without an existence
                    // check.
                    if (!string.IsNullOrEmpty(Model.ProjectSettings?.WaveSpectraFileMainWave))
                    {
                        AddIfNotEmpty(Path.Combine(ProjectFolderPath, Model.ProjectSettings.WaveSpectraFileMainWave), requiredInputFile);
                    }

                    if (Model.ProjectSettings?.WaveSpectraFileAdditionalWaves is not null)
                    {
                        foreach (var additionalWaveSpectrumFile in Model.ProjectSettings.WaveSpectraFileAdditionalWaves)
                        {
                            if (!string.IsNullOrEmpty(additionalWaveSpectrumFile))
                            {
                                AddIfNotEmpty(Path.Combine(ProjectFolderPath, additionalWaveSpectrumFile), requiredInputFile);
                            }
                        }
                    }

                    if (useNonSesamWaveFiles)
                    {
                        if (Model.ProjectSettings?.MaximumFrequency is not null)
                        {
                            // The maximum frequency is encoded in a file name with its dots
                            // removed. For example, a value printed as "0.25" becomes "Dummy.025".
                            requiredInputFile.Add("Dummy." + Model.ProjectSettings.MaximumFrequency.ToString().Replace(".", string.Empty));
                        }
                    }
                    else
                    {
                        // When no frequency-data extract is in use, the three EXTRACT outputs are
                        // required by name.
                        AddIfNotEmpty(@"EXTRACT.OUT", requiredInputFile);
                        AddIfNotEmpty(@"EXTRACT.OZ1", requiredInputFile);
                        AddIfNotEmpty(@"EXTRACT.EIG", requiredInputFile);
                    }
                }

                // Removes exact duplicate strings while keeping first-seen order. Differently
                // cased or relative-versus-full-path forms of the same file stay separate.
                requiredInputFile = MakeListContentsUnique(requiredInputFile);

                // Stays false if creating the client or making the check throws. The exception is
                // only logged, and the local branch below runs.
                var jobInComputePlatform = false;
                try
                {
                    ActualStatus = "Checking if there are enough compute license available...";
                    var client = new ConnectedComputeClient();
                    // The long timeout is set before the check because the check call uploads or
                    // inspects the whole file list.
                    client.HttpClient.Timeout = TimeSpan.FromMinutes(10);
                    jobInComputePlatform = await client.CheckJobSubmissionPossible(requiredInputFile);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }

                if (jobInComputePlatform)
                {
                    // JobInCloud must be set before the call so that RunAllFloatingAsync takes the
                    // cloud path and passes this file list on.
                    JobInCloud = true;
                    await RunAllFloatingAsync(selectedOnly, requiredInputFile);
                }
                else
                {
                    var messageToUser = "You are not entitled to run the complete analysis in parallel in the cloud. NumberOfParallel will be set to 1.";
                    if (messageToUser.ContainsNewLine())
                    {
                        Log.Error(messageToUser);
                    }
                    else
                    {
                        Log.Error($"{messageToUser}\r\nNumberOfParallel will be set to 1.");
                    }

                    // The parallel count is forced to 1 before the local run, and no file list is
                    // passed, since only the cloud path uses it.
                    NumberOfParallelTasks = 1;
                    await RunAllFloatingAsync(selectedOnly, default);
                }
            }
            else
            {
                await RunAllFloatingAsync(selectedOnly, default);
            }
        }
        catch (Exception ex)
        {
            // Any exception from the confirmation-to-run flow is logged at info level as a
            // cancellation, and its message is shown in ActualStatus.
            Log.Info($"User cancelled the project! {ex}");
            ActualStatus = ex.Message;
        }
        finally
        {
            // The status refresh is started without awaiting, so this method can finish before all
            // combinations' messages are updated.
            _ = Task.Run(() => UpdateStatusMessageOfAllWaveWindCombinationsAsync());
        }
    }

    /// <summary>
    /// Always logs the message as an error and shows it in ActualStatus. Returns true, meaning
    /// abort, only outside DOS modes and only when the user does not confirm the question. In DOS
    /// modes no question is asked and the result is false.
    /// </summary>
    private bool ShowMessageAndAskUserIfAnalysisShallBeStarted(string message)
    {
        Log.Error(message);
        ActualStatus = message;
        return !IsDosMode && !IsDosAndCloudMode && !MessagePresenter.AskQuestion(message + "\r\n\r\nPress OK to proceed or press CANCEL to not start the analysis.", "File(s) missing");
    }

    /// <summary>
    /// For each selected combination that has an output folder, adds the full path of its
    /// ReconstructionInput.json, but only if that file exists. If an exception occurs partway,
    /// paths already added stay in the list and the error is only logged.
    /// </summary>
    private void AddAdditionalSesamCoreInputFilesFromDlcSpecificFolders(List<string> requiredInputFiles)
    {
        try
        {
            foreach (var dlc in SelectedWaveWindCombinations.Where(dlc => dlc.Selected))
            {
                if (ProjectFolderPath is not null && dlc.SimaOutputFilesFolder is not null)
                {
                    AddIfExists(Path.Combine(ProjectFolderPath, dlc.SimaOutputFilesFolder, "ReconstructionInput.json"), requiredInputFiles);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Error(nameof(AddAdditionalSesamCoreInputFilesFromDlcSpecificFolders), ex);
        }
    }

    private static void AddIfExists(string file, List<string> list)
    {
        if (File.Exists(file))
        {
            list.Add(file);
        }
    }

    /// <summary>
    /// Skips null and empty names. No existence check is made here.
    /// </summary>
    private static void AddIfNotEmpty(string file, List<string> list)
    {
        if (!string.IsNullOrEmpty(file))
        {
            list.Add(file);
        }
    }

    /// <summary>
    /// Distinct keeps the first occurrence of each string, so the original order is preserved. The
    /// resulting count is logged.
    /// </summary>
    private static List<string> MakeListContentsUnique(List<string> requiredInputFiles)
    {
        requiredInputFiles = requiredInputFiles.Distinct().ToList();
        Log.Debug($"{requiredInputFiles.Count} required files");
        return requiredInputFiles;
    }

    /// <summary>
    /// Clears earlier tasks and, for local runs, sets the processor's parallel limit. It saves the
    /// setup file before claiming the project folder. If the claim fails, it returns without
    /// starting anything or logging telemetry. Cloud runs receive the required-file list. Local
    /// runs instead use the set of project subfolders and report how many tasks were queued.
    /// </summary>
    private async Task RunAllFloatingAsync(bool selectedOnly, List<string> requiredInputFiles)
    {
        TasksInExecution.Clear();

        if (!JobInCloud)
        {
            TaskProcessor.Count = NumberOfParallelTasks;
        }

        SaveSetUpFile(false);
        if (!WindowsFileUtils.ClaimProject(ProjectFolderPath, IsDosMode, Properties.Settings.Default.WindowScaleFactor))
        {
            return;
        }

        if (Log.IsInfoEnabled) Log.Info($"{nameof(RunAllFloatingAsync)} selectedOnly: {selectedOnly}");

        var directoriesInProjectFolder = FindFolder.GetDirectoriesInFolder(ProjectFolderPath);

        // The filter display is refreshed before any job starts.
        FilterAnalysisState.UpdateFilterDisplayInformation(false);

        if (JobInCloud)
        {
            await RunSelectedFloatingAnalysesInOneComputeAsync(requiredInputFiles);
        }
        else
        {
            RunAllFloatingDlcsLocal(selectedOnly, directoriesInProjectFolder);

            // The count reflects the tasks added by the local loop just above.
            ActualStatus = $"Processing {TasksInExecution.Count} wave/wind combinations.";
        }

        TelemetryProxy?.LogAnalysisStart("");
    }

    /// <summary>
    /// Iterates by index because the index is passed on to RunThisFloatingCombination. Unselected
    /// combinations are skipped only when selectedOnly is true. Each started combination is reset
    /// to 0 percent, marked as scheduling and has its job info written before it is run.
    /// </summary>
    private void RunAllFloatingDlcsLocal(bool selectedOnly, HashSet<string> directoriesInProjectFolder)
    {
        for (var index = 0; index < Model.WaveWindCombination.Length; index++)
        {
            var combination = Model.WaveWindCombination[index];
            if (selectedOnly && !combination.Selected)
            {
                continue;
            }

            UpdateLoadCaseProgressInPercentage(combination, 0.0);
            combination.JobStatus = Properties.Resources.Scheduling;

            WriteJobInfo(combination);
            RunThisFloatingCombination(combination, directoriesInProjectFolder, index, null, null);
        }
    }

    /// <summary>
    /// Forces local execution by clearing ShallRunInCloud on the shared model, builds the
    /// precompute job, and registers it in TasksInExecution before running it. Any exception is
    /// reported only through ActualStatus.
    /// </summary>
    private void RunThisCombinationAsPrecomputeUnitResponseJob(CleanUpLocation cleanupLocation)
    {
        try
        {
            Model.General.ShallRunInCloud = false;

            var (_, _, job) = CreatePrecomputeUnitResponseJob(cleanupLocation);
            if (job == null)
            {
                Log.Error("Could not create job for precompute unit response");
                return;
            }

            Log.Info($"Adding the precompute unit response job: {job.JobId}, {job}, {Model.General.NumberOfParallelTasks} in parallel.");
            TasksInExecution.Add(job);

            // Example: with NumberOfParallelTasks = 4 the status ends "Running 4 calculations in
            // parallel on this machine."
            ActualStatus = $"Processing the precompute unit response task. Running " +
                           (Model.General.NumberOfParallelTasks > 1
                               ? $"{Model.General.NumberOfParallelTasks} calculations in parallel on this machine"
                               : "calculations sequentially on this machine") + ".";

            TelemetryProxy?.LogAnalysisStart("Precompute Unit Response");
            job.RunLoadCaseAnalysis();
        }
        catch (Exception ex)
        {
            ActualStatus = "Exception occurred in: RunThisCombinationAsPrecomputeUnitResponseJob: " + Log.Debug(ex);
        }
    }

    /// <summary>
    /// Returns three nulls when no load case could be built. The caller above checks only the job
    /// element. The task definition is looked up by name and given a fixed description. The job's
    /// property changes are routed to the same handler used by the other analysis jobs.
    /// </summary>
    private (SesamWindExtensionSetUpWaveWindCombination, SesamWindLoadcase, WindAnalysisJob) CreatePrecomputeUnitResponseJob(CleanUpLocation cleanupLocation)
    {
        //Create combination and load case
        var (pruCombination, solverModel) = CreateExecutionModelCombinationForPrecomputeUnitResponse(cleanupLocation);
        if (solverModel == null)
        {
            return (null, null, null);
        }

        //Create analysis
        var taskDefinition = TaskRepository.GetTaskDefinition("FloatingPrecomputeUnitResponseTask");
        taskDefinition.Description = "PrecomputeUnitResponse";

        var job = new WindAnalysisJob(taskDefinition, pruCombination, solverModel)
        {
            ProjectFolderPath = ProjectFolderPath
        };
        job.PropertyChanged += AnalysisJobPropertyChanged;
        return (pruCombination, solverModel, job);
    }

    /// <summary>
    /// The load case is created with index -1 and is then reduced by
    /// ModifyLoadCaseForPrecomputeUnitResponse to a precompute-only configuration.
    /// </summary>
    private (SesamWindExtensionSetUpWaveWindCombination, SesamWindLoadcase) CreateExecutionModelCombinationForPrecomputeUnitResponse(CleanUpLocation cleanupLocation)
    {
        //Create combination
        var pruCombination = BasicPrecomputeUnitResponseCombination();
        //Create load case
        var solverModel = CreateExecutionModelCombination(Model.ProjectSettings, pruCombination, -1);
        ModifyLoadCaseForPrecomputeUnitResponse(solverModel, cleanupLocation);
        return (pruCombination, solverModel);
    }

    /// <summary>
    /// Switches off every conversion, WAJAC, SESTRA, merge, GENSOD, splice, pile-soil, framework
    /// and FloatingWasim stage, so only the precompute step and the optional cleanup remain. Both
    /// the load case flags and the matching model-level flags are cleared. The output format is set
    /// to FawdaNew and the sea-state file to 0.
    /// </summary>
    internal void ModifyLoadCaseForPrecomputeUnitResponse(SesamWindLoadcase loadCase, CleanUpLocation cleanupLocation)
    {
        loadCase.ConvertFormat = SuperelementFormatType.FawdaNew;
        loadCase.CreateWaveHeightFileLoadCase = false;
        loadCase.RunCalmSeaGravityBHawCLoadCase = false;
        loadCase.RunBHawCEigenvalueLoadCase = false;
        loadCase.RunConversionToBHawC = false;
        loadCase.RunWajac = false;
        loadCase.RunSestra = false;
        loadCase.RunMerger = false;
        loadCase.RunGensod = false;
        loadCase.RunSplice = false;
        loadCase.RunPileSoil = false;
        loadCase.RunFramework = false;
        // File number 0 is the base WAJAC file, the same number used in the visibility loop above.
        loadCase.Combination.SeaStateFileNumber = 0;
        loadCase.RunCleanUp = ShouldCleanupFiles(cleanupLocation);
        loadCase.CleanUpData = CreateCleanUpContext(cleanupLocation);
        // These two patterns are removed from the cleanup delete list, so the reconstruction SIN
        // files and JSON files are kept after cleanup.
        ExcludePatternFromDeletePatterns(loadCase, "*R#.SIN");
        ExcludePatternFromDeletePatterns(loadCase, "*.json");

        loadCase.UpdateBnbcdForSuperElement = false;

        loadCase.WajacContext.TimeStep = 0; // 'DTIMM'

        loadCase.RunFloatingWasimSetup = false;
        loadCase.RunFloatingWasimSolve = false;
        loadCase.RunFloatingWasimSnapshots = false;
        loadCase.RunFloatingWasimStru = false;

        loadCase.Model.General.ShallRunPrecomputeUnitResponse = true; // Already set in UI
        // Only the precompute flag remains true. The reconstruction and FloatingWasim model flags
        // are cleared so that they agree with the load-case flags above.
        loadCase.Model.General.ShallRunResponseReconstruction = false;
        loadCase.Model.General.ShallRunFloatingWasimSetup = false;
        loadCase.Model.General.ShallRunFloatingWasimSolve = false;
        loadCase.Model.General.ShallRunFloatingWasimSnapshots = false;
        loadCase.Model.General.ShallRunFloatingWasimStru = false;
    }

    #endregion "Floating Feature"
}
