using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.Workflow;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using OBBEBEX.One.TaskExecution;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using SesamWindManager.Mvvm;
using SesamWindManager.Models;
using SesamWindManager.Properties;
using SesamWindManager.Telemetry;
using SesamWindManager.Validation;
using SesamWindModel;

namespace SesamWindManager.ViewModel
{
    /// <summary>
    /// View model for the window that lists .tff load time-series files in a chosen folder and
    /// converts the selected ones through parallel jobs, reporting progress through the status text
    /// and list.
    /// </summary>
    public class ConvertVTSToWindWindowViewModel : ConverterBaseViewModel
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        ///     The telemetry proxy
        /// </summary>
        private readonly TelemetryProxy telemetryProxy;

        /// <summary>
        ///     Gets or sets the view.
        /// </summary>
        /// <value>
        ///     The view.
        /// </value>
        public ConvertVTSToWindWindow View { get; set; }
        
        /// <summary>
        ///     The property vts file selected
        /// </summary>
        private bool propertyVtsFileSelected;
        
        /// <summary>
        ///     The property actual status
        /// </summary>
        private string propertyActualStatus;

        /// <summary>
        ///     The property actual status list
        /// </summary>
        private ObservableCollection<string> propertyActualStatusList = new ObservableCollection<string>();

        /// <summary>
        ///     Gets the vts files.
        /// </summary>
        /// <value>
        ///     The vts files.
        /// </value>
        private List<string> vtsFiles = new List<string>();

        /// <summary>
        /// The property manual channel input
        /// </summary>
        private bool propertyManualChannelInput;
        
        /// <summary>
        /// The property vts source folder
        /// </summary>
        private string propertyVtsFolder;
        
        /// <summary>
        /// The property can set channels
        /// </summary>
        private bool canSetChannels;
        
        /// <summary>
        /// Property list of vts files to be converted
        /// </summary>
        private ObservableCollection<ConvertFileListItem> propertyListOfVtsFilesToBeConverted;
        
        /// <summary>
        /// The property project folder path
        /// </summary>
        private string propertyProjectFolderPath;

        /// <summary>
        /// Used only to read the six force and moment channel numbers from each file while listing
        /// the folder; the conversion itself runs inside the jobs.
        /// </summary>
        private readonly BHawCToWindConverter bHawCToWindConverter = new BHawCToWindConverter();

