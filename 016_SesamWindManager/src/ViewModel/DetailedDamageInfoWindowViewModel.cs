/*
 * Backs a detail window for one selected result row: either a fatigue (FLS) damage row or an
 * ultimate (ULS) row, depending on which constructor was used. On construction it starts an
 * asynchronous build of a detailed results table from that row and the wave/wind combinations. It
 * then exposes that table, a header label and a large set of visibility flags derived from the
 * project settings in the model. Two commands let the user open the folder of the selected
 * combination or write the table to a text report. Once a report is written, OnReportSaved is
 * raised with four strings that describe it.
 */
namespace SesamWindManager.ViewModel;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.DamageResults.ExportToFile;
using MELVENIX.Sesam.Wind.Helpers.AppStarter;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using Mvvm;
using SesamWindModel;

public class DetailedDamageInfoWindowViewModel : ScalableBaseViewModel
{
    /// <summary>
    /// Wave/wind combinations of the model; they are searched by UniqueId when opening a folder and
    /// passed to the result generators.
    /// </summary>
    private readonly List<SesamWindExtensionSetUpWaveWindCombination> combinations;
    /// <summary>
    /// Set only by the FLS constructor and null otherwise; its nullness alone decides FLSVisible
    /// and therefore every FLS-only branch in this class.
    /// </summary>
    private readonly DamageResultsTableRow row;
    /// <summary>
    /// Set only by the ULS constructor and null otherwise; exactly one of row and ulsRow is
    /// non-null after construction.
    /// </summary>
    private readonly UlsResultsTableRow ulsRow;
    private readonly SesamWindExtensionSetUp model;
    private readonly string projectFolderPath;
    private bool shallShowGuidInReports;
    /// <summary>
    /// Captured at construction; used by the ULS report writer only as a yes/no flag (greater than
    /// zero), while the FLS writer reads the count from the model instead.
    /// </summary>
    private readonly int noOfAdditionalFrameworkFiles;

    /// <summary>
    /// Called after a report is written with four descriptors: structure kind, limit state, level
    /// of detail and check type; it does nothing when no handler is set.
    /// </summary>
    internal Action<string, string, string, string>? OnReportSaved { get; set; }

    /// <summary>
    /// Starts as an empty collection, so it is non-null even before generation finishes or if
    /// generation throws; the whole table is replaced by assignment rather than edited in place.
    /// </summary>
    private ObservableCollection<DetailedResultsTableRow> resultsTable = new();
    /// <summary>
    /// Guards the calculated load-case count, which the result generators may set from a
    /// thread-pool thread.
    /// </summary>
    private readonly object @lock = new ();
    private OperationState state;
    private int propertyNumberOfCalculatedLoadCases;
    private ObservableCollection<FrameworkFileInfo> propertyFrameworkFiles;
    /// <summary>
    /// These two backing fields are kept as opposites by their property setters, but both start as
    /// false until one of the setters runs.
    /// </summary>
    private bool propertyChangeBoundaryConditionsIntoSupernodes;
    private bool propertyIncludeSeismicAccDispInSuperelement;

    /// <summary>
    /// FLS constructor: leaves ulsRow null, wires the commands and then starts table generation
    /// without awaiting it, so the table is filled after the constructor has returned.
    /// </summary>
    public DetailedDamageInfoWindowViewModel(
        DamageResultsTableRow row,
        SesamWindExtensionSetUp model,
        List<SesamWindExtensionSetUpWaveWindCombination> modelWaveWindCombinations,
        string projectFolderPath,
        bool shallShowGuidInReports,
        int noOfAdditionalFrameworkFiles)
    {
        this.row = row;
        this.model = model;
        this.ulsRow = null;
        this.projectFolderPath = projectFolderPath;
        this.combinations = modelWaveWindCombinations;
        this.shallShowGuidInReports = shallShowGuidInReports;
        this.noOfAdditionalFrameworkFiles = noOfAdditionalFrameworkFiles;
        this.InitializeDelegateCommands();
        this.Generate();
    }

