/*
 * Holds the main window's state and drives cloud runs of the selected wave/wind combinations. The
 * cloud-compute and insight environment lists are built once and default to production, and
 * changing the cloud environment logs out first. CanRunSelectedWindWaveCombinationsInOneCompute
 * gates the run command and sets the button tooltip to the reason it refuses. The interactive,
 * superelement and command-line entry points each set ShallRunInCloud and run their own checks
 * before reaching RunSelectedAnalysesInOneComputeAsync. That method fixes file-name casing,
 * gathers the required files, stops on any missing one, and otherwise collects the workspace files
 * and starts the cloud run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MELVENIX.One.Compute.Platform.Client.Extensions;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Windows.Collection;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.StructureCompute;
using static SesamWindManager.Controls.InformationBox;
using SesamWindManager.Helpers;
using SesamWindManager.Models;
using SesamWindManager.Properties;
using SesamWindManager.Telemetry;
using SesamWindManager.Validation.Workspace;
using SesamWindModel;
using MessageWindow = MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Environment names handed to the CloudComputeEnvironmentSettings constructor; the
        /// production name is also used to pick the default entry by EnvironmentName.
        /// </summary>
        private const string OneComputeProductionEnvironment = "OneComputeProductionEnvironment";
        private const string OneComputeTestEnvironment = "OneComputeTestEnvironment";
        private const string OneComputeDevelopmentEnvironment = "OneComputeDevelopmentEnvironment";

        /// <summary>
        /// Environment names for the insight settings list, matched by EnvironmentName in the same
        /// way to choose production as the default.
        /// </summary>
        private const string SesamInsightDevelopmentEnvironment = "SesamInsightDevelopmentEnvironment";
        private const string SesamInsightStagingEnvironment = "SesamInsightStagingEnvironment";
        private const string SesamInsightProductionEnvironment = "SesamInsightProductionEnvironment";

        private string oneComputeJobId;
        /// <summary>
        /// Backing field for CurrentCloudComputeEnvironment; its setter logs out of the cloud
        /// before replacing it.
        /// </summary>
        private ICloudComputeEnvironmentSettings currentCloudComputeEnvironment;
        private ISesamInsightEnvironmentSettings currentSesamInsightEnvironment;

        /// <summary>
        /// May be null; KeepLocalFiles forwards its value to this client only when the client
        /// exists.
        /// </summary>
        private WindComputeClient windComputeClient;
        private bool keepLocalFiles;

        private const string DefaultAuthServer = "https://login.microsoftonline.com/<tenant>";
        private const string DefaultAuthScope = "api://<application-id>/.default";
        private bool autofillInterfaceFilesIsOngoing;

        private bool? manualExists;

        /// <summary>
        /// Standard gravity, 9.80665, stored with a negative sign.
        /// </summary>
        internal const double DefaultGravity = -9.80665;

        /// <summary>
        /// Wildcard file pattern, with a leading asterisk, rather than a single file name.
        /// </summary>
        internal const string PileInputFileSuffix = "*T1.FEM";

        private const string UserManualFile = @"doc\html\index.html";
        private const string DefaultWindModelXml = "SesamWindModel.xml";
        private const double ZeroLimit = 0.000001;

        internal const string ProjectFileBackupExtension = ".bak";
        private const string ProjectFileBackupExtensionOld = "_bak";
        internal const string ProjectFileErrorExtension = ".error";

        private FileMonitor fileMonitor;
        private FileMonitor responseDatabaseJsonFileMonitor;

        private ObservableCollectionExtended<SesamWindExtensionSetUpWaveWindCombination> waveWindCombinations;

        private bool startUpValuesAreInitialized = false;

        private List<string> waveWindCombinationDatagridProperties;

        private Dictionary<string, SesamWindExtensionSetUpWaveWindCombination> waveWindCombinationLookup;

        private Dictionary<int, WaveWindCombinationCellVisibilityState> wajacFileContentDictionary;

        private const int OnlyShowSoManyDlcsInLog = 50;

        private bool isWindNodeNrMode;
        private bool mainWindowFieldsEnabled;
        internal bool hasAnyImpactLoadsCombinations;
        internal bool userHasLicense;
        internal string licenceMessage;
        private string userName;
        private bool windNodeCoordMode;
        private bool windNodeMultipleLoadPoints;
        internal readonly TelemetryProxy TelemetryProxy;
        internal bool IsDeletingMultipleRows;
        private readonly TelemetryProxy telemetryProxy;
        private int selectedTabIndex;

        private string startProcessingButtonToolTipText;
        private string startProcessingForBHawCButtonTool;

        private string pileInputFile;

        private string actualStatus;
        private int windWaveCombinationNumber;
        private List<string> availableProjects;
        private SesamWindExtensionSetUpWaveWindCombination selectedWaveWindCombination;
        private DamageResultsTableRow selectedResultRow;
        private UlsResultsTableRow selectedUlsMemberResultRow;
        private UlsResultsTableRow selectedUlsPunchResultRow;
        private List<DamageResultsTableRow> completeFlsResultsTable;
        private List<DamageResultsTableRow> resultsTable;
        private List<UlsResultsTableRow> ulsMemberResultsTable;
        private List<UlsResultsTableRow> ulsPunchResultsTable;

        private bool isUpdatingCellVisibility;

        private bool showWorstFloatingFatiguePerGroup;
        private bool useFloatingBoundaryValue;

        private double lowestFloatingResultBoundaryValue;

        private FloatingFlsReportType?
            floatingFlsDamageReportType;

        private int numberOfProcessedFloatingResultsFiles;

        private HashSet<DamageLookUpRecord> maxDamageByCheckpointId;

        private const string TimingStatusInformationText = "Timing Information";

        private CloudWorkspace selectedCloudWorkspace;
        private string feedbackText;
        private bool projectFolderPathIsValid;
        private string setupFileName;
        private string projectFolderPath;
        private string projectFile;
        private string structureFile;
        private double structureFileMinZ;
        private double structureFileMaxZ;
        private bool doQuasiStaticAnalysis;
        private bool includePileSoilCheckBoxEnabled;
        private ColorSchemeDefinition pileSoilBoxColorScheme;
        private string pileSoilStatusText;
        private string pileSoilStatusLongText;
        private string selectedWajacInpFile;
        private ObservableCollection<WajacFileInfo> wajacFiles;
        private int wajacListViewedFrom;
        private ObservableCollection<FrameworkFileInfo> frameworkFiles;
        private ObservableCollection<FrameworkFileInfo> sesamCoreFiles;
        private double waveWindCombinationProbability;
        private ColorSchemeDefinition timingBoxColorScheme;
        private string timingStatusText;
        private string timingStatusLongText;
        private string rampUpTimeStatusBackgroundColor;
        private string rampUpTimeStatusText;
        private string rampUpTimeStatusLongText;
        private string waveWindTabProgressBarText;
        private int waveWindTabProgressBarIsValue;
        private int numberOfResultsCalculated;
        private int numberOfUlsMemberResultsCalculated;
        private int numberOfUlsPunchResultsCalculated;
        private int waveWindTabProgressBarShallValue;
        private CleanUpConfigurationViewModel cleanupConfigurationViewModel;
        private CloudDownloadFilesConfigurationViewModel cloudDownloadConfigurationViewModel;
        private bool seismicApplicationPerPrescribedNode;
        private bool seismicApplicationSameForAllPrescribedNodes;
        private bool useSeismicApplicationPerZLevel;
        private bool changeBoundaryConditionsIntoSupernodes;
        private bool includeSeismicAccDispInSuperelement;
        private bool forceControlledAnalysis;
        private bool displacementControlledAnalysis;

        private const double InitialProgressInPercentage = 0.0;
        internal const string FatiguePositionsFileNotFound = "Fatigue positions file not found:";
        private const string FrameworkVersionRequiredForPileSoil = "3.6.6";

        public MainWindow MainWindow;
        private bool safetyFactorIsOn;
        private bool flsResultReadingInProgress;
        private bool ulsMemberResultReadingInProgress;
        private bool ulsPunchResultReadingInProgress;
        private string uploadedFileName;
        private FilterAnalysisState filterAnalysisState;

        internal const string InvalidSesamInsightUploadArgumentsMessage = "Unsupported structure or workspace type!";
        private OneComputePlatformClientAuthenticatorNativeAutoRefresh sesamInsightUploaderOneComputePlatformClientAuthenticatorNativeAutoRefresh;

        private List<PropertyInfo> propertyInfos;

        internal bool JobInCloud { get; set; }

        /// <summary>
        /// Always applies the process-wide network and thread-pool settings. It then fills each
        /// environment list only while no environment of that kind is selected, so a repeated call
        /// keeps the current choices.
        /// </summary>
        private void InitializeCloudComputeEnvironments()
        {
            ConfigureServicePointManagerAndThreadPool();

            if (CurrentCloudComputeEnvironment == null)
            {
                CurrentCloudComputeEnvironment = new CloudComputeEnvironmentSettings(OneComputeProductionEnvironment);
                CloudComputeEnvironments =
                [
                    new CloudComputeEnvironmentSettings(OneComputeTestEnvironment),
                    new CloudComputeEnvironmentSettings(OneComputeDevelopmentEnvironment),
                    new CloudComputeEnvironmentSettings(OneComputeProductionEnvironment),
                ];

                CurrentCloudComputeEnvironment = CloudComputeEnvironments
                    .First(x => x.EnvironmentName == OneComputeProductionEnvironment);
            }

            // Same pattern as the cloud block above: three insight environments are created and
            // production is selected from the list.
            if (CurrentSesamInsightEnvironment == null)
            {

                SesamInsightEnvironments =
                [
                    new SesamInsightEnvironmentSettings(SesamInsightDevelopmentEnvironment),
                    new SesamInsightEnvironmentSettings(SesamInsightStagingEnvironment),
                    new SesamInsightEnvironmentSettings(SesamInsightProductionEnvironment),
                ];

                CurrentSesamInsightEnvironment = SesamInsightEnvironments
                    .First(x => x.EnvironmentName == SesamInsightProductionEnvironment);
            }
        }

        /// <summary>
        /// These settings are static and affect every connection and pool thread in the process,
        /// not only the cloud client. SetMinThreads(128, 16) lets the pool start up to 128 worker
        /// and 16 I/O-completion threads on demand before its slower thread-injection throttling
        /// begins.
        /// </summary>
        private static void ConfigureServicePointManagerAndThreadPool()
        {
            ThreadPool.SetMinThreads(128, 16);

            // Allows up to 256 concurrent connections per endpoint. Disabling Expect100Continue
            // sends request bodies without waiting for a 100-Continue reply, and disabling Nagle
            // sends small packets at once instead of buffering them.
            System.Net.ServicePointManager.DefaultConnectionLimit = 256;
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.UseNagleAlgorithm = false;
        }

        public bool KeepLocalFiles
        {
            get => keepLocalFiles;
            // The change notification is raised before the value is pushed into windComputeClient;
            // when no client exists yet, only the field is updated.
            set
            {
                keepLocalFiles = value;
                OnPropertyChanged(() => KeepLocalFiles);

                if (windComputeClient != null)
                {
                    windComputeClient.KeepLocalFiles = keepLocalFiles;
                }
            }
        }

        public ObservableCollection<ICloudComputeEnvironmentSettings> CloudComputeEnvironments { get; private set; }

        public ICloudComputeEnvironmentSettings CurrentCloudComputeEnvironment
        {
            get => currentCloudComputeEnvironment;
            // A null value is ignored. A value whose EnvironmentName matches the current one by Is
            // also returns early, so reselecting the same environment does not log the user out.
            set
            {
                if (value == null) return;
                if (currentCloudComputeEnvironment?.EnvironmentName.Is(value.EnvironmentName) == true) return;

                // The logout runs while the old environment is still stored in the field, before
                // it is replaced.
                LogOutFromCloudComputeInternal(false);

                currentCloudComputeEnvironment = value;
                OnPropertyChanged(nameof(CurrentCloudComputeEnvironment));
            }
        }

        public ObservableCollection<ISesamInsightEnvironmentSettings> SesamInsightEnvironments { get; private set; }

        public ISesamInsightEnvironmentSettings CurrentSesamInsightEnvironment
        {
            get => currentSesamInsightEnvironment;
            // Uses the same null and same-name guards as the cloud environment, but switching the
            // insight environment does not log out.
            set
            {
                if (value == null) return;
                if (currentSesamInsightEnvironment?.EnvironmentName.Is(value.EnvironmentName) == true) return;

                currentSesamInsightEnvironment = value;
                OnPropertyChanged(nameof(CurrentSesamInsightEnvironment));
            }
        }

        /// <summary>
        /// True while TasksInExecution holds any entry;
        /// CanRunSelectedWindWaveCombinationsInOneCompute uses the same test to block a second
        /// start.
        /// </summary>
        public bool IsProcessing => TasksInExecution.Any();

        public ICommand RunSelectedWindWaveCombinationsInOneComputeCommand { get; private set; }

        /// <summary>
        /// The tooltip is first reset to the default text, and each failing check overwrites it
        /// before returning false. Checks run in order: any ongoing task, workflow-specific checks,
        /// then the count of selected combinations. Example: fixed workflow, only ShallRunSestra
        /// set, WorkflowType IntegratedDirectResults, and no selected combination has a direct
        /// result file gives false with the "integrated workflow type" tooltip.
        /// </summary>
        internal bool CanRunSelectedWindWaveCombinationsInOneCompute()
        {
            StartProcessingButtonToolTipText = "Runs all selected wave/wind combinations.";

            if (TasksInExecution.Any())
            {
                StartProcessingButtonToolTipText = "One or more analyses are ongoing.";
                return false;
            }

            if (FixedWorkflowOn)
            {
                if (!ShallRunWajac && !ShallRunMerger && !ShallRunSestra && !ShallRunPostProcessing)
                {
                    StartProcessingButtonToolTipText = "Please select one or more analysis step(s).";
                    return false;
                }

                switch (Model.ProjectSettings.WorkflowType)
                {
                    case WorkflowType.Undefined:
                        // Returns false without setting a message, so the tooltip keeps the
                        // default "Runs all selected…" text.
                        if (string.IsNullOrEmpty(Model.ProjectSettings?.StructureFile)) return false;
                        break;
                    // Returns true immediately once post-processing is selected, skipping the
                    // splice check and the selected-combination count below.
                    case WorkflowType.SuperelementSequential:
                        if (!ShallRunPostProcessing)
                        {
                            StartProcessingButtonToolTipText = "Please select the Post Processing analysis step.";
                            return false;
                        }

                        return true;
                    case WorkflowType.IntegratedDirectResults:
                        if (NoWaveWindCombinationsContainsADirectResultFile())
                        {
                            StartProcessingButtonToolTipText = "Please select the integrated workflow type.";
                            return false;
                        }

                        break;
                }

                // Splice readiness is checked only when the splice step is requested, and for any
                // workflow type that reached this point.
                if (ShallRunSplice && !CanRunSplice())
                {
                    StartProcessingButtonToolTipText = "Not all pile/soil files are in place.";
                    return false;
                }
            }
            else
            {
                if (!AnyFloatingAnalysisStepsSelected())
                {
                    StartProcessingButtonToolTipText = "Please select one or more analysis step(s).";
                    return false;
                }
            }

            // Reached by floating workflows and by fixed workflows other than
            // SuperelementSequential; at least one selected combination is required.
            if (NumberOfSelectedWindWaveCombinations > 0)
                return true;

            StartProcessingButtonToolTipText = "Please select one or more combinations.";
            return false;
        }
        /// <summary>
        /// All returns true on an empty selection, so with nothing selected this reports that no
        /// direct result file is present.
        /// </summary>
        internal bool NoWaveWindCombinationsContainsADirectResultFile()
        {
            return SelectedWaveWindCombinations.All(x => x.HasNoDirectResultInputFile());
        }

        /// <summary>
        /// Returns false whenever the floating workflow is off. With response reconstruction plus
        /// Morison loads, only setup, solve, stru or reconstruction count, and the snapshots step
        /// alone is not enough. With plain response reconstruction, only the reconstruction step
        /// counts. Otherwise any of the six listed steps does. Example: reconstruction on, Morison
        /// off, and only ShallRunFloatingWasimSetup set returns false.
        /// </summary>
        private bool AnyFloatingAnalysisStepsSelected()
        {
            if (!FloatingWorkflowOn) return false;
            if (Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true &&
                Model?.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads == true)
            {

                return ShallRunFloatingWasimSetup ||
                       ShallRunFloatingWasimSolve ||
                       ShallRunFloatingWasimStru ||
                       ShallRunResponseReconstruction;
            }
            if (Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true)
            {
                return ShallRunResponseReconstruction;
            }

            return ShallRunFloatingWasimSetup ||
                   ShallRunFloatingWasimSolve ||
                   ShallRunFloatingWasimSnapshots ||
                   ShallRunFloatingWasimStru ||
                   ShallRunSestra ||
                   ShallRunPostProcessing;
        }


        private async void RunSelectedWindWaveCombinationsInOneComputeAsync()
        {
            // The flag is set before any check, so it stays true even when a check below stops the
            // run.
            Model.General.ShallRunInCloud = true;
            ClearProgressInfoOfSelectedWaveWindCombinations();

            // Either guard returning true ends the command before the cleanup and download prompt
            // or any input-file update.
            if (DoNotStartSpatialConversionIfConvertPrescribedSupports(SuperelementFormatType.None) ||
                DoNotStartSuperelementConversionWhenMultipleLoadingPoints(SuperelementFormatType.None))
            {
                return;
            }

            // The && chain short-circuits left to right. The cleanup and download confirmation
            // comes first, so cancelling it skips the internal-modes check, the input-file update
            // and the wave-spectrum check.
            if (IsCloudCleanupAndDownloadSet() &&
                CheckRunSuperelementInternalModes() && 
                FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(this, true, SuperelementFormatType.None, null) && 
                CheckWaveSpectrum())
            {
                await RunSelectedAnalysesInOneComputeAsync(false, SuperelementFormatType.None);
            }
        }

        public ICommand RunSuperelementJobsInCloudCommand{get;private set;}

        /// <summary>
        /// The superelement variant of the interactive command. It passes the chosen format to both
        /// guards, uses a different CheckAndUpdateAllInputFiles argument set, and starts the run
        /// with isSuperelementAnalysis true.
        /// </summary>
        private async Task RunSuperelementJobsInOneComputeAsync(SuperelementFormatType superelementFormatType)
        {
            Model.General.ShallRunInCloud = true; 
            ClearProgressInfoOfSelectedWaveWindCombinations();
            if (DoNotStartSpatialConversionIfConvertPrescribedSupports(superelementFormatType) ||
                DoNotStartSuperelementConversionWhenMultipleLoadingPoints(superelementFormatType))
            {
                return;
            }

            if (IsCloudCleanupAndDownloadSet() &&
                CheckRunSuperelementInternalModes() &&
                FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(this, true, superelementFormatType, true, false) && 
                CheckWaveSpectrum())
            {
                await RunSelectedAnalysesInOneComputeAsync(true, superelementFormatType);
            }
        }

        /// <summary>
        /// Unlike the interactive command, this path does not clear progress info and runs none of
        /// the superelement guards, the confirmation, the internal-modes check or the wave-spectrum
        /// check. Only the input-file update gates the run.
        /// </summary>
        public async Task RunSelectedWindWaveCombinationsInOneComputeFromCommandLineAsync()
        {
            Model.General.ShallRunInCloud = true;

           if (FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(this, false, SuperelementFormatType.None, true, false))
            {
                await RunSelectedAnalysesInOneComputeAsync(false, SuperelementFormatType.None);
            }
        }

        /// <summary>
        /// Reuses the interactive superelement path, so all of its checks apply; the confirmation
        /// dialog is skipped only when IsDosMode is true.
        /// </summary>
        public async Task RunSuperelementJobsInOneComputeFromCommandLineAsync(SuperelementFormatType superelementFormatType)
        {
            await RunSuperelementJobsInOneComputeAsync(superelementFormatType);
        }

        /// <summary>
        /// Builds one warning text from two conditions: every cloud cleanup option is selected, or
        /// no cloud download option is selected. When both hold, the two messages are separated by
        /// a blank line. An empty text means no warning and returns true with no dialog.
        /// </summary>
        private bool IsCloudCleanupAndDownloadSet()
        {
            if (IsDosMode) return true;

            var checkResultText = string.Empty;

            if (CleanUpConfigurationViewModel.IsAllSelected(CleanUpLocation.Cloud))
            {
                checkResultText += "The Cleanup Folder Settings specify that no output " +
                                   Environment.NewLine + "is to be saved in the cloud after the run is completed.";
            }

            if (!CloudDownloadConfigurationViewModel.IsAnySelected())
            {
                if (!string.IsNullOrEmpty(checkResultText))
                {
                    checkResultText += Environment.NewLine + Environment.NewLine;
                }

                checkResultText += "The Cloud File Download Settings specify that nothing " +
                                   Environment.NewLine + "is to be downloaded from the cloud after the run is completed.";
            }

            if (!string.IsNullOrEmpty(checkResultText))
            {
                checkResultText += Environment.NewLine + Environment.NewLine + "Do you want to continue?";
            }
            
            if (string.IsNullOrEmpty(checkResultText))
                return true;


            // The dialog is modal, and only OK continues; Cancel or any other close leaves Result
            // other than OK, so the run is not started.
            var messageWindow = new MessageWindow.MessageWindow(checkResultText,
                "Cloud run warnings", MessageBoxButton.OKCancel, Settings.Default.WindowScaleFactor, 60);
            messageWindow.ShowDialog();

            return messageWindow.Result == MessageBoxResult.OK;
        }

        /// <summary>
        /// Any exception, including one wrapped by the .Result call below, is logged and swallowed.
        /// Callers therefore always see a completed task, and the property notification at the end
        /// is raised only when the run returns normally.
        /// </summary>
        public async Task RunSelectedAnalysesInOneComputeAsync(bool isSuperelementAnalysis, SuperelementFormatType superelementFormatType)
        {
            try
            {
                var necessaryFiles = new List<string>
                    {
                        "WAJAC.INP",
                        "SESTRA_STATIC.INP",
                        "SESTRA_DYNAMICTIMEINTEGRATION.INP",
                        "SESTRA_DYNAMICMODALSUPERPOSITION.INP",
                        "SESTRA_SUPERELEMENT.INP",
                        "Framework_const.jnl",
                        "gensod.inp",
                        "splice.inp",
                        "SESTRA_SPATIALCONVERGENCE.INP",
                        "SESTRA_SPECTRALCONVERGENCE.INP"
                    };

                        // Adds the post-processing journal names that are not already listed,
                        // compared case-insensitively, so no name appears twice in different
                        // casing.
                        necessaryFiles.AddRange(
                            FrameworkInputFile.GetPostProcessingConstJournalFileNames(Model.ProjectSettings)
                                .Except(necessaryFiles, StringComparer.OrdinalIgnoreCase));

                        // Renames files in the project folder so their casing matches the names
                        // listed here, before the required-file lookup runs.
                        FileUtils.RenameRequiredFilesToCorrectCase(
                            Directory.GetFiles(ProjectFolderPath).ToList(), necessaryFiles);
                        // The lookup runs on a pool thread, and .Result blocks that pool thread
                        // rather than the UI thread. It returns the required files that exist and
                        // the ones that are missing.
                        var (necessaryFilesExisting, necessaryFilesMissing) = await Task.Run(() =>
                            CopyWorkspaceFilesToClipboard.ListOfNecessaryFilesForFixedOwtAsync(ProjectFolderPath, SetupFileName,
                                Model,
                                copyAllFiles: false, ShallRunMerger, isSuperelementAnalysis)
                            .Result);

                if (necessaryFilesMissing.Count > 0)
                {
                    // Each missing file overwrites ActualStatus, so only the last missing name
                    // stays visible, and the method returns without contacting the cloud.
                    foreach (var missingFile in necessaryFilesMissing)
                    {
                        ActualStatus = "Missing file: " + missingFile + ". Cloud computing not started";
                    }

                    return;
                }

                // Only the files found to exist are gathered and handed to
                // RunAllInOneComputeAsync, with the superelement flag and format passed through
                // unchanged.
                var collectedFiles = await GetListOfWorkspaceFilesAsync(ProjectFolderPath, necessaryFilesExisting);
                await RunAllInOneComputeAsync(collectedFiles, isSuperelementAnalysis, superelementFormatType);
                
                OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in: RunSelectedAnalysesInOneComputeAsync ", ex);
            }
        }
    }
}
