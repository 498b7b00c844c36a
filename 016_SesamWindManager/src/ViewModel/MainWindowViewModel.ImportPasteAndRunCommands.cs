/*
 * Wires the main window's commands: each has a can-execute predicate that the bindings query and
 * an action that runs when the command fires. Clipboard pastes are split into rows and
 * tab-separated cells, and each cell is mapped by its column's property name onto a combination
 * object. Imports copy a picked file into the project folder first and update the model or raise
 * change notifications only once the copy succeeds. The run commands go through a chain of checks,
 * and any one of them can stop the start before the set-up file is saved, the project is claimed
 * and jobs are queued. ActualStatus is the shared channel for errors shown to the user, while
 * TasksInExecution, JobInCloud and ShallRunSplice carry run state between the commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.AppStarter;
using MELVENIX.Sesam.Wind.Helpers.AVM;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Windows.File;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.Workflow;
using GALDALOR.Sesam.Wind.ExecutionModel;
using SesamWindManager.Properties;
using SesamWindManager.Validation.Workspace;
using SesamWindModel;

namespace SesamWindManager.ViewModel;

/// <summary>
///     The main window view model.
/// </summary>
public partial class MainWindowViewModel : ScalableBaseViewModel
{
    #region Dialog boxes

    /// <summary>
    ///     Return true if there is not ongoing tasks or user want to close in spite of them.
    /// </summary>
    public bool CheckIfApplicationShallClose()
    {
        // Starts empty so that, with nothing running, the dialog shows only the closing question
        // added below.
        var message = string.Empty;
        // The difference between the two counters is the number of analyses still running; for
        // example 5 started and 3 completed gives a count of 2 and the plural wording.
        if (StartedExecutions != CompletedExecutions)
        {
            var count = StartedExecutions - CompletedExecutions;
            // A count of 1 uses the singular sentence instead of the formatted plural one.
            message = count > 1
                ? $"There are {count} ongoing analyses where you may lose{Environment.NewLine}the result by closing Sesam Wind Manager now."
                : "There is 1 ongoing analysis where you may lose" + Environment.NewLine +
                  "the result by closing Sesam Wind Manager now.";

            // The blank lines separate the loss warning, the cloud note and the final question
            // into paragraphs.
            message += Environment.NewLine;
            message += Environment.NewLine;
            message += "Ongoing analyses in the cloud will not be aborted.";
            message += Environment.NewLine;
            message += Environment.NewLine;
        }

        message += "Are you sure you want to close Sesam Wind Manager?";

        // The dialog is modal; only an OK result lets the application close, and any other result,
        // such as closing the window, keeps it open.
        var yesOrNo = new MessageWindow(message, caption: "Warning", scaleFactor: Settings.Default.WindowScaleFactor);
        yesOrNo.ShowDialog();
        return yesOrNo.Result == MessageBoxResult.OK;
    }

    #endregion

    #region Explore current workspace command
    /// <summary>
    ///     Gets the explore current workspace command.
    /// </summary>
    public ICommand ExploreCurrentWorkspaceCommand { get; private set; }

    /// <summary>
    ///     Can  explore current workspace
    /// </summary>
    internal bool CanExploreCurrentWorkspace()
    {
        // A null or missing project path makes Directory.Exists return false, so the command stays
        // disabled until a workspace folder exists on disk.
        return Directory.Exists(ProjectFolderPath);
    }

    /// <summary>
    ///     Explore current workspace
    /// </summary>
    public void ExploreCurrentWorkspace()
    {
        try
        {
            // The guard skips building the message string when debug logging is off.
            if (Log.IsDebugEnabled)
            {
                Log.Debug("Open the folder: " + ProjectFolderPath);
            }

            StartApplication.StartExplorer(ProjectFolderPath);
        }
        catch (Exception e)
        {
            // Failures are reported in the status bar, not rethrown; "null" is shown when no
            // project path is set, followed by the text returned from Log.Debug(e).
            ActualStatus = "Problems opening: '" + (ProjectFolderPath ?? "null") + "'. " + Log.Debug(e);
        }
    }
    #endregion

    #region Framework command

    public ICommand FrameworkCommand { get; set; }

    internal bool CanRunFramework()
    {
        // Both an installed Framework executable and at least one MOD file are needed; a null
        // dictionary makes the lifted comparison false.
        return !string.IsNullOrEmpty(InstalledVersions.GetExe("Framework")) &&
               AvailableFrameworkModFiles?.Count > 0;
    }

    /// <summary>
    ///     Runs the Framework latest MOD file
    /// </summary>
    private void RunFramework()
    {
        // If the MOD file collection is empty when this runs, Last throws, and the exception is
        // only logged below.
        try
        {
            // The latest is the MOD file written last among those of the selected combination.
            StartApplication.StartFramework(AvailableFrameworkModFiles.Values.OrderBy(f => File.GetLastWriteTimeUtc(f)).Last());
        }
        catch (Exception ex)
        {
            Log.Error($"Exception in {nameof(RunFramework)} ", ex);
        }
    }

    #endregion

    #region Mlg And Lis Files command

    public ICommand MlgAndLisFilesCommand { get; set; }

    internal bool CanRunMlgAndLisFilesCommand()
    {
        // A null list gives false through the lifted comparison, so the command is disabled.
        return AvailableMlgAndLisFilesWpfList?.Count > 0;
    }

    /// <summary>
    ///     Runs the  MLG/LIS files
    /// </summary>
    private void RunMlgAndLisFilesCommand()
    {
        // Every file in the dictionary is opened, each one through a separate viewer start.
        OpenFilesInTextViewer(AvailableMlgAndLisFiles.Values);
    }

    #endregion

    #region InpAndJnlAndJsonFiles Files command

    public ICommand InpAndJnlAndJsonFilesCommand { get; set; }

    internal bool CanRunInpAndJnlAndJsonFilesCommand()
    {
        return AvailableInpAndJnlAndJsonFilesWpfList?.Count > 0;
    }

    /// <summary>
    ///     Runs the Sesam  INP%JNL%Json  files
    /// </summary>
    private void RunInpAndJnlAndJsonFilesCommand()
    {
        OpenFilesInTextViewer(AvailableInpAndJnlAndJsonFiles.Values);
    }

    /// <summary>
    /// The loop sits inside one try, so an exception on one file stops the remaining files and is
    /// logged once.
    /// </summary>
    private static void OpenFilesInTextViewer(IEnumerable<string> files)
    {
        try
        {
            foreach (var file in files)
            {
                // The starter takes the folder and the file name separately, and it uses the text
                // editor set in the user settings.
                StartApplication.OpenTextFileViewer(Path.GetDirectoryName(file), Path.GetFileName(file), Settings.Default.TextEditor);
            }
        }
        catch (Exception ex)
        {
            Log.Error($"Exception in {nameof(OpenFilesInTextViewer)} ", ex);
        }
    }

    #endregion

    #region Read Results (Floating*) and details for 'win' and 'sts' files command

    /// <summary>
    ///     Gets the Generate Floating Fls Results Report Command
    /// </summary>
    public ICommand GenerateFloatingFlsResultsReportCommand { get; private set; }

    internal bool CanGenerateFloatingFlsResultsReport()
    {
        // Enabled as soon as at least one wave-wind combination is selected.
        return SelectedWaveWindCombinations.Any();
    }

    /// <summary>
    ///     Generate Fls Results and Report
    /// </summary>
    private async Task GenerateFloatingFlsResultsReportAsync()
    {
        // Timing starts before the try so that the finally block logs the elapsed time for failed
        // runs as well.
        Stopwatch sw = Stopwatch.StartNew();
        try
        {
            // The progress flag is raised before the await and cleared in finally, so the UI
            // always leaves its busy state, whatever the outcome.
            FlsResultReadingInProgress = true;
            await ValidateAndGenerateFloatingFlsResultsReport();
        }
        catch (Exception)
        {
            // Exception details are not surfaced here; the user sees only this generic status.
            ActualStatus = "Failed to generate the report!";
        }
        finally
        {
            FlsResultReadingInProgress = false;
            // Refreshing the view and raising these notifications makes the bindings re-read
            // result availability after every attempt, successful or not.
            FloatingFlsResultsView?.Refresh();
            OnPropertyChanged(() => HasAnyResults);
            OnPropertyChanged(() => HasAnyFlsResults);
            OnPropertyChanged(() => FloatingFlsResultsAvailable);

            // Invariant formatting keeps the logged elapsed time independent of the user's
            // culture.
            Log.Info(FormattableString.Invariant($"Generate floating results elapsed: {sw.Elapsed}"));
        }
    }
    #endregion

    #region Generate workspace identifier command

    public ICommand GenerateWorkspaceIdentifierCommand { get; private set; }

    internal bool CanGenerateWorkspaceIdentifier(string? type)
    {
        // Only requires a loaded model that has a combination.
        return Model?.WaveWindCombination != null;
    }

    private void GenerateWorkspaceIdentifier(string type)
    {
        var message =
            "Each workspace has a unique identifier (generated when the workspace is created) to allow identification of cloud jobs corresponding to the workspace." +
            Environment.NewLine + Environment.NewLine +
            "The unique identifier is, for example, used when listing cloud jobs relevant for (re)downloading files, reconnecting to an ongoing cloud job or" +
            Environment.NewLine +
            "re-running using results from a previous cloud job." + Environment.NewLine + Environment.NewLine +
            "When a workspace is copied, to be used as the basis for a different analysis, then the workspace identifier should be regenerated to avoid unrelated" +
            Environment.NewLine +
            "cloud jobs being incorrectly related to the workspace." + Environment.NewLine + Environment.NewLine +
            Environment.NewLine +
            "Select OK to create a new workspace identifier for this workspace.";

        // Choosing OK replaces the identifier with a fresh GUID string; any other result leaves
        // the existing identifier unchanged.
        var yesOrNo = new MessageWindow(message, caption: "Create New Workspace Identifier",
            scaleFactor: Settings.Default.WindowScaleFactor);
        yesOrNo.ShowDialog();
        if (yesOrNo.Result == MessageBoxResult.OK)
        {
            Model.WorkspaceId = Guid.NewGuid().ToString();
        }
    }
    #endregion

    #region Hide Top Warning Message Bar command

    public ICommand HideTopWarningMessageBarCommand { get; private set; }

    /// <summary>
    /// Always enabled; hiding the bar has no precondition.
    /// </summary>
    internal static bool CanHideTopWarningMessageBar()
    {
        return true;
    }

    private void HideTopWarningMessageBar()
    {
        // Only the visibility changes; the warning text itself is kept.
        ShowTopWarningBarText = Visibility.Collapsed;
    }
    #endregion

    #region Import file commands

    public ICommand ImportBladedPjFileCommand { get; private set; }

    /// <summary>
    /// The argument is a dialog filter in "description|mask" form, and an "All files" pair is
    /// appended to it; unlike ImportFile, the destination keeps the picked file's own name and no
    /// overwrite prompt is shown.
    /// </summary>
    private void ImportBladedPjFile(string destFileNameAndFileMask)
    {
        var openFileDialog = new System.Windows.Forms.OpenFileDialog
        {
            Filter = destFileNameAndFileMask + "|All files|*.*",
            InitialDirectory = Settings.Default.PileSoilFolderLocation,
            CheckFileExists = true
        };
        // Cancelling the dialog leaves the workspace and model untouched.
        if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        {
            return;
        }

        // The destination is built from the chosen file name, and the model is updated only after
        // the copy succeeds.
        var destinationFile = Path.Combine(ProjectFolderPath, Path.GetFileName(openFileDialog.FileName));
        if (!CopyAndReplaceFile(destinationFile, openFileDialog.FileName))
        {
            return;
        }

        // Only the bare file name is stored, relative to the project folder, and the notification
        // makes the bound field show it.
        Model.ProjectSettings.BladedPjFile = Path.GetFileName(openFileDialog.FileName);
        OnPropertyChanged(() => BladedPjFile);
    }

    public ICommand ImportFileCommand { get; private set; }

    /// <summary>
    /// Names starting with '*' are templates: every '*' is replaced by the structure prefix plus
    /// '_'; for example "*pile.inp" with StructureFile "ABC_T1.fem" gives "ABC_pile.inp".
    /// </summary>
    internal string GetFileName(string fileName)
    {
        // Null and non-template names are returned unchanged.
        if (fileName == null || !fileName.StartsWith("*"))
        {
            return fileName;
        }

        // Without a structure file, or without an underscore in its name, no prefix can be
        // derived, and the empty string is returned.
        if (string.IsNullOrEmpty(StructureFile))
        {
            return string.Empty;
        }

        var n = StructureFile.LastIndexOf('_');
        if (n == -1)
        {
            return string.Empty;
        }

        // Takes the text before the last underscore, so "A_B_C.fem" gives "A_B"; the underscore is
        // added back in the replacement.
        var structureId = StructureFile[..n];
        return fileName.Replace("*", structureId + "_");
    }

    private void ImportFile(string destFileNameAndFileMask)
    {
        // The part before the first '|' names the destination file; for example "pile.inp|*.inp"
        // copies the picked file to "pile.inp" in the project folder.
        var newfileName = destFileNameAndFileMask.Split('|')[0];
        var destinationFile = Path.Combine(ProjectFolderPath, newfileName);
        // The overwrite question comes before the file dialog, so declining aborts before any
        // source file is picked.
        if (File.Exists(destinationFile))
        {
            var yesOrNo = new MessageWindow("The file " + newfileName + " already exists. Overwrite?",
                caption: "File exists", scaleFactor: Settings.Default.WindowScaleFactor);
            yesOrNo.ShowDialog();
            if (yesOrNo.Result != MessageBoxResult.OK)
            {
                return;
            }
        }

        var openFileDialog = new System.Windows.Forms.OpenFileDialog
        {
            Filter = destFileNameAndFileMask + "|All files|*.*",
            InitialDirectory = Settings.Default.PileSoilFolderLocation,
            CheckFileExists = true
        };
        if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        {
            return;
        }

        // A failed copy stops here, so the GUI is refreshed only when the destination file was
        // written.
        if (!CopyAndReplaceFile(destinationFile, openFileDialog.FileName))
        {
            return;
        }

        // Recomputes the pile/soil display first; the notifications then make the bindings re-read
        // the file names and the box colour.
        UpdatePileSoilGuiTextAndColor();

        OnPropertyChanged(() => PileInputFile);
        OnPropertyChanged(() => SoilInputFile);
        OnPropertyChanged(() => SpliceInputFile);
        OnPropertyChanged(() => PileSoilBoxColorScheme);
    }

    /// <summary>
    /// The first argument is the destination being replaced and the second is the source; the
    /// return value tells callers whether to go on and update the model.
    /// </summary>
    internal bool CopyAndReplaceFile(string originalFile, string newFile)
    {
        try
        {
            // When destination and source are the same string, no copy is attempted and success is
            // reported.
            if (originalFile == newFile)
            {
                return true;
            }

            // Overwrite is on, so an existing destination file is replaced without further
            // prompting.
            File.Copy(newFile, originalFile, overwrite: true);
            ActualStatus = "Added " + newFile + " to project.";
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("Exception in:CopyAndReplaceFile => ", ex);
            // The exception message goes to the status bar, and false makes callers stop before
            // touching the model.
            ActualStatus = ex.Message;
            return false;
        }
    }

    #endregion

    #region LogOnWithOneIdentity command

    public ICommand LogOnWithOneIdentityCommand { get; private set; }

    internal bool CanLogOnWithOneIdentity()
    {
        // Offered only when the user has no licence and developer mode is visible.
        return UserHasLicense == false && DeveloperModeEnabled == Visibility.Visible;
    }

    private async void LogOnWithOneIdentity()
    {
        // Logging on asks the licence service again; the result sets UserHasLicense.
        await ValidateLicenseAsync(IsDosMode);
    }

    #endregion

    #region Open WaveWindCombination folders

    public ICommand OpenWaveWindCombinationFolderCommand { get; private set; }

    internal bool CanOpenWaveWindCombinationFolder()
    {
        // Needs a selected combination, because the folder can be generated from it when none is
        // found.
        return SelectedWaveWindCombination != null;
    }

    internal void OpenWaveWindCombinationFolder()
    {
        try
        {
            // Use FindFolder to take into account results in 'post' and 'post' + RunSeaStateResultKind
            var theFolder =
                FindFolder.ThatContainsOneOfTheseTexts(ProjectFolderPath, ActualWaveWindCombinationFolder, string.Empty);
            // When no matching folder is found, a path is generated for the selected combination,
            // or an existing one is taken, and created so Explorer has a folder to open.
            if (string.IsNullOrEmpty(theFolder))
            {
                theFolder = FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(ProjectFolderPath,
                    SelectedWaveWindCombination);
                Directory.CreateDirectory(theFolder);
            }

            if (Log.IsDebugEnabled)
            {
                Log.Debug("ProjectFolderPath: " + ProjectFolderPath + ", ActualWaveWindCombinationFolder: " +
                          ActualWaveWindCombinationFolder);
            }

            if (Log.IsDebugEnabled)
            {
                Log.Debug("Open the folder: " + theFolder);
            }

            StartApplication.StartExplorer(theFolder);
        }
        catch (Exception e)
        {
            // The debug text of the exception is used twice: in the status bar next to the folder
            // name, and in the error log.
            var error = Log.Debug(e);
            ActualStatus = "Problems opening: '" + (ActualWaveWindCombinationFolder ?? "null") + "'. " + error;
            Log.Error($"Exception in OpenWaveWindCombinationFolder: {error}");
        }
    }

    #endregion

    #region Paste commands

    public ICommand PasteFromClipboardToWaveWindCombinationGridCommand { get; private set; }

    internal bool CanPasteFromClipboardToWaveWindCombinationGrid()
    {
        // Always enabled; empty clipboard contents are handled when the command runs.
        return true;
    }

    /// <summary>
    ///     Paste the clipboard into the A-tab
    /// </summary>
    internal async void PasteFromClipboardToWaveWindCombinationGrid()
    {
        try
        {
            // When the clipboard holds no text, the chain throws here and the catch below logs it
            // at debug level only, with no status message.
            var data = Clipboard.GetData(DataFormats.Text).ToString();
            if (!string.IsNullOrEmpty(data))
            {
                // A false result sets an error status and skips the visibility and filter refresh.
                if (!await PasteFromClipboardAsync(data))
                {
                    Log.Error("Error pasting from clipboard");
                    ActualStatus = "Error pasting from clipboard.";
                    return;
                }

                // After rows are appended, cell visibility and the filter display are recomputed
                // for the enlarged list.
                await UpdateCellVisibilityInfoInLoadCasesAsync();
                FilterAnalysisState.UpdateFilterDisplayInformation(false);
            }
        }
        catch (Exception e)
        {
            Log.Debug("PasteFromClipboardToWaveWindCombinationGrid Exception: ", e);
        }
    }

    /// <summary>
    /// Returns false when there is no column map, no data or an exception, and true when rows were
    /// added or nothing usable was found.
    /// </summary>
    internal async Task<bool> PasteFromClipboardAsync(string data)
    {
        try
        {
            // The column property names decide which combination property each cell fills; without
            // them no row can be mapped.
            if (waveWindCombinationDatagridProperties == null || !waveWindCombinationDatagridProperties.Any())
            {
                return false;
            }

            if (string.IsNullOrEmpty(data))
            {
                return false;
            }

            // Removing carriage returns turns CRLF line ends into plain LF before the split.
            data = data.Replace("\r", "");

            // On Windows the last newline character is '\n', so "a\tb\r\nc\td\r\n" becomes the
            // rows "a\tb", "c\td" and "", and the empty trailing row is skipped later.
            var rows = data.Split(Environment.NewLine.Last());
            var combinations = new List<SesamWindExtensionSetUpWaveWindCombination>();

            // One counter is shared by all rows, so blank names across a paste get increasing
            // numbers.
            var nameNumber = 0;

            foreach (var row in rows)
            {
                PasteRowToCombinations(
                    row
                    , combinations
                    , ref nameNumber);
            }

            if (!combinations.Any())
            {
                return true;
            }

            // Illegal characters are stripped from all parsed combinations before any of them
            // reaches the list.
            RemoveIllegalCharacters(combinations.ToArray());
            // The new combinations are appended after the existing ones, without a status update.
            await AddWaveWindToTheEndOfList(combinations, withStatusUpdate: false);
            return true;
        }
        catch (Exception e)
        {
            var error = Log.Debug(e);
            ActualStatus = "Exception when Pasting: " + error;
            Log.Error("Exception in:PasteFromClipboardAsync => " + error);
            return false;
        }
    }

    #region Help functions

    /// <summary>
    /// Each row has its own try, so a bad row is logged and left out while the other rows are still
    /// pasted.
    /// </summary>
    private void PasteRowToCombinations(
        string row
        , List<SesamWindExtensionSetUpWaveWindCombination> combinations
        , ref int nameNumber)
    {
        try
        {
            if (string.IsNullOrEmpty(row))
            {
                return;
            }

            // Cells are tab-separated, as in text copied from a spreadsheet range.
            var cells = row.Split('\t');
            // A row whose cells are all empty produces no combination.
            if (!ArrayContainsData(cells))
            {
                return;
            }

            // Each pasted row gets a fresh UniqueId, so it never shares an identity with an
            // existing row.
            var lc = new SesamWindExtensionSetUpWaveWindCombination { UniqueId = Guid.NewGuid().ToString() };

            // Cell i always goes to column i, so a skipped column discards its cell instead of
            // shifting the rest; columns [Name, Progress, Hs] with cells ["LC1", "x", "2.5"] set
            // Name to LC1 and Hs to 2.5.
            for (var i = 0; i < waveWindCombinationDatagridProperties.Count; i++)
            {
                if (JumpOverSomeSelectedColumns(i))
                {
                    continue;
                }

                // Shorter rows leave the remaining properties at their defaults; cells beyond the
                // column count are ignored.
                if (i >= cells.Length)
                {
                    break;
                }

                // The Name column is matched without regard to case and gets special handling for
                // blank or duplicate names.
                if (waveWindCombinationDatagridProperties[i].ToLower()
                    .Equals("Name", StringComparison.OrdinalIgnoreCase))
                {
                    PasteNameCellInformationToLoadcase(i, lc, cells, ref nameNumber);
                }
                else
                {
                    PasteCellInformationToLoadcase(i, lc, cells);
                }
            }

            // Dependent DLC variables are checked and updated once all cells are set, before the
            // combination is added.
            CheckAndUpdateSomeDlcVariables(lc);
            combinations.Add(lc);
        }
        catch (Exception e)
        {
            var error = Log.Debug(e);
            ActualStatus = "Exception when Pasting: " + error;
            Log.Error("Exception in:PasteRowToCombinations => " + error);
        }
    }

    private void PasteNameCellInformationToLoadcase(
        int i
        , SesamWindExtensionSetUpWaveWindCombination lc
        , IReadOnlyList<string> cells
        , ref int nameNumber)
    {
        var cellInfo = cells[i];
        if (string.IsNullOrEmpty(cellInfo))
        {
            // Post-increment: the first blank name gets "0" and the counter moves to 1, so the
            // next blank name gets "1".
            cellInfo = nameNumber++.ToString();
        }

        // The counter is passed on by reference as well, so the name-setting helper can advance
        // it.
        lc.Name = SetLoadCaseNameForCopiedRow(cellInfo, ref nameNumber);
    }

    private void PasteCellInformationToLoadcase(
        int i
        , SesamWindExtensionSetUpWaveWindCombination lc
        , IReadOnlyList<string> cells)
    {
        try
        {
            // A conversion failure is swallowed; the property keeps its default unless a fallback
            // applies below.
            SetPropertyValue(waveWindCombinationDatagridProperties[i], lc, cells[i]);
        }
        catch (Exception)
        {
            // Only WaveSpectrum gets a fallback, the value "-1"; other properties stay unset after
            // a failure.
            if (waveWindCombinationDatagridProperties[i].Equals("WaveSpectrum", StringComparison.OrdinalIgnoreCase))
            {
                SetPropertyValue(waveWindCombinationDatagridProperties[i], lc, "-1");
            }
        }
    }

    private bool JumpOverSomeSelectedColumns(int i)
    {
        // Cells under these columns are never written from pasted text.
        var columnsToBeIgnored = new List<string> { "Progress", "JobStatus", "AnalysisState" };
        return columnsToBeIgnored.Contains(waveWindCombinationDatagridProperties[i]);
    }

    /// <summary>
    /// Returns a message when the clipboard value count and the selected cell count differ, and
    /// null otherwise, including after a caught exception.
    /// </summary>
    public async Task<string?> PasteFromClipboardToSingleCells(IList<DataGridCellInfo> selectedCells)
    {
        try
        {
            // Trailing newlines and tabs are trimmed so that a final separator does not create an
            // extra empty value.
            var text = Clipboard.GetData(DataFormats.Text).ToString()?.TrimEnd(Environment.NewLine.Last(), '\t');
            text = text?.Replace("\r", "");
            // Splitting on both newline and tab flattens the copied block row by row; "1\t2\n3\t4"
            // gives 1, 2, 3, 4, matched to the selected cells in their order.
            var things = text?.Split(Environment.NewLine.Last(), '\t').ToList();
            var strings = new List<string>();

            // Empty values are dropped, so a copied range with a blank cell always fails the count
            // check, as the message explains.
            foreach (var thing in things ?? Enumerable.Empty<string>())
            {
                if (!string.IsNullOrEmpty(thing))
                {
                    strings.Add(thing);
                }
            }

            // The mismatch returns before the model update at the end, so nothing is written.
            if (strings.Count != selectedCells.Count)
            {
                return $"There is a mismatch in no. of cells in source and target:{Environment.NewLine}" +
                       $"No. of selected cells to copy from: {strings.Count}. No. of cells to copy to: {selectedCells.Count}." +
                       $"{Environment.NewLine}{Environment.NewLine}Selecting a range of cells will include cells in hidden columns, while selecting single cells will not. Empty cells cannot be copied.";
            }

            if (!string.IsNullOrEmpty(text))
            {
                for (var i = 0; i < selectedCells.Count && i < strings.Count; i++)
                {
                    var cell = selectedCells[i];
                    var combinationInThisRow = (SesamWindExtensionSetUpWaveWindCombination)cell.Item;
                    // The row's item is looked up by UniqueId in WaveWindCombinations so that the
                    // stored instance is changed; a missing id makes First throw into the catch.
                    var combinationInCorrectRow = WaveWindCombinations.First(x =>
                        x.UniqueId == combinationInThisRow.UniqueId);
                    // The column header is passed along so that the value is cleaned for that
                    // column.
                    var inCellInfo = RemoveIllegalCharacters(cell.Column.Header.ToString() ?? string.Empty, strings[i]);

                    // Only text columns are written; a value aimed at another column type is
                    // skipped but still uses up its position.
                    if (cell.Column.GetType() == typeof(DataGridTextColumn))
                    {
                        // The binding path of the text column names the combination property to
                        // set.
                        SetPropertyValue(((System.Windows.Data.Binding)((DataGridTextColumn)cell.Column).Binding).Path.Path,
                            combinationInCorrectRow, inCellInfo);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Log.Debug("PasteFromClipboardToSingleCells Exception: ", e);
        }

        // The model is refreshed from the grid even when an exception stopped the paste partway.
        await UpdateModelWithWaveWindCombinationPartFromGridAsync();

        return null;
    }

    private static bool ArrayContainsData(string[] array)
    {
        // True when at least one cell is non-empty.
        return array.Any(item => !string.IsNullOrEmpty(item));
    }

    #endregion
    #endregion

    #region Reset FilterAnalysisState command

    public ICommand ResetFilterAnalysisStateCommand { get; private set; }

    internal static bool CanResetFilterAnalysisState(bool filterValue)
    {
        // Always enabled; the argument is the value given to every filter.
        return true;
    }

    private void ResetFilterAnalysisState(bool filterValue)
    {
        // Gives all filters the same value in one call.
        FilterAnalysisState.SetAllFilterValues(filterValue);
    }
    #endregion

    #region Run commands Bhawc Spectral Convergence(Superelement Eigenvalue Converge Check)
    public ICommand RunBHawCSpectralConvergenceCommand { get; private set; }

    internal bool CanRunBHawCSpectralConvergence()
    {
        // Same condition as running the selected combinations, but blocked while a splice run is
        // pending.
        return CanRunSelectedWindWaveCombinations() && !ShallRunSplice;
    }

    /// <summary>
    ///     Run BHawC Eigen value analysis on all load cases individually in parallel queue
    /// </summary>
    public void RunBHawCSpectralConvergence()
    {
        // All checks come before any state changes, so an early return leaves the task list and
        // set-up file as they were.
        if (string.IsNullOrWhiteSpace(ProjectFolderPath))
        {
            Log.Info("RunBHawCSpectralConvergence skipped because no project folder is loaded.");
            return;
        }

        if (DoNotStartSuperelementConversionWhenMultipleLoadingPoints(SuperelementFormatType.SpectralConvergence))
        {
            return;
        }

        if (!CheckRunSuperelementInternalModes())
        {
            return;
        }

        if (!FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(this, false,
                SuperelementFormatType.SpectralConvergence, null, false))
        {
            return;
        }

        // The task list is cleared and the set-up saved before the project claim, so a failed
        // claim still leaves the saved set-up.
        TasksInExecution.Clear();
        SaveSetUpFile(isClosing: false);

        if (!WindowsFileUtils.ClaimProject(ProjectFolderPath, IsDosMode, Settings.Default.WindowScaleFactor))
        {
            return;
        }

        // The Sestra template input file is created only when it is missing.
        CreateSestraTemplateInputFileIfNotExist(SuperelementFormatType.SpectralConvergence);

        if (Log.IsInfoEnabled)
        {
            Log.Info(System.Reflection.MethodBase.GetCurrentMethod()?.Name ?? string.Empty);
        }

        // Spectral convergence always runs locally: the cloud flag is cleared and clean-up is
        // local.
        JobInCloud = false;

        // Node numbering and names are set up before the new combination for the eigenvalue job is
        // created.
        SetUpInternalNodeNrAndExternalNodeName();
        var loadCaseToRun = GetNewWaveWindCombination();
        RunThisCombinationAsBHawCEigenvalueJob(loadCaseToRun, CleanUpLocation.Local);
        ActualStatus = "Processing for spectral convergence.";

        OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
    }
    #endregion

    #region Run commands Wind Wave Combination

    public ICommand RunSelectedWindWaveCombinationsCommand { get; private set; }

    internal async Task RunSelectedWindWaveCombinationsAsync()
    {
        // Jobs go to the cloud only in combined DOS-and-cloud mode.
        JobInCloud = IsDosAndCloudMode;

        var (simulationLengthErrorFree, fileErrorWaveCombinationList) = CheckSimulationLengthAndWaveInputFiles();

        if (AnalysisCanNotBeStarted(simulationLengthErrorFree, fileErrorWaveCombinationList))
        {
            return;
        }

        // Progress is cleared only after the simulation-length and wave-file checks pass.
        ClearProgressInfoOfSelectedWaveWindCombinations();

        // The floating workflow has its own guarded async path; the fixed workflow needs all three
        // checks below, evaluated left to right with short-circuit.
        if (FloatingWorkflowOn)
        {
            await RunAllFloatingParallelGuardAsync();
        }
        else
        {
            if (FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(this, false,
                    SuperelementFormatType.None, null, false) &&
                CheckQuasiStaticAnalysisAndSeismicAccelerations() &&
                CheckWaveSpectrum())
            {
                RunAllParallel(true);
                OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
            }
        }
    }

    public ICommand RunPrecomputeUnitResponseInCloudCommand { get; private set; }

    internal bool CanRunPrecomputeUnitResponseInCloud()
    {
        // Besides answering, the predicate raises IsProcessing and sets the tooltip when tasks are
        // running.
        if (!TasksInExecution.Any())
        {
            return true;
        }

        OnPropertyChanged(() => IsProcessing);

        StartProcessingButtonToolTipText = "One or more analyses are ongoing.";
        return false;
    }

    public ICommand RunPrecomputeUnitResponseCommand { get; private set; }

    /// <summary>
    /// The side effects come in the other order from the cloud variant: the tooltip is set when
    /// busy, IsProcessing is raised when idle, and the floating workflow is also required.
    /// </summary>
    internal bool CanRunPrecomputeUnitResponse()
    {
        if (TasksInExecution.Any())
        {
            StartProcessingButtonToolTipText = "One or more analyses are ongoing.";
            return false;
        }

        OnPropertyChanged(() => IsProcessing);

        return FloatingWorkflowOn;
    }

    internal void RunPrecomputeUnitResponse()
    {
        try
        {
            JobInCloud = IsDosAndCloudMode;

            if (FloatingWorkflowOn)
            {
                TasksInExecution.Clear();
                if (!JobInCloud)
                {
                    // Only local runs limit the task processor to the configured parallel count;
                    // cloud runs leave it unchanged.
                    OBBEBEX.One.TaskExecution.TaskProcessor.Count = NumberOfParallelTasks;
                }

                SaveSetUpFile(isClosing: false);

                // A failed project claim stops the run after the set-up file has already been
                // saved.
                if (!WindowsFileUtils.ClaimProject(ProjectFolderPath, IsDosMode, Settings.Default.WindowScaleFactor))
                {
                    return;
                }

                if (Log.IsInfoEnabled)
                {
                    Log.Info("RunPrecomputeUnitResponse");
                }

                FilterAnalysisState.UpdateFilterDisplayInformation(false);
                RunThisCombinationAsPrecomputeUnitResponseJob(CleanUpLocation.Local);
            }
            else
            {
                ActualStatus =
                    "Precompute unit response task is only available for floating wind workflows.";
            }
        }
        catch (Exception ex)
        {
            Log.Error("RunPrecomputeUnitResponseCommand", ex);
        }
    }
    #endregion Run commands Wind Wave Combination

    #region Run Splice command

    public ICommand RunSpliceCommand { get; private set; }

    /// <summary>
    /// Every query raises the three file notifications, so the bound file fields refresh whenever
    /// the command state is evaluated.
    /// </summary>
    internal bool CanRunSplice()
    {
        //Call all properties to make sure all changed event are updated!
        OnPropertyChanged(() => PileInputFile);
        OnPropertyChanged(() => SoilInputFile);
        OnPropertyChanged(() => SpliceInputFile);

        // The values are read once into locals so the checks and the path building use the same
        // values.
        var projectFolderPath = ProjectFolderPath;
        var pileInputFile = PileInputFile;
        var soilInputFile = SoilInputFile;
        var spliceInputFile = SpliceInputFile;

        if (string.IsNullOrWhiteSpace(projectFolderPath))
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(pileInputFile))
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(soilInputFile))
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(spliceInputFile))
        {
            return false;
        }

        try
        {
            // Each file must resolve under the project folder and exist; an ArgumentException from
            // resolving disables the command.
            var pilePath = FileUtils.GetValidatedPathUnderRoot(projectFolderPath, pileInputFile);
            var soilPath = FileUtils.GetValidatedPathUnderRoot(projectFolderPath, soilInputFile);
            var splicePath = FileUtils.GetValidatedPathUnderRoot(projectFolderPath, spliceInputFile);

            return File.Exists(pilePath) && File.Exists(soilPath) && File.Exists(splicePath);
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    internal async void RunSplice()
    {
        // Splice runs in the pile-soil analysis of the selected combinations.
        ShallRunSplice = true;
        // ShallRunSplice stays set after this call, which keeps the superelement and spectral
        // convergence commands disabled.
        await RunSelectedWindWaveCombinationsAsync();
    }

    #endregion

    #region AsSuperElement commands
    public ICommand RunSuperelementJobsCommand { get; private set; }

    internal bool CanRunSuperelementJobs(SuperelementFormatType formatType)
    {
        return CanRunSelectedWindWaveCombinations() && !ShallRunSplice;
    }

    internal void RunSuperelementJobs(SuperelementFormatType superelementFormatType)
    {
        // The command form always runs the selected combinations only.
        RunSuperelementJobs(superelementFormatType, true);
    }

    /// <summary>
    ///     Run analysis for either all load cases queue or only those selected
    /// </summary>
    /// <param name="superelementFormatType">Type of Superelement format.</param>
    /// <param name="selectedOnly">True to run only selected queue; false to run Run whole queue.</param>
    public void RunSuperelementJobs(SuperelementFormatType superelementFormatType, bool selectedOnly)
    {
        // Progress is cleared before any check, so a rejected start still leaves the selected rows
        // cleared.
        ClearProgressInfoOfSelectedWaveWindCombinations();
        if (DoNotStartSpatialConversionIfConvertPrescribedSupports(superelementFormatType))
        {
            Log.Error("Cannot start analysis. Error in spatial setup.");
            return;
        }

        if (DoNotStartSuperelementConversionWhenMultipleLoadingPoints(superelementFormatType))
        {
            Log.Error("Cannot start analysis. Error in multiple load point setup");
            return;
        }

        // None and Autosim are not superelement formats that this path can run.
        if (superelementFormatType is SuperelementFormatType.None
            or SuperelementFormatType.Autosim)
        {
            Log.Error($"Cannot start analysis. Wrong superelement type: {superelementFormatType}.");
            return;
        }

        // Internal modes are checked first, then the input files and the wave spectrum; any
        // failure falls through to the generic error below.
        if (CheckRunSuperelementInternalModes())
        {
            if (FixedCheckAndUpdateInputFiles.CheckAndUpdateAllInputFiles(this, true, superelementFormatType, null,
                    false) && CheckWaveSpectrum())
            {
                RunAllSuperelementJobsParallel(superelementFormatType, selectedOnly);
                OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
                return;
            }
        }

        Log.Error("Cannot start analysis. Modes and/or Framework file problems.");
    }
    #endregion
}