    /// <summary>
    /// ULS constructor: the mirror of the FLS one, with row left null, so FLSVisible is false and
    /// every ULS branch applies.
    /// </summary>
    public DetailedDamageInfoWindowViewModel(
        UlsResultsTableRow row,
        List<SesamWindExtensionSetUpWaveWindCombination> modelWaveWindCombinations,
        SesamWindExtensionSetUp model,
        string projectFolderPath,
        bool shallShowGuidInReports,
        int noOfAdditionalFrameworkFiles)
    {
        this.row = null;
        this.ulsRow = row;
        this.model = model;
        this.projectFolderPath = projectFolderPath;
        this.combinations = modelWaveWindCombinations;
        this.shallShowGuidInReports = shallShowGuidInReports;
        this.noOfAdditionalFrameworkFiles = noOfAdditionalFrameworkFiles;
        this.InitializeDelegateCommands();
        this.Generate();
    }

    /// <summary>
    /// State is Fetching while the table is built and returns to Complete in the finally block,
    /// even when generation throws; the exception still propagates to whoever observes the returned
    /// task.
    /// </summary>
    internal async Task Generate()
    {
        try
        {
            this.State = OperationState.Fetching;
            await this.GenerateResultsTable();
        }
        finally
        {
            this.State = OperationState.Complete;
        }
    }

    /// <summary>
    /// The setter raises the change notification by name on every assignment, even when the value
    /// has not changed.
    /// </summary>
    public OperationState State
    {
        get { return this.state; }
        set 
        { 
            this.state = value;
            OnPropertyChanged("State");
        }
    }

    public bool ShallShowGuidInReports
    {
        get
        {
            return this.shallShowGuidInReports;
        }

        set 
        {
            this.shallShowGuidInReports = value;
            this.OnPropertyChanged(() => this.ShallShowGuidInReports);
        }
    }

    /// <summary>
    /// Each command's can-execute check is the matching Can... method; this must run before a view
    /// binds to the command properties, which is why both constructors call it first.
    /// </summary>
    private void InitializeDelegateCommands()
    {
        this.OpenWaveWindCombinationFolderCommand = new DelegateCommand(this.OpenWaveWindCombinationFolder, this.CanRunOpenWaveWindCombinationFolderCommand);
        this.SaveToFileCommand = new DelegateCommand(this.SaveToFile, this.CanSaveToFileCommand);
    }

    public ICommand OpenWaveWindCombinationFolderCommand { get; private set; }

    public bool CanRunOpenWaveWindCombinationFolderCommand()
    {
        return this.SelectedCombination != null;
    }

    /// <summary>
    /// Maps the selected table row to its combination through LoadCaseId equal to UniqueId, then
    /// opens the combination's folder in Explorer, creating the path only if it does not exist yet.
    /// Any exception, including one from a missing selection, is logged and not rethrown.
    /// </summary>
    public void OpenWaveWindCombinationFolder()
    {
        Log.Info("OpenWaveWindCombinationFolder");

        try
        {
            var loadCaseId = this.SelectedCombination.LoadCaseId;

            if (this.combinations != null)
            {
                // Find returns null when no combination has that id; the null goes on to the path
                // helper, and anything it throws lands in the catch below.
                var combination = this.combinations.Find(x => x.UniqueId == loadCaseId);
                var waveWindCombinationFolder = FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(this.projectFolderPath, combination);

                if (Log.IsDebugEnabled)
                {
                    Log.Debug("Open the folder: " + waveWindCombinationFolder);
                }

                StartApplication.StartExplorer(waveWindCombinationFolder);
            }
        }
        catch (Exception ex)
        {
            Log.Error($"Exception in:OpenWaveWindCombinationFolder => ", ex);
        }
    }

    public ICommand SaveToFileCommand { get; private set; }

    /// <summary>
    /// Only checks for null; an empty table still enables the command, and SaveToFile returns
    /// without showing a dialog in that case.
    /// </summary>
    public bool CanSaveToFileCommand()
    {
        return this.resultsTable != null;
    }

