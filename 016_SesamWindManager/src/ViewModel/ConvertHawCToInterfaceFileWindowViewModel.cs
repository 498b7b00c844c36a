/*
 * Drives a window that converts the *.dat files of a source folder into interface files in the
 * project folder. Column indices, scale factors, fixed flags, separator choice and the source
 * folder are read from and written to ConverterSettings.Default, so they are kept there rather
 * than in this object. Setting the source folder refreshes the file list and the folder validation
 * result. The convert command awaits the converter, holding IsConverting true so that both
 * commands report they cannot run. Every status text goes through ActualStatus, which timestamps
 * it, logs it and prepends it to ActualStatusList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.Mvvm;
using SesamWindManager.Properties;
using SesamWindManager.Telemetry;
using SesamWindManager.Validation;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Windows;

namespace SesamWindManager.ViewModel
{
    public class ConvertHawCToInterfaceFileWindowViewModel : ScalableBaseViewModel
    {
        private readonly TelemetryProxy telemetryProxy;
        /// <summary>
        /// Order matters: ProjectFolderPath must be set before the command can be enabled, and the
        /// file list is filled explicitly because the SourceFolderPath assignment may not do it.
        /// The telemetry proxy is stored last and may be null.
        /// </summary>
        public ConvertHawCToInterfaceFileWindowViewModel(string projectFolderPath, TelemetryProxy proxy)
        {
            Log.Info(System.Reflection.MethodBase.GetCurrentMethod());
            // A folder that does not exist becomes an empty string here, which keeps
            // CanRunConvertCommand false.
            this.ProjectFolderPath = projectFolderPath;
            numberOfFilesToConvert = 0;
            // This writes the stored setting back to itself. For an existing folder the setter
            // sees no change and refreshes nothing. For a missing folder it records a failed
            // validation, which is why the list is refreshed on the next lines regardless.
            SourceFolderPath = ConverterSettings.Default.SourceFolderPath;
            SelectSourceFolderCommand = new DelegateCommand(SelectSourceFolder, CanRunSelectSourceFolderCommand);
            ConvertCommand = new DelegateCommand(Convert, CanRunConvertCommand);
            UpdateSourceFolderList();
            telemetryProxy = proxy;
        }

        #region GUI data binding properties

        public bool IsConverting
        {
            get => _isConverting;
            set
            {
                if (_isConverting == value)
                {
                    return;
                }
                _isConverting = value;
                OnPropertyChanged(() => IsConverting);
            }
        }

        #region Select source folder

        public ICommand SelectSourceFolderCommand { get; }
        public bool CanRunSelectSourceFolderCommand()
        {
            return !IsConverting;
        }
        /// <summary>
        /// The dialog starts at the current folder only when that folder exists. Cancelling leaves
        /// the path unchanged. A picked folder goes through the setter, which refreshes the list
        /// only if the path differs.
        /// </summary>
        private void SelectSourceFolder()
        {
            var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            if (SourceFolderPath != null && System.IO.Directory.Exists(SourceFolderPath))
            {
                folderBrowserDialog.SelectedPath = SourceFolderPath;
            }
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // assign source folder
                SourceFolderPath = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// The file count follows the returned list's length, so it changes together with the list
        /// shown.
        /// </summary>
        public void UpdateSourceFolderList()
        {
            var windDateFilesInSourceFolder = FileUtils.GetListOfFilesWithCertainFileTypeOrCommentIfNoSuchFileExists(SourceFolderPath, "*.dat");
            WindDateFilesInSourceFolder = windDateFilesInSourceFolder;
            numberOfFilesToConvert = windDateFilesInSourceFolder.Count;
        }

        #endregion

        #region Execute Convert
        public ICommand ConvertCommand { get; }
        /// <summary>
        /// Both folders are checked on disk at each query. ProjectFolderPath holds an empty string
        /// for a missing folder, and Directory.Exists returns false for that.
        /// </summary>
        public bool CanRunConvertCommand()
        {
            if (IsConverting)
            {
                return false;
            }
            return System.IO.Directory.Exists(SourceFolderPath) && System.IO.Directory.Exists(ProjectFolderPath);
        }
        public ConvertHawCToInterfaceFileWindow View { get; set; }

        /// <summary>
        /// The call is not awaited. ConvertAsync catches its own exceptions and clears IsConverting
        /// itself.
        /// </summary>
        private void Convert()
        {
            ConvertAsync();
        }

        /// <summary>
        /// IsConverting blocks both commands for the whole run and is cleared at the end, also
        /// when the converter throws.
        /// </summary>
        private async void ConvertAsync()
        {
            IsConverting = true;
            try
            {
                // The flags are shown and passed as the negation of the check boxes, because each
                // *Checked property stores a "not fixed" setting. Only the first separator
                // character appears in the text.
                ActualStatus = $@"Calling ConvertToInterfaceFile({
                    SourceFolderPath}, {
                    ProjectFolderPath}, {
                    "*.dat"}, {
                    timeColumn}, {
                    windDirectionColumn}, {
                    windForceColumn}, FX: {
                    !fxChecked}, {
                    fxFactor}, {
                    fxColumn}, FY: {
                    !fyChecked}, {
                    fyFactor}, {
                    fyColumn}, FZ: {
                    !fzChecked}, {
                    fzFactor}, {
                    fzColumn}, MX: {
                    !mxChecked}, {
                    mxFactor}, {
                    mxColumn}, MY: {
                    !myChecked}, {
                    myFactor}, {
                    myColumn}, MZ: {
                    !mzChecked}, {
                    mzFactor}, {
                    mzColumn}, '{
                    GetSeparators()[0]}')";

                // The null check matters because the constructor accepts a null proxy.
                telemetryProxy?.LogEvent("Converting HawC To Sesam");
            
                // The same "*.dat" pattern as the file list is used, so the listed files are the
                // candidates for conversion.
                var conversionResult = await HawCToInterfaceFileConverter.ConvertToInterfaceFile(
                    SourceFolderPath,
                    ProjectFolderPath,
                    "*.dat",
                    OnlyTakeEverytNthTimestep,
                    timeColumn,
                    windDirectionColumn,
                    windForceColumn,
                    fxIsFixed: !fxChecked,
                    fxFactor,
                    fxColumn,
                    fyIsFixed: !fyChecked,
                    fyFactor,
                    fyColumn,
                    fzIsFixed: !fzChecked,
                    fzFactor,
                    fzColumn,
                    mxIsFixed: !mxChecked,
                    mxFactor,
                    mxColumn,
                    myIsFixed: !myChecked,
                    myFactor,
                    myColumn,
                    mzIsFixed: !mzChecked,
                    mzFactor,
                    mzColumn,
                    GetSeparators());

                // Each message is assigned separately, so each becomes its own timestamped entry,
                // and the last one ends up at the top of ActualStatusList.
                foreach (var convertionMessage in conversionResult.messages)
                {
                    ActualStatus = convertionMessage;
                }

                // Example: 3 converted and 1 failed gives "Finished converting 3 files
                // successfully, conversion failed for 1 file.". 0 converted and 2 failed gives
                // "Finished converting. No files could be successfully converted, conversion
                // failed for 2 files.".
                string strFinished = "Finished converting";
                if (conversionResult.numberOfConvertedFiles > 0)
                {
                    strFinished += $" {conversionResult.numberOfConvertedFiles} file{(conversionResult.numberOfConvertedFiles == 1 ? "" : "s")} successfully";
                }
                else if (conversionResult.numberOfConvertedFiles == 0)
                {
                    strFinished += @". No files could be successfully converted";
                }

                if (conversionResult.numberOfNotConvertedFiles > 0)
                {
                    strFinished += $", conversion failed for {conversionResult.numberOfNotConvertedFiles} file{(conversionResult.numberOfNotConvertedFiles == 1 ? "" : "s")}";
                }

                ActualStatus = strFinished + @".";// add the . at the end because we like it
            }
            catch (Exception ex)
            {
                // Any exception from the try block, including from the converter, ends as a status
                // line instead of escaping the async void method.
                ActualStatus = $"Conversion failed: {ex.Message}";
            }
            finally
            {
                IsConverting = false;
            }

            // Runs after the finally block, so IsConverting is already false. It is skipped when
            // no View has been set.
            View?.RefreshFocus();
        }

        #endregion

        /// <summary>
        /// The setter raises the change notification even when the same list is assigned again.
        /// </summary>
        public List<string> WindDateFilesInSourceFolder
        {
            get => propertyWindDateFilesInSourceFolder;
            set
            {
                propertyWindDateFilesInSourceFolder = value;
                OnPropertyChanged(() => WindDateFilesInSourceFolder);
            }
        }

        /// <summary>
        /// The stored value gets a local time prefix of hours, minutes, seconds and milliseconds,
        /// for example "14:05:09:042 | Finished converting.". Only the raw text is logged. The
        /// getter returns the last prefixed value.
        /// </summary>
        public string ActualStatus
        {
            get => propertyActualStatus;
            set
            {
                var now = DateTime.Now;
                string nowString = $"{now.Hour:00}:{now.Minute:00}:{now.Second:00}:{now.Millisecond:000}";
                string newValue = $"{nowString} | {value}";
                propertyActualStatus = newValue;
                // This does not replace the list: the ActualStatusList setter prepends the new
                // line to the existing history.
                ActualStatusList = new ObservableCollection<string> { newValue };
                Log.Info(value);
                OnPropertyChanged(() => ActualStatus);
            }
        }

        /// <summary>
        /// The setter keeps the same collection instance and inserts each given item at index 0.
        /// With [a] stored and [b, c] given, the result is [c, b, a]. A null value throws in the
        /// foreach.
        /// </summary>
        public ObservableCollection<string> ActualStatusList
        {
            get => propertyActualStatusList;
            set
            {
                var list = propertyActualStatusList;
                foreach (var item in value)
                {
                    list.Insert(0, item);
                }

                propertyActualStatusList = list;
                OnPropertyChanged(() => ActualStatusList);
            }
        }

        /// <summary>
        /// Gets or sets the error message displayed on View in right bottom corner if any one of number are non-sensible.
        /// </summary>
        public ValidationResult FolderValidationResult { get; set; }

        /// <summary>
        /// Gets or sets the location of folder containing all source HAWC wind files
        /// </summary>
        public string SourceFolderPath
        {
            // There is no backing field: the value lives only in the settings.
            get => ConverterSettings.Default.SourceFolderPath;
            set
            {
                // only assign value to settings if a directory exists
                if (System.IO.Directory.Exists(value))
                {
                    // Re-setting an existing folder to the same path does nothing except raise the
                    // notifications below, and the validation result stays as it was.
                    if (ConverterSettings.Default.SourceFolderPath != value)
                    {
                        ConverterSettings.Default.SourceFolderPath = value;
                        UpdateSourceFolderList();
                        // A successful validation carries empty texts.
                        FolderValidationResult = ValidationResult.Passed("", "");
                    }
                }
                else
                {
                    // A missing folder, null included, is still stored, so the getter returns it
                    // and conversion stays disabled. The file list is not refreshed in this branch
                    // and still shows the previous folder's files.
                    ConverterSettings.Default.SourceFolderPath = value;
                    FolderValidationResult = ValidationResult.Failed("The folder does not exist.",
                        $"Source folder '{value ?? "null"}' does not exist.");
                }

                // refresh all GUI bindings pointing to ourselves
                OnPropertyChanged(() => SourceFolderPath);
                // FolderValidationResult is an auto-property without its own notification, so it
                // is announced here.
                OnPropertyChanged(() => FolderValidationResult);
            }
        }

        /// <summary>
        /// Gets or sets project folder path to where the converted files will be located
        /// </summary>
        public string ProjectFolderPath
        {
            get
            {
                return PropertyProjectFolderPath;
            }
            // Unlike SourceFolderPath, a missing folder is not kept: it is replaced with an empty
            // string. The notification is raised on every assignment.
            set
            {
                // only assign value to settings if a directory exists
                if (System.IO.Directory.Exists(value))
                {
                    if (PropertyProjectFolderPath != value)
                    {
                        PropertyProjectFolderPath = value;
                    }
                }
                else
                {
                    PropertyProjectFolderPath = string.Empty;
                }

                // refresh all GUI bindings pointing to ourselves
                OnPropertyChanged(() => ProjectFolderPath);
            }
        }

        public int numberOfFilesToConvert
        {
            get => PropertyNumberOfFilesToConvert;
            set
            {
                PropertyNumberOfFilesToConvert = value;
                OnPropertyChanged(() => numberOfFilesToConvert);
            }
        }

        /// <summary>
        /// Negative indices are clamped to 0, for example -3 becomes 0, and the notification lets
        /// the view show the clamped value.
        /// </summary>
        public int timeColumn
        {
            get => ConverterSettings.Default.TimeColumn;
            set
            {
                ConverterSettings.Default.TimeColumn = value >= 0 ? value : 0;
                OnPropertyChanged(() => timeColumn);
            }
        }
        public int OnlyTakeEverytNthTimestep
        {
            get => ConverterSettings.Default.OnlyTakeEverytNthTimestep;
            set
            {
                // Values below 1 are clamped to 1, so 0 or -5 are stored as 1.
                ConverterSettings.Default.OnlyTakeEverytNthTimestep = value >= 1 ? value : 1;
                OnPropertyChanged(() => OnlyTakeEverytNthTimestep);
            }
        }

        public int windDirectionColumn
        {
            get => ConverterSettings.Default.WindDirectionColumn;
            set
            {
                ConverterSettings.Default.WindDirectionColumn = value >= 0 ? value : 0;
                OnPropertyChanged(() => windDirectionColumn);
            }
        }

        public int windForceColumn
        {
            get => ConverterSettings.Default.WindForceColumn;
            set
            {
                // Negative values become 0, the same as the other leading columns.
                if (value >= 0)
                {
                    ConverterSettings.Default.WindForceColumn = value;
                    ConverterSettings.Default.WindForceColumn = value;
                }
                else
                {
                    ConverterSettings.Default.WindForceColumn = 0;
                }

                OnPropertyChanged(() => windForceColumn);
            }
        }

        /// <summary>
        /// The force and moment columns and factors below are stored unclamped and passed to the
        /// converter as entered.
        /// </summary>
        public int fxColumn
        {
            get => ConverterSettings.Default.FxColumn;
            set
            {
                ConverterSettings.Default.FxColumn = value;
                OnPropertyChanged(() => fxColumn);
            }
        }

        public int fyColumn
        {
            get => ConverterSettings.Default.FyColumn;
            set
            {
                ConverterSettings.Default.FyColumn = value;
                OnPropertyChanged(() => fyColumn);
            }
        }

        public int fzColumn
        {
            get => ConverterSettings.Default.FzColumn;
            set
            {
                ConverterSettings.Default.FzColumn = value;
                OnPropertyChanged(() => fzColumn);
            }
        }

        public double fxFactor
        {
            get => ConverterSettings.Default.FxFactor;
            set
            {
                ConverterSettings.Default.FxFactor = value;
                OnPropertyChanged(() => fxFactor);
            }
        }

        public double fyFactor
        {
            get => ConverterSettings.Default.FyFactor;
            set
            {
                ConverterSettings.Default.FyFactor = value;
                OnPropertyChanged(() => fyFactor);
            }
        }

        public double fzFactor
        {
            get => ConverterSettings.Default.FzFactor;
            set
            {
                ConverterSettings.Default.FzFactor = value;
                OnPropertyChanged(() => fzFactor);
            }
        }

        public int mxColumn
        {
            get => ConverterSettings.Default.MxColumn;
            set
            {
                ConverterSettings.Default.MxColumn = value;
                OnPropertyChanged(() => mxColumn);
            }
        }

        public int myColumn
        {
            get => ConverterSettings.Default.MyColumn;
            set
            {
                ConverterSettings.Default.MyColumn = value;
                OnPropertyChanged(() => myColumn);
            }
        }

        public int mzColumn
        {
            get => ConverterSettings.Default.MzColumn;
            set
            {
                ConverterSettings.Default.MzColumn = value;
                OnPropertyChanged(() => mzColumn);
            }
        }

        public double mxFactor
        {
            get => ConverterSettings.Default.MxFactor;
            set
            {
                ConverterSettings.Default.MxFactor = value;
                OnPropertyChanged(() => mxFactor);
            }
        }

        public double myFactor
        {
            get => ConverterSettings.Default.MyFactor;
            set
            {
                ConverterSettings.Default.MyFactor = value;
                OnPropertyChanged(() => myFactor);
            }
        }

        public double mzFactor
        {
            get => ConverterSettings.Default.MzFactor;
            set
            {
                ConverterSettings.Default.MzFactor = value;
                OnPropertyChanged(() => mzFactor);
            }
        }

        /// <summary>
        /// Checked means the FxNotFixed setting is true, and ConvertAsync passes its negation as
        /// fxIsFixed. The five properties that follow map the same way.
        /// </summary>
        public bool fxChecked
        {
            get => ConverterSettings.Default.FxNotFixed;
            set
            {
                ConverterSettings.Default.FxNotFixed = value;
                OnPropertyChanged(() => fxChecked);
            }
        }

        public bool fyChecked
        {
            get => ConverterSettings.Default.FyNotFixed;
            set
            {
                ConverterSettings.Default.FyNotFixed = value;
                OnPropertyChanged(() => fyChecked);
            }
        }

        public bool fzChecked
        {
            get => ConverterSettings.Default.FzNotFixed;
            set
            {
                ConverterSettings.Default.FzNotFixed = value;
                OnPropertyChanged(() => fzChecked);
            }
        }

        public bool mxChecked
        {
            get => ConverterSettings.Default.MxNotFixed;
            set
            {
                ConverterSettings.Default.MxNotFixed = value;
                OnPropertyChanged(() => mxChecked);
            }
        }

        public bool myChecked
        {
            get => ConverterSettings.Default.MyNotFixed;
            set
            {
                ConverterSettings.Default.MyNotFixed = value;
                OnPropertyChanged(() => myChecked);
            }
        }

        public bool mzChecked
        {
            get => ConverterSettings.Default.MzNotFixed;
            set
            {
                ConverterSettings.Default.MzNotFixed = value;
                OnPropertyChanged(() => mzChecked);
            }
        }

        public bool spaceSeparatedChecked
        {
            get => ConverterSettings.Default.SpaceSeperatedChecked;
            set
            {
                ConverterSettings.Default.SpaceSeperatedChecked = value;
                OnPropertyChanged(() => spaceSeparatedChecked);
            }
        }

        public bool commaSeparatedChecked
        {
            get => ConverterSettings.Default.CommaSeperatedChecked;
            set
            {
                ConverterSettings.Default.CommaSeperatedChecked = value;
                OnPropertyChanged(() => commaSeparatedChecked);
            }
        }

        /// <summary>
        /// Space wins when both boxes are checked. When neither is checked the result is a comma,
        /// because commaSeparatedChecked is never consulted.
        /// </summary>
        public char[] GetSeparators()
        {
            if (spaceSeparatedChecked)
            {
                return new[] { ' ' };
            }

            return new[] { ',' };
        }

        #endregion
        /// <summary>
        /// This is static, so it is shared by all instances and exists before the constructor logs
        /// with it.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);
        
        private List<string> propertyWindDateFilesInSourceFolder;
        /// <summary>
        /// Created up front because the ActualStatusList setter inserts into the existing
        /// collection rather than assigning a new one.
        /// </summary>
        private ObservableCollection<string> propertyActualStatusList = new ObservableCollection<string>();
        private string propertyActualStatus;
        /// <summary>
        /// Null until the constructor assigns the project folder, and then either an existing
        /// folder path or an empty string.
        /// </summary>
        private string PropertyProjectFolderPath;
        private int PropertyNumberOfFilesToConvert;
        private bool _isConverting;
    }
}
