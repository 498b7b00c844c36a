/*
 * Prepares the main window's view model when a project is loaded. It picks batch and cloud flags
 * from the app style, starts one license check, opens the project and, in batch mode, blocks until
 * opening has finished. It keeps the wave/wind combination grid in step with the model. Model
 * combinations are collected on a background task and added on the UI dispatcher, while removed
 * rows have their folders deleted and are written back to the model. It resolves the wind force
 * node in the structure file, either from an external node number or from the node nearest a
 * coordinate. It also refreshes the job status text of every combination.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SesamWindModel;

namespace SesamWindManager.ViewModel;

public partial class MainWindowViewModel : ScalableBaseViewModel
{

    #region methods
    /// <summary>
    /// Every DOS-style value turns batch mode on, only the two cloud variants request cloud
    /// execution, and GUI or any unlisted value clears both flags. ActualAppStyle is stored last;
    /// ValidateLicenseAsync later reads it to skip the entitlement call for the cloud and bladed
    /// batch styles.
    /// </summary>
    private void SetAppStyle(MELVENIX.Sesam.Wind.Common.AppStyle appStyle)
    {
        switch (appStyle)
        {
            case MELVENIX.Sesam.Wind.Common.AppStyle.DOS:
            case MELVENIX.Sesam.Wind.Common.AppStyle.Local:
                IsDosMode = true;
                ShallRunInCloudIsSetFromCommandLine = false;
                break;
            case MELVENIX.Sesam.Wind.Common.AppStyle.DOSCLOUD:
            case MELVENIX.Sesam.Wind.Common.AppStyle.DoSAndCloud:
                IsDosMode = true;
                ShallRunInCloudIsSetFromCommandLine = true;
                break;
            case MELVENIX.Sesam.Wind.Common.AppStyle.DOSBLADED:
                IsDosMode = true;
                ShallRunInCloudIsSetFromCommandLine = false;
                break;
            case MELVENIX.Sesam.Wind.Common.AppStyle.GUI:
            default:
                IsDosMode = false;
                ShallRunInCloudIsSetFromCommandLine = false;
                break;
        }

        ActualAppStyle = appStyle;
    }

    /// <summary>
    /// Creates the model root and its ProjectSettings and General sections only where they are
    /// null, so loaded data is kept and later code can dereference these sections directly.
    /// </summary>
    private void EnsureThatModelStructureExists()
    {
        Model ??= new SesamWindModel.SesamWindExtensionSetUp();
        Model.ProjectSettings ??= new SesamWindModel.SesamWindExtensionSetUpProjectSettings();
        Model.General ??= new SesamWindModel.SesamWindExtensionSetUpGeneral();
    }
    #endregion

    #region properties
    /// <summary>
    /// The Wind/Wave combinations grid data source
    /// </summary>
    public MELVENIX.Sesam.Wind.Helpers.Windows.Collection.ObservableCollectionExtended<SesamWindModel.SesamWindExtensionSetUpWaveWindCombination> WaveWindCombinations => waveWindCombinations ??= CreateWaveWindCombinationsCollection();

    /// <summary>
    /// Gets or sets a value indicating whether this instance main window fields enabled.
    /// </summary>
    public bool MainWindowFieldsEnabled
    {
        // The stored flag alone is not enough: a missing license or an invalid project folder
        // makes the getter return false even while the flag is true.
        get => mainWindowFieldsEnabled && userHasLicense && ProjectFolderPathIsValid;
        set
        {
            if (mainWindowFieldsEnabled == value) return;
            // Enabling also expires the telemetry opt-in. If the stored question date parses and
            // is at least 365 days old, sending is switched off. For example, a date 400 days back
            // gives 400 ≥ 365, so sending is turned off. A missing or unparsable date leaves the
            // setting as it is.
            if (value)
            {
                if (DateTime.TryParse(Properties.Settings.Default?.OptInTelemetryQuestionAskedOnThisDate, out var optInQuestionAsked))
                {
                    if ((DateTime.Now - optInQuestionAsked).TotalDays >= 365)
                    {
                        SendProductImprovementTelemetryData = false;
                    }
                }
            }
            mainWindowFieldsEnabled = value;
            // Raised only when the stored flag changes; changes to the license or folder validity
            // need their own notification, as UserHasLicense does below.
            OnPropertyChanged(() => MainWindowFieldsEnabled);
        }
    }

    /// <summary>
    /// Gets or sets the name of the user.
    /// </summary>
    public string UserName
    {
        get => userName;
        set
        {
            if (userName == value) return;
            userName = value;
            OnPropertyChanged(() => UserName);
        }
    }

    internal bool UserHasLicense
    {
        get => userHasLicense;
        set
        {
            if (userHasLicense == value) return;
            userHasLicense = value;
            // Granting a license also sets the stored flag. Revoking leaves the flag, but the
            // getter still returns false. The second notification is raised because the getter
            // depends on the license even when the stored flag did not change.
            if (value) MainWindowFieldsEnabled = true;
            OnPropertyChanged(() => UserHasLicense);
            OnPropertyChanged(() => MainWindowFieldsEnabled);
        }
    }

    internal string LicenceMessage
    {
        get => licenceMessage;
        set
        {
            if (licenceMessage == value) return;
            licenceMessage = value;
            OnPropertyChanged(() => LicenceMessage);
        }
    }


    /// <summary>
    /// Gets or sets the main tab index.
    /// </summary>
    public int SelectedTabIndex
    {
        get => selectedTabIndex;
        set
        {
            // There is no equality check, so assigning the same index still raises
            // PropertyChanged.
            selectedTabIndex = value;
            OnPropertyChanged(() => SelectedTabIndex);
        }
    }

    /// <summary>
    /// Any timing status text other than the information text counts as an error.
    /// </summary>
    private bool TimingError => TimingStatusText != TimingStatusInformationText;

    /// <summary>
    /// Holds the task that InitializeStartupValues starts, so other code can await the license
    /// result.
    /// </summary>
    internal System.Threading.Tasks.Task LicenseValidationTask { get; private set; }
    #endregion

    #region events
    public event EventHandler OnRefreshGridRequired;
    #endregion

    #region Destructor
    ~MainWindowViewModel()
    {
        // Releases the project for ProjectFolderPath when the garbage collector finalizes this
        // instance, which happens on the runtime's finalizer thread at a time it chooses.
        MELVENIX.Sesam.Wind.Helpers.File.FileUtils.ReleaseProject(ProjectFolderPath);
    }
    #endregion

    #region methods
    internal void LoadLastUsedProject(bool isDosMode = false)
    {
        // UserHasLicense is read as it stands at this call. ValidateLicenseAsync sets it and may
        // still be running. Only the file name of the last project file is passed; the folder
        // comes from its own setting.
        if (AutoLaunchLastProject && UserHasLicense)
        {
            LoadProject(
                Properties.Settings.Default.LastSelectedProjectFolder,
                System.IO.Path.GetFileName(Properties.Settings.Default.LastSelectedProjectFile),
                isDosMode);
        }
    }

    /// <summary>
    /// Loads current project. If setupFile does not exist: create a new setup file and - if fle does not exist as well - also a new workspace structure.
    /// </summary>
    /// <param name="projectFolder">The project folder.</param>
    internal void LoadProject(string projectFolder, string projectFile = "SesamWindModel.xml", bool isDosMode = false, bool createNew = false)
    {
        // Created on the first load and reused by later loads.
        if (FilterAnalysisState == null)
        {
            FilterAnalysisState = new Models.FilterAnalysisState(this);
        }

        // IsDosMode is set before InitializeStartupValues, which passes it to the license check
        // and uses it to decide whether a filtered results view is created.
        IsDosMode = isDosMode;
        LogBasicSetupData(projectFolder, projectFile, createNew);

        InitializeDelegateCommands();

        InitializeStartupValues();

        // The file name always ends in .xml; a folder and setup file are created only when
        // createNew is set.
        SetupFileName = CreateNewProjectSetupFileIfNeeded(projectFolder, projectFile, createNew);

        OpenProjectAndWaitUntilInitializationHasCompleted(projectFolder, isDosMode);

        // In GUI mode the open is not awaited, so this can run while opening is still in progress;
        // in batch mode it runs after the open has finished.
        UpdateCellVisibilityInfoInLoadCases(null);
    }

    private void OpenProjectAndWaitUntilInitializationHasCompleted(string projectFolder, bool isDosMode)
    {
        // Written by the continuation and polled by the batch-mode loop below.
        var loaded = false;
        OpenProjectAsync(projectFolder, SetupFileName, null, false, true)
              .ContinueWith(_ =>
              {
                  // A ContinueWith without options runs after the open task finishes in any state,
                  // faulted or canceled included.
                  FlsResultReadingInProgress = false;

                  // It is not allowed to use ApplicationDeployment.CurrentDeployment when DOS is used. https://msdn.microsoft.com/en-us/library/ms404263(v=VS.110).aspx
                  if (!IsDosMode)
                  {
                      // Uses the IsDosMode property, which LoadProject set just before.
                      InitializeCloudComputeEnvironments();
                  }
                  ConfigureTasksInExecutionChangeHandling();
                  loaded = true;
              });
        // In batch mode the calling thread polls every 100 ms until the continuation has run, so
        // LoadProject returns with the project open. In GUI mode it returns at once and opening
        // finishes in the background.
        if (isDosMode)
        {
            while (!loaded)
            {
                System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(100));
            }
        }
    }

    private string CreateNewProjectSetupFileIfNeeded(string projectFolder, string projectFile, bool createNew)
    {
        // ChangeExtension replaces or appends the extension: "Wind.txt" and "Wind" both become
        // "Wind.xml".
        projectFile = System.IO.Path.ChangeExtension(projectFile, ".xml");
        if (!createNew) return projectFile;

        CreateNewProjectFolder(projectFolder);
        // The new setup file gets the default workspace, a fixed structure, the superelement
        // sequential workflow and an undefined coupled analysis type.
        CreateEmptySetupFile(System.IO.Path.Combine(projectFolder, projectFile), SesamWindModel.WorkspaceType.Default, SesamWindModel.StructureType.Fixed, SesamWindModel.WorkflowType.SuperelementSequential, SesamWindModel.CoupledAnalysisType.Undefined);
        CreateNewProjectFolder(projectFolder);
        return projectFile;
    }

    private async System.Threading.Tasks.Task ValidateLicenseAsync(bool isDosMode)
    {
        try
        {
            // The cloud and bladed batch styles are granted a license without calling the
            // entitlement service.
            switch (ActualAppStyle)
            {
                case MELVENIX.Sesam.Wind.Common.AppStyle.DOSCLOUD:
                case MELVENIX.Sesam.Wind.Common.AppStyle.DOSBLADED:
                    UserHasLicense = true;
                    Log.Info($"{ActualAppStyle} mode enabled.");
                    return;
            }

            var (hasValidLicense, message, daysLeft) = await MELVENIX.Sesam.Wind.Entitlement.EntitlementCheck.CheckWindManagerLicenseAsync(false);
            LogLicenseResult(hasValidLicense, message, daysLeft);
            UserHasLicense = hasValidLicense;
            // On success the service's message becomes the status text, with null shown as empty.
            if (hasValidLicense)
            {
                ActualStatus = $"{message ?? ""}";
                return;
            }

            Log.Error(message ?? "Empty message", new System.ApplicationException("Licence error reported by Sesam Wind Manager."));
            // In batch mode a missing license is only logged; the warning bar is for the GUI.
            if (isDosMode)
            {
                Log.Error($"Batch mode without licence.");
                return;
            }

            // FormatWhoToContact returns text that completes the sentence after "and".
            var toContact = $"No valid licence for Sesam Wind Manager. For more details: Menu Help/View Log and {FormatWhoToContact()}";
            ShowLicenseWarning(toContact);
        }
        catch (Exception ex)
        {
            // Any exception from the check lands here, the entitlement call's included. The text
            // from Log.Debug(ex) goes into the log and the status, while the warning bar gets the
            // shorter text. In batch mode UserHasLicense is left unchanged; in GUI mode it is
            // cleared.
            var statusText = $"Could not find licence service. Contact {Properties.Settings.Default.SupportEmail} Exception: {Log.Debug(ex)}";
            Log.Error(statusText);
            if (isDosMode)
            {
                return;
            }

            ShowLicenseWarning($"Could not find licence service. Contact {Properties.Settings.Default.SupportEmail}");
            ActualStatus = statusText;
            UserHasLicense = false;
        }
    }

    private void LogLicenseResult(bool hasValidLicense, string message, long daysLeft)
    {
        // Days left below 365 times the configured number of years are printed as a number, and
        // anything more reads "Perpetual". With a threshold of 10 years, 3000 days prints "3000"
        // and 5000 prints "Perpetual".
        var daysLeftString = daysLeft < 365 * MELVENIX.Sesam.Wind.Entitlement.EntitlementCheck.NumberOfYearsFromWhereTheLicenceIsExpectedToBePerpetual ? daysLeft.ToString() : "Perpetual";
        LicenceMessage = $"Licence: '{(hasValidLicense ? "Yes" : "No")}' | '{message ?? ""}' | Days left: '{daysLeftString}'";
        Log.Info(LicenceMessage);

        // Skipped when telemetryProxy is null. The message is sent as a property, while validity
        // (1 or 0) and days left are sent as metrics.
        telemetryProxy?.LogEvent("Licence Thales", new Dictionary<string, string>
        {
            { "Message", message ?? "" }
        }, new Dictionary<string, double>
        {
            { "ValidLicence", hasValidLicense ? 1 : 0 },
            { "DaysLeft", daysLeft },
        });
    }

    private static string FormatWhoToContact()
    {
        // A null or empty support page falls back to the support email, phrased as "contact …";
        // otherwise the text reads "check …".
        if (string.IsNullOrEmpty(MELVENIX.Sesam.Wind.Entitlement.EntitlementCheck.LicenceSupportPageUrl))
        {
            return $"contact {Properties.Settings.Default.SupportEmail}";
        }
        return $"check {MELVENIX.Sesam.Wind.Entitlement.EntitlementCheck.LicenceSupportPageUrl}";
    }

    private void ShowLicenseWarning(string text)
    {
        // Appends rather than replaces, so repeated warnings pile up in the bar, with no separator
        // added.
        TopWarningBarText += text;
        ShowTopWarningBarText = Visibility.Visible;
        ActualStatus = text;
    }

    /// <summary>
    /// Initial values when application is opened
    /// </summary>
    private void InitializeStartupValues()
    {
        // The guard makes this run once per instance. Later project loads neither restart license
        // validation nor attach another CollectionChanged handler.
        if (!startUpValuesAreInitialized)
        {
            HideTopWarningMessageBar();
            // Started without awaiting; the stored task lets later code wait for the result.
            LicenseValidationTask = ValidateLicenseAsync(IsDosMode);
            DeveloperModeEnabled = Visibility.Collapsed;
            AvailableProjects = GetListOfLastUsedProjects();
            //Initial start up default values
            WindWaveCombinationNumber = 1;
            WaveWindCombinationProbability = 1;
            JobInCloud = false;
            // Setting true runs the setter's telemetry opt-in expiry check.
            MainWindowFieldsEnabled = true;
            FloatingFlsDamageReportType = MELVENIX.Sesam.Results.Floating.Core.FloatingFlsReportType.Standard;
            // The maximum damage per checkpoint is recomputed on every change to the floating
            // results collection.
            FloatingFlsResults.CollectionChanged += (_, _) => UpdateMaxDamageByCheckpointId();

            // The filtered collection view is built only with a UI; in the batch modes
            // FloatingFlsResultsView stays unset.
            if (!IsDosMode && !IsDosAndCloudMode)
            {
                FloatingFlsResultsView = System.Windows.Data.CollectionViewSource.GetDefaultView(FloatingFlsResults);
                FloatingFlsResultsView.Filter = FloatingDamageModelFilter;
            }

            ActualStatus = $"Started Sesam Wind Manager {Providers.AppVersionProvider.ProgramVersionWithDorV}.";
            startUpValuesAreInitialized = true;
        }
    }

    /// <summary>
    /// Replaces the first entry, in place, with its last backslash-separated segment and returns
    /// the same list. For example, @"C:\P\W\Model.xml" becomes "Model.xml", and an entry without a
    /// backslash stays unchanged. Null returns null. For an empty list, the indexer throws
    /// ArgumentOutOfRangeException, which is caught, and the empty list is returned.
    /// </summary>
    internal static List<string> RemoveFoldersForFirstItemInList(List<string> projectsAccessed)
    {
        try
        {
            if (projectsAccessed == null) return null;
            var pathParts = projectsAccessed[0].Split('\\');
            projectsAccessed[0] = pathParts[pathParts.Length - 1];
            return projectsAccessed;
        }
        catch (ArgumentOutOfRangeException)
        {
            return projectsAccessed;
        }
    }

    /// <summary>
    /// Creates a collection of wind/wave combinations.
    /// </summary>
    private MELVENIX.Sesam.Wind.Helpers.Windows.Collection.ObservableCollectionExtended<SesamWindModel.SesamWindExtensionSetUpWaveWindCombination> CreateWaveWindCombinationsCollection()
    {
        // Every collection made here carries the change handler, including the temporary one built
        // in UpdateModelWithWaveWindCombinationPartToGrid.
        var result =
            new MELVENIX.Sesam.Wind.Helpers.Windows.Collection.ObservableCollectionExtended<SesamWindModel.SesamWindExtensionSetUpWaveWindCombination>();
        // Register to collection changed event, to set change in model when something is changed in the view.
        result.CollectionChanged += ListWaveWindCombinationsCollectionChanged;
        return result;
    }

    /// <summary>
    /// As an async void event handler, it hands control back to the collection at the first await,
    /// and the model update completes afterwards.
    /// </summary>
    private async void ListWaveWindCombinationsCollectionChanged(
        object sender,
        System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // While IsDeletingMultipleRows is set, the handler does nothing, not even the count
        // notifications.
        if (IsDeletingMultipleRows) return;

        if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
        {
            // Under modelUpdateLock, each removed combination has its folder deleted by UniqueId
            // and is recorded in DeletedWaveWindCombinations before the model is updated from the
            // grid.
            lock (modelUpdateLock)
            {
                if (e.OldItems != null)
                {
                    foreach (SesamWindModel.SesamWindExtensionSetUpWaveWindCombination item in e.OldItems)
                    {
                        DeleteWaveWindCombinationFolder(item.UniqueId);
                        DeletedWaveWindCombinations.Add(item);
                    }
                }
            }
            await UpdateModelWithWaveWindCombinationPartFromGridAsync(false, true);
        }
        // These notifications are raised for every change kind, adds and resets included.
        OnPropertyChanged(() => NumberOfWindWaveCombinations);
        OnPropertyChanged(() => NumberOfSelectedWindWaveCombinations);
        OnPropertyChanged(() => RunInCloudHeaderText);
    }

    /// <summary>
    /// Load number of last used projects from wind settings
    /// </summary>
    /// <returns>List of projects</returns>
    private static System.Collections.Generic.List<string> GetListOfLastUsedProjects()
    {
        // Declared before the try so the catch can return whatever was collected so far.
        var projects = new System.Collections.Generic.List<string>();
        try
        {
            if (Log.IsDebugEnabled) Log.Debug("GetListOfLastUsedProjects");
            // Distinct drops repeated paths and keeps the first occurrence in order.
            var list = Properties
                .Settings.Default.LastUsedProjects.Cast<string>().Distinct().ToList();
            var previousDirectory = System.IO.Directory.GetCurrentDirectory();
            // The working directory is switched to the temp folder, so relative entries are
            // checked there, and it is restored afterwards.
            System.IO.Directory.SetCurrentDirectory(System.IO.Path.GetTempPath());
            projects.AddRange(list.Where(System.IO.File.Exists));
            // Keeps at most the first 20 entries that still exist.
            if (projects.Count > 20) projects = projects.GetRange(0, 20);
            System.IO.Directory.SetCurrentDirectory(previousDirectory);
            // The stored setting is overwritten with the pruned list and saved, so missing files
            // drop out for good.
            var windSetUpXmlSettings = new System.Collections.Specialized.StringCollection();
            windSetUpXmlSettings.AddRange(projects.ToArray());
            Properties.Settings.Default.LastUsedProjects = windSetUpXmlSettings;
            Properties.Settings.Default.Save();


            return projects;
        }
        catch (Exception exception)
        {
            Log.Error($"Exception in: GetListOfLastUsedProjects => ", exception);
            return projects;
        }
    }

    /// <summary>
    /// Should be called after structure file, wind-node-number, Wind Force Node coordinate or WindNodeCoordMode has changed
    /// </summary>
    private void SetUpInternalNodeNrAndExternalNodeName()
    {
        // Returns early when the structure file is unusable; node numbers and the Z range have
        // already been zeroed by then.
        if (ResetNodeNumbersIfStructureFileNotAvailable())
        {
            return;
        }

        try
        {
            (StructureFileMinZ, StructureFileMaxZ) = MELVENIX.Sesam.Wind.Helpers.FEMFile.Nodes.GetMinAndMaxZ(StructureFile);

            // Min and max Z are read for every structure type; node numbers are resolved only for
            // fixed superelement sequential workflows.
            if (Model?.ProjectSettings?.StructureType != SesamWindModel.StructureType.Fixed ||
                Model?.ProjectSettings?.WorkflowType != SesamWindModel.WorkflowType.SuperelementSequential)
            {
                return;
            }

            if (Log.IsDebugEnabled)
            {
                Log.Debug($"UseWindNodeNumber:         {Model?.ProjectSettings?.UseWindNodeNumber}, " +
                          $"UseWindNodeCoordinates:    {Model?.ProjectSettings?.UseWindNodeCoordinates}, " +
                          $"UseWindMultipleLoadPoints: {Model?.ProjectSettings?.UseWindMultipleLoadPoints}");
            }
            // Node lookups use the path validated under the project folder, not the raw
            // StructureFile value.
            var structureFile = MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, StructureFile);

            // Node number mode is checked first. In multiple-load-points mode, or with no mode
            // set, only the Z range is updated.
            if (IsWindNodeNrMode)
            {
                SetInterfaceNodeNumberBasedOnExternalNodeName(structureFile);
                return;
            }

            if (IsWindNodeCoordMode)
            {
                SetInterfaceNodeNumberBasedOnCoordinates(structureFile);
                return;
            }
        }
        catch (Exception exception)
        {
            // Failures in reading the Z range or in node lookups are logged and swallowed, so
            // values assigned before the exception stay as they are.
            Log.Error($"Exception in:{nameof(SetUpInternalNodeNrAndExternalNodeName)} => ", exception);
        }
    }

    private void SetInterfaceNodeNumberBasedOnCoordinates(string femFile)
    {
        // Parses the coordinate text into x, y and z, finds the nearest internal node, then maps
        // that node to its external number.
        var (x, y, z) = MELVENIX.Sesam.Wind.Helpers.String.Parse.ConvertFromStringToVector(WindForceNodeCoordinates);
        SetInternalNodeNrAndNodeName((x, y, z));
        ExternalNodeNr = MELVENIX.Sesam.Wind.Helpers.FEMFile.Nodes.GetExternalNodeNumberBasedOnInternalNodeNumber(femFile, InternalNodeNr);

        if (Log.IsDebugEnabled)
        {
            Log.Debug($"{nameof(SetUpInternalNodeNrAndExternalNodeName)} - ExternalNode {ExternalNodeNr}, InternalNode {InternalNodeNr}");
        }
    }

    private void SetInterfaceNodeNumberBasedOnExternalNodeName(string femFile)
    {
        // The entered wind force node is taken as the external number, and the internal number is
        // looked up from the file.
        ExternalNodeNr = WindForceNode;
        InternalNodeNr = MELVENIX.Sesam.Wind.Helpers.FEMFile.Nodes.GetInternalNodeNumberBasedOnExternalNodeNumber(femFile, ExternalNodeNr);

        if (Log.IsInfoEnabled)
        {
            Log.Info($"{nameof(SetUpInternalNodeNrAndExternalNodeName)} - ExternalNode {ExternalNodeNr} => InternalNode {InternalNodeNr}");
        }
    }

    /// <summary>
    /// Resets the node numbers to zero and minimum and maximum z-values for the structure file, if that is not available.
    /// </summary>
    /// <returns>true, if the structure file is not available.</returns>
    private bool ResetNodeNumbersIfStructureFileNotAvailable()
    {
        void ResetNodesNumber()
        {
            ExternalNodeNr = InternalNodeNr = 0;
        }

        void ResetStructureFileMinMaxZ()
        {
            StructureFileMinZ = StructureFileMaxZ = 0.0;
        }
            
        // Four checks run in order: folder set, file set, path valid under the folder, and file
        // exists. Each failure zeros node numbers and the Z range and returns true. Only
        // ArgumentException from validation is caught; other exceptions propagate.
        if (string.IsNullOrEmpty(ProjectFolderPath))
        {
            Log.Debug("The project folder path is not set. No structure file to read node information from.");
            ResetNodesNumber();
            ResetStructureFileMinMaxZ();
            return true;
        }

        if (string.IsNullOrEmpty(StructureFile))
        {
            Log.Debug("No structure file to read node information from.");
            ResetNodesNumber();
            ResetStructureFileMinMaxZ();
            return true;
        }

        string validPath;
        try
        {
            validPath = MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, StructureFile);
        }
        catch (ArgumentException argEx)
        {
            Log.Error($"The structure file path '{StructureFile}' is invalid for project folder '{ProjectFolderPath}'", argEx);
            ResetNodesNumber();
            ResetStructureFileMinMaxZ();
            return true;
        }
                
        if (!System.IO.File.Exists(validPath))
        {
            Log.Error($"The structure file '{StructureFile}' does not exist in the project folder path '{ProjectFolderPath}'");
            ResetNodesNumber();
            ResetStructureFileMinMaxZ();
            return true;
        }

        return false;
    }

    private void SetInternalNodeNrAndNodeName((double, double, double) vector)
    {
        if (Log.IsDebugEnabled)
        {
            // FormattableString.Invariant keeps the decimal point the same whatever the current
            // culture is.
            Log.Debug(FormattableString.Invariant($"{nameof(SetInternalNodeNrAndNodeName)} - X: {vector.Item1} Y: {vector.Item2} Z: {vector.Item3}"));
        }

        // The structure path is validated again on every call; Item1 to Item3 are the x, y and z
        // values given by the caller.
        InternalNodeNr = MELVENIX.Sesam.Wind.Helpers.FEMFile.Nodes.FindInternalNodeClosestToThisCoordinate(MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, StructureFile), vector.Item1, vector.Item2, vector.Item3);

        if (Log.IsDebugEnabled)
        {
            Log.Debug(FormattableString.Invariant($"{nameof(SetInternalNodeNrAndNodeName)} - {nameof(InternalNodeNr)}: {InternalNodeNr} based on {"vector"}: X: {vector.Item1} Y: {vector.Item2} Z: {vector.Item3}"));
        }
    }

    private bool SetWindNodeProperties(bool nrMode, bool coordNode, bool multipleMode)
    {

        int alreadySet = 0;
        if (nrMode) alreadySet++;
        if (coordNode) alreadySet++;
        if (multipleMode) alreadySet++;

        // At most one mode may be true. For example, (true, false, true) counts 2 and returns
        // false with nothing changed, while all false is accepted and clears every mode.
        if (alreadySet > 1) return false;

        // Backing fields are written directly, so the individual property setters do not run; node
        // numbers are recomputed before any notification is raised.
        isWindNodeNrMode = nrMode;
        windNodeCoordMode = coordNode;
        windNodeMultipleLoadPoints = multipleMode;
        SetUpInternalNodeNrAndExternalNodeName();

        OnPropertyChanged(() => IsWindNodeNrMode);
        OnPropertyChanged(() => IsWindNodeCoordMode);
        OnPropertyChanged(() => IsWindNodeMultipleLoadPoints);
        return true;
    }

    private static ProgressViewModel CreateProgressWindow(int noOfLoadCases, bool isOpenWorkspace = true)
    {
        // For example, loading with 250 gives "Loading workspace" and "Loading 250 load cases".
        var headerText = isOpenWorkspace ? "Loading workspace" : "Updating workspace";
        var statusText = isOpenWorkspace ? $"Loading {noOfLoadCases} load cases" : $"Adding {noOfLoadCases} load cases";
        // The range starts at 0–100; callers can raise the maximum, as the grid update does with
        // its item count.
        var progressViewModel = new ProgressViewModel(0, 100, headerText, statusText);
        var progressWindow = new View.ProgressWindow(progressViewModel);
        // Show is non-modal, so the caller keeps running and drives progress through the returned
        // view model.
        progressWindow.Show();
        return progressViewModel;
    }

    private async System.Threading.Tasks.Task UpdateModelWithWaveWindCombinationPartToGrid(ProgressViewModel progressViewModel = null, bool withStatusUpdate = true)
    {
        if (IsDeletingMultipleRows)
        {
            return;
        }
        if (Log.IsDebugEnabled) Log.Debug("Start: UpdateModelWithWaveWindCombinationPartToGrid");
           
        if (Model == null || WaveWindCombinations == null)
        {
            Log.Error("No model or wave/wind combinations available.");
            return;
        }

        // An empty or missing model list clears the grid and leaves the lookup dictionary
        // untouched.
        if (Model.WaveWindCombination == null || Model.WaveWindCombination.Length == 0)
        {
            if (Log.IsDebugEnabled) Log.Debug("UpdateModelWithWaveWindCombinationPartToGrid - No model available, but no wave/wind combinations.");
            WaveWindCombinations.Clear();
            return;
        }

        // Collecting runs on a pool thread; grid additions go through AddToWaveWindCombinations so
        // they reach the UI thread.
        await System.Threading.Tasks.Task.Run(() =>
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug($"{nameof(UpdateModelWithWaveWindCombinationPartToGrid)} - Starting to update wave/wind combinations datagrid for {Model.WaveWindCombination.Length} combinations");
            }

            var newCombinations = CreateWaveWindCombinationsCollection();
            // The query is deferred and evaluated twice, once by Count and once by foreach. Each
            // time it skips model combinations already in the grid, so repeated calls append only
            // new ones.
            var combinationsFromModel = Model.WaveWindCombination
                .Where(combinationInTheModel => !WaveWindCombinations.Contains(combinationInTheModel));
            var count = combinationsFromModel.Count();
            if (progressViewModel != null)
            {
                progressViewModel.MaximumProgressValue = count;
            }

            var counter = 0;
            foreach (var combinationFromModel in combinationsFromModel)
            {
                // Status is cleared and the UniqueId ensured before the placeholder text is set
                // and the lookup is built.
                combinationFromModel.JobStatus = string.Empty;
                combinationFromModel.EnsureUniqueId();

                if (withStatusUpdate)
                {
                    combinationFromModel.JobStatus = "Waiting for status update...";
                }

                newCombinations.Add(combinationFromModel);

                counter++;
                // Progress updates are throttled. Up to 100 items, each one updates; beyond that,
                // every 100th item and each of the last 100 do. With 1000 items, updates happen at
                // 100, 200 … 800, then at every item from 900 to 1000.
                if (progressViewModel != null && (count <= 100 || counter % 100 == 0 || count - counter <= 100))
                {
                    if (progressViewModel != null)
                    {
                        progressViewModel.ProgressValue = counter;
                    }
                }
            }

            // All new combinations are added in one batch rather than one at a time.
            AddToWaveWindCombinations(newCombinations);

            OnPropertyChanged(() => WaveWindCombinations);
            OnPropertyChanged(() => NumberOfSelectedWindWaveCombinations);
            OnPropertyChanged(() => RunInCloudHeaderText);

            if (WaveWindCombinations == null) return;

            // The lookup keys combinations by UniqueId and keeps the first one for duplicates. It
            // is built apart and assigned at once, so readers see either the old dictionary or the
            // new one.
            var dictionary = new Dictionary<string, SesamWindModel.SesamWindExtensionSetUpWaveWindCombination>();
            foreach (var combination in WaveWindCombinations.Where(combination => !dictionary.ContainsKey(combination.UniqueId)))
            {
                dictionary.Add(combination.UniqueId, combination);
            }

            waveWindCombinationLookup = dictionary;
        });
    }

    private void AddToWaveWindCombinations(System.Collections.Generic.IReadOnlyCollection<SesamWindModel.SesamWindExtensionSetUpWaveWindCombination> combinations)
    {
        // Without a dispatcher, meaning batch mode or no WPF application, the add happens on the
        // current thread. Otherwise Dispatcher.Invoke blocks the background thread until the UI
        // thread has changed the bound collection.
        if (IsDosMode || System.Windows.Application.Current == null)
        {
            WaveWindCombinations.AddRange(combinations);
            return;
        }

        System.Windows.Application.Current.Dispatcher.Invoke(() =>
        {
            WaveWindCombinations.AddRange(combinations);
        });
    }

    /// <summary>
    /// Updates the status message of all wave wind combinations and sets the model containing the status to the Sesam Wind Manager - it does use threads when reading status information from files
    /// </summary>
    private async System.Threading.Tasks.Task UpdateStatusMessageOfAllWaveWindCombinationsAsync()
    {
        var stopWatch = System.Diagnostics.Stopwatch.StartNew();
        WaveWindTabProgressBarText = "Updating status";
        WaveWindTabProgressBarIsValue = 0;
        // Model.WaveWindCombination must be non-null here. The bar's target is its length, and
        // UpdateThisCombination adds one per combination.
        WaveWindTabProgressBarShallValue = Model.WaveWindCombination.Length;
        await System.Threading.Tasks.Task.Run(() =>
        {
            // populating the direcotires in the folder only once instead of finding folder inside threads, 
            // which will cause constant opening and closing of the project folder, and creation of socket to that folder - could lead to latency over a slow VPN server.
            var directoriesInProjectFolder = MELVENIX.Sesam.Wind.Helpers.File.FindFolder.GetDirectoriesInFolder(ProjectFolderPath);
            // Combinations are processed one after another on a single background thread, all
            // using the same directory set.
            foreach (var combination in Model.WaveWindCombination)
            {
                UpdateThisCombination(combination, directoriesInProjectFolder);
            }
        });
        // The elapsed time covers the whole update; PluralS chooses the singular or plural wording
        // from the count.
        ActualStatus =
            $"Updated status of {Model.WaveWindCombination.Length} load case{MELVENIX.Sesam.Wind.Helpers.String.Formatting.PluralS(Model.WaveWindCombination.Length)} ({stopWatch.ElapsedMilliseconds}ms).";
    }

    private void UpdateThisCombination(SesamWindModel.SesamWindExtensionSetUpWaveWindCombination combination, System.Collections.Generic.HashSet<string> directoriesInProjectFolder)
    {
        var combinationStatus = string.Empty;
        // combinationStatus is filled through the ref argument, and the returned value is the
        // progress stored on the combination.
        var progress = GetProgressAndTextToDisplay(combination, directoriesInProjectFolder, null, null, ref combinationStatus, out _);
        UpdateLoadCaseProgressInPercentage(combination, progress);
        combination.JobStatus = combinationStatus;
        // Incremented from the background thread once for each combination, so it reaches the
        // target set at the start.
        WaveWindTabProgressBarIsValue++;
    }
    #endregion
}