    /// <summary>
    /// Asks for a target file with the Windows Forms save dialog and hands the chosen path to
    /// SaveToThisFile; cancelling or an empty table ends the method with no file written.
    /// </summary>
    public void SaveToFile()
    {
        try
        {
            if (this.resultsTable.Count <= 0)
            {
                return;
            }

            var saveFileDialog = new System.Windows.Forms.SaveFileDialog()
            {
                Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*",
                RestoreDirectory = true,
            };

            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            var reportFile = saveFileDialog.FileName;
            this.SaveToThisFile(reportFile);
        }
        catch (Exception ex)
        {
            Log.Error($"Exception in:SaveToFile => ", ex);
        }
    }

    /// <summary>
    /// Writes the table with the FLS or the ULS writer depending on which row this window was
    /// created for, then notifies OnReportSaved. It can be called directly with a path, without any
    /// dialog. Errors are logged and swallowed, so a failed write raises no notification.
    /// </summary>
    internal void SaveToThisFile(string reportFile)
    {
        try
        {
            if (!this.resultsTable.Any())
            {
                return;
            }

            if (this.FLSVisible)
            {
                // The FLS writer also receives each framework file's lifetime, in the model's
                // framework-file order, together with the model's own count of additional
                // framework files.
                FixedResultsWriter.DetailedFlsToFile(
                    this.ResultsTable,
                    reportFile,
                    this.ShallShowGuidInReports,
                    this.model.ProjectSettings.NumberOfAdditionalFrameworkFiles,
                    this.GetRelativeLifeTimes(),
                    this.model);

                this.OnReportSaved?.Invoke("Fixed", "FLS", "Detailed", "Plain");
            }

            if (this.ULSVisible)
            {
                FixedResultsWriter.DetailedUlsToFile(
                    this.ResultsTable,
                    reportFile,
                    this.ShallShowGuidInReports,
                    this.noOfAdditionalFrameworkFiles > 0,
                    this.model);

                this.OnReportSaved?.Invoke("Fixed", "ULS", "Detailed", this.ulsRow != null ? "MemberCheck" : "PunchCheck");
            }
        }
        catch (Exception ex)
        {
            Log.Error($"Exception in: SaveToThisFile => ", ex);
        }
    }

    /// <summary>
    /// Collects each framework file's Lifetime in list order; if the settings or the file list is
    /// null, the result is an empty list rather than null.
    /// </summary>
    private List<double> GetRelativeLifeTimes()
    {
        var result = new List<double>();
        if (this.model.ProjectSettings?.FrameworkFiles == null)
        {
            return result;
        }

        result.AddRange(this.model.ProjectSettings.FrameworkFiles.Select(frameworkFile => frameworkFile.Lifetime));

        return result;
    }

    /// <summary>
    /// Set by the view's selection; the folder command's can-execute check reads it.
    /// </summary>
    public DetailedResultsTableRow SelectedCombination { get; set; }

    /// <summary>
    /// Only one branch runs, because exactly one row is non-null. Each branch blocks a thread-pool
    /// thread on the generator with .Result and assigns the field from that thread. The
    /// notifications that follow are raised after the await, so views re-read both table
    /// properties, which return the same collection, and both table visibilities.
    /// </summary>
    private async Task GenerateResultsTable()
    {
        if (this.FLSVisible)
        {
            await Task.Run(() => this.resultsTable = this.GenerateResultsTable(this.row, this.combinations).Result);
        }
        
        if (this.ULSVisible)
        {
            await Task.Run(() => this.resultsTable = this.GenerateResultsTable(this.ulsRow, this.combinations).Result);
        }

        this.OnPropertyChanged(() => this.ResultsTable);
        this.OnPropertyChanged(() => this.UlsResultsTable);
        this.OnPropertyChanged(() => this.ShowFlsTable);
        this.OnPropertyChanged(() => this.ShowUlsTable);
    }

