using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.SestraWajacInpFile;
using MELVENIX.Sesam.Wind.Helpers.String;
using MELVENIX.Sesam.Wind.Helpers.Windows.OneDesign;
using MELVENIX.Sesam.Wind.InputCreator;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using SesamWindManager.Models;
using SesamWindManager.Properties;
using SesamWindModel;
using SesamWindExecution = GALDALOR.Sesam.Wind.ExecutionModel.SesamWindLoadcase;
using SesamWindExtensionSetup = SesamWindModel.SesamWindExtensionSetUp;
using SesamWindProjectSettings = SesamWindModel.SesamWindExtensionSetUpProjectSettings;
using SesamWindExtensionCombination = SesamWindModel.SesamWindExtensionSetUpWaveWindCombination;

namespace SesamWindManager.ViewModel
{
    /// <summary>
    /// Interaction logic for MainWindowViewModel.
    /// This class serves as the backing data model for the MainWindow xaml, per the MVVM (model - view - viewmodel pattern).
    /// </summary>
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Modifies the specified loadcase for use as a Superelement (SE) Model.
        /// If the user wants to simply create a superelement model from a given load case set up, this code sets the
        /// necessary variables in the load case specification.
        /// </summary>
        /// <param name="loadCase">The loadcase to modify.</param>
        /// <param name="formatType">The superelement format type to convert to.</param>
        /// <param name="cleanupLocation">Where to run the cleanup files.</param>
        private void ModifyLoadCaseForSuperelement(
            SesamWindExecution loadCase,
            SuperelementFormatType formatType,
            CleanUpLocation cleanupLocation
        ) {
            loadCase.ConvertFormat = formatType;
            loadCase.CreateWaveHeightFileLoadCase = true;
            loadCase.RunCalmSeaGravityBHawCLoadCase = false;
            loadCase.RunBHawCEigenvalueLoadCase = false;
            loadCase.RunConversionToBHawC = true;
            loadCase.RunWajac = true;
            loadCase.RunSestra = true;
            loadCase.RunMerger = false;
            // The seismic merger runs only if the user wants seismic input in the superelement and
            // some seismic application mode is chosen. The third check reads the field, not the
            // property used for the other two.
            loadCase.RunSeismicAccelerationMerger = IncludeSeismicAccDispInSuperelement 
                && (UseSeismicApplicationSameForAllPrescribedNodes || UseSeismicApplicationPerPrescribedNode || useSeismicApplicationPerZLevel);
            // Overwrites the TimeIncrement set when the execution model was created, so the
            // superelement merge uses the time step.
            loadCase.SeismicAccelerationMergeData.TimeIncrement = TimeStep;
            loadCase.RunGensod = false;
            loadCase.RunSplice = false;
            loadCase.RunPileSoil = false;
            loadCase.RunFramework = false;
            loadCase.RunUlsStaticLoadCase = false;
            loadCase.RunCleanUp = ShouldCleanupFiles(cleanupLocation);
            loadCase.CleanUpData = CreateCleanUpContext(cleanupLocation);
            loadCase.UpdateBnbcdForSuperElement = UseSeismic && ChangeBoundaryConditionsIntoSupernodes;
            loadCase.RunFloatingWasimSetup = false;
            loadCase.RunFloatingWasimSolve = false;
            loadCase.RunFloatingWasimSnapshots = false;
            loadCase.RunFloatingWasimStru = false;
        }

        /// <summary>
        /// Create execution model from input. This is your model prepared so it is suitable for being executed
        /// in a temporary folder. This model will also contain additional information that will follow the model
        /// into the job which will finally (after adding job status information to it) be added to a table
        /// displaying all jobs in the window. This enables the user to see what the job has been/are doing.
        /// This method will calculate a folder path from a combination, which may not exist. Often this is the case
        /// when preparing jobs for specific executions. For re-execution purposes there is another method that
        /// accepts a path to an existing working path.
        /// The current working directory has been assigned where the job will be executed and result files
        /// will go as well. Often times this directory is a sub-directory of the project directory.
        /// </summary>
        /// <param name="projectSettings">Settings relevant to the project defining what we'll execute.</param>
        /// <param name="combination">What we're going to execute.</param>
        /// <param name="rowNumber">Row number of the combination.</param>
        /// <returns>Execution model File with output or null if not successful.</returns>
        internal SesamWindExecution CreateExecutionModelCombination(
            SesamWindProjectSettings projectSettings,
            SesamWindModel.SesamWindExtensionSetUpWaveWindCombination combination,
            int rowNumber
        ) {
            string path = FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(ProjectFolderPath, combination);
            return CreateExecutionModelCombination(projectSettings, combination, path, rowNumber, ulsStaticLoadCaseRun: false);
        }

