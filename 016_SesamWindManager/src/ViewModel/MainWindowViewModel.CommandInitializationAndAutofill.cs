/*
 * Creates every command the main window binds to and implements the checks and file scans behind
 * autofilling interface displacement and wind files. Each command pairs an execute method with a
 * can-execute predicate: synchronous handlers go into DelegateCommand and Task-returning ones into
 * AsyncCommand, and some lambdas cast the untyped command parameter first. Both autofill
 * predicates return false while the shared autofillInterfaceFilesIsOngoing flag is set. Otherwise
 * they require an existing project folder and the matching analysis control mode. Both autofill
 * commands call one shared AutofillFilesAsync with a different FileType. The helpers search the
 * coupled analysis output folder recursively by file extension and pair each match's folder, cut
 * to start at "_Input", with its bare file name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using MELVENIX.One.Licensing.Thales.Component;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using MELVENIX.Sesam.Wind.Helpers.Windows.Collection;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.StructureCompute;
using MELVENIX.Sesam.Wind.Workflow;
using OBBEBEX.One.Geometry;
using OBBEBEX.Belvara.ValviVex;
using SesamWindManager.Mvvm;
using MessageBox = System.Windows.MessageBox;
using MessageBoxOptions = System.Windows.MessageBoxOptions;
using Binding = System.Windows.Data.Binding;
using Point = System.Windows.Point;
using OBBEBEX.One.Compute.Core;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Assigns every command property in one pass, so it must run before any binding reads
        /// these properties; until then they hold null and the bound controls have no command. The
        /// logging at the end runs only after all assignments succeed.
        /// </summary>
        private void InitializeDelegateCommands()
        {
            AdvancedSelectionCommand = new DelegateCommand(AdvancedSelection, CanDoAdvancedSelection);
            // AsyncCommand takes the Task-returning handlers, so the UI thread is not blocked
            // while authentication, autofill, zip conversion and report generation are awaited.
            AuthenticateForCloudComputeCommand = new AsyncCommand(AuthenticateForCloudComputeAsync, CanAuthenticateForCloudCompute);
            AutofillInterfaceDisplacementFilesCommand = new AsyncCommand(AutofillInterfaceDisplacementFilesAsync, CanAutofillInterfaceDisplacementFiles);
            AutofillWindFilesCommand = new AsyncCommand(AutofillWindFilesAsync, CanAutofillWindFiles);
            // The three autofill-by-name commands get no can-execute predicate, and each lambda
            // casts the raw command parameter to CoupledAnalysisType. A parameter of another type
            // makes that cast throw when the command runs, not when it is bound.
            AutofillFileNameAndFolderBasedOnFolderNameCommand = new AsyncCommand(
                async param => await AutofillFileNameAndFolderBasedOnFolderNameAsync((SesamWindModel.CoupledAnalysisType)param));

            AutofillFileNameAndFolderBasedOnFileNameCommand = new AsyncCommand(
                async param => await AutofillFileNameAndFolderBasedOnFileNameAsync((SesamWindModel.CoupledAnalysisType)param));

            AutofillFileNameCommand = new AsyncCommand(
                async param => await AutofillFileNameAsync((SesamWindModel.CoupledAnalysisType)param));
            BrowseFileCommand = new DelegateCommand<string>(BrowseFile, CanBrowseFile);
            CancelExecutionsCommand = new DelegateCommand(CancelExecutions, CanCancelExecutions);
            CheckChangeOfInterfaceControlTypeCommand = new DelegateCommand<bool>(CheckChangeOfInterfaceControlType, CanCheckChangeOfInterfaceControlType);
            CleanUpFoldersCommand = new DelegateCommand(CleanUpFolders, CanCleanUpFolders);
            SendFeedBackCommand = new DelegateCommand(SendFeedBack, CanSendFeedback);
            ConfigureCleanUpFoldersCommand = new DelegateCommand(ConfigureCleanUpFolders, CanConfigureCleanUpFolders);
            ConfigureCloudDownloadFilesCommand = new DelegateCommand(ConfigureCloudDownloadFiles, CanConfigureCloudDownloadFiles);
            ConfigureDeleteFilesCommand = new DelegateCommand(ConfigureDeleteFiles, CanConfigureDeleteFiles);
            // The connect and sync commands share the predicate CanSyncWithCloud but run different
            // tasks: SyncWithOngoingJobAsync here, and DownloadFinishedWorkspaceInternalAsync for
            // SyncWithCloudCommand.
            ConnectWithCloudJobCommand = new AsyncCommand(SyncWithOngoingJobAsync, CanSyncWithCloud);
            ConvertBHawCToWindCommand = new DelegateCommand(ConvertBHawCToWind, CanConvertBHawCToWind);
            ConvertBladedDataFilesCommand = new DelegateCommand(ConvertBladedDataFiles, CanConvertBladedDataFiles);
            ConvertInterfaceDisplacementFilesToZipCommand = new AsyncCommand(ConvertInterfaceDisplacementFilesToZipAsync, CanConvertInterfaceDisplacementFilesToZip);
            ConvertInterfaceLoadFilesToZipCommand = new AsyncCommand(ConvertInterfaceLoadFilesToZipAsync, CanConvertInterfaceLoadFilesToZip);
            ConvertSeismicAccelerationFilesToZipCommand = new AsyncCommand(ConvertSeismicAccelerationFilesToZipAsync, CanConvertSeismicAccelerationFilesToZip);
            ConvertSeismicDisplacementFilesToZipCommand = new AsyncCommand(ConvertSeismicDisplacementFilesToZipAsync, CanConvertSeismicDisplacementFilesToZip);
            ConvertVTSToWindCommand = new DelegateCommand(ConvertVTSToWind, CanConvertVTSToWind);
            ConvertHawCToInterfaceFileCommand = new DelegateCommand(ConvertHawCToInterfaceFile, CanConvertHawCToInterfaceFile);
            ConvertSwimToAccumulationInputCommand = new DelegateCommand(ConvertSwimModelToAccumulationJson, CanConvertToAccumulationJson);
            CopyWorkspaceToClipboardCommand = new AsyncCommand(CopyFilesToClipboardAsync, CanCopyWorkspaceToClipboard);
            CreateNewProjectCommand = new DelegateCommand(CreateNewProject, CanCreateNewProject);
            EditSpliceTextFileCommand = new DelegateCommand<string>(EditTextFile, CanEditSpliceTextFile);
            EditTextFileCommand = new DelegateCommand<string>(EditTextFile, CanEditTextFile);
            OpenFolderCommand = new DelegateCommand<string>(OpenFolder, CanOpenFolderCommand);
            BrowseFolderCommand = new DelegateCommand<Tuple<string, string>>(BrowseFolder, CanBrowseFolderCommand);
            ReadResponseDatabaseJsonAndUpdateLoadConditionFieldsCommand = new DelegateCommand(ReadResponseDatabaseJsonAndUpdateLoadConditionFields, CanRunReadResponseDatabaseJsonAndUpdateLoadConditionFieldsCommand);
            ReadWadam1FemAndUpdateDepthFieldCommand = new DelegateCommand(ReadWadam1FemAndUpdateDepthField, CanReadWadam1FemAndUpdateDepthFieldCommand);
            ExitProgramCommand = new DelegateCommand(ExitProgram, CanExitProgram);
            ExploreCurrentWorkspaceCommand = new DelegateCommand(ExploreCurrentWorkspace, CanExploreCurrentWorkspace);
            XtractCommand = new DelegateCommand(RunXtract, CanRunXtract);
            FrameworkCommand = new DelegateCommand(RunFramework, CanRunFramework);
            MlgAndLisFilesCommand = new DelegateCommand(RunMlgAndLisFilesCommand, CanRunMlgAndLisFilesCommand);
            InpAndJnlAndJsonFilesCommand = new DelegateCommand(RunInpAndJnlAndJsonFilesCommand, CanRunInpAndJnlAndJsonFilesCommand);
            GenerateFixedFlsResultsReportCommand = new AsyncCommand(GenerateFixedFlsResultsReportAsync, CanGenerateFixedFlsResultsReport);
            GenerateFixedUlsMemberCheckReportCommand = new AsyncCommand(GenerateUlsMemberCheckReportAsync, CanGenerateUlsMemberCheckReport);
            GenerateFixedUlsPunchCheckResultsReportCommand = new AsyncCommand(GenerateFixedUlsPunchCheckReportAsync, CanGenerateFixedUlsPunchCheckReport);
            GenerateFloatingFlsResultsReportCommand = new AsyncCommand(GenerateFloatingFlsResultsReportAsync, CanGenerateFloatingFlsResultsReport);
            GenerateWorkspaceIdentifierCommand = new DelegateCommand<string>(GenerateWorkspaceIdentifier, CanGenerateWorkspaceIdentifier);
            HideTopWarningMessageBarCommand = new DelegateCommand(HideTopWarningMessageBar, CanHideTopWarningMessageBar);
            // Both import commands are built without a predicate, unlike most commands here.
            ImportBladedPjFileCommand = new DelegateCommand<string>(ImportBladedPjFile);
            ImportFileCommand = new DelegateCommand<string>(ImportFile);
            LogOnWithOneIdentityCommand = new DelegateCommand(LogOnWithOneIdentity, CanLogOnWithOneIdentity);
            // Log-out reuses the authentication check as its predicate, so its availability
            // follows IsAuthenticatedForCloudCompute.
            LogOutFromCloudComputeCommand = new DelegateCommand(LogOutFromCloudCompute, IsAuthenticatedForCloudCompute);
            OpenCoupledAnalysisOutputFolderCommand = new DelegateCommand(OpenCoupledAnalysisOutputFolder, CanOpenCoupledAnalysisOutputFolder);
            OpenProjectFolderCommand = new DelegateCommand(OpenProjectFile, CanOpenProjectFile);
            OpenRecentProjectCommand = new DelegateCommand(OpenRecentProject, CanOpenRecentProject);
            // The three upload commands call one method and differ only in the fixed arguments:
            // Fixed with FLS, Fixed with ULS, and Floating with FLS. Each has its own predicate.
            UploadFlsToSesamInsightCommand = new DelegateCommand(() => OpenUploaderToSesamInsight(SesamWindModel.StructureType.Fixed, SesamWindModel.WorkspaceType.FLS), CanUploadFlsResults);
            UploadUlsToSesamInsightCommand = new DelegateCommand(() => OpenUploaderToSesamInsight(SesamWindModel.StructureType.Fixed, SesamWindModel.WorkspaceType.ULS), CanUploadUlsResults);
            UploadFloatingFlsToSesamInsightCommand = new DelegateCommand(() => OpenUploaderToSesamInsight(SesamWindModel.StructureType.Floating, SesamWindModel.WorkspaceType.FLS), CanUploadFloatingFlsResults);
            OpenWaveWindCombinationFolderCommand = new DelegateCommand(OpenWaveWindCombinationFolder, CanOpenWaveWindCombinationFolder);
            PasteFromClipboardToWaveWindCombinationGridCommand = new DelegateCommand(PasteFromClipboardToWaveWindCombinationGrid, CanPasteFromClipboardToWaveWindCombinationGrid);
            ResetFilterAnalysisStateCommand = new DelegateCommand<bool>(ResetFilterAnalysisState, CanResetFilterAnalysisState);
            RunBHawCSpectralConvergenceCommand = new DelegateCommand(RunBHawCSpectralConvergence, CanRunBHawCSpectralConvergence);
            RunPrecomputeUnitResponseCommand = new DelegateCommand(RunPrecomputeUnitResponse, CanRunPrecomputeUnitResponse);
            RunPrecomputeUnitResponseInCloudCommand = new AsyncCommand(RunPrecomputeUnitResponseInCloud, CanRunPrecomputeUnitResponseInCloud);
            // The local run command and the OneCompute run command on the next line are both gated
            // by CanRunSelectedWindWaveCombinationsInOneCompute.
            RunSelectedWindWaveCombinationsCommand = new AsyncCommand(RunSelectedWindWaveCombinationsAsync, CanRunSelectedWindWaveCombinationsInOneCompute);
            RunSelectedWindWaveCombinationsInOneComputeCommand = new DelegateCommand(RunSelectedWindWaveCombinationsInOneComputeAsync, CanRunSelectedWindWaveCombinationsInOneCompute);
            RunSpliceCommand = new DelegateCommand(RunSplice, CanRunSplice);
            RunSuperelementJobsCommand = new DelegateCommand<SuperelementFormatType>(RunSuperelementJobs, CanRunSuperelementJobs);
            // Both the execute lambda and the predicate cast the parameter to
            // SuperelementFormatType. The cloud variant therefore uses the same availability rule,
            // CanRunSuperelementJobs, as the local command above.
            RunSuperelementJobsInCloudCommand = new AsyncCommand(
                async param => await RunSuperelementJobsInOneComputeAsync((SuperelementFormatType)param),
                param => CanRunSuperelementJobs((SuperelementFormatType)param));
            SaveFloatingFlsResultsReportCommand = new DelegateCommand(AskUserAndSaveFloatingFlsResultsReport, CanSaveFloatingFlsResultsReport);
            SaveReportCommand = new DelegateCommand<string>(ShowSaveReportDialog, CanShowSaveReportDialog);
            SaveSetUpFileCommand = new DelegateCommand<bool>(SaveSetUpFile, CanSaveSetUpFile);
            SelectBladedInputFileCommand = new DelegateCommand(SelectBladedInputFile, CanSelectBladedInputFile);
            SelectFileCommand = new DelegateCommand<string>(SelectFile, CanSelectFile);
            SelectFolderCommand = new DelegateCommand<SesamWindModel.CoupledAnalysisType>(SelectFolder, CanSelectFolder);
            SelectInterfaceDisplacementFileCommand = new DelegateCommand(SelectInterfaceDisplacementFile, CanSelectInterfaceDisplacementFile);
            SelectResultsInputFileCommand = new DelegateCommand(SelectResultsInputFile, CanSelectResultsInputFile);
            SelectSeismicFileCommand = new DelegateCommand<bool>(SelectSeismicFile, CanSelectSeismicFile);
            SelectWindFileCommand = new DelegateCommand(SelectWindFile, CanSelectWindFile);
            SelectWithInterfaceDisplacementFileCommand = new DelegateCommand(SelectWithInterfaceDisplacementFile, CanSelectWithInterfaceDisplacementFile);
            SelectWithInterfaceLoadFileCommand = new DelegateCommand(SelectWithInterfaceLoadFile, CanSelectWithInterfaceLoadFile);
            SelectWithoutInterfaceDisplacementFileCommand = new DelegateCommand(SelectWithoutInterfaceDisplacementFile, CanSelectWithoutInterfaceDisplacementFile);
            SelectWithoutInterfaceLoadFileCommand = new DelegateCommand(SelectWithoutInterfaceLoadFile, CanSelectWithoutInterfaceLoadFile);
            SelectWorkspaceTypeCommand = new DelegateCommand(SelectWorkspaceType, CanSelectWorkspaceType);
            SesamToBladedCommand = new DelegateCommand(SesamToBladed, CanSesamToBladed);
            SetDefaultWorkspaceFolderCommand = new DelegateCommand(SetDefaultWorkspaceFolder, CanSetDefaultWorkspaceFolder);
            SetWaveWindDataGridSelectionModeToCellCommand = new DelegateCommand(SetWaveWindDataGridSelectionModeToCell, CanSetWaveWindDataGridSelectionModeToCell);
            SetWaveWindDataGridSelectionModeToRowCommand = new DelegateCommand(SetWaveWindDataGridSelectionModeToRow, CanSetWaveWindDataGridSelectionModeToRow);
            ShowAboutWindowCommand = new DelegateCommand(ShowAboutWindow, CanShowAboutWindow);
            ShowDetailedDamageWindowCommand = new DelegateCommand(ShowDetailedDamageWindow, CanShowDetailedDamageWindow);
            ShowDetailedFloatingFlsDamageResultsCommand = new DelegateCommand(ShowDetailedFloatingFlsDamageResults, CanShowDetailedFloatingFlsDamageResults);
            ShowDetailedUlsMemberWindowCommand = new DelegateCommand(ShowDetailedUlsMemberWindow, CanShowDetailedUlsMemberWindow);
            ShowDetailedUlsPunchWindowCommand = new DelegateCommand(ShowDetailedUlsPunchWindow, CanShowDetailedUlsPunchWindow);
            ShowUserManualCommand = new DelegateCommand(ShowUserManual, CanShowUserManual);
            SyncWithCloudCommand = new AsyncCommand(DownloadFinishedWorkspaceInternalAsync, CanSyncWithCloud);
            UndoDeleteWaveWindCombinationsCommand = new DelegateCommand(UndoDeleteWaveWindCombinations, CanUndoDeleteWaveWindCombinations);
            UpdatePileSoilGuiTextAndColorCommand = new DelegateCommand(UpdatePileSoilGuiTextAndColor, CanUpdatePileSoilGuiTextAndColor);
            UpdateRampUpTimeGuiTextAndColorCommand = new DelegateCommand(UpdateRampUpTimeGuiTextAndColor, CanUpdateRampUpTimeGuiTextAndColor);
            UpdateCellVisibilityCommand = new AsyncCommand(UpdateCellVisibilityInfoInLoadCasesAsync, CanUpdateCellVisibilityInfoInLoadCases);
            UseDefaultFrameworkJnlFileCommand = new DelegateCommand<FrameworkFileInfo>(UseDefaultFrameworkJnlFile, CanUseDefaultFrameworkJnlFile);
            UseDefaultSesamCoreJnlFileCommand = new DelegateCommand<FrameworkFileInfo>(UseDefaultSesamCoreJnlFile, CanUseDefaultSesamCoreJnlFile);
            UseDefaultSestraDynamicFileCommand = new DelegateCommand(UseDefaultSestraDynamicFile, CanUseDefaultSestraDynamicFile);
            UseDefaultSestraDynamicModalFileCommand = new DelegateCommand(UseDefaultSestraDynamicModalFile, CanUseDefaultSestraDynamicModalFile);
            UseDefaultSestraSpatialConvergenceFileCommand = new DelegateCommand(UseDefaultSestraSpatialConvergenceFile, CanUseDefaultSestraSpatialConvergenceFile);
            UseDefaultSestraSpectralConvergenceFileCommand = new DelegateCommand(UseDefaultSestraSpectralConvergenceFile, CanUseDefaultSestraSpectralConvergenceFile);
            UseDefaultSestraStaticFileCommand = new DelegateCommand(UseDefaultSestraStaticFile, CanUseDefaultSestraStaticFile);
            UseDefaultSestraSuperElementFileCommand = new DelegateCommand(UseDefaultSestraSuperElementFile, CanUseDefaultSestraSuperElementFile);
            // These three "use default" commands pass a predicate that returns true for any
            // parameter, so they are always available.
            UseDefaultWajacInpFileCommand = new DelegateCommand<WajacWaveSpecification>(UseDefaultWajacInpFile, _ => true);
            UseDefaultWasimInpFileCommand = new DelegateCommand<string>(UseDefaultWasimInpFile, _ => true);
            UseDefaultInputFileCommand = new DelegateCommand<string>(UseDefaultInputFile, _ => true);
            ViewInformationCommand = new DelegateCommand<string>(ViewInformation, CanViewInformation);
            ViewLogCommand = new DelegateCommand(ViewLog, CanViewLog);
            CheckForUpdatesCommand = new DelegateCommand(CheckForUpdates, CanCheckForUpdates);
            ViewStructuralModelInXtractCommand = new DelegateCommand(ViewStructuralModelInXtract, CanRunViewStructuralModelInXtractCommand);
            if (Log.IsDebugEnabled)
            {
                Log.Debug("Initialized Commands");
            }
        }

#region Delegate Commands

        public ICommand AdvancedSelectionCommand { get; private set; }

        /// <summary>
        /// Returns false both when the collection has not been created yet (null) and when it is
        /// empty. Any() stops at the first element instead of counting them all.
        /// </summary>
        internal bool CanDoAdvancedSelection()
        {
            return WaveWindCombinations != null && WaveWindCombinations.Any();
        }

        private void AdvancedSelection()
        {
            // The lock on modelUpdateLock is held while the view model reads WaveWindCombinations
            // and ProjectSettings and the window is created. Show returns without waiting for the
            // window to close, so the lock does not cover what the user later does in that window.
            lock (modelUpdateLock)
            {
                var advancedSelectionWindow = new View.AdvancedSelectionWindow(new AdvancedSelectionViewModel(WaveWindCombinations, Model.ProjectSettings));
                advancedSelectionWindow.Show();
            }
        }

        public ICommand AutofillInterfaceDisplacementFilesCommand { get; private set; }

        /// <summary>
        /// Returns false while either autofill is running, because both autofill predicates read
        /// the same flag. This keeps a second scan from starting on top of the first.
        /// </summary>
        internal bool CanAutofillInterfaceDisplacementFiles()
        {
            if (autofillInterfaceFilesIsOngoing)
            {
                return false;
            }

            // Directory.Exists returns false for a null or missing path. Displacement autofill
            // also needs DisplacementControlledAnalysis, while wind autofill below needs
            // ForceControlledAnalysis instead.
            return Directory.Exists(ProjectFolderPath) && Model.ProjectSettings.DisplacementControlledAnalysis;
        }

        /// <summary>
        /// Delegates to the shared autofill routine and selects interface displacement files
        /// through FileType.InterfaceDisplacementFile.
        /// </summary>
        private async Task AutofillInterfaceDisplacementFilesAsync()
        {
            await AutofillFilesAsync(FileType.InterfaceDisplacementFile);
        }

        public ICommand AutofillWindFilesCommand { get; private set; }

        internal bool CanAutofillWindFiles()
        {
            if (autofillInterfaceFilesIsOngoing)
            {
                return false;
            }

            return Directory.Exists(ProjectFolderPath) && Model.ProjectSettings.ForceControlledAnalysis;
        }

        /// <summary>
        /// Returns a flat list of (folder, name) pairs, one per matching file, without grouping
        /// them. Because the source is a hash set, the order of the pairs is not defined.
        /// </summary>
        private ImmutableList<(string, string)> GetFilesGroupedByFolder(IEnumerable<string> allowedExtensions)
        {
            // The extensions are materialised once because the filter below tests every enumerated
            // file against them. A lazy sequence would otherwise be enumerated again for each
            // file.
            var extensions = allowedExtensions.ToList();
            return GetFilesBasedOnFileExtensions(extensions)
                .Select(f =>
                {
                    var folderPath = Path.GetDirectoryName(f);
                    // Example: for a file ...\Case1_Input\sub\a.bts, the folder is
                    // ...\Case1_Input\sub. The last "_Input" starts after "Case1", so Remove keeps
                    // "_Input\sub" and the pair is ("_Input\sub", "a"). If the folder path has no
                    // "_Input", LastIndexOf returns -1 and Remove throws
                    // ArgumentOutOfRangeException.
                    var startIndex = folderPath.LastIndexOf("_Input", StringComparison.Ordinal);
                    // The element names Folder and Value do not carry into the declared return
                    // type, so callers see Item1 and Item2.
                    return (Folder: folderPath.Remove(0, startIndex),
                            Value: Path.GetFileNameWithoutExtension(f));
                })
                .ToImmutableList();
        }


        /// <summary>
        /// Searches CoupledAnalysisOutputFolder and all of its subfolders, keeping files whose full
        /// path ends with one of the given extensions. If the folder does not exist, it returns an
        /// empty set instead of throwing.
        /// </summary>
        private ImmutableHashSet<string> GetFilesBasedOnFileExtensions(IEnumerable<string> allowedExtensions)
        {
            // The folder property is read once, so the existence check and the enumeration both
            // use the same path.
            var folder = CoupledAnalysisOutputFolder;
            // EndsWith with InvariantCulture is case-sensitive: ".bts" matches "run.bts" but not
            // "run.BTS". The test is a plain suffix match, so an extension given without a dot
            // also matches longer endings.
            return (Directory.Exists(folder)
                ? Directory.EnumerateFiles(folder, "*.*", SearchOption.AllDirectories)
                    .Where(file => allowedExtensions.Any(ext => file.EndsWith(ext, StringComparison.InvariantCulture)))
                : Enumerable.Empty<string>())
                .ToImmutableHashSet();
        }

        /// <summary>
        /// Wind autofill selects interface load files through FileType.InterfaceLoadsFile. Unlike
        /// the displacement variant, this method is internal, so other code in the assembly can
        /// call it directly without going through the command.
        /// </summary>
        internal async Task AutofillWindFilesAsync()
        {
            await AutofillFilesAsync(FileType.InterfaceLoadsFile);
        }
#endregion
    }
}