    /// <summary>
    /// ULS overload: passes the model to the shared generator as well, stores the row count as the
    /// calculated load-case count and logs and rethrows any failure.
    /// </summary>
    private async Task<ObservableCollection<DetailedResultsTableRow>> GenerateResultsTable(UlsResultsTableRow ulsRow,List<SesamWindExtensionSetUpWaveWindCombination> modelWaveWindCombinations)
    {
        if (Log.IsInfoEnabled)
        {
            Log.Info($"ULS Case. GenerateResultsTable");
        }

        try
        {
            var results = await GenerateResults.GenerateResultsTable(ulsRow, modelWaveWindCombinations, this.model);
            this.NumberOfCalculatedLoadCases = results.Count;

            return results;
        }
        catch (Exception ex)
        {
            Log.Error($"Exception in: ULS Case. GenerateResultsTable => ", ex);
            throw;
        }
    }

    /// <summary>
    /// FLS overload: the same flow as the ULS one, but the generator is not given the model.
    /// </summary>
    public async Task<ObservableCollection<DetailedResultsTableRow>> GenerateResultsTable(
        DamageResultsTableRow row, List<SesamWindExtensionSetUpWaveWindCombination> modelWaveWindCombinations)
    {
        if (Log.IsInfoEnabled)
        {
            Log.Info($"FLS Case. GenerateResultsTable");
        }

        try
        {
            var results = await GenerateResults.GenerateResultsTable(row, modelWaveWindCombinations);
            // This setter may run on a pool thread; it takes the lock and also refreshes
            // LabelText.
            this.NumberOfCalculatedLoadCases = results.Count;

            return results;
        }
        catch (Exception ex)
        {
            Log.Error($"Exception in: FLS Case. GenerateResultsTable - => ", ex);
            throw;
        }
    }

    public Visibility ShowFlsTable
    {
        get
        {
            return this.row is not null ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public Visibility ShowUlsTable
    {
        get
        {
            return this.ulsRow is not null ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// ResultsTable and UlsResultsTable return the same collection, so FLS and ULS grids can bind
    /// to different names of one table.
    /// </summary>
    public ObservableCollection<DetailedResultsTableRow> ResultsTable
    {
        get
        {
            return this.resultsTable;
        }
    }

    public ObservableCollection<DetailedResultsTableRow> UlsResultsTable
    {
        get
        {
            return this.resultsTable;
        }
    }

    /// <summary>
    /// Both the read and the write take the lock; the setter raises its notifications while still
    /// holding the lock.
    /// </summary>
    public int NumberOfCalculatedLoadCases
    {
        get
        {
            lock (this.@lock)
            {
                return this.propertyNumberOfCalculatedLoadCases;
            }
        }

        set
        {
            lock (this.@lock)
            {
                this.propertyNumberOfCalculatedLoadCases = value;
                this.OnPropertyChanged(() => this.NumberOfCalculatedLoadCases);
                this.OnPropertyChanged(() => this.LabelText);
            }
        }
    }

    /// <summary>
    /// Total number of combinations, or 0 when there is no list, shown alongside the count of
    /// calculated cases.
    /// </summary>
    public int NumberOfLoadCases
    {
        get
        {
            return this.combinations?.Count ?? 0;
        }
    }

    /// <summary>
    /// FLS rows give beam, side, joint and hotspot. ULS rows give member and position when Member
    /// is set, or otherwise joint, chord and brace when Joint is set. A ULS row with neither, for
    /// example Member and Joint both empty, falls through to N/A.
    /// </summary>
    public string LabelText
    {
        get
        {
            if (this.FLSVisible)
            {
                return $"Beam: {this.row.ElementName}, {this.row.SideDescription}, {this.row.JointName} Hotspot: {this.row.HotspotNr}";
            }
            else
            {
                if (this.ULSVisible && !string.IsNullOrEmpty(this.ulsRow.Member))
                {
                    return "Beam/Position: " + this.ulsRow.Member + "/" + this.ulsRow.MaximumUlsOfRuns.Position;
                }

                if (this.ULSVisible && !string.IsNullOrEmpty(this.ulsRow.Joint))
                {
                    return $"Joint/Chord/Brace: {this.ulsRow.Joint}/{this.ulsRow.MaximumUlsOfRuns.Chord}/{this.ulsRow.MaximumUlsOfRuns.Brace}";
                }
            }

            return "N/A";
        }
    }

    /// <summary>
    /// With no settings everything is shown. For fixed structures the environment block appears for
    /// the sequential superelement workflow, or for integrated direct results when the workspace is
    /// not Default. Every other structure type shows it. The empty setter ignores writes from
    /// bindings.
    /// </summary>
    public bool EnvironmentVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            if (this.model.ProjectSettings.StructureType == StructureType.Fixed)
            {
                return this.model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential || 
                       (this.model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults && this.model.ProjectSettings.WorkspaceType != WorkspaceType.Default);
            }

            return true;

        }

        set
        {
        }
    }

    /// <summary>
    /// Fixed structures show this only in the sequential superelement workflow; missing settings or
    /// non-fixed structures show it.
    /// </summary>
    public bool SuperelementVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            if (this.model.ProjectSettings.StructureType == StructureType.Fixed)
            {
                return this.model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
            }

            return true;
        }

        set
        {
        }
    }