        /// <summary>
        /// Create execution model from input. This is your model prepared so it is suitable for being executed
        /// in a temporal folder. This model will also contain additional information that will follow the model
        /// into the job which will finally (after adding job status information to it) be added to a table
        /// displaying all jobs in the window. This enables the user to see what the job has been/are doing.
        /// This combination assumes an existing directory path for the combination.
        /// The current working directory has been assigned where the job will be executed and result files
        /// will go as well. ProjectDirectory is only given as attribute to assist in path evaluation against
        /// known output files.
        /// </summary>
        /// <param name="projectSettings">Settings relevant to the project defining what we'll execute.</param>
        /// <param name="combination">What we're going to execute.</param>
        /// <param name="workingDirectory">Exists on disk.</param>
        /// <param name="rowNumber">Row number of the combination.</param>
        /// <param name="ulsStaticLoadCaseRun">Whether the ULS static load case shall be run.</param>
        /// <param name="cleanupLocation">Where to clean up files when execution is done.</param>
        /// <returns>Execution model File with output or null if not successful.</returns>
        internal SesamWindExecution CreateExecutionModelCombination(
            SesamWindProjectSettings projectSettings,
            SesamWindModel.SesamWindExtensionSetUpWaveWindCombination combination,
            string workingDirectory,
            int rowNumber,
            bool ulsStaticLoadCaseRun = false,
            CleanUpLocation cleanupLocation = CleanUpLocation.Local
        ) {
            string SanitizeCmdLine(string cmdlineArgs)
            {
                // Help switches are stripped so the extra arguments cannot make the SesamCore run
                // print usage and stop. Matching is plain substring replacement, so "-h" is also
                // removed from inside longer arguments.
                new List<string> { "-?", "--help", "-h" }.ForEach(s => cmdlineArgs = cmdlineArgs.Replace(s, ""));
                return cmdlineArgs;
            }

            if (combination == null)
            {
                ActualStatus = "Please check the input: combination == null";
                return null;
            }

            // Every combination passed in is marked Scheduled and the filter counts are moved from
            // its prior state. Unknown counts as having no prior state. This also happens for the
            // superelement, calm-sea and eigenvalue helper combinations.
            HandleInitialFilterStateTransition(combination);
            
            // Null file names become empty strings, so later code and the serialized job never see
            // null. SeismicFileIsSpecified treats the empty string as not specified.
            combination.WindInputFile ??= string.Empty;
            combination.ResultInputFile ??= string.Empty;
            combination.InterfaceDisplacementFile ??= string.Empty;
            combination.SeismicAccelerationInputFile ??= string.Empty;
            combination.SeismicDisplacementInputFile ??= string.Empty;

            // Splice, Gensod, pile-soil, Wajac and Merger need both SESTRA structure type and the
            // SESTRA-WAJAC workflow. Floating runs reach Sestra only through the
            // FloatingWorkflowOn branch of RunSestra.
            bool executeSestraWajacSplice = projectSettings.StructureType == StructureType.Fixed
                && projectSettings.WorkflowType == WorkflowType.SuperelementSequential;

            string wajacFileNamePatternMatched = InputFileNameUtil.GenerateInputFileNameWithNumber(
                "WAJAC.INP", combination.SeaStateFileNumber
            );

            // Is this an impact loads run?
            var (wajacWaveType, isImpactLoadsRequestedByUser) = !FixedWorkflowOn
                ? (WajacWaveType.RegularOrIrregular, false)
                : WajacUtils.GetWajacInputSpecification(wajacFileNamePatternMatched);
            
            // Pile-soil is tied to splice. When it is on, multiple load files are turned off, as
            // set in CasUseMultipleLoadFiles.
            var runPileSoil = executeSestraWajacSplice && ShallRunSplice;

            var casUseMultipleLoadFiles = CasUseMultipleLoadFiles(projectSettings.StructureType, isImpactLoadsRequestedByUser, MELVENIX.Sesam.Wind.Helpers.Feature.Features.MultipleLoadFilesSupport, runPileSoil);

            int currentTasksInExecution = TasksInExecution.Count;
            // Logs the full details only for the first OnlyShowSoManyDlcsInLog combinations
            // queued. At exactly that count a single notice is written, and after that nothing.
            if (currentTasksInExecution < OnlyShowSoManyDlcsInLog)
            {
                Log.Info($"""

                          ->->->-> {nameof(CreateExecutionModelCombination)} 
                           Name: {combination.Name ?? "null"}:{combination.UniqueId},
                           ProjectFolderPath: {ProjectFolderPath ?? "is null!!!"},
                           StructureFile: {StructureFile ?? "is null!!!"},
                           WaveType: {wajacWaveType},
                           ImpactLoads: {isImpactLoadsRequestedByUser},
                           MultipleLoadFiles: {casUseMultipleLoadFiles},
                           InternalNodeNr: {InternalNodeNr},
                           ExternalNodeNr: {ExternalNodeNr}
                          """);
            }
            else if (currentTasksInExecution == OnlyShowSoManyDlcsInLog)
            {
                Log.Info($"->->->-> {nameof(CreateExecutionModelCombination)} only logging the first {OnlyShowSoManyDlcsInLog}.");
            }

            // IF we're using the response reconstruction (RRC) feature, set it here and use the RRC software instead of Wajac, Sestra etc
            var responseReconstruction = Model.General?.ShallRunResponseReconstruction ?? false;

            var vm = new SesamWindExecution
            {
                Model = new SesamWindExtensionSetup
                {
                    ProjectSettings = Model.ProjectSettings,
                    Version = Model.Version,
                    General = Model.General
                },
                RowNumber = rowNumber,
                Combination = combination,
                DoStressStiffening = ShallDoStressStiffening,
                StressStiffeningLoadCaseNumber = StressStiffeningLoadCase,
                Gravity = Gravity,
                
                RunWajac = !responseReconstruction && executeSestraWajacSplice && ShallRunWajac, // BTW: ShallRunWajac here is actually Render Input Files!!!
                RunMerger = !responseReconstruction && executeSestraWajacSplice && ShallRunMerger,
                RunSeismicAccelerationMerger = SeismicFileIsSpecified(projectSettings, combination) && ShallRunSestra, 
                RunSestra = (executeSestraWajacSplice && ShallRunSestra && !ShallRunSplice)
                  || (ShallRunSestra && FloatingWorkflowOn),
                RunPileSoil = !responseReconstruction && runPileSoil,
                RunGensod = !responseReconstruction && (runPileSoil && ShallRunSestra),     // BTW: ShallRunSestra here is actually Render Input Files!!!
                RunSplice = !responseReconstruction && (runPileSoil && ShallRunSestra),     // BTW: ShallRunSestra here is actually Render Input Files!!!
                RunFramework = !responseReconstruction && ShallRunPostProcessing,
                RunFloatingWasimSetup = ShallRunFloatingWasimSetup,
                RunFloatingWasimSolve = ShallRunFloatingWasimSolve,
                RunFloatingWasimSnapshots = ShallRunFloatingWasimSnapshots,
                RunFloatingWasimStru = ShallRunFloatingWasimStru,
                
                RunUlsStaticLoadCase = !responseReconstruction && ulsStaticLoadCaseRun,
                RunCleanUp = ShouldCleanupFiles(cleanupLocation),
                UniqueId = combination.UniqueId,
                ProjectDirectory = ProjectFolderPath,
                WorkingDirectory = workingDirectory,
                RelativeStructureFilePath = projectSettings.StructureFile,
                Progress = 0,
                WajacContext = new WajacExecutionContext
                {
                    WaveLoadCaseNumber = 1,
                    SeastateSimlength = combination.GetSimulationLength(Model.ProjectSettings),
                    SmallestWavePeriod = SmallestWavePeriod,
                    TimeStep = TimeStep,
                    Depth = projectSettings.Depth,
                    BelowMud = projectSettings.BelowMud,
                    WaveType = wajacWaveType,
                },
                UseMultipleLoadsFiles = casUseMultipleLoadFiles,
                WindMergeData = new WindMergeContext
                {
                    InterfaceNodeExternalNodeNumber = ExternalNodeNr,
                    InterfaceNodeInternalNodeNumber = InternalNodeNr,
                    TimeIncrement = TimeIncrement,
                    FemFileNumber = 1
                },
                SeismicAccelerationMergeData = new SeismicAccelerationMergeContext()
                {
                    TimeIncrement = TimeIncrement,
                    FemFileNumber = 1
                },
                CleanUpData = CreateCleanUpContext(cleanupLocation),
                UpdateBnbcdForSuperElement = UseSeismic && ChangeBoundaryConditionsIntoSupernodes,
                InterfacePointHeight = Model.ProjectSettings.WindForceNodeCoordinates.ConvertFromStringToVector().Z,
                FrameworkReferredJournalFiles = GetFrameworkReferredJnlFiles(ProjectFolderPath)
            };

            if (FloatingWorkflowOn)
            {
                vm.SesamCoreInput = new SesamCoreContext
                {
                    PostProcessedElements = ParseIdList(SesamCorePostProcessedElements),
                    Debug = SesamCoreDebug,
                    ExtraCmdLineArgs = SesamCoreExtraCmdLineArgsEnabled ? SanitizeCmdLine(SesamCoreExtraCmdLineArgs) : string.Empty,
                    HotSpotCheckInput = SesamCoreRunHotSpotCheck ? new SesamCoreContext.FatigueCheckInput
                    {
                        CommandFilePath = "SesamCore_hotspot.jnl",
                        ModelFilePath = SesamCoreHotSpotModelFile
                    } : null,
                    ScreeningCheckInput = SesamCoreRunScreeningCheck ? new SesamCoreContext.FatigueCheckInput
                    {
                        CommandFilePath = "SesamCore_screening.jnl",
                        ModelFilePath = SesamCoreScreeningModelFile
                    } : null,
                };
            }
            return vm;
        }

