/*
 * Converts the load result files found under a chosen project file's folder, either into one
 * .interface file per result file for a single member end, or into SIN files through analysis
 * jobs. Setting BladedProjectFile reads beams and materials from the project, then scans its
 * folder on a worker task. The found list is staged and later copied into the bound list by a
 * two-second dispatcher timer, which also moves status messages posted from other threads into
 * ActualStatus. ConvertBladedFiles collects the selected convertible files and either feeds them
 * to background converter threads through a second timer, bounded by
 * MaxNumberOfParallelConversions, or creates one WindAnalysisJob per file whose events drive the
 * progress counters. The CanRun methods block new work while IsConverting or IsConvertingToWind is
 * set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using MELVENIX.Sesam.Wind.Bladed.BladedToSesamBackgroundWorkers;
using MELVENIX.Sesam.Wind.Bladed.LoadFileConverter;
using MELVENIX.Sesam.Wind.Bladed.Reader;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Feature;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.Workflow;
using OBBEBEX.One.Geometry;
using OBBEBEX.One.TaskExecution;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel;
using SesamWindManager.Mvvm;
using SesamWindManager.Properties;
using SesamWindManager.Telemetry;
using SesamWindManager.Validation;
using StructureWithResults;


namespace SesamWindManager.ViewModel
{
    /// <summary>
    /// IsConverting, the NumberOfFiles counters, MaxNumberOfParallelConversions, JobsDictionary,
    /// TasksInExecution and the job-event helpers used below are inherited from
    /// ConverterBaseViewModel.
    /// </summary>
    public class ConvertBladedFileWindowViewModel : ConverterBaseViewModel
    {
        // ReSharper disable once InconsistentNaming
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// Period of the status timer started in the constructor; each tick moves queued messages
        /// and any staged file list into the bound properties.
        /// </summary>
        private const int IntervalBetweenStatusUpdatesInSeconds = 2;
        /// <summary>
        /// Thread-safe holder for status text produced by converter threads and event handlers; the
        /// UI thread empties it through UpdateStatusListWithItemsFromMessageListIfAny, both on each
        /// timer tick and before every ActualStatus write.
        /// </summary>
        private readonly ConcurrentBag<string> messagesForActualStatus = new ConcurrentBag<string>();
        /// <summary>
        /// Files found by the folder scan, kept in the same order as
        /// ListOfBladedFilesToBeConverted; FilesToConvert pairs the two lists by index, so both
        /// have to be rebuilt together.
        /// </summary>
        private readonly List<BladedFile> bladedFiles = new List<BladedFile>();
        /// <summary>
        /// Beams read from the project file; GetBeam treats beam numbers as one-based indexes into
        /// this list.
        /// </summary>
        private readonly List<Beam> listOfBeams = new List<Beam>();
        private readonly TelemetryProxy telemetryProxy;
        /// <summary>
        /// Work queue for single-member conversion; StartConversionsTick pops from it until it is
        /// empty.
        /// </summary>
        private Stack<BladedFile> filesToConvert = new Stack<BladedFile>();
        /// <summary>
        /// Timer that starts queued single-member conversions; it is stopped during each tick and
        /// restarted only while files remain.
        /// </summary>
        private DispatcherTimer conversionTicker;
        /// <summary>
        /// Backing value for both ConvertUndeformedForces and its inverse ConvertDeformedForces;
        /// true by default, so the scan looks for *.$82 files and an EF file is needed.
        /// </summary>
        private bool convertUndeformedForces = true;
        /// <summary>
        /// Upper bound for LoadMemberToConvert, copied from listOfBeams.Count each time the project
        /// file is read.
        /// </summary>
        private int numberOfBeams;
        private ObservableCollection<string> propertyActualStatusList = new ObservableCollection<string>();
        private string propertyActualStatus;
        private bool propertyBladedFileSelected;
        private string propertyBladedProjectFile;
        private bool propertyConvertAllBeams;
        private bool propertyConvertOneNode;
        private string propertyInfoCoordinateEnd1;
        private string propertyInfoCoordinateEnd2;
        private string propertyInfoNodeNumberEnd1;
        private string propertyInfoNodeNumberEnd2;
        private bool propertyIsConvertingToSin;
        private bool propertyIsConvertingToWind;
        private ObservableCollection<BladedFileListItem> propertyListOfBladedFilesToBeConverted;
        private bool propertyLoadMemberEnd1Enabled;
        private bool propertyLoadMemberEnd2Enabled;
        private int? propertyLoadMemberToConvert;
        private List<StructureWithResultsBeamMaterial> propertyMaterials;
        private int propertyNumberOfWindFilesConverted;
        private int propertyNumberOfWindFilesConverting;
        private int propertyNumberOfWindFilesToConvert;
        private string propertyProjectFolderPath;
        private List<string> propertySourceBladedFileInfo;
        private OperationState state;
        /// <summary>
        /// Staging list filled by the background scan; the status timer copies it into
        /// ListOfBladedFilesToBeConverted on the UI thread and then clears it.
        /// </summary>
        private ObservableCollection<BladedFileListItem> updatedListOfBladedFilesToBeConverted = new ObservableCollection<BladedFileListItem>();
        /// <summary>
        /// Path of the EF file beside the project file; null when FindEfFile finds none, empty when
        /// the project file does not exist.
        /// </summary>
        private string efFilePath;

        /// <summary>
        /// Sets up the commands with their CanExecute checks, restores the last project file from
        /// settings (which runs the full BladedProjectFile setter, including the folder scan),
        /// picks member end 1 and starts the status timer. Any exception is logged and swallowed,
        /// so later setup steps may be skipped.
        /// </summary>
        public ConvertBladedFileWindowViewModel(string projectFolderPath, TelemetryProxy proxy)
        {
            // Flags and progress counters are set before the try so they hold defined values even
            // if the setup below fails.
            IsConvertingToWind = false;
            IsConverting = false;
            ResetProgressBars(1);
            try
            {
                Log.Info(MethodBase.GetCurrentMethod());
                this.telemetryProxy = proxy;
                this.SelectSourceBladedFileCommand = new DelegateCommand(this.SelectSourceFile, this.CanRunSelectSourceBladedFileCommand);
                this.ConvertBladedFileCommand = new DelegateCommand(this.ConvertBladedFiles, this.CanRunConvertBladedFolderCommand);
                this.SelectAllBladedFilesCommand = new DelegateCommand(this.SelectAllBladedFiles, this.CanRunSelectAllBladedFilesCommand);
                this.SelectNoneBladedFilesCommand = new DelegateCommand(this.DeselectAllBladedFiles, this.CanRunSelectNoneBladedFilesCommand);

                this.ProjectFolderPath = projectFolderPath;
                this.BladedProjectFile = Settings.Default.LastUsedBladedSourceFile;

                FindEfFile();
                this.LoadMemberEnd1Enabled = true;

                // The parallel limit starts at the task processor's current count;
                // ConvertBladedFiles writes it back before starting jobs.
                this.MaxNumberOfParallelConversions = TaskProcessor.Count;

                // The timer runs on the dispatcher thread, so its handler may touch bound
                // collections directly.
                DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(IntervalBetweenStatusUpdatesInSeconds) };
                timer.Tick += this.UpdateStatusListWithItemsFromMessageListIfAnyTick;
                timer.Start();
            }
            catch (Exception ex)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", ex);
            }
        }

        public ConvertBladedFilesWindow View { get; set; }

        /// <summary>
        /// True while single-member .interface conversions run; it gates the CanRun checks and the
        /// completion test in NumberOfWindFilesConverted.
        /// </summary>
        public bool IsConvertingToWind
        {
            get => this.propertyIsConvertingToWind;
            set
            {
                if (this.propertyIsConvertingToWind == value)
                {
                    return;
                }

                this.propertyIsConvertingToWind = value;
                this.OnPropertyChanged(() => this.IsConvertingToWind);
            }
        }

        public ICommand SelectSourceBladedFileCommand { get; }

        /// <summary>
        /// True once an existing project file has been set; LoadMemberToConvert accepts numbers
        /// only while it holds.
        /// </summary>
        public bool BladedFileSelected
        {
            get => this.propertyBladedFileSelected;

            set
            {
                if (this.propertyBladedFileSelected == value)
                {
                    return;
                }

                this.propertyBladedFileSelected = value;
                this.OnPropertyChanged(() => this.BladedFileSelected);
            }
        }

        public ICommand SelectAllBladedFilesCommand { get; }

        public ICommand SelectNoneBladedFilesCommand { get; }

        public ICommand ConvertBladedFileCommand { get; }

        public bool ConversionErrorInformationBoxVisible { get; private set; }

        /// <summary>
        /// Member number for single-member conversion. While a project file is selected the value
        /// is clamped to 1..numberOfBeams and the node numbers and coordinates of both ends are
        /// refreshed; otherwise it becomes null. With 12 beams, 15 becomes 12 and 0 becomes 1; null
        /// stays null because both comparisons with null are false.
        /// </summary>
        public int? LoadMemberToConvert
        {
            get => this.propertyLoadMemberToConvert;

            set
            {
                if (this.BladedFileSelected)
                {
                    this.propertyLoadMemberToConvert = value > this.numberOfBeams ? this.numberOfBeams : value < 1 ? 1 : value;
                    // Backing fields are written directly, and the change events for all five
                    // properties are raised together below.
                    this.propertyInfoNodeNumberEnd1 = this.GetNodeNumberEnd1(this.propertyLoadMemberToConvert);
                    this.propertyInfoCoordinateEnd1 = this.GetCoordinatesEnd1(this.propertyLoadMemberToConvert);
                    this.propertyInfoNodeNumberEnd2 = this.GetNodeNumberEnd2(this.propertyLoadMemberToConvert);
                    this.propertyInfoCoordinateEnd2 = this.GetCoordinatesEnd2(this.propertyLoadMemberToConvert);
                }
                else
                {
                    this.propertyLoadMemberToConvert = null;
                }

                this.OnPropertyChanged(() => this.LoadMemberToConvert);
                this.OnPropertyChanged(() => this.InfoNodeNumberEnd1);
                this.OnPropertyChanged(() => this.InfoCoordinateEnd1);
                this.OnPropertyChanged(() => this.InfoNodeNumberEnd2);
                this.OnPropertyChanged(() => this.InfoCoordinateEnd2);
            }
        }

        /// <summary>
        /// End1 and End2 are kept opposite: setting one to the value the other already holds flips
        /// the other, whose setter then finds them different and stops. Setting End1 to false while
        /// End2 is false makes End2 true.
        /// </summary>
        public bool LoadMemberEnd1Enabled
        {
            get => this.propertyLoadMemberEnd1Enabled;

            set
            {
                this.propertyLoadMemberEnd1Enabled = value;
                if (this.LoadMemberEnd2Enabled == value)
                {
                    this.LoadMemberEnd2Enabled = !value;
                }

                this.OnPropertyChanged(() => this.LoadMemberEnd1Enabled);
            }
        }

        /// <summary>
        /// Mirror of LoadMemberEnd1Enabled; together they pick member end 1 or 2 for the
        /// conversion.
        /// </summary>
        public bool LoadMemberEnd2Enabled
        {
            get => this.propertyLoadMemberEnd2Enabled;
            set
            {
                this.propertyLoadMemberEnd2Enabled = value;
                if (this.LoadMemberEnd1Enabled == value)
                {
                    this.LoadMemberEnd1Enabled = !value;
                }

                this.OnPropertyChanged(() => this.LoadMemberEnd2Enabled);
            }
        }

        /// <summary>
        /// Selects the single-member .interface path in ConvertBladedFiles; with it, the convert
        /// command also needs a member number and exactly one end enabled.
        /// </summary>
        public bool ConvertOneNode
        {
            get => this.propertyConvertOneNode;

            set
            {
                if (this.propertyConvertOneNode == value)
                {
                    return;
                }

                this.propertyConvertOneNode = value;
                this.OnPropertyChanged(() => this.ConvertOneNode);
            }
        }

        /// <summary>
        /// Selects SIN conversion through analysis jobs; the path-length warning in
        /// ConvertBladedFiles applies only in this mode.
        /// </summary>
        public bool ConvertAllBeams
        {
            get => this.propertyConvertAllBeams;

            set
            {
                if (this.propertyConvertAllBeams == value)
                {
                    return;
                }

                this.propertyConvertAllBeams = value;
                this.OnPropertyChanged(() => this.ConvertAllBeams);
            }
        }

        public List<string> SourceBladedFileInfo
        {
            get => this.propertySourceBladedFileInfo;

            set
            {
                this.propertySourceBladedFileInfo = value;
                this.OnPropertyChanged(() => this.SourceBladedFileInfo);
            }
        }

        /// <summary>
        /// Setting a status first shows any queued messages, then prefixes the new text with the
        /// time, prepends it to ActualStatusList and logs it. Queued messages are themselves set
        /// through this setter, so each is timestamped and logged the same way.
        /// </summary>
        public string ActualStatus
        {
            get => this.propertyActualStatus;

            set
            {
                // Need to be called first to ensure that messages are logged in correct order.
                this.UpdateStatusListWithItemsFromMessageListIfAny();

                var actualStatusWithTime = this.UpdateStatusListWithTextWithTime(value);
                this.propertyActualStatus = actualStatusWithTime;
                Log.Info(value);
                this.OnPropertyChanged(() => this.ActualStatus);
            }
        }

        /// <summary>
        /// Each taken message is assigned to ActualStatus, whose setter calls back into this method
        /// before adding it, so nested calls keep emptying the bag until TryTake fails.
        /// </summary>
        private void UpdateStatusListWithItemsFromMessageListIfAny()
        {
            while (this.messagesForActualStatus.TryTake(out string batch))
            {
                this.ActualStatus = batch;
            }
        }

        /// <summary>
        /// The setter does not replace the collection: it inserts each given item at index 0 of the
        /// existing one, so the newest status stays on top and bindings keep the same instance.
        /// </summary>
        public ObservableCollection<string> ActualStatusList
        {
            get => this.propertyActualStatusList;
            set
            {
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
        /// Every assignment is saved to settings, even for a missing file. An existing file is read
        /// for beams and materials, the list is cleared and rescanned on a worker task, and the EF
        /// file is looked up; a missing file clears the info, empties the list and fails
        /// validation. The force-mode properties reassign this property to itself to rerun these
        /// steps.
        /// </summary>
        public string BladedProjectFile
        {
            get => this.propertyBladedProjectFile;
            set
            {
                this.propertyBladedProjectFile = value;

                Settings.Default.LastUsedBladedSourceFile = value;
                Settings.Default.Save();

                if (File.Exists(value))
                {
                    this.GetProjectFileParameters();

                    this.ListOfBladedFilesToBeConverted.Clear();
                    // The scan runs off the UI thread; its result is staged and applied later by
                    // the status timer.
                    Task.Run(this.FindBladedLoadFilesToConvert);
                    this.BladedFileSelected = true;
                    FindEfFile();
                    this.FolderValidationResult = ValidationResult.Passed();
                }
                else
                {
                    this.SourceBladedFileInfo?.Clear();
                    this.ListOfBladedFilesToBeConverted = new ObservableCollection<BladedFileListItem>();
                    this.BladedFileSelected = false;
                    // Empty rather than null, so the EfFilePath getter does not throw for a
                    // missing project file.
                    this.efFilePath = string.Empty;
                    this.FolderValidationResult = ValidationResult.Failed("The file does not exist.", $"Source file '{value ?? "null"}' does not exist.");
                }

                this.OnPropertyChanged(() => this.BladedProjectFile);
                this.OnPropertyChanged(() => this.FolderValidationResult);
                this.OnPropertyChanged(() => this.EfFilePath);
            }
        }

        /// <summary>
        /// The getter creates the collection on first use. The setter copies the given items into
        /// the existing collection, so views bound to it see updates without rebinding.
        /// </summary>
        public ObservableCollection<BladedFileListItem> ListOfBladedFilesToBeConverted
        {
            get => this.propertyListOfBladedFilesToBeConverted ?? (this.propertyListOfBladedFilesToBeConverted = new ObservableCollection<BladedFileListItem>());
            set
            {
                if (this.propertyListOfBladedFilesToBeConverted == null)
                {
                    this.propertyListOfBladedFilesToBeConverted = new ObservableCollection<BladedFileListItem>();
                }

                this.propertyListOfBladedFilesToBeConverted.Clear();
                foreach (var bladedFileListItem in value)
                {
                    this.propertyListOfBladedFilesToBeConverted.Add(bladedFileListItem);
                }

                this.OnPropertyChanged(() => this.ListOfBladedFilesToBeConverted);
            }
        }

        /// <summary>
        /// A value is kept only if the directory exists and differs from the current one; any other
        /// value, including the same path again, leaves an empty string.
        /// </summary>
        public string ProjectFolderPath
        {
            get => this.propertyProjectFolderPath;
            set
            {
                this.propertyProjectFolderPath = Directory.Exists(value) && this.propertyProjectFolderPath != value ? value : string.Empty;
                this.OnPropertyChanged(() => this.ProjectFolderPath);
            }
        }

        public string InfoNodeNumberEnd1
        {
            get => this.propertyInfoNodeNumberEnd1;
            set
            {
                this.propertyInfoNodeNumberEnd1 = value;
                this.OnPropertyChanged(() => this.InfoNodeNumberEnd1);
            }
        }

        public string InfoCoordinateEnd1
        {
            get => this.propertyInfoCoordinateEnd1;
            set
            {
                this.propertyInfoCoordinateEnd1 = value;
                this.OnPropertyChanged(() => this.InfoCoordinateEnd1);
            }
        }

        public string InfoNodeNumberEnd2
        {
            get => this.propertyInfoNodeNumberEnd2;
            set
            {
                this.propertyInfoNodeNumberEnd2 = value;
                this.OnPropertyChanged(() => this.InfoNodeNumberEnd2);
            }
        }

        public string InfoCoordinateEnd2
        {
            get => this.propertyInfoCoordinateEnd2;
            set
            {
                this.propertyInfoCoordinateEnd2 = value;
                this.OnPropertyChanged(() => this.InfoCoordinateEnd2);
            }
        }

        /// <summary>
        /// Count of finished .interface conversions, raised by the completion handler. When it
        /// reaches NumberOfWindFilesToConvert during a single-member run, the setter waits three
        /// seconds on the calling thread, queues the finish message, clears IsConvertingToWind and
        /// refreshes the view's focus.
        /// </summary>
        public int NumberOfWindFilesConverted
        {
            get => this.propertyNumberOfWindFilesConverted;

            set
            {
                if (this.propertyNumberOfWindFilesConverted == value)
                {
                    return;
                }

                this.propertyNumberOfWindFilesConverted = value;

                if (this.IsConvertingToWind && value >= this.NumberOfWindFilesToConvert)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(3));
                    this.messagesForActualStatus.Add("Finished converting to .interface -----------------------------------------");
                    this.IsConvertingToWind = false;

                    // Invoke runs the refresh on the application's dispatcher thread, whichever
                    // thread set the counter.
                    Application.Current.Dispatcher.Invoke(
                        () =>
                            {
                                this.View?.RefreshFocus();
                            });
                }

                this.OnPropertyChanged(() => this.NumberOfWindFilesConverted);
            }
        }

        public int NumberOfWindFilesToConvert
        {
            get => this.propertyNumberOfWindFilesToConvert;

            set
            {
                if (this.propertyNumberOfWindFilesToConvert == value)
                {
                    return;
                }

                this.propertyNumberOfWindFilesToConvert = value;
                this.OnPropertyChanged(() => this.NumberOfWindFilesToConvert);
            }
        }

        /// <summary>
        /// Number of single-member conversions in flight; negative values are stored and read as
        /// zero. StartConversionsTick compares it with MaxNumberOfParallelConversions to decide how
        /// many to start.
        /// </summary>
        public int NumberOfBladedFilesConverting
        {
            get => this.propertyNumberOfWindFilesConverting < 0 ? 0 : this.propertyNumberOfWindFilesConverting;

            set
            {
                if (this.propertyNumberOfWindFilesConverting == value)
                {
                    return;
                }

                this.propertyNumberOfWindFilesConverting = value >= 0 ? value : 0;
                this.OnPropertyChanged(() => this.NumberOfBladedFilesConverting);
            }
        }

        public List<StructureWithResultsBeamMaterial> Materials
        {
            get => this.propertyMaterials;
            set
            {
                this.propertyMaterials = value;
                this.OnPropertyChanged(() => this.Materials);
            }
        }

        /// <summary>
        /// Set to Fetching and Complete around the file scan and the staged-list copy.
        /// </summary>
        public OperationState State
        {
            get => this.state;

            set
            {
                this.state = value;
                this.OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread: shows queued messages, then, if the scan staged a
        /// non-empty list, copies it into the bound list and clears the staging list. Clearing
        /// afterwards keeps the copied items because the bound list's setter copies them rather
        /// than keeping the staged instance.
        /// </summary>
        private void UpdateStatusListWithItemsFromMessageListIfAnyTick(object sender, EventArgs e)
        {
            this.UpdateStatusListWithItemsFromMessageListIfAny();

            if (!this.updatedListOfBladedFilesToBeConverted.Any())
            {
                return;
            }

            this.State = OperationState.Fetching;
            this.ListOfBladedFilesToBeConverted = this.updatedListOfBladedFilesToBeConverted;
            this.updatedListOfBladedFilesToBeConverted.Clear();
            this.State = OperationState.Complete;
        }

        /// <summary>
        /// The source file can be changed only while no conversion of either kind runs.
        /// </summary>
        public bool CanRunSelectSourceBladedFileCommand()
        {
            return !this.IsConvertingToWind && !this.IsConverting;
        }

        /// <summary>
        /// Uses a WinForms open-file dialog filtered to .prj and .$pj files; on OK the chosen path,
        /// passed through FileUtils.GetLongPathIfNeeded, goes through the BladedProjectFile setter.
        /// </summary>
        public void SelectSourceFile()
        {
            var openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

            openFileDialog1.Filter = @"Bladed project file|*.prj;*.$pj";
            openFileDialog1.FilterIndex = 1;

            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.BladedProjectFile = FileUtils.GetLongPathIfNeeded(openFileDialog1.FileName, false);
            }
        }

        public bool CanRunSelectAllBladedFilesCommand()
        {
            return !this.IsConvertingToWind && !this.IsConverting && this.ListOfBladedFilesToBeConverted.Count > 0;
        }

        /// <summary>
        /// Selects exactly the items whose FileStatus is "OK" and deselects the rest, then raises a
        /// list change.
        /// </summary>
        public void SelectAllBladedFiles()
        {
            foreach (var bladedFileListItem in this.ListOfBladedFilesToBeConverted)
            {
                bladedFileListItem.IsSelected = bladedFileListItem.FileStatus == "OK";
            }

            this.OnPropertyChanged(() => this.ListOfBladedFilesToBeConverted);
        }

        public bool CanRunSelectNoneBladedFilesCommand()
        {
            return !this.IsConvertingToWind && !this.IsConverting && this.ListOfBladedFilesToBeConverted.Count > 0;
        }

        /// <summary>
        /// Clears every selection and raises the list change.
        /// </summary>
        public void DeselectAllBladedFiles()
        {
            foreach (var bladedFileListItem in this.ListOfBladedFilesToBeConverted)
            {
                bladedFileListItem.IsSelected = false;
            }

            this.OnPropertyChanged(() => this.ListOfBladedFilesToBeConverted);
        }

        /// <summary>
        /// Conversion is allowed only when nothing runs, the project folder and project file exist,
        /// ConvertAllBeams is set without ConvertOneNode or ConvertOneNode has exactly one end and
        /// a member, at least one file is selected and none selected is unconvertible, and forces
        /// are deformed or an EF path is known. It also shows the error box whenever a selected
        /// file is unconvertible.
        /// </summary>
        public bool CanRunConvertBladedFolderCommand()
        {
            var selectedList = this.ListOfBladedFilesToBeConverted.Where(fileListItem => fileListItem.IsSelected).ToList();
            var selectedHasNonconvertableItems = selectedList.Any(fileListItem => !fileListItem.Convertible);
            var result = !this.IsConvertingToWind && !this.IsConverting && Directory.Exists(this.ProjectFolderPath) && File.Exists(this.BladedProjectFile);
            result = result && (((this.ConvertAllBeams && !this.ConvertOneNode) || ((this.ConvertOneNode && (this.LoadMemberEnd1Enabled != this.LoadMemberEnd2Enabled)) && this.LoadMemberToConvert.HasValue))
                     && selectedList.Any() && !selectedHasNonconvertableItems && (this.ConvertDeformedForces || (this.ConvertUndeformedForces && !string.IsNullOrEmpty(this.efFilePath))));
            if (this.ConversionErrorInformationBoxVisible != selectedHasNonconvertableItems)
            {
                this.ConversionErrorInformationBoxVisible = selectedHasNonconvertableItems;
                this.OnPropertyChanged(() => this.ConversionErrorInformationBoxVisible);
            }

            return result;
        }

        /// <summary>
        /// Beam numbers are one-based, so beam 1 is listOfBeams[0]; a null number converts to 0 and
        /// falls outside the list, which is why the callers below check HasValue first.
        /// </summary>
        public Beam GetBeam(int? beamNumber)
        {
            var beamInList = Convert.ToInt32(beamNumber);
            return this.listOfBeams[beamInList - 1];
        }

        /// <summary>
        /// Formats the start node as "X, Y, Z" with invariant culture, so the decimal separator is
        /// a point whatever the user's locale.
        /// </summary>
        private string GetCoordinatesEnd1(int? beamNumber)
        {
            if (!beamNumber.HasValue)
            {
                return null;
            }

            var beam = this.GetBeam(beamNumber);
            var start = beam.StartNode;
            return $"{start.X.ToString(CultureInfo.InvariantCulture)}, {start.Y.ToString(CultureInfo.InvariantCulture)}, {start.Z.ToString(CultureInfo.InvariantCulture)}";
        }

        /// <summary>
        /// Start node number of the beam as invariant text, or null when no member is chosen.
        /// </summary>
        private string GetNodeNumberEnd1(int? beamNumber)
        {
            return beamNumber.HasValue ? this.GetBeam(beamNumber).StartNodeNumber.ToString(CultureInfo.InvariantCulture) : null;
        }

        /// <summary>
        /// Same as GetCoordinatesEnd1 but for the end node.
        /// </summary>
        private string GetCoordinatesEnd2(int? beamNumber)
        {
            if (!beamNumber.HasValue)
            {
                return null;
            }

            var beam = this.GetBeam(beamNumber);
            var end = beam.EndNode;
            return $"{end.X.ToString(CultureInfo.InvariantCulture)}, {end.Y.ToString(CultureInfo.InvariantCulture)}, {end.Z.ToString(CultureInfo.InvariantCulture)}";
        }

        private string GetNodeNumberEnd2(int? beamNumber)
        {
            return beamNumber.HasValue ? this.GetBeam(beamNumber).EndNodeNumber.ToString(CultureInfo.InvariantCulture) : null;
        }

        /// <summary>
        /// Builds the status line with an hours:minutes:seconds:milliseconds prefix, for example
        /// "09:05:03:007 | File list ready.", and prepends it to ActualStatusList through its
        /// inserting setter. During a conversion it also logs the progress counters at debug level.
        /// </summary>
        private string UpdateStatusListWithTextWithTime(string value)
        {
            if (this.IsConverting || this.IsConvertingToWind)
            {
                Log.Debug($"{this.NumberOfFilesConverted}/{this.NumberOfWindFilesToConvert}|{this.NumberOfBladedFilesConverting}/{this.NumberOfWindFilesConverted}/{this.NumberOfFilesToConvert}");
            }

            var actualStatus = $"{DateTime.Now.Hour:00}:{DateTime.Now.Minute:00}:{DateTime.Now.Second:00}:{DateTime.Now.Millisecond:000} | {value}";
            this.ActualStatusList = new ObservableCollection<string>
            {
                actualStatus
            };
            return actualStatus;
        }

        /// <summary>
        /// Reads beams, materials, nodes and support points from the project file and fills
        /// SourceBladedFileInfo with counts and material names. Only projects with more than one
        /// member get the full info; a single member gives a warning line instead. numberOfBeams is
        /// updated from listOfBeams whether or not the read succeeded.
        /// </summary>
        private void GetProjectFileParameters()
        {
            try
            {
                var variables = new List<string>();
                // Cleared first so beams of a previously selected project do not remain.
                this.listOfBeams.Clear();
                if (BladedFile.GetListOfBeams(this.BladedProjectFile, variables, this.listOfBeams, out var materials, out var nodes, out var supportPoints))
                {
                    // Materials are converted to the result-model type and later passed into each
                    // SIN job context.
                    this.Materials = materials.Select(BladedDataReader.GetMaterialIntoStructureWithResultsBeamMaterial).ToList();
                    var sourceFileInfoList = new List<string>();
                    if (this.listOfBeams.Count > 1)
                    {
                        this.ActualStatus = $"Project File: {this.BladedProjectFile} OK!";
                        Log.Info(this.ActualStatus);
                        if (nodes != null)
                        {
                            sourceFileInfoList.Add($"Number of Nodes: {nodes.Count.ToString(CultureInfo.InvariantCulture)}");
                        }

                        if (supportPoints != null)
                        {
                            sourceFileInfoList.Add($"Number of Support Points: {supportPoints.Count.ToString(CultureInfo.InvariantCulture)}");
                        }

                        sourceFileInfoList.Add($"Number of Members: {this.listOfBeams.Count.ToString(CultureInfo.InvariantCulture)}");
                        if (this.Materials != null)
                        {
                            sourceFileInfoList.Add($"Number of Materials: {this.Materials.Count.ToString(CultureInfo.InvariantCulture)}");
                            sourceFileInfoList.AddRange(this.Materials.Select(material => "     Material: " + material.Name.ToString(CultureInfo.InvariantCulture)));
                        }
                    }
                    else
                    {
                        this.ActualStatus = "Can not convert single-member project file: " + this.BladedProjectFile;
                        sourceFileInfoList.Add("Can only convert multi-body projects");
                    }

                    this.SourceBladedFileInfo = sourceFileInfoList;
                }
                else
                {
                    this.ActualStatus = "Could not read Bladed project File: " + this.BladedProjectFile;
                    Log.Info(this.ActualStatus);
                }

                this.numberOfBeams = this.listOfBeams.Count;
            }
            catch (Exception ex)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", ex);
            }
        }

        /// <summary>
        /// Entry point of the convert command. It may warn and stop about long destination paths,
        /// collects the selected files, resets progress, and then starts the single-member timer,
        /// the SIN jobs, or both, as the two mode flags say.
        /// </summary>
        public async void ConvertBladedFiles()
        {
            // The warning appears only for parallel SIN conversion with a destination folder path
            // of 70 characters or more; OK continues anyway, Cancel returns before any state
            // changes.
            if (MaxNumberOfParallelConversions > 1 && ConvertAllBeams && (ProjectFolderPath.Length >= 70))
            {
                MessageWindow fieldLengthWarning = new MessageWindow(
                    $"When running multiple conversions in parallel, " +
                    $"the maximum length of the destination folder is {70} characters." +
                    Environment.NewLine +
                    $"The destination folder file path length is {ProjectFolderPath.Length} characters." +
                    Environment.NewLine + Environment.NewLine +
                    $"Please change the workspace folder location to one with a maximum path length of {70} characters." +
                    Environment.NewLine + Environment.NewLine +
                    $"Press \"Cancel\" to cancel or \"OK\" to try running with the current settings." +
                    Environment.NewLine,
                    "Conversion might fail",
                    MessageBoxButton.OKCancel, Settings.Default.WindowScaleFactor, 60);
                fieldLengthWarning.ShowDialog();
                if (fieldLengthWarning.Result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }
            this.ActualStatus = "Preparing list of files for conversion.";
            // FilesToConvert returns a completed task, so this await continues at once;
            // ConfigureAwait(true) keeps the rest on the UI thread.
            var listOfBladedFilesToConvert = await this.FilesToConvert().ConfigureAwait(true);
            this.ActualStatus = "File list ready.";
            // The stack is popped by StartConversionsTick; the SIN branch below only enumerates it
            // and leaves it full.
            this.filesToConvert = new Stack<BladedFile>(listOfBladedFilesToConvert);
            this.ActualStatus = $"Converting {listOfBladedFilesToConvert.Count} file(s) -----------------------------------------";
            this.ResetProgressBars(this.filesToConvert.Count);
            // Each flag mirrors its mode, so the CanRun checks block further commands while either
            // kind runs.
            this.IsConvertingToWind = this.ConvertOneNode;
            this.IsConverting = this.ConvertAllBeams;

            if (this.ConvertOneNode)
            {
                // The first batch starts two seconds later; StartConversionsTick then restarts the
                // timer until the stack is empty.
                this.conversionTicker = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
                this.conversionTicker.Tick += this.StartConversionsTick;
                this.conversionTicker.Start();
            }

            if (this.ConvertAllBeams)
            {
                this.TasksInExecution.Clear();
                // Writes the chosen parallel limit into the task processor before any job starts.
                TaskProcessor.Count = this.MaxNumberOfParallelConversions;
                // One-based row number given to each load case in order.
                var counter = 1;
                this.telemetryProxy?.LogEvent("Converting Bladed To Sesam", null,
                    new Dictionary<string, double>() { { "NumberOfFiles", this.filesToConvert.Count } });
                foreach (var bladedFile in this.filesToConvert)
                {
                    try
                    {
                        var model = new SesamWindModel.SesamWindExtensionSetUpWaveWindCombination
                        {
                            BladedInputFile = this.BladedProjectFile,
                            UniqueId = Guid.NewGuid().ToString()
                        };

                        // If the result file is missing, an empty name is used, so the XML and SIN
                        // names are derived from the result folder alone.
                        var resultFile = File.Exists(bladedFile.BladedResultFile) ? Path.GetFileName(bladedFile.BladedResultFile) : "";
                        var xmlFileName = GenerateXmlFileName(Path.Combine(bladedFile.FilePath, resultFile), Path.GetDirectoryName(this.BladedProjectFile));
                        // The SIN name is the XML name with _R1.SIN in place of .xml, so
                        // run_1lc.xml becomes run_1lc_R1.SIN.
                        var sinFileName = xmlFileName.Replace(".xml", "_R1.SIN");


                        // The load case turns off every analysis step except the converter to SIN;
                        // its context tells the converter where the project, header and result
                        // files are, where to write the SIN file, which materials to use and
                        // whether to use undeformed forces with the EF file.
                        var loadCase = new SesamWindLoadcase
                        {
                            Model = new SesamWindModel.SesamWindExtensionSetUp
                            {
                                ProjectSettings = new SesamWindModel.SesamWindExtensionSetUpProjectSettings(),
                                Version = "Version"
                            },
                            RowNumber = counter++,
                            Combination = model,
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
                            UniqueId = model.UniqueId,
                            ProjectDirectory = this.ProjectFolderPath,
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
                            BladedToSinContext = new BladedToSinExecutionContext
                            {
                                BladedProjectFilePath = Path.GetDirectoryName(this.BladedProjectFile),
                                BladedProjectFileName = Path.GetFileName(this.BladedProjectFile),
                                BladedResultFilesPath = bladedFile.FilePath,
                                BladedHeaderFileName = Path.GetFileName(bladedFile.BladedHeaderFile),
                                BladedResultFileName = resultFile,
                                SinResultFilePath = this.ProjectFolderPath,
                                SinResultFileName = sinFileName,
                                Materials = this.Materials,
                                ConvertUndeformedForces = this.convertUndeformedForces,
                                IncludeBladedLineLoads = Features.IncludeBladedLineLoads,
                                BladedEfFilePath = this.efFilePath
                            }
                        };
                        loadCase.RunBladedToSinConverter = true;
                        loadCase.RunFramework = false;
                        loadCase.Model.ProjectSettings.BladedPjFile = this.BladedProjectFile;


                        var bladedToSinConverterJob = new WindAnalysisJob(TaskRepository.GetTaskDefinition("BladedToSinConverterTask", 0), model, loadCase)
                        {
                            ProjectFolderPath = this.ProjectFolderPath
                        };
                        // The handler is attached before RunLoadCaseAnalysis is called, so events
                        // raised from the start reach it.
                        bladedToSinConverterJob.PropertyChanged += this.ConverterJobPropertyChanged;
                        bladedToSinConverterJob.RunLoadCaseAnalysis();
                        Log.Debug($"Adding new job: {bladedToSinConverterJob.JobId} - {bladedToSinConverterJob}");
                        // Registers the load case under the job id and keeps the job in
                        // TasksInExecution, which is cleared once all files have finished.
                        this.JobsDictionary.Add(bladedToSinConverterJob.JobId, loadCase);
                        this.TasksInExecution.Add(bladedToSinConverterJob);
                    }
                    catch (Exception ex)
                    {
                        // A failing file is reported in the status and the loop goes on with the
                        // next one.
                        var status = "Exception occurred in: " + MethodBase.GetCurrentMethod()?.Name + ": " + Log.Debug(ex);
                        this.ActualStatus = status;
                    }
                }
            }
        }

        /// <summary>
        /// Handles events from SIN conversion jobs. Only JobEvent arguments whose event type
        /// SetEventTypeInStatusText accepts are processed; IsConverting is recomputed from the base
        /// counters, the status is built with the source and target names, and once no files remain
        /// the job list is cleared and the finish message shown.
        /// </summary>
        private void ConverterJobPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e is not JobEvent jobEvent)
            {
                return;
            }

            var events = jobEvent.ExecutionEvent;
            if (!SetEventTypeInStatusText(events, out var status))
            {
                return;
            }

            this.IsConverting = this.NumberOfFilesConverted < this.NumberOfFilesToConvert;
            var loadCase = this.GetLc(sender);
            var filePath = string.Empty;
            if (loadCase != null)
            {
                // Joins the result folder with the project file name and shows the target SIN
                // name, for example 'D:\proj\run1\model.prj'-> 'run1_R1.SIN'.
                filePath = $"'{loadCase.BladedToSinContext.BladedResultFilesPath}{Path.DirectorySeparatorChar}{loadCase.BladedToSinContext.BladedProjectFileName}'-> '{loadCase.BladedToSinContext.SinResultFileName}'";
            }

            SetActualStatusBasedOnExecutionEvent(sender, ref status, events, filePath);
            if (!string.IsNullOrEmpty(status))
            {
                this.ActualStatus = status;
            }

            // Raises a change for the command property after every handled event.
            this.OnPropertyChanged(() => this.ConvertBladedFileCommand);
            if (this.IsConverting)
            {
                return;
            }

            this.TasksInExecution.Clear();
            this.ActualStatus = "Finished converting to .SIN -----------------------------------------";
            this.View?.RefreshFocus();
        }

        /// <summary>
        /// Stops the timer while it works, then starts conversions until
        /// MaxNumberOfParallelConversions are in flight or eleven attempts are made. With a limit
        /// of 4 and one in flight, three files start in one tick. An empty stack returns without
        /// restarting the timer, which ends the feeding; otherwise the timer restarts for the next
        /// round.
        /// </summary>
        private void StartConversionsTick(object sender, EventArgs e)
        {
            var retryCounter = 0;
            this.conversionTicker.Stop();
            while (this.NumberOfBladedFilesConverting < this.MaxNumberOfParallelConversions && retryCounter <= 10)
            {
                retryCounter++;
                if (this.filesToConvert.Any())
                {
                    var bladedFile = this.filesToConvert.Pop();
                    if (this.ConvertOneNode)
                    {
                        this.StartConvertOneBladedFileToInterfaceInBackgroundThread(bladedFile);
                    }
                    else
                    {
                        // Without ConvertOneNode the popped file is not converted and
                        // IsConvertingToWind is cleared.
                        this.IsConvertingToWind = false;
                    }
                }
                else
                {
                    return;
                }
            }

            this.conversionTicker.Start();
        }

        /// <summary>
        /// Starts one .interface conversion through a ConverterThreadStarter. The in-flight counter
        /// is raised here and lowered in the completion handler, which also counts the file as
        /// converted. With no member chosen it returns before raising the counter.
        /// </summary>
        public void StartConvertOneBladedFileToInterfaceInBackgroundThread(BladedFile bladedFile)
        {
            if (!this.LoadMemberToConvert.HasValue)
            {
                return;
            }

            this.IsConvertingToWind = true;
            this.NumberOfBladedFilesConverting++;
            // The output path is the project folder plus the name from GenerateOutFileName, passed
            // through GetLongPathIfNeeded.
            var windFileName = FileUtils.GetLongPathIfNeeded(
                Path.Combine(this.ProjectFolderPath, this.GenerateOutFileName(bladedFile.BladedResultFile, Path.GetDirectoryName(this.BladedProjectFile))), false);
            var loadMemberToConvert = this.LoadMemberToConvert ?? 2;
            // 1 for end 1, 2 for end 2; paired with the member number as the converter's target.
            var memberEnd = this.LoadMemberEnd1Enabled ? 1 : 2;
            var memberEndAndProperty = new Tuple<int, int>(loadMemberToConvert, memberEnd);
            var converterThreadStarter = new ConverterThreadStarter();
            converterThreadStarter.NotifyCompleteEvent += this.ToInterfaceFileConversionOnNotifyCompleteEvent;
            converterThreadStarter.Start(bladedFile, windFileName, memberEndAndProperty, this.BladedProjectFile);
            // Queued rather than set directly so the status timer shows it on the UI thread.
            this.messagesForActualStatus.Add($"Converting {bladedFile.BladedResultFile} to {windFileName}.");
        }

        /// <summary>
        /// Completion callback from ConverterThreadStarter: queues the converter's messages for the
        /// status list, counts the file as converted, which may end the run, and frees a slot for
        /// StartConversionsTick.
        /// </summary>
        private void ToInterfaceFileConversionOnNotifyCompleteEvent(List<string> messages)
        {
            foreach (var message in messages)
            {
                this.messagesForActualStatus.Add(message);
            }

            this.NumberOfWindFilesConverted++;
            this.NumberOfBladedFilesConverting--;
        }

        /// <summary>
        /// Sets both the SIN and .interface totals to maxValue and both done counters to zero.
        /// </summary>
        public void ResetProgressBars(int maxValue)
        {
            this.NumberOfWindFilesToConvert = this.NumberOfFilesToConvert = maxValue;
            this.NumberOfWindFilesConverted = this.NumberOfFilesConverted = 0;
        }

        /// <summary>
        /// Picks the files that are selected in the list and convertible, pairing each list item
        /// with bladedFiles at the same index. Parallel.For fills a ConcurrentBag, so the order of
        /// the result is unspecified; the work finishes before returning, and the result is wrapped
        /// in a completed task.
        /// </summary>
        private Task<List<BladedFile>> FilesToConvert()
        {
            var files = new ConcurrentBag<BladedFile>();
            _ = Parallel.For(
                0,
                this.ListOfBladedFilesToBeConverted.Count,
                bladeFileNumberInList =>
                    {
                        if (this.ListOfBladedFilesToBeConverted[bladeFileNumberInList].IsSelected && this.bladedFiles[bladeFileNumberInList].Convertible)
                        {
                            files.Add(this.bladedFiles[bladeFileNumberInList]);
                        }
                    });
            return Task.FromResult(files.ToList());
        }

        /// <summary>
        /// Synchronous single-member conversion that returns a status text instead of posting it.
        /// ConvertLoads may replace windFileName through ref, and that final name is reported;
        /// false means the member was not found in the result file.
        /// </summary>
        public string ConvertOneNodeToWindOfThisBladeFileNumberInList(BladedFile bladedFile)
        {
            if (!this.LoadMemberToConvert.HasValue)
            {
                return "No load member selected.";
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string outFileName;
            var windFileName = Path.Combine(this.ProjectFolderPath, this.GenerateOutFileName(bladedFile.BladedResultFile, Path.GetDirectoryName(this.BladedProjectFile)));
            // Same member and end pair as the background path: member number with 1 for end 1 or 2
            // for end 2.
            var memberAndEnd = new Tuple<int, int>(this.LoadMemberToConvert ?? 2, this.LoadMemberEnd1Enabled ? 1 : 2);
            if (!bladedFile.ConvertLoads(memberAndEnd, ref windFileName, this.BladedProjectFile))
            {
                return $"The selected node {this.LoadMemberToConvert} cannot be found in the file: {bladedFile.BladedResultFile}";
            }

            outFileName = windFileName;
            return $"Converted to: {outFileName}  (From file: {bladedFile.BladedResultFile})";
        }

        /// <summary>
        /// Scans the project folder and all subfolders for *.$25 files when deformed forces are
        /// chosen and *.$82 otherwise, building a BladedFile and list item for each. The work is
        /// synchronous and the list is returned as a completed task. bladedFiles is rebuilt in the
        /// same order, which FilesToConvert depends on. An exception is logged and the files found
        /// so far are returned.
        /// </summary>
        public Task<ObservableCollection<BladedFileListItem>> FindBladedLoadFilesToConvertAsync()
        {
            ObservableCollection<BladedFileListItem> files = new ObservableCollection<BladedFileListItem>();
            try
            {
                this.bladedFiles.Clear();
                var baseDir = Path.GetDirectoryName(this.BladedProjectFile);
                // GetDirectoryName returns null for a null or root path, which leaves an empty
                // list.
                if (baseDir == null)
                {
                    return Task.FromResult(files);
                }

                var listOfFiles = this.ConvertDeformedForces ? Directory.GetFiles(baseDir, "*.$25", SearchOption.AllDirectories) :
                    Directory.GetFiles(baseDir, "*.$82", SearchOption.AllDirectories);
                foreach (var bladedFile in listOfFiles)
                {
                    // Filters on the name ending; both search patterns already end in one of
                    // these.
                    if (bladedFile.EndsWith("25") || bladedFile.EndsWith("82"))
                    {
                        var newBladedFile = new BladedFile(bladedFile, this.BladedProjectFile);
                        this.bladedFiles.Add(newBladedFile);
                        files.Add(new BladedFileListItem(newBladedFile));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception in: FindBladedLoadFilesToConvertAsync => ", ex);
                this.ActualStatus = "Error while parsing for valid files.";
            }

            return Task.FromResult(files);
        }

        /// <summary>
        /// Runs the scan and stores its result in the staging list, which the status timer applies
        /// on the UI thread. State is Fetching during the scan and Complete afterwards, also when
        /// it fails.
        /// </summary>
        public async void FindBladedLoadFilesToConvert()
        {
            try
            {
                this.State = OperationState.Fetching;
                this.updatedListOfBladedFilesToBeConverted = await this.FindBladedLoadFilesToConvertAsync().ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", ex);
                this.ActualStatus = "Error while searching for valid files.";
            }
            finally
            {
                this.State = OperationState.Complete;
            }
        }

        /// <summary>
        /// Builds the .interface name from the result file's path relative to baseDir. With baseDir
        /// C:\proj, file C:\proj\run 1\lc.$25, member 3 and end 1, the stem \run 1\lc.$25 becomes
        /// -run_1-lc.$25, then run_1-lc.interface, giving Member3End1-run_1-lc.interface. Returns
        /// null after logging if a path is invalid.
        /// </summary>
        public string GenerateOutFileName(string fullFileName, string baseDir)
        {
            try
            {
                // Both paths are made full so the base folder prefix can be cut off by plain text
                // replacement.
                fullFileName = Path.GetFullPath(fullFileName);
                baseDir = Path.GetFullPath(baseDir);
                string outFileName;
                var ext = Path.GetExtension(fullFileName);
                var fileStem = fullFileName.Replace(baseDir, "");
                var endString = this.LoadMemberEnd1Enabled ? "End1" : "End2";
                outFileName = "Member" + this.LoadMemberToConvert + endString + "-" + fileStem.Replace("\\", "-").Replace(" ", "_").TrimStart('-').Replace(ext, ".interface");
                return Path.Combine($"{outFileName}");
            }
            catch (Exception ex)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", ex);
            }

            return null;
        }

        /// <summary>
        /// Builds the XML name from the path relative to baseDir, with the extension, backslashes
        /// and dots removed and spaces turned into underscores. With baseDir C:\proj and
        /// C:\proj\run 1\lc.$25 the result is run_1lc.xml. Returns null after logging if a path is
        /// invalid.
        /// </summary>
        public static string GenerateXmlFileName(string fullFileName, string baseDir)
        {
            try
            {
                fullFileName = Path.GetFullPath(fullFileName);
                baseDir = Path.GetFullPath(baseDir);
                var ext = Path.GetExtension(fullFileName);
                var fileStem = fullFileName.Replace(baseDir, "").Replace(ext, "").Replace("\\", "").Replace(" ", "_").Replace(".", "").TrimStart('-').TrimStart('_') + ".xml";

                return fileStem;
            }
            catch (Exception ex)
            {
                Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": ", ex);
            }

            return null;
        }

        /// <summary>
        /// Maps member and end to a node number, two nodes per member: member 3 gives node 5 for
        /// end 1 and node 6 for end 2. A null member converts to 0, giving -1 or 0.
        /// </summary>
        public int ConvertLoadMemberToNode()
        {
            return this.LoadMemberEnd2Enabled ? Convert.ToInt32(this.LoadMemberToConvert) * 2 : (Convert.ToInt32(this.LoadMemberToConvert) * 2) - 1;
        }

        /// <summary>
        /// Stored as the inverse of convertUndeformedForces. Changing it reassigns
        /// BladedProjectFile to itself, so the project is re-read and the folder rescanned for the
        /// other file type.
        /// </summary>
        public bool ConvertDeformedForces
        {
            get => !this.convertUndeformedForces;
            set
            {
                if (this.convertUndeformedForces == !value)
                {
                    return;
                }

                this.convertUndeformedForces = !value;
                this.OnPropertyChanged(() => this.ConvertUndeformedForces);
                this.OnPropertyChanged(() => this.ShowEfFilePath);
                this.BladedProjectFile = this.BladedProjectFile;
            }
        }

        public Visibility EfFileDoesNotExistInformationBoxVisibility { get; set; }

        /// <summary>
        /// Throws InvalidDataException while efFilePath is null, which FindEfFile sets when no EF
        /// file exists beside the project file.
        /// </summary>
        public string EfFilePath
        {
            get
            {
                if (this.efFilePath == null)
                {
                    throw new InvalidDataException("EF file does not exist!");
                }

                return this.efFilePath;
            }
        }

        /// <summary>
        /// The EF path row is shown only when undeformed forces are chosen.
        /// </summary>
        public Visibility ShowEfFilePath => this.convertUndeformedForces ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Switching to undeformed forces first looks up the EF file; the self-assignment of
        /// BladedProjectFile then reruns the project read and folder scan.
        /// </summary>
        public bool ConvertUndeformedForces
        {
            get => this.convertUndeformedForces;
            set
            {
                if (this.convertUndeformedForces == value)
                {
                    return;
                }

                this.convertUndeformedForces = value;
                if (this.convertUndeformedForces)
                {
                    FindEfFile();
                }

                this.OnPropertyChanged(() => this.ConvertDeformedForces);
                this.OnPropertyChanged(() => this.ShowEfFilePath);
                this.BladedProjectFile = this.BladedProjectFile;
            }
        }

        /// <summary>
        /// Looks for a file with the project file's folder and name and an .EF extension, so
        /// model.prj gives model.EF, and stores it or null. Returns early when the candidate equals
        /// the stored path, so no change events are raised then. The information box is shown only
        /// for undeformed forces with no EF file.
        /// </summary>
        private void FindEfFile()
        {
            var potentialEfFile = Path.ChangeExtension(this.BladedProjectFile, ".EF");
            if (this.efFilePath == potentialEfFile)
            {
                return;
            }
            this.efFilePath = File.Exists(potentialEfFile) ? potentialEfFile : null;
            this.EfFileDoesNotExistInformationBoxVisibility = (this.ConvertUndeformedForces && this.efFilePath == null) ? Visibility.Visible : Visibility.Collapsed;
            this.OnPropertyChanged(() => this.EfFilePath);
            this.OnPropertyChanged(() => this.EfFileDoesNotExistInformationBoxVisibility);
        }
    }
}