        /// <summary>
        /// Initializes a new instance of the <see cref="ConvertVTSToWindWindowViewModel" /> class.
        /// </summary>
        /// <param name="projectFolderPath">The project folder.</param>
        /// <param name="proxy">The proxy.</param>
        public ConvertVTSToWindWindowViewModel(string projectFolderPath, TelemetryProxy proxy)
        {
            // IsConverting is cleared before the commands are built so that their can-run checks
            // start out enabled.
            IsConverting = false;

            // The bar is reset to one step here; Convert resets it again to the number of selected
            // files.
            ResetProgressBar(1);

            // Any exception during setup is logged and swallowed, so the window still opens,
            // possibly with commands or folder left unset.
            try
            {
                Log.Info(MethodBase.GetCurrentMethod());

                this.telemetryProxy = proxy;

                this.SelectSourceFolderCommand = new DelegateCommand(this.SelectSourceFolder, this.CanRunSelectSourceFolderCommand);
                this.ConvertCommand = new DelegateCommand(this.Convert, this.CanRunConvertCommand);
                this.CancelConversionsCommand = new DelegateCommand(this.CancelConversions, this.CanRunCancelConversionsCommand);
                this.SelectAllVtsFilesCommand = new DelegateCommand(this.SelectAllVtsFiles, this.CanRunSelectAllVtsFilesCommand);
                this.SelectNoneVtsFilesCommand = new DelegateCommand(this.DeselectAllBladedFiles, this.CanRunSelectNoneBladedFilesCommand);

                // Goes through the setter, which falls back to an empty string when the folder
                // does not exist.
                this.ProjectFolderPath = projectFolderPath;

                // Setting the folder saves it again, lists its files and sets the validation
                // result, so the last used folder is scanned as soon as the window opens.
                this.VtsFolder = Settings.Default.VtsLastUsedSourceFolder;
                // Starts from the processor's current parallel count; Convert writes the value
                // back, so a change made in this window applies to later runs.
                this.MaxNumberOfParallelConversions = TaskProcessor.Count;
            }
            catch (Exception e)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", e);
            }
        }

        /// <summary>
        ///     Gets the command to select the source folder.
        /// </summary>
        /// <value>
        ///     The command to select the source folder.
        /// </value>
        public ICommand SelectSourceFolderCommand { get; private set; }

        /// <summary>
        ///     Determines whether this instance can run the select source folder command.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance can run the select source folder command; otherwise, <c>false</c>.
        /// </returns>
        public bool CanRunSelectSourceFolderCommand()
        {
            return !this.IsConverting;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [Vts file selected].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [Vts file selected]; otherwise, <c>false</c>.
        /// </value>
        public bool VtsFileSelected
        {
            get
            {
                return this.propertyVtsFileSelected;
            }

            set
            {
                if (this.propertyVtsFileSelected == value)
                {
                    return;
                }

                this.propertyVtsFileSelected = value;
                this.OnPropertyChanged(() => this.VtsFileSelected);
            }
        }

        /// <summary>
        ///     Selects the source folder.
        /// </summary>
        public void SelectSourceFolder()
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            if (this.VtsFolder != null && Directory.Exists(this.VtsFolder))
            {
                folderBrowserDialog.SelectedPath = this.VtsFolder;
            }

            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            this.VtsFolder = folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        ///     Gets the command to select all vts files.
        /// </summary>
        /// <value>
        ///     The command to select all vts files.
        /// </value>
        public ICommand SelectAllVtsFilesCommand { get; private set; }
        
        /// <summary>
        ///     Determines whether this instance can run the select all vts files command.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance can run the select all vts files command; otherwise, <c>false</c>.
        /// </returns>
        public bool CanRunSelectAllVtsFilesCommand()
        {
            return !this.IsConverting;
        }


        /// <summary>
        ///     Selects all vts files.
        /// </summary>
        public void SelectAllVtsFiles()
        {
            foreach (var item in this.ListOfVtsToBeConverted)
            {
                // Only rows whose status starts with "OK" can be selected, so files with no
                // channels found stay unselected.
                item.IsSelected = item.FileStatus.StartsWith("OK");
            }

            // The items are changed in place, so the collection itself is raised again to refresh
            // the bindings.
            this.OnPropertyChanged(() => this.ListOfVtsToBeConverted);
        }

        /// <summary>
        ///     Gets the command to deselect all vts files.
        /// </summary>
        /// <value>
        ///     The command to deselect all vts files.
        /// </value>
        public ICommand SelectNoneVtsFilesCommand { get; private set; }
        
        /// <summary>
        ///     Determines whether this instance can run the deselect all vts files command.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance can run the deselect all vts files command; otherwise, <c>false</c>.
        /// </returns>
        public bool CanRunSelectNoneBladedFilesCommand()
        {
            return !this.IsConverting;
        }


        /// <summary>
        ///     Deselects all vts files.
        /// </summary>
        public void DeselectAllBladedFiles()
        {
            foreach (var item in this.ListOfVtsToBeConverted)
            {
                item.IsSelected = false;
            }

            this.OnPropertyChanged(() => this.ListOfVtsToBeConverted);
        }

        /// <summary>
        ///     Gets or sets the actual status.
        /// </summary>
        /// <value>
        ///     The actual status.
        /// </value>
        public string ActualStatus
        {
            get
            {
                return this.propertyActualStatus;
            }

            set
            {
                // Prefixes the message with the time as hh:mm:ss:fff, e.g. "09:05:03:007 |
                // Converting 3 file(s)". Now is read four times, so the parts can come from
                // slightly different moments.
                var status = $"{DateTime.Now.Hour:00}:{DateTime.Now.Minute:00}:{DateTime.Now.Second:00}:{DateTime.Now.Millisecond:000} | {value}";
                this.propertyActualStatus = status;
                // The setter of ActualStatusList inserts this entry at the top of the existing
                // list rather than replacing it, so the status history keeps growing.
                this.ActualStatusList = new ObservableCollection<string>
                {
                    status
                };
                // The raw message is logged without the time prefix.
                Log.Info(value);
                this.OnPropertyChanged(() => this.ActualStatus);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [manual channel input].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [manual channel input]; otherwise, <c>false</c>.
        /// </value>
        public bool ManualChannelInput
        {
            get
            {
                return this.propertyManualChannelInput;
            }

            set
            {
                if (this.propertyManualChannelInput == value)
                {
                    return;
                }

                this.propertyManualChannelInput = value;

                // Switching mode rebuilds the file list: in manual mode every file is listed as OK
                // without reading its channels.
                this.FindVtsFilesInFolder();
                this.OnPropertyChanged(() => this.ManualChannelInput);

            }
        }

        /// <summary>
        ///     Gets or sets the list with the logger text.
        /// </summary>
        /// <value>
        ///     The actual_ status_ list.
        /// </value>
        public ObservableCollection<string> ActualStatusList
        {
            get
            {
                return this.propertyActualStatusList;
            }

            set
            {
                // Each new item is inserted at index 0, so the newest entry shows first; with
                // several items in one call, the last one ends up on top.
                var collection = this.propertyActualStatusList;
                foreach (var item in value)
                {
                    collection.Insert(0, item);
                }

                this.propertyActualStatusList = collection;

                this.OnPropertyChanged(() => this.ActualStatusList);
            }
        }

        public ValidationResult FolderValidationResult { get; set; }

        /// <summary>
        ///     Gets or sets the vts source folder.
        /// </summary>
        /// <value>
        ///     The vts source folder.
        /// </value>
        public string VtsFolder
        {
            get
            {
                return this.propertyVtsFolder;
            }

            set
            {
                // Stored and saved to the settings even when the folder does not exist, so a bad
                // path is remembered for the next session.
                this.propertyVtsFolder = value;
                Settings.Default.VtsLastUsedSourceFolder = value;
                Settings.Default.Save();

                // Directory.Exists returns false for null or empty, so those values go to the
                // failed branch.
                if (Directory.Exists(value))
                {
                    this.FindVtsFilesInFolder();
                    this.CanSetChannels = true;
                    // A missing folder does not clear the old file list; only the flags and the
                    // validation result change.
                    this.VtsFileSelected = true;
                    this.FolderValidationResult = ValidationResult.Passed("", "");
                }
                else
                {
                    this.CanSetChannels = false;
                    this.VtsFileSelected = false;
                    this.FolderValidationResult = ValidationResult.Failed("The folder does not exist.", "Source folder '" + (value ?? "null") + "' does not exist.");
                }

                this.OnPropertyChanged(() => this.VtsFolder);
                this.OnPropertyChanged(() => this.FolderValidationResult);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether can set channels.
        /// </summary>
        /// <value>
        ///     <c>true</c> if [can set channels]; otherwise, <c>false</c>.
        /// </value>
        public bool CanSetChannels
        {
            get
            {
                return this.canSetChannels;
            }

            set
            {
                this.canSetChannels = value;
                this.OnPropertyChanged(() => this.CanSetChannels);
            }
        }

        /// <summary>
        ///     Gets or sets the user defined Fx.
        /// </summary>
        /// <value>
        ///     The user defined Fx.
        /// </value>
        public int UserDefinedFx
        {
            get
            {
                return Settings.Default.VtsUserDefinedFx;
            }

            set
            {
                if (Settings.Default.VtsUserDefinedFx == value)
                {
                    return;
                }

                // Zero or negative input is stored as 0. Values go straight to the settings, which
                // Convert reads when it builds each job.
                Settings.Default.VtsUserDefinedFx = value <= 0 ? 0 : value;
                Settings.Default.Save();
                this.OnPropertyChanged(() => this.UserDefinedFx);
            }
        }

        /// <summary>
        ///     Gets or sets the user defined Fy.
        /// </summary>
        /// <value>
        ///     The user defined Fy.
        /// </value>
        public int UserDefinedFy
        {
            get
            {
                return Settings.Default.VtsUserDefinedFy;
            }

            set
            {
                if (Settings.Default.VtsUserDefinedFy == value)
                {
                    return;
                }

                Settings.Default.VtsUserDefinedFy = value <= 0 ? 0 : value;
                Settings.Default.Save();
                this.OnPropertyChanged(() => this.UserDefinedFy);
            }
        }

        /// <summary>
        ///     Gets or sets the user defined  Fz.
        /// </summary>
        /// <value>
        ///     The user defined Fz.
        /// </value>
        public int UserDefinedFz
        {
            get
            {
                return Settings.Default.VtsUserDefinedFz;
            }

            set
            {
                if (Settings.Default.VtsUserDefinedFz == value)
                {
                    return;
                }

                Settings.Default.VtsUserDefinedFz = value <= 0 ? 0 : value;
                Settings.Default.Save();
                this.OnPropertyChanged(() => this.UserDefinedFz);
            }
        }

        /// <summary>
        ///     Gets or sets the user defined Mx.
        /// </summary>
        /// <value>
        ///     The user defined Mx.
        /// </value>
        public int UserDefinedMx
        {
            get
            {
                return Settings.Default.VtsUserDefinedMx;
            }

            set
            {
                if (Settings.Default.VtsUserDefinedMx == value)
                {
                    return;
                }

                Settings.Default.VtsUserDefinedMx = value <= 0 ? 0 : value;
                Settings.Default.Save();
                this.OnPropertyChanged(() => this.UserDefinedMx);
            }
        }

        /// <summary>
        ///     Gets or sets the user defined My.
        /// </summary>
        /// <value>
        ///     The user defined My.
        /// </value>
        public int UserDefinedMy
        {
            get
            {
                return Settings.Default.VtsUserDefinedMy;
            }

            set
            {
                if (Settings.Default.VtsUserDefinedMy == value)
                {
                    return;
                }

                Settings.Default.VtsUserDefinedMy = value <= 0 ? 0 : value;
                Settings.Default.Save();
                this.OnPropertyChanged(() => this.UserDefinedMy);
            }
        }

        /// <summary>
        ///     Gets or sets the user defined Mz.
        /// </summary>
        /// <value>
        ///     The user defined Mz.
        /// </value>
        public int UserDefinedMz
        {
            get
            {
                return Settings.Default.VtsUserDefinedMz;
            }

            set
            {
                if (Settings.Default.VtsUserDefinedMz == value)
                {
                    return;
                }

                Settings.Default.VtsUserDefinedMz = value <= 0 ? 0 : value;
                Settings.Default.Save();
                this.OnPropertyChanged(() => this.UserDefinedMz);
            }
        }

        /// <summary>
        ///     Gets or sets the list of vts files to be converted.
        /// </summary>
        /// <value>
        ///     The list of vts files to be converted.
        /// </value>
        public ObservableCollection<ConvertFileListItem> ListOfVtsToBeConverted
        {
            get
            {
                if (this.propertyListOfVtsFilesToBeConverted == null)
                {
                    this.propertyListOfVtsFilesToBeConverted = new ObservableCollection<ConvertFileListItem>();
                }

                return this.propertyListOfVtsFilesToBeConverted;
            }

            set
            {
                // The setter copies the items into the same collection instead of replacing it, so
                // bindings to the existing collection keep working.
                if (this.propertyListOfVtsFilesToBeConverted == null)
                {
                    this.propertyListOfVtsFilesToBeConverted = new ObservableCollection<ConvertFileListItem>();
                }

                this.propertyListOfVtsFilesToBeConverted.Clear();

                foreach (var item in value)
                {
                    this.propertyListOfVtsFilesToBeConverted.Add(item);
                }

                this.OnPropertyChanged(() => this.ListOfVtsToBeConverted);
            }
        }

        /// <summary>
        ///     Gets or sets the name of the project folder
        /// </summary>
        /// <value>
        ///     The name of the project folder.
        /// </value>
        public string ProjectFolderPath
        {
            get
            {
                return this.propertyProjectFolderPath;
            }

            set
            {
                // A path that does not exist is stored as an empty string, and that empty string
                // is then used as the project directory of the jobs.
                if (Directory.Exists(value))
                {
                    if (this.propertyProjectFolderPath != value)
                    {
                        this.propertyProjectFolderPath = value;
                    }
                }
                else
                {
                    this.propertyProjectFolderPath = string.Empty;
                }

                this.OnPropertyChanged(() => this.ProjectFolderPath);
            }
        }

        /// <summary>
        ///     Gets the command to convert the selected vts files.
        /// </summary>
        /// <value>
        ///     The command to convert the selected vts files.
        /// </value>
        public ICommand ConvertCommand { get; private set; }

        /// <summary>
        ///     Determines whether this instance can run the convert command.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance can run the convert command; otherwise, <c>false</c>.
        /// </returns>
        public bool CanRunConvertCommand()
        {
            // Needs at least one selected row and no conversion running.
            return !this.IsConverting && this.ListOfVtsToBeConverted.Where(x => x.IsSelected).ToList().Any();
        }

        /// <summary>
        ///     Converts the selected vts files.
        /// </summary>
        private void Convert()
        {
            // Clears the tasks of any earlier run. JobsDictionary is not cleared, so adding a job
            // id that is already present would throw.
            this.TasksInExecution.Clear();
            this.IsConverting = true;
            var listOfVtsFilesToBeConverted = this.ListOfVtsToBeConverted
                .Where(x => x.IsSelected)
                .Select(x => x.FileName)
                .ToList();

            this.ActualStatus = $"Converting {listOfVtsFilesToBeConverted.Count} file(s) -----------------------------------------";
            this.ResetProgressBar(listOfVtsFilesToBeConverted.Count);
            // With no files selected, IsConverting goes back to false here, since no job event
            // would ever reset it.
            this.IsConverting = listOfVtsFilesToBeConverted.Count > 0;
            this.telemetryProxy?.LogEvent("Converting VTSFlex5 To Sesam", null, new Dictionary<string, double> { { "NumberOfFiles", listOfVtsFilesToBeConverted.Count } });

            // Applies the chosen parallel limit before any job is started.
            TaskProcessor.Count = this.MaxNumberOfParallelConversions;

            int rowNumber = 1;
            foreach (var file in listOfVtsFilesToBeConverted)
            {
                try
                {
                    // The combination and the load case share one new GUID, which links each job
                    // to its context.
                    var combination = new SesamWindExtensionSetUpWaveWindCombination { UniqueId = Guid.NewGuid().ToString() };
                    // The load case only runs the VTS to interface converter; all the other
                    // analysis steps are turned off and the fields they need are left empty.
                    var context = new SesamWindLoadcase
                    {
                        Model = new SesamWindExtensionSetUp
                        {
                            ProjectSettings = new SesamWindExtensionSetUpProjectSettings(),
                            Version = "Version",
                        },
                        RowNumber = rowNumber++,
                        Combination = combination,
                        DoStressStiffening = false,
                        StressStiffeningLoadCaseNumber = 0,
                        Gravity = 0,
                        RunWajac = false,
                        RunMerger = false,
                        RunSestra = false,
                        RunPileSoil = false,
                        RunGensod = false,
                        RunSplice = false,
                        RunFramework = false,
                        RunUlsStaticLoadCase = false,
                        RunBladedToSinConverter = true,
                        UniqueId = combination.UniqueId,
                        ProjectDirectory = ProjectFolderPath,
                        WorkingDirectory = "Not used",
                        RelativeStructureFilePath = string.Empty,
                        Progress = 0,
                        RunSeismicAccelerationMerger = false,
                        CleanUpData = new CleanUpContext(),
                        RunCleanUp = false,
                        UpdateBnbcdForSuperElement = false,
                        InterfacePointHeight = 0,
                        FrameworkReferredJournalFiles = new List<string>(),
                        ResultSetsTableUri = string.Empty,
                        StructuralPartitionsTableUri = string.Empty,
                        RunVtsToInterfaceConverter = true,
                        RunBHawCToInterfaceConverter = false,
                        BHawCAndVtsToInterfaceContext = new BHawCAndVtsToInterfaceExecutionContext
                        {
                            FileToConvert = file,
                            ManualChannelInput = this.ManualChannelInput,
                            UserDefinedFx = Settings.Default.VtsUserDefinedFx,
                            UserDefinedFy = Settings.Default.VtsUserDefinedFy,
                            UserDefinedFz = Settings.Default.VtsUserDefinedFz,
                            UserDefinedMx = Settings.Default.VtsUserDefinedMx,
                            UserDefinedMy = Settings.Default.VtsUserDefinedMy,
                            UserDefinedMz = Settings.Default.VtsUserDefinedMz
                        }
                    };
                    var job = new WindAnalysisJob(TaskRepository.GetTaskDefinition("VtsToInterfaceConverterTask"), combination, context)
                    {
                        ProjectFolderPath = ProjectFolderPath,
                    };
                    // Subscribed before the job starts, so its first events are not missed.
                    job.PropertyChanged += this.ConverterJobPropertyChanged;

                    // The job is added to JobsDictionary only after it has started; if an event
                    // arrives before that, GetLc may find no context and the file name is left out
                    // of the status.
                    job.RunLoadCaseAnalysis();
                    Log.Debug($"Adding new job: {job.JobId} - {job}");
                    this.JobsDictionary.Add(job.JobId, context);
                    this.TasksInExecution.Add(job);
                }
                catch (Exception e)
                {
                    // A failure for one file is shown in the status, and the loop goes on with the
                    // next file.
                    var status = "Exception occurred in: " + MethodBase.GetCurrentMethod()?.Name + ": " + Log.Debug(e);
                    this.ActualStatus = status;
                }
            }
        }

        /// <summary>
        ///     Handles the PropertyChanged event of the ConverterJob control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs">PropertyChangedEventArgs</see> instance containing the event data.</param>
        private void ConverterJobPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only job execution events are handled; ordinary property changes are ignored.
            if (!(e is JobEvent jobEvent))
            {
                return;
            }

            var jobExecutionEvent = jobEvent.ExecutionEvent;

            string statusText;

            // Events that the base class does not turn into status text are ignored, so they do
            // not change IsConverting.
            if (!SetEventTypeInStatusText(jobExecutionEvent, out statusText))
            {
                return;
            }

            // Recomputed on each event; the run counts as finished only when the converted count
            // reaches the number to convert.
            this.IsConverting = this.NumberOfFilesConverted < this.NumberOfFilesToConvert;

            // To show the current job being executed in the status text, the information about the job has to be retrieved.
            var lc = this.GetLc(sender);

            var jobInformation = string.Empty;
            if (lc != null)
            {
                jobInformation = "'" + Path.GetFileName(lc.BHawCAndVtsToInterfaceContext.FileToConvert)  + "'";
            }

            ConverterBaseViewModel.SetActualStatusBasedOnExecutionEvent(sender, ref statusText, jobExecutionEvent, jobInformation);

            if (string.IsNullOrEmpty(statusText) == false)
            {
                this.ActualStatus = statusText;
            }

            // The closing steps below run only on the event that completes the batch.
            if (this.IsConverting)
            {
                return;
            }

            this.TasksInExecution.Clear();
            this.ActualStatus =
                "Finished converting -----------------------------------------";

            // Make the window come to front.
            this.View?.RefreshFocus();
        }

        /// <summary>
        ///     Finds the vts files in folder.
        /// </summary>
        public void FindVtsFilesInFolder()
        {
            try
            {
                this.vtsFiles.Clear();

                var itemListOfVtsToBeConverted = new ObservableCollection<ConvertFileListItem>();

                // Returning here keeps the old list on screen, because the list is only replaced
                // at the end.
                if (string.IsNullOrEmpty(this.VtsFolder))
                {
                    return;
                }

                // Lists only the top folder. Sorting by length and then by name puts shorter names
                // first, e.g. "run2.tff" before "run10.tff".
                this.vtsFiles = Directory.GetFiles(this.VtsFolder, "*.tff", SearchOption.TopDirectoryOnly)
                    .OrderBy(stringItem => stringItem.Length)
                    .ThenBy(stringItem => stringItem)
                    .ToList();

                foreach (var name in this.vtsFiles)
                {
                    if (this.ManualChannelInput)
                    {
                        itemListOfVtsToBeConverted.Add(new ConvertFileListItem { FileName = name, FileStatus = "OK with user defined channels.", IsSelected = true });
                    }
                    else
                    {
                        var channels = this.bHawCToWindConverter.GetChannelsForVts(name);

                        // A null result or all six channels equal to 0 means the channels were not
                        // found, and the file is listed but not selected.
                        if (channels == null || Equals(channels, new Tuple<int, int, int, int, int, int>(0, 0, 0, 0, 0, 0)))
                        {
                            itemListOfVtsToBeConverted.Add(new ConvertFileListItem { FileName = name, FileStatus = "Cannot find Fx, Fy, Fz, Mx, My and Mz channels in .tff file", IsSelected = false });
                        }
                        else
                        {
                            itemListOfVtsToBeConverted.Add(new ConvertFileListItem { FileName = name, FileStatus = $"OK Channels: Fx: {channels.Item1}, Fy: {channels.Item2}, Fz: {channels.Item3}, Mx: {channels.Item4}, My: {channels.Item5}, Mz: {channels.Item6}", IsSelected = true });
                        }
                    }
                }

                // If the scan throws, this line is skipped and the previous list stays, while
                // vtsFiles has already been cleared or partly rebuilt.
                this.ListOfVtsToBeConverted = itemListOfVtsToBeConverted;
            }
            catch (Exception e)
            {
                Log.Error("Exception in FindVtsFilesInFolder: ", e);
            }
        }
    }
}
