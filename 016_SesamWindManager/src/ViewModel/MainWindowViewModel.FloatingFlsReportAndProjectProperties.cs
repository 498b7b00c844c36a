/*
 * Runs the floating fatigue (FLS) results accumulation and exposes project settings as bindable
 * view-model properties. GenerateFloatingFlsResultsReport clears earlier results and refreshes
 * per-combination timing from the coupled-analysis output files. It then turns the selected
 * wave–wind combinations into slim load cases with their result file paths and awaits an
 * accumulation provider whose progress reports count processed files. Most other properties
 * forward to Model.ProjectSettings and raise change notifications for themselves and for dependent
 * properties. Setting ProjectFolderPath validates the folder and setup file, then sets
 * ProjectFile, the process working directory and saved settings, and empties any existing result
 * tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.String;

namespace SesamWindManager.ViewModel;

public partial class MainWindowViewModel : ScalableBaseViewModel
{
    /// <summary>
    /// The same reportType picks each load case's result file path and is also passed to the
    /// accumulation input, so file naming and report mode stay in step. The method ends by writing
    /// ActualStatus and, if there were errors, showing a message.
    /// </summary>
    internal async Task GenerateFloatingFlsResultsReport(FloatingFlsReportType reportType)
    {
        // Clearing first keeps results from an earlier run from mixing with the AddRange calls
        // below.
        this.ClearFloatingFlsResults();

        // Progress<T> posts each report to the synchronization context captured here, which is the
        // UI thread when called from the UI. The reported bool is ignored, and every report adds
        // one to the counter. Interlocked keeps the field increment atomic before the property is
        // set from its result.
        var progressIndicator = new Progress<bool>();
        progressIndicator.ProgressChanged += (_, _) => this.NumberOfProcessedFloatingResultsFiles =
            Interlocked.Increment(ref this.numberOfProcessedFloatingResultsFiles);

        // Runs before the load cases are built, so any timing fields it sets on the combinations
        // are current when they are converted. It uses the default selectedOnly = true, which
        // matches the selected combinations used below.
        this.ForResponseReconstructionSetSimulationLengthPerDlc();

        // Each selected combination becomes a slim load case carrying its result file path,
        // simulation length, and output folder and name chosen by CoupledAnalysisType.
        // ProjectFolderPath never returns null (its getter falls back to ""), so the ! only
        // silences nullable warnings.
        var loadCases = this.SelectedWaveWindCombinations
            .Select(lc => MELVENIX.Sesam.Wind.DamageResults.Floating.SlimWaveWindCombination.ConvertFrom(lc,
                    Helpers.FloatingResultFilesHelper.GetFloatingResultFileNameAndPath(this.ProjectFolderPath!, lc,
                        this.Model.ProjectSettings, reportType),
                    SesamWindModel.SesamWindModelExtensions.GetSimulationLength(lc,
                        this.Model.ProjectSettings), SesamWindModel.SesamWindModelExtensions.OutputFilesFolder(lc,
                        this.Model.ProjectSettings.CoupledAnalysisType),
                    SesamWindModel.SesamWindModelExtensions.OutputFilesName(lc,
                        this.Model.ProjectSettings.CoupledAnalysisType))
            ).ToList();
        
        // The capacity file is resolved under the project folder, and the occurrence sum is
        // computed from the whole model through GetSumOfOccurrences with false as its first
        // argument.
        var resultsAccumulationInput = new MELVENIX.Sesam.Results.Floating.Accumulation.ResultsAccumulationInput<MELVENIX.Sesam.Wind.DamageResults.Floating.SlimWaveWindCombination>
        {
            CapacityFilePath = Path.Combine(this.ProjectFolderPath!, this.SesamCoreScreeningModelFile),
            FloatingFlsReportType = reportType,
            SumProbabilitiesForSelectedOnly = this.SumProbabilitiesForSelectedOnly,
            SumOfAllOccurrences = Helpers.OccurenceHelper.GetSumOfOccurrences(false, this.Model),
            AccumulationTime = this.AccumulateResultsYears,
            ProbabilityMode = this.ProbabilityMode,
            LoadCases = loadCases
        };

        // The provider returns three sequences: per-load-case results, summed-probability results,
        // and error messages.
        var (results, sumProbResults, errors) = await new MELVENIX.Sesam.Results.Floating.Accumulation.FloatingResultsProvider(progressIndicator)
                .GetCompleteResultsAsync(resultsAccumulationInput);


        // Per-load-case results go to the internal list, while only the accumulated results go to
        // the displayed FloatingFlsResults.
        var finalResults = results
            .Select(MELVENIX.Sesam.Wind.DamageResults.Floating.FloatingResultsConverter.FromIFatigueResult)
            .ToList();
        var accResults = sumProbResults
            .Select(MELVENIX.Sesam.Wind.DamageResults.Floating.FloatingResultsConverter.FromIAccumulatedResults)
            .ToList();

        this.FloatingFlsResultsInternal.AddRange(finalResults);
        this.FloatingFlsResults.AddRange(accResults);

        // There are three cases. If accumulated results exist, the status reports their count. If
        // there are no accumulated and no raw results, it points to missing files. If raw results
        // exist but nothing was accumulated, it points to the size filter. Example: 5 raw results
        // and 0 accumulated give the third message.
        this.ActualStatus = this.FloatingFlsResults.Any()
                ? $"Results ready. Returned {this.FloatingFlsResults.Count} results."
                : !results.Any()
                    ? "No results could be read. Please check if the necessary files are in the correct locations."
                    : "No results available. Please check the option 'Show results bigger than' is set with appropriate data.";
        if (errors.Any())
        {
            // Each error overwrites ActualStatus in turn, so the last error stays visible. The
            // message box lists at most the first ten.
            errors.ToList().ForEach(error => this.ActualStatus = error);
            Validation.Workspace.MessagePresenter.ShowMessage(
                "Accumulation of FLS results returned following errors (up to 10):" + Environment.NewLine + string.Join(Environment.NewLine, errors?.ToList()?.Take(10)),
                "Results accumulation errors", this.IsDosMode);
        }
    }

    /// <summary>
    /// Does anything only for a floating structure with response reconstruction enabled. A null
    /// AnalysisMethod counts as disabled. It walks all model combinations and skips unselected ones
    /// when selectedOnly is true.
    /// </summary>
    private void ForResponseReconstructionSetSimulationLengthPerDlc(bool selectedOnly = true)
    {
        if (this.Model.ProjectSettings.StructureType is SesamWindModel.StructureType.Floating &&
            (this.Model.ProjectSettings.AnalysisMethod?.ResponseReconstruction ?? false))
        {
            foreach (var waveWindCombination in this.Model.WaveWindCombination)
            {
                if (selectedOnly && !waveWindCombination.Selected) continue;

                try
                {
                    //Bladed input and sima input is treated differently.
                    bool isBladedInput =
                        this.Model.ProjectSettings.CoupledAnalysisType == SesamWindModel.CoupledAnalysisType.Bladed;

                    //In some versions of Setup file extension the output files folder and name fields
                    //could be null or contain invalid data.
                    string subFolder = isBladedInput ? waveWindCombination.BladedOutputFilesFolder : waveWindCombination.SimaOutputFilesFolder;
                    // Folder and file name come from the Bladed or Sima fields, depending on the
                    // analysis type.
                    string file = isBladedInput ? waveWindCombination.BladedOutputFilesName : waveWindCombination.SimaOutputFilesName;
                    string projectFolder = this.ProjectFolderPath;
                    string inputPath = Path.Combine(projectFolder, subFolder);
                    // This is a case-insensitive prefix test on the raw combined string.
                    // Path.Combine returns subFolder unchanged when it is rooted, and it does not
                    // resolve ".." segments. The flag is only recorded; timing is still read
                    // below.
                    waveWindCombination.InvalidInputPath = !inputPath.StartsWith(this.CoupledAnalysisOutputFolder, StringComparison.InvariantCultureIgnoreCase);

                    (double simulationLength, double incrementStep) = isBladedInput
                        ? GetSimulationsLengthAndIncrementFromBladedFile(projectFolder, subFolder, file, waveWindCombination)
                        : GetSimulationsLengthAndIncrementFromSimaFile(projectFolder, subFolder, file, waveWindCombination);

                    // Example: a null subFolder makes Path.Combine above throw
                    // ArgumentNullException before the helpers run. The catch below then leaves
                    // that combination with 0 length and 0 step.
                    waveWindCombination.SeastatsSimulationLength = simulationLength;
                    waveWindCombination.TimeStep = incrementStep;
                }
                catch (Exception)
                {
                    // Any failure for one combination zeroes its timing and moves on to the next,
                    // so a single bad entry does not stop the loop.
                    waveWindCombination.SeastatsSimulationLength = 0;
                    waveWindCombination.TimeStep = 0;
                }
            }
        }
    }

    private static (double SimulationLength, double Increment) GetSimulationsLengthAndIncrementFromSimaFile(string projectFolder, string subFolder, string? file,
        SesamWindModel.SesamWindExtensionSetUpWaveWindCombination lc)
    {
        double simulationLength = 0;
        double incrementStep = 0;

        try
        {
            if (string.IsNullOrEmpty(subFolder))
            {
                // Zero length and zero step are the "unknown" result used throughout; callers
                // store them as-is.
                return (simulationLength, incrementStep);
            }

            if (string.IsNullOrEmpty(file))
            {
                return (simulationLength, incrementStep);
            }

            (simulationLength, incrementStep) = MELVENIX.Sesam.Wind.NewDataMerger.Wind.WindDataReader.GetSimulationLengthAndIncrement(
                    Path.Combine(projectFolder, subFolder, file + ".motion"),
                    3);
        }
        catch (Exception ex)
        {
            Log.Error($"Cannot read simulation length from Sima file for DLC: '{lc.Name ?? "Null"}-{lc.UniqueId ?? "Null"}' ", ex);
            simulationLength = 0;
            incrementStep = 0;
        }

        return (simulationLength, incrementStep);
    }

    /// <summary>
    /// It has the same empty-input shortcuts as the Sima variant, but they sit outside the try, so
    /// they return (0, 0) silently. Failures while reading the run are logged and also give (0, 0).
    /// </summary>
    private static (double SimulationLength, double Increment) GetSimulationsLengthAndIncrementFromBladedFile(string projectFolder, string subFolder, string? file,
        SesamWindModel.SesamWindExtensionSetUpWaveWindCombination lc)
    {
        double simulationLength = 0;
        double incrementStep = 0;

        if (string.IsNullOrEmpty(subFolder))
        {
            return (simulationLength, incrementStep);
        }

        if (string.IsNullOrEmpty(file))
        {
            return (simulationLength, incrementStep);
        }

        string bladedResultsFolder = Path.Combine(projectFolder, subFolder);
        try
        {
            // A missing run is turned into a FileNotFoundException so that it reaches the catch
            // below and is logged like any read error.
            Run? run = ResultsApi.GetRun(bladedResultsFolder, file);

            if (run == null)
            {
                throw new FileNotFoundException(
                    $"No Bladed run '{file}' was found in the input folder '{bladedResultsFolder}'. Please verify that the folder is correct and that the files are present.");
            }

            // Timing is taken from the mooring-force group of the run, by its exact name.
            var bladedAttachment = run.GetGroup("Mooring applied force: body-fixed coordinates");

            simulationLength = bladedAttachment.TimeDomainSimulationLength;
            uint numberOfSamples = bladedAttachment.DataPointCount;
            // The step is the length divided by the sample count, with the uint promoted to
            // double. Example: 600 s with 24000 points gives 0.025 s.
            incrementStep = simulationLength / numberOfSamples;
        }
        catch (Exception ex)
        {
            Log.Error($"Cannot read simulation timing from Bladed folder '{bladedResultsFolder}' and run '{file}' for DLC: '{lc.Name ?? "Null"}-{lc.UniqueId ?? "Null"}' ", ex);
            simulationLength = 0;
            incrementStep = 0;
        }

        return (simulationLength, incrementStep);
    }

    /// <summary>
    /// For each checkpoint, keeps the record with the largest Damage. OrderByDescending is stable,
    /// so on a tie the earliest result wins. Example: checkpoint 7 with damages 0.1 and 0.4 yields
    /// the 0.4 record. If FloatingFlsResults is null, the field becomes null.
    /// </summary>
    private void UpdateMaxDamageByCheckpointId()
    {
        this.maxDamageByCheckpointId = this.FloatingFlsResults?
            .GroupBy(e => e.CheckpointId)
            .Select(g => g.OrderByDescending(e => e.Damage).First())
            .Select(e => new DamageLookUpRecord(e.CheckpointId, e.Damage, e.DominatingDamageType, e.PlateSide))
            .ToHashSet();
    }

    public MELVENIX.Sesam.Wind.Common.AppStyle ActualAppStyle { get; set; } = MELVENIX.Sesam.Wind.Common.AppStyle.Normal;

    public bool IsDosMode { get; private set; }

    /// <summary>
    /// Equals ShallRunInCloudIsSetFromCommandLine alone and does not consult IsDosMode.
    /// </summary>
    public bool IsDosAndCloudMode => this.ShallRunInCloudIsSetFromCommandLine;

    public string AuthClientFromCommandline { get; set; }

    public string ApiAddressFromCommandline { get; set; }

    public string AzurePoolFromCommandline { get; set; }

    public string AuthSecretFromCommandline { get; set; }

    public bool ShallRunInCloudIsSetFromCommandLine { get; set; }

    public Visibility WorkspaceDescriptionVisibility
    {
        get
        {
            // The description is shown only when the model has a workspace id.
            if (string.IsNullOrEmpty(this.Model.WorkspaceId)) { return Visibility.Collapsed; }
            return Visibility.Visible;
        }
    }

    public string WorkspaceDescription
    {
        get
        {
            // Builds "Workspace Type: A, B, C" by looking up enum names in
            // workspaceEnumsToDescriptions. The middle part is CoupledAnalysisType for floating
            // structures and WorkflowType otherwise.
            StringBuilder result = new StringBuilder("Workspace Type: ");
            result.Append(this.workspaceEnumsToDescriptions[this.Model.ProjectSettings.StructureType.ToString()]);
            result.Append(", ");
            result.Append(this.Model.ProjectSettings.StructureType == SesamWindModel.StructureType.Floating
                ? this.workspaceEnumsToDescriptions[this.Model.ProjectSettings.CoupledAnalysisType.ToString()]
                : this.workspaceEnumsToDescriptions[this.Model.ProjectSettings.WorkflowType.ToString()]);
            result.Append(", ");
            result.Append(this.workspaceEnumsToDescriptions[this.Model.ProjectSettings.WorkspaceType.ToString()]);

            return result.ToString();
        }
    }

    public Models.CloudWorkspace SelectedCloudWorkspace
    {
        get => this.selectedCloudWorkspace;
        set
        {
            // Raises the notification on every set, even when the value is unchanged.
            this.selectedCloudWorkspace = value;
            this.OnPropertyChanged(nameof(this.SelectedCloudWorkspace));
        }
    }

    /// <summary>
    /// Number, coordinate and multiple-load-point modes are set together through
    /// SetWindNodeProperties. This setter selects number mode and then copies all three backing
    /// flags into ProjectSettings so that the saved settings match the view model.
    /// </summary>
    public bool IsWindNodeNrMode
    {
        get => this.isWindNodeNrMode;
        set
        {
            this.SetWindNodeProperties(true, false, false);
            this.Model.ProjectSettings.UseWindNodeNumber = this.isWindNodeNrMode;
            this.Model.ProjectSettings.UseWindNodeCoordinates = this.windNodeCoordMode;
            this.Model.ProjectSettings.UseWindMultipleLoadPoints = this.windNodeMultipleLoadPoints;
        }
    }

    /// <summary>
    /// Accumulated exposure time is employed when the
    /// annual exposure probability is set for one of the following models:
    /// (0) Compute from environmental contour data;
    /// (1) Compute from prescribed site data using the Weibull shape factor.
    /// Used in ViewModel due to the use of the PropertyChanged (System.ComponentModel.INotifyPropertyChanged) automation
    /// </summary>
    public bool AccumulatedTimeInUse
    {
        get
        {
            // A null or unparsable stored string falls back to the enum's default value. Only
            // ViaEnvironmentalContour and WeibulFit return true.
            ProbabilityMode probabilityMode = Enum.TryParse(this.Model.ProjectSettings.ProbabilityMode, out ProbabilityMode res) ? res : default;
            if (probabilityMode == ProbabilityMode.ViaEnvironmentalContour || probabilityMode == ProbabilityMode.WeibulFit)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Same pattern as IsWindNodeNrMode, but selects coordinate mode and writes all three flags
    /// back.
    /// </summary>
    public bool IsWindNodeCoordMode
    {
        get => this.windNodeCoordMode;
        set
        {
            this.SetWindNodeProperties(nrMode: false, coordNode: true, multipleMode: false);
            this.Model.ProjectSettings.UseWindNodeNumber = this.isWindNodeNrMode;
            this.Model.ProjectSettings.UseWindNodeCoordinates = this.windNodeCoordMode;
            this.Model.ProjectSettings.UseWindMultipleLoadPoints = this.windNodeMultipleLoadPoints;
        }
    }

    /// <summary>
    /// Same pattern, selecting multiple-load-point mode.
    /// </summary>
    public bool IsWindNodeMultipleLoadPoints
    {
        get => this.windNodeMultipleLoadPoints;
        set
        {
            this.SetWindNodeProperties(false, false, multipleMode: true);
            this.Model.ProjectSettings.UseWindNodeNumber = this.isWindNodeNrMode;
            this.Model.ProjectSettings.UseWindNodeCoordinates = this.windNodeCoordMode;
            this.Model.ProjectSettings.UseWindMultipleLoadPoints = this.windNodeMultipleLoadPoints;
        }
    }

    /// <summary>
    /// The getter's ??= also writes an empty string into the settings when the stored value is
    /// null. The setter compares the sanitized value, not the raw input, so a value that sanitizes
    /// to the current text raises no notification.
    /// </summary>
    public string ProjectNameAnnotation
    {
        get => this.Model.ProjectSettings.ProjectNameAnnotation ??= string.Empty;
        set
        {
            var validatedValue = MELVENIX.Sesam.Wind.Helpers.File.FileUtils.SanitizeFileName(value);

            if (this.Model.ProjectSettings.ProjectNameAnnotation != validatedValue)
            {
                this.Model.ProjectSettings.ProjectNameAnnotation = validatedValue;
                OnPropertyChanged(() => this.ProjectNameAnnotation);
            }
        }
    }

    /// <summary>
    /// Same sanitize-and-compare pattern as ProjectNameAnnotation, applied to the position
    /// annotation.
    /// </summary>
    public string ProjectPositionAnnotation
    {
        get => this.Model.ProjectSettings.ProjectPositionAnnotation ??= string.Empty;
        set
        {
            var validatedValue = MELVENIX.Sesam.Wind.Helpers.File.FileUtils.SanitizeFileName(value);

            if (this.Model.ProjectSettings.ProjectPositionAnnotation != validatedValue)
            {
                this.Model.ProjectSettings.ProjectPositionAnnotation = validatedValue;
                OnPropertyChanged(() => this.ProjectPositionAnnotation);
            }
        }
    }

    /// <summary>
    /// Same sanitize-and-compare pattern, applied to the additional annotation.
    /// </summary>
    public string ProjectAdditionalAnnotation
    {
        get => this.Model.ProjectSettings.ProjectAdditionalAnnotation ??= string.Empty;
        set
        {
            var validatedValue = MELVENIX.Sesam.Wind.Helpers.File.FileUtils.SanitizeFileName(value);

            if (this.Model.ProjectSettings.ProjectAdditionalAnnotation != validatedValue)
            {
                this.Model.ProjectSettings.ProjectAdditionalAnnotation = validatedValue;
                OnPropertyChanged(() => this.ProjectAdditionalAnnotation);
            }
        }
    }

    public string FeedbackText
    {
        get => this.feedbackText;
        set
        {
            // The text is sanitized before storage, and the notification fires on every set.
            this.feedbackText = value.Sanitize();
            OnPropertyChanged(() => this.FeedbackText);
        }
    }

    public bool ProjectFolderPathIsValid
    {
        get => this.projectFolderPathIsValid;
        set
        {
            // MainWindowFieldsEnabled is notified as well, because its value is refreshed whenever
            // validity changes.
            if (this.projectFolderPathIsValid != value)
            {
                this.projectFolderPathIsValid = value;

                this.OnPropertyChanged(nameof(this.ProjectFolderPathIsValid));
                this.OnPropertyChanged(() => this.MainWindowFieldsEnabled);
            }
        }
    }

    public string SetupFileName
    {
        // Falls back to DefaultWindModelXml when no name, or an empty one, has been set.
        get => string.IsNullOrEmpty(this.setupFileName) ? DefaultWindModelXml : this.setupFileName;
        set
        {
            if ((this.setupFileName == null) || (this.setupFileName != value))
            {
                this.setupFileName = value;
            }
        }
    }
    
    /// <summary>
    /// The getter maps an unset path to "". The setter only works when the value differs; it then
    /// either accepts the folder or clears it and marks it invalid. Logging and the
    /// WaveWindCombinations notification happen on every assignment.
    /// </summary>
    public string ProjectFolderPath
    {
        get => this.projectFolderPath ?? "";
        set
        {
            try
            {
                if (this.projectFolderPath != value)
                {
                    // The setup file path is resolved under the requested folder through
                    // GetValidatedPathUnderRoot.
                    string? fullSetupFilePath = SetupFileName == null || value == null ? null :
                                                MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GetValidatedPathUnderRoot(rootPath: value, SetupFileName);

                    // The folder is accepted only when both names are present and
                    // PathHasSpacesAndIsNotFloatingWorkspace returns false for it.
                    var isValidPath = SetupFileName != null && value != null  &&
                                      !MELVENIX.Sesam.Wind.Helpers.File.XmlFile.PathHasSpacesAndIsNotFloatingWorkspace(value, fullSetupFilePath);
                    if (isValidPath)
                    {
                        // A null result from the long-path conversion is logged and replaced by ""
                        // so that later code never sees null.
                        this.projectFolderPath = MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GetLongPathIfNeeded(path: value);

                        if (this.projectFolderPath == null)
                        {
                            Log.Error($"this.projectFolderPath == null, but value was '{value}'. Setting it to empty string.");
                            this.projectFolderPath = string.Empty;
                        }

                        string fullSetupFilePathLongIfNeeded = MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GetLongPathIfNeeded(path: MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GetValidatedPathUnderRoot(rootPath: this.projectFolderPath, SetupFileName));
                        // Opening and closing the file throws when it is missing or unreadable.
                        // The catch then resets the already assigned folder to "" and marks it
                        // invalid.
                        File.OpenRead(fullSetupFilePathLongIfNeeded).Close(); // Test that file exists...
                        // ProjectFile is assigned after the folder field because its setter
                        // discards the value while ProjectFolderPath is empty.
                        this.ProjectFile = fullSetupFilePathLongIfNeeded;

                        if (Log.IsDebugEnabled)
                        {
                            Log.Debug("ProjectFolderPath - Directory.SetCurrentDirectory(" + this.projectFolderPath + ");");
                        }

                        // Changes the process-wide current directory, so relative paths used
                        // anywhere afterwards resolve against the project folder.
                        Directory.SetCurrentDirectory(this.projectFolderPath);

                        Properties.Settings.Default.LastSelectedProjectFolder = this.projectFolderPath;
                        Properties.Settings.Default.LastUsedWindFileFolder = this.projectFolderPath;

                        // Existing tables are replaced with empty ones, and tables that are null
                        // stay null.
                        if (this.ResultsTable != null)
                        {
                            this.ResultsTable = [];
                        }

                        if (this.UlsMemberResultsTable != null)
                        {
                            this.UlsMemberResultsTable = [];
                        }

                        if (this.UlsPunchResultsTable != null)
                        {
                            this.UlsPunchResultsTable = [];
                        }

                        this.ProjectFolderPathIsValid = true;
                    }
                    else
                    {
                        this.projectFolderPath = string.Empty;
                        this.ProjectFolderPathIsValid = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Could not set ProjectFolderPath to {value}. SetupFileName: {SetupFileName}. Exception: ", ex);
                this.projectFolderPath = string.Empty;
                this.ProjectFolderPathIsValid = false;
            }

            Log.Info($"ProjectFolderPath set to '{this.projectFolderPath}' from requested value '{value}'. Valid: {this.ProjectFolderPathIsValid}");

            this.OnPropertyChanged(nameof(this.WaveWindCombinations));
        }
    }

    /// <summary>
    /// With no project folder, the file is forced to "" whatever value is given. An unchanged value
    /// returns early without a title notification. A new value is stored in settings and added to
    /// the recent list.
    /// </summary>
    public string ProjectFile
    {
        get => this.projectFile;
        set
        {
            if (!string.IsNullOrEmpty(this.ProjectFolderPath))
            {
                if (this.projectFile == value)
                {
                    return;
                }

                this.projectFile = value;
                Properties.Settings.Default.LastSelectedProjectFile = value;
                AddToListOfLastUsedProjects(value);
            }
            else
            {
                this.projectFile = "";
            }

            OnPropertyChanged(() => this.WindowTitle);
        }
    }

    /// <summary>
    /// Inserts the path at the front only when it is absent. An existing entry keeps its position.
    /// </summary>
    private static void AddToListOfLastUsedProjects(string folder)
    {
        var lastUsedProjectFolders = Properties.Settings.Default.LastUsedProjects;

        if (!lastUsedProjectFolders.Contains(folder))
        {
            lastUsedProjectFolders.Insert(0, folder);
        }
    }

    public string WindowTitle
    {
        get
        {
            // The title is the program name plus version text, followed by " - " and ProjectFile
            // when one is set.
            string res = "Sesam Wind Manager "+Providers.AppVersionProvider.ProgramVersionWithDorV;

            if (!string.IsNullOrEmpty(this.ProjectFile))
            {
                res += " - " + this.ProjectFile;
            }

            return res;
        }
    }

    /// <summary>
    /// A null value is ignored and the previous value is kept, but the settings are still written,
    /// node names are set up again and all four notifications still fire. ProjectSettings is
    /// created if it is missing.
    /// </summary>
    public string StructureFile
    {
        get
        {
            return this.structureFile;
        }

        set
        {
            if (value != null)
            {
                this.structureFile = value.Trim();
            }

            if (this.Model != null)
            {
                this.Model.ProjectSettings ??= new();
                this.Model.ProjectSettings.StructureFile = this.structureFile;
            }

            this.SetUpInternalNodeNrAndExternalNodeName();

            this.OnPropertyChanged(nameof(this.StructureFile));
            this.OnPropertyChanged(() => this.StructureFileToolTip);
            this.OnPropertyChanged(() => this.ReadyToStartNewBHawCProcessEnabled);
            this.OnPropertyChanged(() => this.StructureModelFileValidationResult);
        }
    }

    public MELVENIX.Sesam.Wind.Common.SuperelementFormatType ConvertFormatSetByDownloadTask { get; set; } = MELVENIX.Sesam.Wind.Common.SuperelementFormatType.SesamComplete;
    
    /// <summary>
    /// With null ProjectSettings the getter returns "" and the setter stores nothing but still
    /// notifies. Example: setting "a" compares null with "a", raises both notifications, and the
    /// getter still returns "".
    /// </summary>
    public string WasimSsgFile
    {
        get => this.Model.ProjectSettings?.WasimSsgFile ?? string.Empty;

        set
        {
            if (this.Model.ProjectSettings?.WasimSsgFile != value)
            {
                if (this.Model.ProjectSettings != null)
                {
                    this.Model.ProjectSettings.WasimSsgFile = value;
                }

                this.OnPropertyChanged(() => this.WasimSsgFile);
                // The response reconstruction file validation depends on this file, so it is
                // re-evaluated as well.
                this.OnPropertyChanged(() => this.ResponseReconstructionFilesValidationResult);
            }
        }
    }

    /// <summary>
    /// Same forwarding pattern as WasimSsgFile, without the validation notification.
    /// </summary>
    public string WasimMassInputFile
    {
        get => this.Model.ProjectSettings?.WasimMassInputFile ?? string.Empty;

        set
        {
            if (this.Model.ProjectSettings?.WasimMassInputFile != value)
            {
                if (this.Model.ProjectSettings != null)
                {
                    this.Model.ProjectSettings.WasimMassInputFile = value;
                }

                this.OnPropertyChanged(() => this.WasimMassInputFile);
            }
        }
    }

    /// <summary>
    /// Normalizes input to distinct integers in ascending order. Example: "5,3,5" is stored as the
    /// list 3,5. The change test compares the raw input with the stored normalized text, so "5,3"
    /// against a stored "3,5" counts as a change. ResponseReconstruction is created when missing.
    /// </summary>
    public string ResponseReconstructionNodeList
    {
        get => this.Model.ProjectSettings?.ResponseReconstruction?.NodeList ?? string.Empty;

        set
        {
            if (this.Model.ProjectSettings?.ResponseReconstruction?.NodeList != value)
            {
                if (this.Model.ProjectSettings != null)
                {
                    this.Model.ProjectSettings.ResponseReconstruction ??= new();
                    this.Model.ProjectSettings.ResponseReconstruction.NodeList = value.GetIntegersFromCommaSeparatedString().Distinct().ToList()
                                                                                                  .OrderBy(x => x).CreateCommaSeparatedStringFromIntegers();
                }

                this.OnPropertyChanged(() => this.ResponseReconstructionNodeList);
            }
        }
    }
}