        /// <summary>
        /// Based on the current scenario, determine if this combination uses many DLC files or not.
        /// </summary>
        /// <param name="structureType"></param>
        /// <param name="isImpactLoadsRequested"></param>
        /// <param name="multipleLoadFilesFeatureEnabled"></param>
        /// <param name="runPileSoil"></param>
        /// <returns></returns>
        internal static bool CasUseMultipleLoadFiles(StructureType structureType, bool isImpactLoadsRequested,
            bool multipleLoadFilesFeatureEnabled, bool runPileSoil)
        {
            // Multiple load files are used only for SESTRA structures without pile-soil, and then
            // only when impact loads are requested or the feature switch is on. For example,
            // impact loads on a pile-soil run give false.
            return structureType == StructureType.Fixed && 
                   !runPileSoil &&
                   (isImpactLoadsRequested || multipleLoadFilesFeatureEnabled);
        }

        /// <summary>
        /// Helper to parse a comma-delimited list
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        private static int[] ParseIdList(string idList)
        {
            if (string.IsNullOrEmpty(idList))
            {
                // Empty or null input gives an empty array, not null, so the SesamCore context
                // always has a list.
                return Array.Empty<int>();
            }

            try
            {
                return idList.Split(',')
                    .Select(id => int.Parse(id))
                    .ToArray();
            }
            catch (Exception)
            {
                // Any malformed entry discards the whole list, not just that entry. For example
                // "1,2,x" gives an empty array. Spaces are accepted, because int.Parse allows
                // surrounding white space, so "1, 2" gives [1, 2].
                return Array.Empty<int>();
            }
        }

