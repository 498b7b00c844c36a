/*
 * Builds a new setup file with one default wave/wind combination, generates unique load-case names
 * and renames load-case folders, and queues analysis jobs for parallel execution. RunAllParallel
 * and RunAllSuperelementJobsParallel follow the same pattern. Each resets TasksInExecution and the
 * processor count, saves the setup, claims the project folder, and then walks
 * Model.WaveWindCombination in row order. Unselected or faulty cases are skipped; the rest go to
 * RunThisCombination or RunThisCombinationAsSuperelementJob. Those build an execution-model load
 * case in a per-combination directory, wrap it in a WindAnalysisJob and start it. The task
 * definition is chosen from the structure type and case flags. The creation, renaming and
 * per-combination run methods catch exceptions and report them through ActualStatus instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.Core;
using MELVENIX.Sesam.Wind.Helpers.DesignLoadCase;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Math;
using MELVENIX.Sesam.Wind.Helpers.String;
using MELVENIX.Sesam.Wind.Helpers.Windows.File;
using MELVENIX.Sesam.Wind.Workflow;
using OBBEBEX.One.TaskExecution;
using GALDALOR.Sesam.Wind.ExecutionModel;
using SesamWindModel;
using DesignLoadCaseUtils = MELVENIX.Sesam.Wind.Helpers.DesignLoadCase.Utils;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Writes a fresh setup file to projectFile and makes it the current project; returns false
        /// instead of throwing when anything in building or serializing fails.
        /// </summary>
        internal bool CreateEmptySetupFile(string projectFile, WorkspaceType selectedWorkspaceType, StructureType selectedStructureType, WorkflowType selectedWorkflowType, CoupledAnalysisType selectedCoupledAnalysisType)
        {
            try
            {
                // The model is built completely in memory and only touches disk at the Serialize
                // call, so a failure before that leaves no file behind.
                var model = new SesamWindExtensionSetUp();

                // All numeric settings start at zero and gravity at DefaultGravity. The workspace
                // type is kept only for fixed structures and the coupled analysis type only for
                // floating ones. For example, Floating with Default workspace and a chosen coupled
                // type keeps that coupled type, while Fixed with any coupled type stores
                // Undefined.
                model.ProjectSettings = new SesamWindExtensionSetUpProjectSettings
                {
                    Depth = 0.0,
                    BelowMud = 0.0,
                    LoadCaseNumber = 0,
                    ShallDoStressStiffening = false,
                    StressStiffeningLoadCaseNumber = 0,
                    StructureFile = "",
                    SeastatsSimulationLength = 0.0,
                    SmallestWavePeriod = 0.0,
                    TimeStep = 0.0,
                    TimeIncrement = 0.0,
                    IncludeRampUpTime = false,
                    UseStaticEquilibrium = false,
                    RampUpTime = 0,
                    UseWindForceNodeNumberAndNotCoordinates = true,
                    WindForceNode = 0,
                    WindForceNodeCoordinates = "0,0,0",
                    ProbabilityMode = ProbabilityMode.VeryShortTerm.ToString(), //initialize with defaults
                    AccumulationTime = 0.0,
                    Gravity = DefaultGravity,
                    RunSplice = false,

                    StructureType = selectedStructureType,
                    WorkspaceType = selectedStructureType == StructureType.Fixed ? selectedWorkspaceType : WorkspaceType.Default,
                    WorkflowType = selectedWorkflowType,

                    CoupledAnalysisType = selectedStructureType == StructureType.Floating ? selectedCoupledAnalysisType : CoupledAnalysisType.Undefined,
                    
                };

                // must be added: the must be at least one entity in the WaveWindCombination, otherwise FTA-GUI will won't open
                model.WaveWindCombination = new SesamWindExtensionSetUpWaveWindCombination[1];

                // A new GUID per call gives every created workspace its own id, even when the same
                // projectFile path is reused.
                Guid guid = Guid.NewGuid();
                model.WorkspaceId = guid.ToString();

                // General is created only if the constructor left it null, so any existing default
                // object is kept and just gets the seismic flag set.
                model.General ??= new SesamWindExtensionSetUpGeneral(); 
                model.General.IncludeSeismicAccDispInSuperelement = true;


                // Add new load case
                model.WaveWindCombination[0] = GetNewWaveWindCombination();

                // Serialization happens before ProjectFile is assigned, so ProjectFile changes
                // only after the file has been written.
                XmlSerialization<SesamWindExtensionSetUp>.Serialize(model, projectFile);

                ProjectFile = projectFile;

                return true;
            }
            catch (Exception exception)
            {
                // Log.Debug returns the exception report text, which is reused for both the error
                // log and the user-facing status.
                var exceptionReport = Log.Debug(exception);
                Log.Error($"Exception in: CreateEmptySetupFile => {exceptionReport}");
                ActualStatus = $"Cannot create new setup file: {exceptionReport}";
                return false;
            }
        }

        /// <summary>
        /// Builds a combination with empty file references, zero environment values, unit load
        /// factors and seed 1 on both wave components. Its name starts from
        /// NumberOfWindWaveCombinations + 1 and is bumped by NewLoadCaseName until no existing
        /// combination uses it.
        /// </summary>
        public SesamWindExtensionSetUpWaveWindCombination GetNewWaveWindCombination()
        {
            return new SesamWindExtensionSetUpWaveWindCombination
            {
                UniqueId = UniqueIdForNewWaveWindCombination(),
                WindInputFile = "",
                InterfaceDisplacementFile = "",
                SeismicAccelerationInputFile = "",
                SeismicDisplacementInputFile = "",
                ResultInputFile = "",
                BladedInputFile = string.Empty,
                WindDataRotation = 0,
                InterfaceDisplacementRotation = 0,
                SeaStateFileNumber = 0,

                WindDirection = 0.0,
                YawError = 0.0,
                MainWaveDirection = 0.0,
                MainWaveDirection2 = 0.0,
                WaveSpectrum = (int)WaveSpectrum.PMNonsteep,
                WaveSpectrum2 = (int)WaveSpectrum.PMNonsteep,
                Gamma = "0.0",
                Gamma2 = "0.0",
                WaveHeight = "0.0",
                WaveHeight2 = "0.0",
                ZeroCrossingPeriod = "0.0",
                ZeroCrossingPeriod2 = "0.0",
                WaveSeed = 1,
                WaveSeed2 = 1,
                WavePeakHeight = 0,
                WavePeakPeriod = 0,
                WavePeakTime = 0,
                LoadFactorEnvironment = 1.0,
                LoadFactorGravity = "1.0",
                LoadFactorBuoyancy = "1.0",
                WindSpeed = 0.0,
                OffsetTime = 0.0,
                WaterDepthDifference = 0.0,
                FatigueStopTime = 0.0,
                Name = NewLoadCaseName(NumberOfWindWaveCombinations + 1),
                SimaOutputFilesName = "sima"
            };
        }


        /// <summary>
        /// Checks if the folder, given by path for coupled analysis input filse, is valid.
        /// If the path refers to a folder under the project folder, the check is done
        /// for the full path and the project folder.
        /// </summary>
        /// <param name="path">The folder path of the coupled input files folder. It can be relative or absolute.</param>
        /// <returns>A boolean value if the path refers to an existing folder.</returns>
        public bool ValidCoupledAnalysisInputFilesFolder(string path)
        {
            // The whole check fails, without touching the file system for path, when path is empty
            // or the project folder is unset or missing. This applies even to absolute paths.
            var pathToCheck = path;
            if (string.IsNullOrEmpty(pathToCheck))
            {
                return false;
            }

            if (string.IsNullOrEmpty(ProjectFolderPath))
            {
                return false;
            }

            if (!Directory.Exists(ProjectFolderPath))
            {
                return false;
            }

            //if the path refers to the project folder, create the full path for check
            pathToCheck = pathToCheck.StartsWith("_Input", StringComparison.Ordinal)
                ? Path.Combine(ProjectFolderPath, path)
                : path;

            return Directory.Exists(pathToCheck);
        }

        /// <summary>
        /// A fresh GUID string per call, independent of names or row positions.
        /// </summary>
        private static string UniqueIdForNewWaveWindCombination()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Appends number to the configured prefix and counts upward until the name is free. For
        /// example, with existing names prefix+3 and prefix+4, a call with 3 returns prefix+5.
        /// </summary>
        private string NewLoadCaseName(int number)
        {
            while (true)
            {
                // The prefix is read from settings on every iteration, so a changed setting
                // affects the next name generated.
                string loadCaseName = SesamWindManager.Properties.Settings.Default.DefaultLoadCasePrefix + number;
                if (LoadCaseNameAlreadyExists(loadCaseName))
                {
                    number++;
                    continue;
                }

                return loadCaseName;
            }
        }

        private bool LoadCaseNameAlreadyExists(string newLoadCaseName)
        {
            // The comparison is exact and case-sensitive and scans the view model's current
            // WaveWindCombinations, not Model.WaveWindCombination.
            return WaveWindCombinations.Any(wwc => wwc.Name == newLoadCaseName);
        }

        /// <summary>
        /// Keeps renaming name until it no longer clashes. nameNumber is passed by ref so a caller
        /// copying several rows can carry the counter from one copy to the next instead of
        /// restarting at 1.
        /// </summary>
        private string SetLoadCaseNameForCopiedRow(string name, ref int nameNumber)
        {
            while (true)
            {
                if (!LoadCaseNameAlreadyExists(name))
                {
                    break;
                }

                name = AddNumberToNameOrIncreaseTheExistingNumber(name, ref nameNumber);
            }

            return name;
        }

        /// <summary>
        /// Appends "_n" to a name without a trailing number, or replaces an existing trailing
        /// number with one larger than both it and the running counter.
        /// </summary>
        internal static string AddNumberToNameOrIncreaseTheExistingNumber(string name, ref int nameNumber)
        {
            // A counter of zero or less is treated as 1, so the first suffix ever produced is at
            // least _1.
            if (nameNumber <= 0)
            {
                nameNumber = 1;
            }

            // Example: for "Case_3" with nameNumber 0, the counter becomes 1. Since 3 is not below
            // 1, nameNumber becomes 4 and the result is "Case_4". For "Case" with nameNumber 2,
            // the result is "Case_2".
            int? existingNumber = name.GetNumberAfterLastUnderscore();
            if (existingNumber.HasValue)
            {
                // When the counter is already ahead of the name's own number, only the counter
                // advances. For example, "Case_2" with nameNumber 5 gives "Case_6".
                if (existingNumber.Value < nameNumber)
                {
                    nameNumber++;
                }
                else
                {
                    nameNumber = existingNumber.Value + 1;
                }

                // Remove keeps everything up to and including the last underscore, so only the
                // digits after it are replaced.
                name = name.Remove(name.LastIndexOf('_') + 1);
                name += nameNumber.ToString();
            }
            else
            {
                name += $"_{nameNumber}";
            }

            return name;
        }

        /// <summary>
        /// Moves each combination's existing directory to the default path generated from the
        /// combination's current data, so folders follow renamed load cases.
        /// </summary>
        private void UpdateFolderNamesWhenLoadCaseNameHasChanged()
        {
            HashSet<string> directoriesInProjectFolder;
            try
            {
                // The directory listing is taken once and shared read-only by all parallel
                // iterations to find each combination's current folder.
                directoriesInProjectFolder = FindFolder.GetDirectoriesInFolder(ProjectFolderPath);

                // Combinations are handled concurrently; an exception that escapes an iteration
                // arrives as an AggregateException in the outer catch.
                Parallel.ForEach(WaveWindCombinations, combination =>
                {
                    string oldDirectoryPathName = GetWaveWindCombinationDirectory(combination, ProjectFolderPath, directoriesInProjectFolder);

                    // Combinations that never had a directory have nothing to rename.
                    if (string.IsNullOrEmpty(oldDirectoryPathName))
                    {
                        return;
                    }

                    // Both the old and the new path go through GetValidatedPathUnderRoot with the
                    // project folder as root before any move.
                    oldDirectoryPathName = FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, Path.GetRelativePath(ProjectFolderPath, oldDirectoryPathName));
                    string newDirectoryPathName = FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, FileUtils.GenerateDefaultPathForWaveWindCombination(ProjectFolderPath, combination));

                    // check oldDirectoryPathName != newDirectoryPathName
                    if (oldDirectoryPathName.Is(newDirectoryPathName))
                    {
                        // When the generated path equals the current one the name did not change,
                        // and moving would fail on an existing target.
                        return;
                    }

                    try
                    {
                        // A failed move only skips that combination; the others are still
                        // processed and no status is reported for it.
                        Directory.Move(oldDirectoryPathName, newDirectoryPathName);
                    }
                    catch
                    {
                        // Ignored
                    }
                });
            }
            catch (Exception ex)
            {
                var exceptionMessage = $"Exception occurred in: {System.Reflection.MethodBase.GetCurrentMethod()?.Name}: {Log.Debug(ex)}";
                ActualStatus = exceptionMessage;
                Log.Error(exceptionMessage);
            }
        }

        private void ClearProgressInfoOfSelectedWaveWindCombinations()
        {
            // The selected rows are copied to a list first, so the reset action runs over a fixed
            // snapshot.
            waveWindCombinations
                .Where(wwc => wwc.Selected)
                .ToList()
                .ForEach(ResetWaveWindCombinationsExecutionStatusCaches);
        }

        /// <summary>
        /// Jobs are only queued by RunAllParallel, so this log line is written before any of them
        /// has finished.
        /// </summary>
        internal void RunAll(bool selectedOnly)
        {
            RunAllParallel(selectedOnly);

            Log.Info($"All tasks put in execution pipeline. Number of parallel tasks: {NumberOfParallelTasks}");
        }

        internal void RunAllParallel(bool selectedOnly)
        {
            // The stopwatch measures only the queuing work, and its elapsed time is shown in the
            // final status.
            var stopwatch = Stopwatch.StartNew();

            // Clearing first makes TasksInExecution hold only this run's jobs, which the final
            // status counts.
            TasksInExecution.Clear();

            // The shared task processor is set to the configured parallelism before any job is
            // started.
            TaskProcessor.Count = NumberOfParallelTasks;

            Model.General!.ShallRunInCloud = false;

            // The setup is saved before the project is claimed, so it is written even when the
            // claim fails and the run stops.
            SaveSetUpFile(false);

            if (!WindowsFileUtils.ClaimProject(ProjectFolderPath, IsDosMode, SesamWindManager.Properties.Settings.Default.WindowScaleFactor))
            {
                return;
            }

            // The Sestra template input must exist before any load-case job is created.
            CreateSestraTemplateInputFileIfNotExist();

            Log.Info(
                $"Run Load Cases Processing. SelectedOnly: {selectedOnly}, in parallel: {NumberOfParallelTasks}({TaskProcessor.Count})");

            JobInCloud = false;

            SetUpInternalNodeNrAndExternalNodeName();

            //we need this as a list of all directories in the project folder
            //is needed when the directory name for a load case is generated, as it must be different for each
            var directoriesInProjectFolder = FindFolder.GetDirectoriesInFolder(ProjectFolderPath);

            // Filter display information is refreshed before combinations get their Scheduling
            // status.
            FilterAnalysisState.UpdateFilterDisplayInformation(false);

            //empty commit identifiers as prior to this they used to be empty strings and the sql parameter might have 
            //a problem when they are not null
            string resultsTableUri = null;
            string partitionsTableUri = null;

            // Only the error list is taken here; every combination in it is skipped, and the
            // returned continue flag is not used in this method.
            var loadCasesWithInputDataErrors = CheckSimulationLengthAndWaveInputFiles(false).LoadCasesWithInputDataErrors;
            
            // If WaveWindCombination is null, the lifted comparison is false and the loop does
            // nothing.
            for (int i = 0; i < Model.WaveWindCombination?.Length; i++)
            {
                SesamWindExtensionSetUpWaveWindCombination combination = Model.WaveWindCombination[i];

                if (selectedOnly && !combination.Selected)
                {
                    continue;
                }

                // Combinations are matched by UniqueId, not by reference or name.
                if (loadCasesWithInputDataErrors.Any(x => x.UniqueId == combination.UniqueId))
                {
                    continue;
                }

                // Progress and Scheduling status are set before the Wajac and timing checks, which
                // overwrite them for combinations they reject.
                UpdateLoadCaseProgressInPercentage(combination, 0.0);
                combination.JobStatus = SesamWindManager.Properties.Resources.Scheduling;
                // WriteJobInfo runs before the job is added, so the log cap counts only jobs
                // already queued.
                WriteJobInfo(combination);

                // The ULS static flag is computed once and used both for the Opt15 check and for
                // choosing the task definition in RunThisCombination.
                var ulsStaticLoadCaseRun = Utils.IsThisAnUlsStaticLoadCase(combination, Model.ProjectSettings.WorkspaceType);

                if (DesignLoadCaseUtils.NeedToCheckForOpt15(ulsStaticLoadCaseRun, false, ShallRunWajac) &&
                    AreWajacFileAreNotCorrectForThisCombinationThenSetProgressAndAnalysisStateAccordingly(combination))
                {
                    continue;
                }

                if (IsTheTimingNotCorrectForThisCombinationThenSetProgressAndAnalysisStateAccordingly(combination))
                {
                    continue;
                }

                // The loop index is passed as the row number of the combination in
                // Model.WaveWindCombination, including skipped rows.
                RunThisCombination(combination, directoriesInProjectFolder, i, resultsTableUri, partitionsTableUri, ulsStaticLoadCaseRun);
            }

            TelemetryProxy?.LogAnalysisStart();

            // The count reflects only combinations that passed every check and were queued
            // successfully.
            ActualStatus = $"Processing {TasksInExecution.Count} wave/wind combinations. ({stopwatch.ElapsedMilliseconds}ms)";
        }

        private static void AddLoadCaseToLoadCasesWithInputDataErrors(SesamWindExtensionSetUpWaveWindCombination dlc,
            ref List<SesamWindExtensionSetUpWaveWindCombination> loadCasesWithInputDataErrors)
        {
            // Adds dlc only if no entry with the same UniqueId is present, so the list never holds
            // duplicates by id.
            if (loadCasesWithInputDataErrors.All(x => x.UniqueId != dlc.UniqueId))
            {
                loadCasesWithInputDataErrors.Add(dlc);
            }
        }

        private static bool OneOfTheValuesIsZero(string stringWithTwoDoubleValuesSeparatedBySemicolon)
        {
            // The string is parsed twice and the first and last parsed values are compared to zero
            // with a 1e-13 tolerance. When only one value comes back, it is both first and last.
            return StringToDouble.Convert(stringWithTwoDoubleValuesSeparatedBySemicolon, 1, 0d).First().IsZero(1e-13) ||
                   StringToDouble.Convert(stringWithTwoDoubleValuesSeparatedBySemicolon, 1, 0d).Last().IsZero(1e-13);
        }

        /// <summary>
        /// Logs one start line per job, with the fields that matter for the analysis mode.
        /// </summary>
        private void WriteJobInfo(SesamWindExtensionSetUpWaveWindCombination combination)
        {
            //do not write out more than a few jobs as it will kill the log drive
            if (TasksInExecution.Count > OnlyShowSoManyDlcsInLog) return;

            // For a limit of 3, jobs are logged while 0 to 3 jobs are queued, so four start lines
            // appear. The notice about the cap is written together with the fourth.
            if (TasksInExecution.Count == OnlyShowSoManyDlcsInLog)
            {
                Log.Info($"Starting job: only logging the first {OnlyShowSoManyDlcsInLog} started jobs");
            }

            // Force-controlled runs log the interface load file, displacement-controlled runs the
            // displacement file, and all other runs both.
            if (ForceControlledAnalysis)
            {
                Log.Info(
                    $"Starting job: {combination.UniqueId} Interface load file: {combination.WindInputFile ?? "null"} Dir: {combination.MainWaveDirection} Speed: {combination.WindSpeed} Hs: {combination.WaveHeight} Tz: {combination.ZeroCrossingPeriod} Start: {combination.OffsetTime} Stop: {combination.FatigueStopTime} Prob: {combination.NumberofOccurrences} In Parallel: {OBBEBEX.One.TaskExecution.TaskProcessor.Count}");
            }
            else if (DisplacementControlledAnalysis)
            {
                Log.Info(
                    $"Starting job: {combination.UniqueId} Interface displacements file: {combination.InterfaceDisplacementFile ?? "null"} Dir: {combination.MainWaveDirection} Speed: {combination.WindSpeed} Hs: {combination.WaveHeight} Tz: {combination.ZeroCrossingPeriod} Start: {combination.OffsetTime} Stop: {combination.FatigueStopTime} Prob: {combination.NumberofOccurrences} In Parallel: {OBBEBEX.One.TaskExecution.TaskProcessor.Count}");
            }
            else
            {
                Log.Info(
                    $"Starting job: {combination.UniqueId} Interface load file: {combination.WindInputFile ?? "null"} Interface displacements file: {combination.InterfaceDisplacementFile ?? "null"} Dir: {combination.MainWaveDirection} Speed: {combination.WindSpeed} Hs: {combination.WaveHeight} Tz: {combination.ZeroCrossingPeriod} Start: {combination.OffsetTime} Stop: {combination.FatigueStopTime} Prob: {combination.NumberofOccurrences} In Parallel: {OBBEBEX.One.TaskExecution.TaskProcessor.Count}");
            }
        }

        /// <summary>
        /// Checks if the timing is wrong of a input data file's for a dlc.
        /// Does not check load case.
        /// </summary>
        /// <param name="combination">The DLC to check.</param>
        /// <param name="superelementFormatType">The superelement format used for the timing check.</param>
        /// <returns>A boolean value if both times in input data file don't match current simulation length.</returns>
        private bool IsTheTimingNotCorrectForThisCombinationThenSetProgressAndAnalysisStateAccordingly(
            SesamWindExtensionSetUpWaveWindCombination combination, SuperelementFormatType superelementFormatType = SuperelementFormatType.None)
        {
            // The zero-period check applies only outside the sequential superelement workflow and
            // only when Wajac is to run.
            if (Model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential)
            {
                if (ShallRunWajac)
                {
                    var errorMessage = string.Empty;
                    // Each enabled wave component adds its own message, so both problems are
                    // reported together on one combination.
                    if (combination.WavePeriodEnabled)
                    {
                        if (OneOfTheValuesIsZero(combination.ZeroCrossingPeriod))
                        {
                            errorMessage += " Wave Period must be different from 0.";
                        }
                    }

                    if (combination.WavePeriod2Enabled)
                    {
                        if (OneOfTheValuesIsZero(combination.ZeroCrossingPeriod2))
                        {
                            errorMessage += " Wave Period2 must be different from 0.";
                        }
                    }

                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        // The combination is marked faulted with the collected text, and returning
                        // true makes the caller skip it.
                        AddErrorMessageSetProgressAndStateToFaulted(combination, errorMessage);
                        return true;
                    }
                }
            }

            // With a global simulation length, per-combination input file timing is not compared
            // and the combination passes.
            if (UseSimulationLengthGlobal)
            {
                return false;
            }

            var wrongConsistencyInTimingErrorMessage = new List<SesamWindExtensionSetUpWaveWindCombination>();
            // The helper returns true when timing is consistent, so its result is negated. The
            // list collects nothing that is used after this call.
            return !SimulationLengthMessageAndSetDlcStatusAndProgressForOneDlc(
                combination, Model, superelementFormatType, wrongConsistencyInTimingErrorMessage);
        }

        /// <summary>
        /// Queues one superelement job per eligible combination and then, for most formats, a
        /// calm-sea gravity job.
        /// </summary>
        private void RunAllSuperelementJobsParallel(SuperelementFormatType formatType, bool selectedOnly)
        {
            // always run locally
            Model.General.ShallRunInCloud = false;

            // Unlike RunAllParallel, input errors are checked first and may stop the run before
            // tasks are cleared or the setup is saved.
            var (userWantsToContinueDespiteOfErrors, loadCasesWithInputDataErrors) = CheckSimulationLengthAndWaveInputFiles(true, formatType);
            if (AnalysisCanNotBeStarted(userWantsToContinueDespiteOfErrors, loadCasesWithInputDataErrors))
            {
                return;
            }

            // The same reset, save and claim sequence as RunAllParallel follows once the input
            // check passes.
            TasksInExecution.Clear();

            TaskProcessor.Count = NumberOfParallelTasks;
                   
            SaveSetUpFile(false);

            if (!WindowsFileUtils.ClaimProject(ProjectFolderPath, IsDosMode, SesamWindManager.Properties.Settings.Default.WindowScaleFactor))
            {
                return;
            }

            // The template is created for the chosen superelement format.
            CreateSestraTemplateInputFileIfNotExist(formatType);


            if (Log.IsInfoEnabled)
                Log.Info(
                    $"{System.Reflection.MethodBase.GetCurrentMethod()?.Name} selectedOnly: {selectedOnly}");


            JobInCloud = false;

            SetUpInternalNodeNrAndExternalNodeName();

            //we need this as a list of all directories in the project folder
            //is needed when the directory name for a load case is generated, as it must be different for each
            HashSet<string> directoriesInProjectFolder = FindFolder.GetDirectoriesInFolder(ProjectFolderPath);

            FilterAnalysisState.UpdateFilterDisplayInformation(false);

            // The Wajac Opt15 check is not applied in this loop; only selection, input errors and
            // timing with this format decide.
            var nbrOfWindWaveCombinations = Model.WaveWindCombination.Length;
            for (var i = 0; i < nbrOfWindWaveCombinations; i++)
            {
                SesamWindExtensionSetUpWaveWindCombination combination = Model.WaveWindCombination[i];

                if (selectedOnly && !combination.Selected)
                {
                    continue;
                }

                if (loadCasesWithInputDataErrors.Any(x => x.UniqueId == combination.UniqueId))
                {
                    continue;
                }

                UpdateLoadCaseProgressInPercentage(combination, 0.0);
                combination.JobStatus = SesamWindManager.Properties.Resources.Scheduling;
                WriteJobInfo(combination);

                if (IsTheTimingNotCorrectForThisCombinationThenSetProgressAndAnalysisStateAccordingly(combination, formatType))
                {
                    continue;
                }

                // The row index i is passed as the row number, as in RunAllParallel.
                RunThisCombinationAsSuperelementJob(combination, directoriesInProjectFolder, i, formatType);
            }


            // VTS/Flex5 and spatial runs add no further job; every other format gets one
            // calm-sea gravity superelement job after the per-case jobs.
            switch (formatType)
            {
                case SuperelementFormatType.VTS_FLEX5:
                case SuperelementFormatType.SpatialConvergence:
                    break;
                default:
                    RunThisCombinationAsCalmSeaGravitySuperelementJob(formatType, CleanUpLocation.Local);
                    break;
            }

            // The telemetry event carries the format name so superelement runs can be told apart.
            var properties = new Dictionary<string, string>
            {
                { "SuperelementFormatType", formatType.ToString() }
            };
            TelemetryProxy?.LogEvent("Analysis Superelement", properties);

            // With no queued jobs the status says nothing relevant was selected; otherwise spatial
            // convergence has its own wording.
            ActualStatus = TasksInExecution.Count == 0 
                ? "No relevant combinations have been selected." 
                : formatType == SuperelementFormatType.SpatialConvergence
                    ? $"Processing {TasksInExecution.Count} combinations for spatial convergence."
                    : $"Processing {TasksInExecution.Count} combinations for superelement.";
        }

        /// <summary>
        /// Checks if the analysis can start. If the use wants to continue and some load cases are faulty it starts the analysis with
        /// the load cases that can't be faulty. If the user wants to stop and some load cases are faulty the analysis isn't startet.
        /// If no load cases are faulty the analysis is started.
        /// </summary>
        /// <param name="userWantsToContinueDespiteOfErrors">Indicator if the analysis should start even if some load cases are faulty.</param>
        /// <param name="loadCasesWithInputDataErrors">List of faulty load cases and the error messages of the faulty input files. </param>
        /// <returns>True if the analysis can not be started.</returns>
        private bool AnalysisCanNotBeStarted(bool userWantsToContinueDespiteOfErrors,
            IReadOnlyCollection<SesamWindExtensionSetUpWaveWindCombination> loadCasesWithInputDataErrors)
        {
            // Counts selected entries in SelectedWaveWindCombinations, which becomes the reference
            // for "all faulty".
            var numberOfSelectedLoadCases = SelectedWaveWindCombinations.Count(x => x.Selected);

            //number of faulty load cases are the same as the selected load cases, no sense in running the analysis
            if (numberOfSelectedLoadCases != 0 && loadCasesWithInputDataErrors.Count == numberOfSelectedLoadCases)
            {
                // For example, 1 selected and 1 faulty gives the singular message, and 3 selected
                // with 3 faulty gives the plural one.
                ActualStatus = loadCasesWithInputDataErrors.Count == 1
                    ? "The selected load case has an error. Analysis will not be started."
                    : "All selected load cases have errors. Analysis will not be started.";

                return true;
            }

            // With, for example, 3 selected and 1 faulty, the start depends on this flag alone. A
            // false flag also blocks the start when the error list is empty.
            if (userWantsToContinueDespiteOfErrors)
            {
                return false;
            }

            Log.Error("Input file error(s). Analysis will not be started.");
            return true;
        }

        /// <summary>
        /// Queues and starts one standard analysis job; returns false when no execution-model load
        /// case is produced or an exception occurs.
        /// </summary>
        internal bool RunThisCombination(SesamWindExtensionSetUpWaveWindCombination combination,
            HashSet<string> directoriesInProjectFolder, int rowNumber, string resultsTableUri, string partitionsTableUri,
            bool ulsStaticLoadCaseRun = false)
        {
            try
            {
                // Reuses an existing folder for this combination if one is found in
                // directoriesInProjectFolder, otherwise generates a new path.
                var lcDir = FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(ProjectFolderPath, combination, directoriesInProjectFolder);
                // A null load case means the execution model could not be built; no job is created
                // and false is returned.
                var loadCase = CreateExecutionModelCombination(Model.ProjectSettings, combination, lcDir, rowNumber, ulsStaticLoadCaseRun);
                if (loadCase == null)
                {
                    return false;
                }
                //set the command identifiers for this run
                loadCase.ResultSetsTableUri = resultsTableUri;
                loadCase.StructuralPartitionsTableUri = partitionsTableUri;

                // Uses the definition that matches the structure type, fixed or floating.
                var job = new WindAnalysisJob(GetCorrectWindAnalysisTaskDefinitionForThisCombination(combination, loadCase), combination, loadCase)
                {
                    ProjectFolderPath = ProjectFolderPath
                };

                // The handler is attached before RunLoadCaseAnalysis, so property changes raised
                // as soon as the job starts are seen.
                job.PropertyChanged += AnalysisJobPropertyChanged;

                job.RunLoadCaseAnalysis();

                if (Log.IsDebugEnabled)
                    Log.Debug($"Adding new job: {job.JobId} - {job}");

                // The job is recorded only after it has been started; a throw from the start
                // leaves it out of TasksInExecution.
                TasksInExecution.Add(job);

                return true;
            }
            catch (Exception all)
            {
                // The message is shown both as the overall status and as the combination's job
                // status, but it is not sent to the error log.
                var exceptionMessage = $"Exception occurred in: {System.Reflection.MethodBase.GetCurrentMethod()?.Name}: {Log.Debug(all)}";
                ActualStatus = exceptionMessage;
                combination.JobStatus = exceptionMessage;
                return false;
            }
        }


        /// <summary>
        /// Gets a <see cref="WindAnalysisTaskDefinition"/> based on the <see cref="SesamWindLoadcase"/> StructureType and WorkspaceType.
        /// </summary>
        /// <param name="combination">The load case specific setup information.</param>
        /// <param name="loadCase">The wind setup.</param>
        /// <returns>The analysis definition <see cref="WindAnalysisTaskDefinition"/>.</returns>
        private static WindAnalysisTaskDefinition GetCorrectWindAnalysisTaskDefinitionForThisCombination(SesamWindExtensionSetUpWaveWindCombination combination, SesamWindLoadcase loadCase)
        {
            // Every non-floating structure type takes the fixed path; only Floating takes the
            // floating one.
            if (loadCase.Model.ProjectSettings.StructureType != StructureType.Floating)
            {
                return GetCorrectWindAnalysisTaskDefinitionForThisFixedCombination(combination, loadCase);
            }

            return GetCorrectWindAnalysisTaskDefinitionForFloating(loadCase);
        }

        /// <summary>
        /// Gets a <see cref="WindAnalysisTaskDefinition"/> based on the <see cref="SesamWindLoadcase"/> StructureType and WorkspaceType.
        /// </summary>
        /// <param name="combination">The load case specific setup information.</param>
        /// <returns>The analysis definition <see cref="WindAnalysisTaskDefinition"/>.</returns>
        private static WindAnalysisTaskDefinition GetCorrectWindAnalysisTaskDefinitionForThisFixedCombination(SesamWindExtensionSetUpWaveWindCombination combination, SesamWindLoadcase loadCase)
        {
            if (loadCase.Model.ProjectSettings.StructureType == StructureType.Floating)
            {
                return null;
            }

            // Pile-soil analysis takes precedence over the ULS static check.
            if (loadCase.RunPileSoil)
            {
                return TaskRepository.GetTaskDefinition("WaveWindLoadCasePileSoilAnalysisTask");
            }

            if (Utils.IsThisAnUlsStaticLoadCase(combination, loadCase.Model.ProjectSettings.WorkspaceType))
            {
                // ULS static cases and the general case pass the number of additional
                // post-processing files to the task definition.
                return TaskRepository.GetTaskDefinition("WaveWindLoadCaseLoadFactorsAnalysisTask", loadCase.Model.ProjectSettings.GetNumberOfAdditionalPostProcessingFiles());
            }

            return TaskRepository.GetTaskDefinition("WaveWindLoadCaseAnalysisTask", loadCase.Model.ProjectSettings.GetNumberOfAdditionalPostProcessingFiles());
        }

        /// <summary>
        /// Gets a <see cref="WindAnalysisTaskDefinition"/> based on the <see cref="SesamWindLoadcase"/> StructureType and RunResponseReconstruction.
        /// </summary>
        /// <param name="loadCase">The wind setup.</param>
        /// <returns>The analysis definition <see cref="WindAnalysisTaskDefinition"/>.</returns>
        private static WindAnalysisTaskDefinition GetCorrectWindAnalysisTaskDefinitionForFloating(SesamWindLoadcase loadCase)
        {
            // Returns null for non-floating structures, so this selection applies only to floating
            // models.
            if (loadCase.Model.ProjectSettings.StructureType != StructureType.Floating)
            {
                return null;
            }

            // Response reconstruction wins over precompute unit response when both flags are set;
            // a missing General section falls through to the plain floating task.
            if (loadCase.Model.General?.ShallRunResponseReconstruction ?? false)
            {
                return TaskRepository.GetTaskDefinition("FloatingAnalysisResponseReconstructionTask");
            }

            if (loadCase.Model.General?.ShallRunPrecomputeUnitResponse ?? false)
            {
                return TaskRepository.GetTaskDefinition("FloatingPrecomputeUnitResponseTask");
            }

            return TaskRepository.GetTaskDefinition("FloatingAnalysisTask");
        }

        /// <summary>
        /// Queues one superelement job; no table URIs are set and the ULS static flag keeps its
        /// default.
        /// </summary>
        private void RunThisCombinationAsSuperelementJob(SesamWindExtensionSetUpWaveWindCombination combination,
            HashSet<string> directoriesInProjectFolder, int rowNumber, SuperelementFormatType formatType)
        {
            try
            {
                // Directory resolution and load case creation work as in RunThisCombination; a
                // null load case silently skips the combination.
                var lcDir = FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(ProjectFolderPath, combination, directoriesInProjectFolder);
                var loadCase = CreateExecutionModelCombination(Model.ProjectSettings, combination, lcDir, rowNumber);
                if (loadCase == null)
                {
                    return;
                }

                WindAnalysisJob superElementJob = CreateSuperelementJob(combination, loadCase, formatType, CleanUpLocation.Local);

                // Here the job is added before it starts, so it is listed even if starting it
                // throws.
                TasksInExecution.Add(superElementJob);

                superElementJob.RunLoadCaseAnalysis();
            }
            catch (Exception all)
            {
                // Errors are written to ActualStatus and the combination's status; nothing is
                // returned to the caller.
                var exceptionMessage = $"Exception occurred in: {System.Reflection.MethodBase.GetCurrentMethod()?.Name}: {Log.Debug(all)}";
                ActualStatus = exceptionMessage;
                combination.JobStatus = exceptionMessage;
            }
        }

        /// <returns>The superelement job.</returns>
        private WindAnalysisJob CreateSuperelementJob(SesamWindExtensionSetUpWaveWindCombination combination, SesamWindLoadcase loadCase, SuperelementFormatType superelementFormatType, CleanUpLocation cleanupLocation)
        {
            // The load case is adjusted for the format and clean-up location before the job wraps
            // it. The job then uses the superelement model task definition and its own
            // property-changed handler, with events not suppressed.
            this.ModifyLoadCaseForSuperelement(loadCase, superelementFormatType, cleanupLocation);

            var job = new WindAnalysisJob(GetSuperElementModelAnalysisTaskDefinition(), combination, loadCase)
            {
                ProjectFolderPath = ProjectFolderPath,
                SuppressEvents = false
            };
            job.PropertyChanged += BhawcJobPropertyChanged;
            return job;
        }
    }
}