    /// <summary>
    /// Zero or fewer additional sea-state files hide these files for every structure type.
    /// Otherwise fixed structures require the sequential workflow, and floating and any other types
    /// show them.
    /// </summary>
    public bool WajacFilesVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            if (this.model?.ProjectSettings.NumberOfAdditionalSeaStateFiles <= 0)
            {
                return false;
            }

            switch (this.model.ProjectSettings.StructureType)
            {
                case StructureType.Fixed:
                    return this.model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;

                case StructureType.Floating:
                    return true;
            }

            return true;
        }

        set
        {
        }
    }

    /// <summary>
    /// For fixed structures this needs the sequential workflow and a Default or FLS workspace; for
    /// example, sequential with a ULS workspace gives false. Non-fixed structures always show it.
    /// </summary>
    public bool WajacCalmSeaFilesVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            if (this.model.ProjectSettings.StructureType == StructureType.Fixed)
            {
                if (this.model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential)
                {
                    return false;
                }

                return this.model.ProjectSettings == null || (this.model.ProjectSettings.WorkspaceType == WorkspaceType.Default || this.model.ProjectSettings.WorkspaceType == WorkspaceType.FLS);
            }

            return true;

        }

        set
        {
        }
    }

    public bool SpliceFilesVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            switch (this.model.ProjectSettings.StructureType)
            {
                case StructureType.Fixed:
                    return this.model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;

                case StructureType.Floating:
                    return true;
            }
            return true;
        }

        set { }
    }

    /// <summary>
    /// Floating structures hide Sestra files when response reconstruction is on; a missing analysis
    /// method counts as off, so the files stay visible.
    /// </summary>
    public bool SestraFilesVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            var structureType = this.model.ProjectSettings.StructureType;

            switch (structureType)
            {
                case StructureType.Fixed:
                    return this.model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;

                case StructureType.Floating:
                    return !(this.model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction ?? false);
            }
            return true;
        }

        set
        {
        }
    }

    /// <summary>
    /// Depends only on the count of additional framework files: zero or a negative count hides
    /// them, and missing settings show them.
    /// </summary>
    public bool FrameworkFilesVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            if (this.model.ProjectSettings.NumberOfAdditionalFrameworkFiles <= 0)
            {
                return false;
            }

            return true;
        }

        set
        {
        }
    }

    /// <summary>
    /// Floating structures show time steps; otherwise only the sequential workflow does.
    /// </summary>
    public bool TimeStepsVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            if (this.model.ProjectSettings.StructureType == StructureType.Floating)
            {
                return true;
            }

            return (this.model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential);
        }

        set
        {
        }
    }

    /// <summary>
    /// Broader than TimeStepsVisible: integrated direct results with an FLS or Default workspace
    /// also show the label.
    /// </summary>
    public bool TimeStepsLabelVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            if (this.model.ProjectSettings.StructureType == StructureType.Floating)
            {
                return true;
            }

            if (this.model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults)
            {
                if (this.model.ProjectSettings.WorkspaceType == WorkspaceType.FLS || this.model.ProjectSettings.WorkspaceType == WorkspaceType.Default)
                {
                    return true;
                }
            }

            return (this.model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential);
        }

        set
        {
        }
    }

    /// <summary>
    /// Uses exactly the same rules as TimeStepsLabelVisible.
    /// </summary>
    public bool ResultOutputTimeStepsVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            if (this.model.ProjectSettings.StructureType == StructureType.Floating)
            {
                return true;
            }

            if (this.model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults)
            {
                if (this.model.ProjectSettings.WorkspaceType == WorkspaceType.FLS || this.model.ProjectSettings.WorkspaceType == WorkspaceType.Default)
                {
                    return true;
                }
            }

            return (this.model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential);
        }

        set
        {
        }
    }

    /// <summary>
    /// Floating structures follow the same response-reconstruction rule as SestraFilesVisible;
    /// other structures need the sequential workflow.
    /// </summary>
    public bool InitialConditionVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            if (this.model.ProjectSettings.StructureType == StructureType.Floating)
            {
                return !(this.model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction ?? false);
            }

            return (this.model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential);
        }

        set
        {
        }
    }

    public bool StructureLoadsVisible
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return true;
            }

            if (this.model.ProjectSettings.StructureType == StructureType.Floating)
            {
                return true;
            }

            return (this.model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential);
        }

        set
        {
        }
    }

    /// <summary>
    /// These Visibility properties pass the model's own visibility checks through the shared
    /// boolean-to-visibility helper; unlike the bool flags above, they read the model without a
    /// null check.
    /// </summary>
    public Visibility FixedDirectResultsCommonVisible
    {
        get
        {
            return BooleanToVisibility(this.model.FixedDirectResultsCommonVisible());
        }

        set
        {
        }
    }

    public Visibility FixedSequentialCommonVisible
    {
        get
        {
            return BooleanToVisibility(this.model.FixedSequentialCommonVisible());
        }

        set
        {
        }
    }

    public Visibility FixedSequentialConstrainedVisible
    {
        get
        {
            return BooleanToVisibility(this.model.FixedSequentialConstrainedVisible());
        }

        set
        {
        }
    }

    public Visibility DepthVisible
    {
        get
        {
            return BooleanToVisibility(this.model.DepthVisible());
        }

        set
        {
        }
    }

    public Visibility FixedOccProbVisible
    {
        get
        {
            return BooleanToVisibility(this.model.FixedOccProbVisible());
        }

        set
        {
        }
    }

    public Visibility FixedFGravBuoVisible
    {
        get
        {
            return BooleanToVisibility(this.model.FixedFGravBuoVisible());
        }

        set
        {
        }
    }

    public Visibility FixedFEnvVisible
    {
        get
        {
            return BooleanToVisibility(this.model.FixedFEnvVisible());
        }

        set
        {
        }
    }

    public Visibility SimulationLengthPerLoadCaseVisibility
    {
        get
        {
            return BooleanToVisibility(this.model.SimulationLengthPerLoadCaseVisible());
        }

        set
        {
        }
    }

    /// <summary>
    /// Builds the base framework journal name plus one numbered name for each additional file. With
    /// two additional files the list holds three names, numbered 1 and 2 after the base one. If
    /// name generation throws, the names built so far are returned.
    /// </summary>
    public List<string> FrameworkFilesList
    {
        get
        {
            var frameworkFilesNames = new List<string>
            {
                "Framework_const.jnl",
            };

            try
            {
                for (var no = 1; no <= this.NumberOfAdditionalFrameworkFiles; no++)
                {
                    frameworkFilesNames.Add(InputFileNameUtil.GenerateInputFileNameWithNumber("Framework_const.jnl", no, false));
                }
            }
            catch 
            {
            }

            return frameworkFilesNames;
        }
    }

    /// <summary>
    /// Setting the collection also refreshes FrameworkFilesVisibility and NumberOfFrameworkFiles,
    /// which are derived from it.
    /// </summary>
    public ObservableCollection<FrameworkFileInfo> FrameworkFiles
    {
        get
        {
            return this.propertyFrameworkFiles;
        }

        set
        {
            this.propertyFrameworkFiles = value;

            this.OnPropertyChanged(() => this.FrameworkFiles);
            this.OnPropertyChanged(() => this.FrameworkFilesVisibility);
            this.OnPropertyChanged(() => this.NumberOfFrameworkFiles);
        }
    }

    public Visibility FrameworkFilesVisibility
    {
        get
        {
            if (this.FrameworkFiles == null || !this.FrameworkFiles.Any())
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }

    /// <summary>
    /// The lifted comparison treats missing settings as not greater than zero, so the files stay
    /// collapsed.
    /// </summary>
    public Visibility WajacFilesVisibility
    {
        get
        {
            if (!(this.model.ProjectSettings?.NumberOfAdditionalSeaStateFiles > 0))
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }

    public int NumberOfAdditionalFrameworkFiles
    {
        get
        {
            var result = this.model.ProjectSettings?.NumberOfAdditionalFrameworkFiles;
            return result ?? 0;
        }
    }

    /// <summary>
    /// Counts the base file plus the additional ones, for example 2 additional gives 3. It gives 0
    /// while the FrameworkFiles collection is null or empty, whatever the settings say.
    /// </summary>
    public int NumberOfFrameworkFiles
    {
        get
        {
            if (this.FrameworkFiles == null || !this.FrameworkFiles.Any())
            {
                return 0;
            }

            return this.NumberOfAdditionalFrameworkFiles + 1;
        }
    }

    public string WajacInputFileInfo
    {
        get
        {
            return "Rename all files using the old format e.g. '1WAJAC.INP' to 'WAJAC1.INP'.";
        }
    }

    /// <summary>
    /// One static logger per class, named after the type that declares this field.
    /// </summary>
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    /// <summary>
    /// These two flags follow from which constructor ran and decide the report writer, the label
    /// text and the table-generation branch.
    /// </summary>
    public bool FLSVisible { get { return this.row != null; } }
    public bool ULSVisible { get { return this.ulsRow != null; } }

    public Visibility FLSVisibility { get { return BooleanToVisibility(FLSVisible); } }

    public Visibility ULSVisibility { get { return BooleanToVisibility(ULSVisible); } }

    /// <summary>
    /// Column headers are hidden when settings are missing and in the FLS workspace.
    /// </summary>
    public DataGridHeadersVisibility FrameworkFilesHeaderVisibility
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return DataGridHeadersVisibility.None;
            }

            if (this.model.ProjectSettings.WorkspaceType == WorkspaceType.FLS)
            {
                return DataGridHeadersVisibility.None;
            }

            return DataGridHeadersVisibility.Column;
        }
    }

    /// <summary>
    /// Visible only when settings exist, this is a ULS window and at least one additional
    /// post-processing file is configured.
    /// </summary>
    public Visibility ULSRunVisibility
    {
        get
        {
            if (this.model?.ProjectSettings == null)
            {
                return Visibility.Collapsed;
            }

            if (this.ULSVisibility == Visibility.Collapsed)
            {
                return Visibility.Collapsed;
            }

            if (this.model.ProjectSettings.GetNumberOfAdditionalPostProcessingFiles() <= 0)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }

    public Visibility PostProcessingVisible
    {
        get
        {
            return Visibility.Visible;
        }

        set
        {
        }
    }

    /// <summary>
    /// Forms an either-or pair with IncludeSeismicAccDispInSuperelement. Setting one sets the other
    /// to the opposite and writes both into model.General. The early return on an unchanged value
    /// stops repeated notifications.
    /// </summary>
    public bool ChangeBoundaryConditionsIntoSupernodes 
    {
        get => this.propertyChangeBoundaryConditionsIntoSupernodes;
        set
        {
            if (value == this.propertyChangeBoundaryConditionsIntoSupernodes) return;
            this.propertyChangeBoundaryConditionsIntoSupernodes = value;
            this.propertyIncludeSeismicAccDispInSuperelement = !value;
            this.model.General.ChangeBoundaryConditionsIntoSupernodes = this.propertyChangeBoundaryConditionsIntoSupernodes;
            this.model.General.IncludeSeismicAccDispInSuperelement = this.propertyIncludeSeismicAccDispInSuperelement;

            this.OnPropertyChanged(() => this.ChangeBoundaryConditionsIntoSupernodes);
            this.OnPropertyChanged(() => this.IncludeSeismicAccDispInSuperelement);
        }
    }

    /// <summary>
    /// Mirror of ChangeBoundaryConditionsIntoSupernodes; for example, setting this to true makes
    /// ChangeBoundaryConditionsIntoSupernodes false, both in this object and in model.General.
    /// </summary>
    public bool IncludeSeismicAccDispInSuperelement
    {
        get => this.propertyIncludeSeismicAccDispInSuperelement;
        set
        {
            if (value == this.propertyIncludeSeismicAccDispInSuperelement) return;
            this.propertyIncludeSeismicAccDispInSuperelement = value;
            this.propertyChangeBoundaryConditionsIntoSupernodes = !value;
            this.model.General.IncludeSeismicAccDispInSuperelement = this.propertyIncludeSeismicAccDispInSuperelement;
            this.model.General.ChangeBoundaryConditionsIntoSupernodes = this.propertyChangeBoundaryConditionsIntoSupernodes;

            this.OnPropertyChanged(() => this.ChangeBoundaryConditionsIntoSupernodes);
            this.OnPropertyChanged(() => this.IncludeSeismicAccDispInSuperelement);
        }
    }

    public bool ForceControlledAnalysis
    {
        get { return this.model.ProjectSettings?.ForceControlledAnalysis ?? false; }
    }

    public bool DisplacementControlledAnalysis
    {
        get { return this.model.ProjectSettings?.DisplacementControlledAnalysis ?? false; }
    }

    public Visibility InterfaceDisplacementFilesVisibility
    {
        get
        {
            return BooleanToVisibility(this.model.InterfaceDisplacementFilesVisible());
        }

        set
        {
        }
    }

    public Visibility InterfaceLoadsFilesVisibility
    {
        get
        {
            return BooleanToVisibility(this.model.InterfaceLoadsFilesVisible());
        }

        set
        {
        }
    }

    public Visibility SeismicAccelerationFilesVisibility
    {
        get
        {
            return BooleanToVisibility(this.model.SeismicAccelerationFilesVisible());
        }

        set
        {
        }
    }

    public Visibility SeismicDisplacementFilesVisibility
    {
        get
        {
            return BooleanToVisibility(this.model.SeismicAccelerationFilesVisible());
        }

        set
        {
        }
    }

    /// <summary>
    /// Each seismic option is read from the settings and treated as false when no settings exist.
    /// </summary>
    public bool UseSeismicApplicationPerPrescribedNode
    {
        get { return this.model.ProjectSettings?.UseDifferentSeismicTypePerPrescribedNode ?? false; }
    }

    public bool UseSeismicApplicationSameForAllPrescribedNodes
    {
        get { return this.model.ProjectSettings?.UseSameSeismicTypeForAllPrescribedNodes ?? false; }
    }

    /// <summary>
    /// True only when neither seismic application mode is selected, which is also the case when
    /// settings are missing; UseSeismic and SuperElementSeismicVisibility are derived from it.
    /// </summary>
    public bool DoNotUseSeismic
    {
        get
        {
            return !this.UseSeismicApplicationPerPrescribedNode && !this.UseSeismicApplicationSameForAllPrescribedNodes;
        }
    }

    public Visibility SuperElementSeismicVisibility
    {
        get
        {
            return this.DoNotUseSeismic ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    public bool UseSeismic
    {
        get
        {
            return !this.DoNotUseSeismic;
        }
    }
}