        private static bool SeismicFileIsSpecified(SesamWindProjectSettings projectSettings, SesamWindExtensionCombination combination)
        {
            // Floating runs never use a seismic merge. Otherwise at least one seismic application
            // mode must be chosen in the project settings, and at least one of the two seismic
            // files must be named.
            if (projectSettings.StructureType == StructureType.Floating)
                return false;
            
            if (!projectSettings.UseDifferentSeismicTypePerPrescribedNode
                && !projectSettings.UseSameSeismicTypeForAllPrescribedNodes
                && !projectSettings.UseSeismicApplicationPerZLevel)
                return false;

            return !string.IsNullOrEmpty(combination.SeismicAccelerationInputFile)
                || !string.IsNullOrEmpty(combination.SeismicDisplacementInputFile);
        }

        /// <summary>
        /// Get the file paths of the JNL which should be part of the profile file
        /// excluding any Post proc const files which would just confuse FW during execution.
        /// They will be added at a later stage
        /// </summary>
        /// <param name="directoryPath">The project path</param>
        /// <returns>List filepath of the JNL</returns>
        private static List<string> GetFrameworkReferredJnlFiles(string directoryPath)
        {
            var listOfJnl = FileUtils.GetListOfFilesWithCertainFileType(directoryPath, "*.jnl");
            // Post-processing const journals and Xtract.jnl are left out, with case ignored. Only
            // the file name is compared, so the check assumes the helper returns bare names rather
            // than full paths.
            var filteredJnlList = listOfJnl?.Where(f => !FrameworkInputFile.IsPostProcessingConstJournalFile(f)
                                                        && !string.Equals(f.ToLower(), "Xtract.jnl".ToLower(),
                                                            StringComparison.CurrentCultureIgnoreCase)).ToList();
            // An empty result becomes null, not an empty list, so consumers must null-check.
            return filteredJnlList?.Count > 0 ? filteredJnlList : null;
        }

        private bool ShouldCleanupFiles(CleanUpLocation cleanupLocation)
        {
            // Cloud runs are always cleaned up. Local runs are cleaned only when the user setting
            // asks for it.
            return cleanupLocation == CleanUpLocation.Cloud || CleanupLocalFoldersAutomatically;
        }

        private CleanUpContext CreateCleanUpContext(CleanUpLocation location)
        {
            // With no configuration or model, the context is null, and the job carries no cleanup
            // patterns even when RunCleanUp is true.
            if ((this.CleanUpConfigurationViewModel == null) || (this.Model == null))
                return null;

            var (configDict, defaultFiles) = this.CleanUpConfigurationViewModel.GetFilePatterns(location);
            var cleanUpContext = new CleanUpContext
            {
                FolderString = "Folder:"
            };
            cleanUpContext.AddCleanUpSpecification(configDict, defaultFiles);
            return cleanUpContext;
        }

        private void HandleInitialFilterStateTransition(SesamWindExtensionCombination combination)
        {
            var priorState = combination.AnalysisState == AnalysisState.None
                ? (AnalysisState?)null
                : combination.AnalysisState;
            combination.AnalysisState = AnalysisState.Pending;
            FilterAnalysisState.StateHasChanged(priorState, combination.AnalysisState);
        }

        /// <summary>
        /// This run method accepts a combination, marking it as having a calm sea gravity Bhawc load condition.
        /// That is, no waves will be considered during the execution.
        /// </summary>
        /// <param name="formatType">Whether we're bound for a SE for Wajac, or for a BHawC superelement workflow.</param>
        private void RunThisCombinationAsCalmSeaGravitySuperelementJob(SuperelementFormatType formatType, CleanUpLocation cleanupLocation)
        {
            try
            {
                var (combination, tempLoadCase) = this.CreateExecutionModelCombinationForCalmSeaGravity(formatType, cleanupLocation);
                // A null load case means creation failed. The status text has already been set, so
                // there is nothing to add here.
                if (tempLoadCase == null)
                    return;

                WindAnalysisTaskDefinition task = GetSuperElementModelAnalysisTaskDefinition();

                task.Description = "SuperelementCalmSeaGravity";

                var job = new WindAnalysisJob(task, combination, tempLoadCase)
                {
                    ProjectFolderPath = ProjectFolderPath
                };

                // Subscribes before the job starts so that no early property change is missed.
                job.PropertyChanged += BhawcJobPropertyChanged;
                job.RunLoadCaseAnalysis();

                Log.Info("Adding new job: " + job.JobId + " - " + job);
                TasksInExecution.Add(job);
            }
            catch (Exception e)
            {
                ActualStatus = "Exception occurred in: " + MethodBase.GetCurrentMethod()?.Name + ": " + Log.Debug(e);
            }
        }

        /// <summary>
        /// This update method accepts a combination, and determines if a change to updating a superelement is warranted.
        /// This copies self.CreateExecutionModelCombination(), with the addition of a new combination (to replace the
        /// combination stored in tempLoadCase) with a SeaStateFileNumber of 0, signalling that the calm-sea gravity file
        /// is used.
        /// </summary>
        /// <returns>WaveWindLoadcase of temporal model run</returns>
        private (SesamWindExtensionCombination, SesamWindExecution) CreateExecutionModelCombinationForCalmSeaGravity(
            SuperelementFormatType superelementFormatType, CleanUpLocation cleanupLocation)
        {
            var combination = BasicCalmSeaGravityCombination();
            // Row number -1 marks a helper job that has no grid row. Creating the model also marks
            // the combination Scheduled before these overrides are applied.
            var tempLoadCase = this.CreateExecutionModelCombination(this.Model.ProjectSettings, combination, rowNumber: -1);
            this.ModifyLoadCaseForCalmSeaGravity(tempLoadCase, superelementFormatType, cleanupLocation);
            return (combination, tempLoadCase);
        }

        private void ModifyLoadCaseForCalmSeaGravity(SesamWindExecution loadCase, SuperelementFormatType superelementFormatType, CleanUpLocation cleanupLocation)
        {
            loadCase.ConvertFormat = superelementFormatType;
            loadCase.CreateWaveHeightFileLoadCase = false;
            loadCase.RunCalmSeaGravityBHawCLoadCase = true;
            loadCase.RunBHawCEigenvalueLoadCase = false;
            loadCase.RunConversionToBHawC = false;
            loadCase.RunWajac = false;
            loadCase.RunSestra = false;
            loadCase.RunMerger = false;
            loadCase.RunGensod = false;
            loadCase.RunSplice = false;
            loadCase.RunPileSoil = false;
            loadCase.RunFramework = false;
            // Sea state file number 0 marks the calm-sea gravity case: no wave file is used. This
            // is set on the shared combination object, so the returned combination also changes.
            loadCase.Combination.SeaStateFileNumber = 0;
            loadCase.RunCleanUp = ShouldCleanupFiles(cleanupLocation);
            loadCase.CleanUpData = CreateCleanUpContext(cleanupLocation);
            loadCase.UpdateBnbcdForSuperElement = UseSeismic && ChangeBoundaryConditionsIntoSupernodes;
            loadCase.WajacContext.TimeStep = TimeStep;
            loadCase.RunFloatingWasimSetup = false;
            loadCase.RunFloatingWasimSolve = false;
            loadCase.RunFloatingWasimSnapshots = false;
            loadCase.RunFloatingWasimStru = false;
        }
        
        /// <summary>
        /// This run method accepts a combination, marking it as having a BHawC eigenvalue behaviour.
        /// </summary>
        private void RunThisCombinationAsBHawCEigenvalueJob(SesamWindExtensionCombination combination, CleanUpLocation cleanupLocation)
        {
            try
            {
                // Name and UniqueId are overwritten on the caller's combination. The id includes
                // the internal mode count, so runs with different mode counts get distinct ids.
                combination.Name = "_" + Resources.SuperElement;
                combination.UniqueId = $"Eigenvalues_{this.Model.ProjectSettings.NumberOfInternalModesForSuperelement}";

                var loadCaseTemp = this.CreateExecutionModelCombination(Model.ProjectSettings, combination, rowNumber: -1);
                if (loadCaseTemp == null)
                    return;

                WindAnalysisTaskDefinition task = GetSuperElementModelAnalysisTaskDefinition();
                loadCaseTemp.CreateWaveHeightFileLoadCase = false;
                loadCaseTemp.RunCalmSeaGravityBHawCLoadCase = false;
                loadCaseTemp.RunBHawCEigenvalueLoadCase = true;
                loadCaseTemp.RunConversionToBHawC = false;
                loadCaseTemp.RunWajac = true;
                loadCaseTemp.RunSestra = true;
                loadCaseTemp.RunMerger = false;
                loadCaseTemp.RunSeismicAccelerationMerger = false;
                loadCaseTemp.RunGensod = false;
                loadCaseTemp.RunSplice = false;
                loadCaseTemp.RunPileSoil = false;
                loadCaseTemp.RunFramework = false;
                loadCaseTemp.RunUlsStaticLoadCase = false;
                loadCaseTemp.RunCleanUp = ShouldCleanupFiles(cleanupLocation);
                loadCaseTemp.CleanUpData = CreateCleanUpContext(cleanupLocation);
                loadCaseTemp.ConvertFormat = SuperelementFormatType.SpectralConvergence;
                loadCaseTemp.UpdateBnbcdForSuperElement = UseSeismic && ChangeBoundaryConditionsIntoSupernodes;
                loadCaseTemp.RunFloatingWasimSetup = false;
                loadCaseTemp.RunFloatingWasimSolve = false;
                loadCaseTemp.RunFloatingWasimSnapshots = false;
                loadCaseTemp.RunFloatingWasimStru = false;
                task.Description = "BHawCGravity";

                this.FilterAnalysisState.UpdateFilterDisplayInformation(useCachedStateInformation: false);
                // Gravity is set to zero after the model is built. The eigenvalue benchmark is
                // computed without gravity load, while the task is still labelled BHawCGravity.
                loadCaseTemp.Gravity = 0;
                var job = new WindAnalysisJob(task, combination, loadCaseTemp)
                {
                    ProjectFolderPath = ProjectFolderPath
                };

                job.PropertyChanged += BhawcJobPropertyChanged;
                job.RunLoadCaseAnalysis();

                Log.Info("Adding new job: " + job.JobId + " - " + job);
                TasksInExecution.Add(job);
            }
            catch (Exception e)
            {
                var log = Log.Debug(e);
                ActualStatus = $"Exception occurred in: {MethodBase.GetCurrentMethod()?.Name}: {log}";
                // The error is also shown on the combination itself, because this job works on a
                // caller's combination that is visible in the grid.
                combination.JobStatus = "Exception occurred in: " + MethodBase.GetCurrentMethod()?.Name + ": " + log;
            }
        }

        public ICommand UpdateCellVisibilityCommand { get; private set; }

        /// <summary>
        /// Lets the command's CanExecute grey out the button while a refresh is running.
        /// </summary>
        internal bool CanUpdateCellVisibilityInfoInLoadCases()
        {
            return !this.isUpdatingCellVisibility;
        }

        public async Task UpdateCellVisibilityInfoInLoadCasesAsync()
        {
            // Drops overlapping requests instead of queueing them. The flag is not set atomically,
            // so the guard assumes calls arrive on the UI thread.
            if (this.isUpdatingCellVisibility)
            {
                return;
            }

            this.isUpdatingCellVisibility = true;
            try
            {
                await Task.Run(() => this.UpdateCellVisibilityInfoInLoadCases());
            }
            finally
            {
                // Cleared in finally so one failed refresh does not block every later one.
                this.isUpdatingCellVisibility = false;
            }
        }

        internal void UpdateCellVisibilityInfoInLoadCases(SesamWindExtensionCombination specificLoadCase = null)
        {
            if (this.Model?.WaveWindCombination == null)
            {
                return;
            }

            try
            {
                // The dictionary is rebuilt from the wave files on every call, even when only one
                // load case is refreshed, so a single-case refresh still sees edited files. The
                // call runs on a worker thread from UpdateCellVisibilityInfoInLoadCasesAsync.
                this.wajacFileContentDictionary = CreateWaveWindCombinationCellVisibilityDictionary(this.Model.WaveWindCombination); 

                var uiModelWaveWindCombinations = this.Model?.WaveWindCombination;

                if (uiModelWaveWindCombinations == null)
                {
                    return;
                }

                if (specificLoadCase != null)
                {
                    UpdateWaveWindCombinationCellVisibilityForLoadCase(this.wajacFileContentDictionary, specificLoadCase);
                }
                else
                {
                    foreach (var uiDlc in uiModelWaveWindCombinations)
                    {
                        UpdateWaveWindCombinationCellVisibilityForLoadCase(this.wajacFileContentDictionary, uiDlc);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged, so a failing wave file leaves some rows with stale
                // enabled flags and no message in the status bar.
                Log.Error("Exception in: UpdateCellVisibilityInfoInLoadCases: ", e);
            }
        }

        internal static void UpdateWaveWindCombinationCellVisibilityForLoadCase(
            Dictionary<int, WaveWindCombinationCellVisibilityState> dict,
            SesamWindExtensionCombination dlc)
        {
            if (dlc == null)
            {
                return;
            }

            // Combinations whose sea state file number has no entry keep their current enabled
            // flags unchanged rather than being reset.
            if (!dict.TryGetValue(dlc.SeaStateFileNumber, out var visibilityState))
            {
                return;
            }

            // These four flags are strings, not bools: "true" enables the cell and an empty string
            // disables it.
            dlc.ConstrainedWaveHeightEnabled = visibilityState.ConstrainedWaveHeight ? "true" : string.Empty;
            dlc.ConstrainedWavePeriodEnabled = visibilityState.ConstrainedWavePeriod ? "true" : string.Empty;
            dlc.ConstrainedWaveTimeEnabled = visibilityState.ConstrainedWaveTime ? "true" : string.Empty;
            dlc.CurrentIdEnabled = visibilityState.CurrentId ? "true" : string.Empty;
            dlc.MainWaveDirectionEnabled = visibilityState.MainWave.MainWaveDirection;
            // A file with no secondary wave disables the second direction and seed cells.
            dlc.MainWaveDirection2Enabled = visibilityState.SecondaryWave?.MainWaveDirection ?? false;
            dlc.SeedEnabled = visibilityState.MainWave.Seed;
            dlc.Seed2Enabled = visibilityState.SecondaryWave?.Seed ?? false;
            // The second-direction update runs after the first and reads WaveSpectrum2, which the
            // first-direction update never touches, so the order between the two is free.
            UpdateWaveWindCombinationCellVisibilityForFirstWaveDirection(dlc, visibilityState);
            UpdateWaveWindCombinationCellVisibilityForSecondWaveDirection(dlc, visibilityState);
        }

        private static void UpdateWaveWindCombinationCellVisibilityForFirstWaveDirection(
            SesamWindExtensionCombination dlc,
            WaveWindCombinationCellVisibilityState dictForFile)
        {
            if (dictForFile.MainWave.SpectrumInformation == null
                || !dictForFile.MainWave.SpectrumInformation.TryGetValue(dlc.WaveSpectrum, out var spectrumData))
            {
                return;
            }

            // When the file does not let the spectrum be chosen, height, period and peak shape
            // come straight from the file's flags and the spectrum text is hidden. The
            // user-defined check below is skipped.
            dlc.SpectrumEnabled = spectrumData.Spectrum;
            if (!dlc.SpectrumEnabled)
            {
                dlc.WaveHeightEnabled = spectrumData.WaveHeight;
                dlc.WavePeriodEnabled = spectrumData.WavePeriod;
                dlc.PeakShapeEnabled = spectrumData.PeakShape;
                dlc.SpectrumTextColor = Colors.Transparent;
                return;
            }

            // A nonzero value means the wave input file fixes the spectrum itself. The grid then
            // shows that number greyed out and read-only, and it overwrites the user's
            // WaveSpectrum choice. Zero means the user's choice stands.
            int userDefinedSpectrum = dictForFile.MainWave.IspectUserDefinedInFile;
            if (userDefinedSpectrum != 0)
            {
                dlc.SpectrumEnabled = false;
                dlc.WaveSpectrum = userDefinedSpectrum;
                dlc.SpectrumUserDefinedInFile = true;
                dlc.SpectrumTextColor = Colors.Neutral60Color;
            }
            else
            {
                dlc.SpectrumUserDefinedInFile = false;
            }

            // WaveSpectrum may have just been replaced by the file's spectrum number, so it is
            // looked up again rather than reusing spectrumData.
            if (dictForFile.MainWave.SpectrumInformation.ContainsKey(dlc.WaveSpectrum))
            {
                dlc.WaveHeightEnabled = dictForFile.MainWave.SpectrumInformation[dlc.WaveSpectrum].WaveHeight;
                dlc.WavePeriodEnabled = dictForFile.MainWave.SpectrumInformation[dlc.WaveSpectrum].WavePeriod;
            }

            // Reached only when the spectrum cell stays enabled. Peak shape is never editable for
            // spectrum number 1, whatever the file says. The indexer throws KeyNotFoundException
            // if a user-defined spectrum number from the file was written into WaveSpectrum above
            // and is not a key in SpectrumInformation; that exception escapes to the caller's
            // catch.
            dlc.PeakShapeEnabled = dlc.WaveSpectrum != 1 && dictForFile.MainWave.SpectrumInformation[dlc.WaveSpectrum].PeakShape;
        }

        private static void UpdateWaveWindCombinationCellVisibilityForSecondWaveDirection(
            SesamWindExtensionCombination dlc,
            WaveWindCombinationCellVisibilityState dictForFile)
        {
            if (dictForFile.SecondaryWave?.SpectrumInformation == null
                || !dictForFile.SecondaryWave.SpectrumInformation.TryGetValue(dlc.WaveSpectrum2, out var spectrumData))
            {
                return;
            }

            dlc.Spectrum2Enabled = spectrumData.Spectrum;
            if (!dlc.Spectrum2Enabled)
            {
                dlc.WaveHeight2Enabled = spectrumData.WaveHeight;
                dlc.WavePeriod2Enabled = spectrumData.WavePeriod;
                dlc.PeakShape2Enabled = spectrumData.PeakShape;
                dlc.Spectrum2TextColor = Colors.Transparent;
                return;
            }

            int userDefinedSpectrum = dictForFile.SecondaryWave.IspectUserDefinedInFile;
            if (userDefinedSpectrum != 0)
            {
                dlc.Spectrum2Enabled = false;
                dlc.WaveSpectrum2 = userDefinedSpectrum;
                dlc.Spectrum2UserDefinedInFile = true;
                dlc.Spectrum2TextColor = Colors.Neutral60Color;
            }
            else
            {
                dlc.Spectrum2UserDefinedInFile = false;
            }

            // WaveSpectrum2 may have been replaced above, so it is looked up again instead of
            // reusing spectrumData.
            if (dictForFile.SecondaryWave.SpectrumInformation.ContainsKey(dlc.WaveSpectrum2))
            {
                dlc.WaveHeight2Enabled = dictForFile.SecondaryWave.SpectrumInformation[dlc.WaveSpectrum2].WaveHeight;
                dlc.WavePeriod2Enabled = dictForFile.SecondaryWave.SpectrumInformation[dlc.WaveSpectrum2].WavePeriod;
            }

            // Same rule as the main wave: spectrum 1 never has an editable peak shape, and the
            // indexer throws if WaveSpectrum2 was replaced by a number that is not a key in
            // SpectrumInformation.
            dlc.PeakShape2Enabled = dlc.WaveSpectrum2 != 1 && dictForFile.SecondaryWave.SpectrumInformation[dlc.WaveSpectrum2].PeakShape;
        }
    }
}
