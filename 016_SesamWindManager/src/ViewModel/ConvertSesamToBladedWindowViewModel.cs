/*
 * Backs a window that converts a Sesam FEM file into a Bladed project file. Choosing a file
 * through the dialog assigns SesamFemFile, which saves it to settings, looks for a Wajac input
 * file beside it and re-raises the structure validation bindings. The convert command checks the
 * file name against FilePattern, builds a .prj path inside ProjectFolderPath and runs the
 * Converter on a background task with the chosen Bladed version. Progress and results go through
 * ActualStatus, which timestamps each message and prepends it to ActualStatusList. IsConverting
 * disables both commands while a conversion runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.Validation;
using static System.IO.File;
using SesamWindManager.Mvvm;
using OBBEBEX.Belvara.ValviVex.BladedProjectFile;
using SesamWindManager.Telemetry;

using SesamWindManager.Properties;
using SesamWindModel;
using OBBEBEX.Belvara.ValviVex.FemToBladed;
using static SesamWindManager.Validation.ModelFileValidator;

namespace SesamWindManager.ViewModel;

public class ConvertSesamToBladedWindowViewModel : ScalableBaseViewModel
{
    /// <summary>
    /// Alternatives are separated by ';', which the dialog filter accepts and
    /// FileInDirectoryMatchesPattern splits on to test each one separately.
    /// </summary>
    internal const string FilePattern = "*T?.FEM;*T??.FEM";
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodInfo.GetCurrentMethod()?.DeclaringType);

    private readonly TelemetryProxy? telemetryProxy;

    /// <summary>
    /// Windows Forms filters take the form "label|pattern", so this gives the dialog a single
    /// entry.
    /// </summary>
    private static readonly string FileFilter = $"Sesam FEM file|{FilePattern}";
    private bool isConverting;

    private string? sesamFemFile;
    private bool bladedFileSelected;
    private bool shallUseWajacInp;
    private bool convertToBladed47;
    private bool convertToBladed412;
    private bool convertToBladed413 = true;
    private string? wajacInpFile;

    private List<string>? inputFileInfo;
    private string? actualStatus;
    private ObservableCollection<string> actualStatusList = new ObservableCollection<string>();
    private string? projectFolderPath;
    /// <summary>
    /// Commands are created before any property is assigned, so the notifications raised by the
    /// setters already find them. The last used FEM file is restored from settings; its setter
    /// writes the same value back and saves. Any exception is only logged, so the window can open
    /// with some state unset.
    /// </summary>
    public ConvertSesamToBladedWindowViewModel(string? projectFolderPath, TelemetryProxy? proxy)
    {
        try
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info(MethodInfo.GetCurrentMethod());
            }

            telemetryProxy = proxy;
            SelectSourceBladedFileCommand = new DelegateCommand(SelectSourceFile, CanRunSelectSourceBladedFileCommand);
            ConvertBladedFileCommand = new DelegateCommand(ConvertBladedFiles, CanRunConvertBladedFolderCommand);
            ProjectFolderPath = projectFolderPath;
            SesamFemFile = Settings.Default.LastUsedSesamToBladedFileFile;

            if (WajacInpInFolder)
            {
                ShallUseWajacInp = true;
            }
        }
        catch (Exception e)
        {
            Log.Error("Exception in: ConvertSesamToBladedWindowViewModel => ", e);
        }
    }

    public ICommand SelectSourceBladedFileCommand { get; }
    public ICommand ConvertBladedFileCommand { get; }

    public ConvertSesamToBladedWindow? View { get; set; }
    /// <summary>
    /// Besides its own change, it re-raises the commands and both path properties so bound controls
    /// re-read them when a conversion starts or ends.
    /// </summary>
    public bool IsConverting
    {
        get => isConverting;
        set
        {
            if (isConverting == value) { return; }
            isConverting = value;
            OnPropertyChanged(() => IsConverting);
            OnPropertyChanged(() => ConvertBladedFileCommand);
            OnPropertyChanged(() => SelectSourceBladedFileCommand);
            OnPropertyChanged(() => ProjectFolderPath);
            OnPropertyChanged(() => SesamFemFile);
        }
    }

    public bool BladedFileSelected
    {
        get => bladedFileSelected;
        set
        {
            if (bladedFileSelected == value) { return; }
            bladedFileSelected = value;
            OnPropertyChanged(() => BladedFileSelected);
        }
    }

    public bool ShallUseWajacInp
    {
        get => shallUseWajacInp;
        set
        {
            if (shallUseWajacInp == value) { return; }
            shallUseWajacInp = value;
            OnPropertyChanged(() => ShallUseWajacInp);
            OnPropertyChanged(() => WajacInpInFolder);
        }
    }

    public bool ConvertToBladed47
    {
        get => convertToBladed47;
        set
        {
            if (convertToBladed47 == value) { return; }
            convertToBladed47 = value;
            if (convertToBladed47)
            {
                // Setting one version flag clears the other two, so at most one is true.
                // Unchecking all three is still possible, and SelectedBladedVersion then falls
                // back to V4_7_0_0.
                ConvertToBladed412 = ConvertToBladed413 = false;
            }
            OnPropertyChanged(() => ConvertToBladed47);
        }
    }

    public bool ConvertToBladed412
    {
        get => convertToBladed412;
        set
        {
            if (convertToBladed412 == value) { return; }
            convertToBladed412 = value;
            if (convertToBladed412)
            {
                // Both other flags are assigned through their properties, so change
                // notifications are raised for them.
                ConvertToBladed47 = ConvertToBladed413 = false;
            }
            OnPropertyChanged(() => ConvertToBladed412);
        }
    }

    public bool ConvertToBladed413
    {
        get => convertToBladed413;
        set
        {
            if (convertToBladed413 == value) { return; }
            convertToBladed413 = value;
            if (convertToBladed413)
            {
                ConvertToBladed47 = ConvertToBladed412 = false;
            }
            OnPropertyChanged(() => ConvertToBladed413);
        }
    }

    /// <summary>
    /// Reading this has a side effect: when the FEM file is missing or has no Wajac file beside it,
    /// ShallUseWajacInp is cleared. Because the ShallUseWajacInp setter re-raises this property, a
    /// binding re-read follows, but the equality check there stops any loop.
    /// </summary>
    public bool WajacInpInFolder
    {
        get
        {
            if (!Exists(SesamFemFile))
            {
                ShallUseWajacInp = false;
                return false;
            }

            if (Exists(Converter.GetWajacInpFile(SesamFemFile)))
            {
                return true;
            }

            ShallUseWajacInp = false;
            return false;
        }
    }

    public string? WajacInpFile
    {
        get => wajacInpFile;
        set
        {
            wajacInpFile = value;
            OnPropertyChanged(() => WajacInpFile);
        }
    }


    /// <summary>
    /// Stores the message with a clock prefix, e.g. "09:05:07:042 | Converting : ...", while the
    /// log receives the raw message. Assigning a one-item list to ActualStatusList adds to the
    /// history rather than replacing it.
    /// </summary>
    public string? ActualStatus
    {
        get => actualStatus;
        set
        {
            string displayString = $"{DateTime.Now.Hour:00}:{DateTime.Now.Minute:00}:{DateTime.Now.Second:00}:{DateTime.Now.Millisecond:000} | {value}";

            actualStatus = displayString;
            ActualStatusList = new ObservableCollection<string> { displayString };
            Log.Info(value);
            OnPropertyChanged(() => ActualStatus);
        }
    }

    /// <summary>
    /// Never swaps the instance: each item of the assigned collection is inserted at index 0 of the
    /// existing one, so the newest entry is first and a multi-item value ends up reversed, e.g. [a,
    /// b] gives b, a, then the older entries.
    /// </summary>
    public ObservableCollection<string> ActualStatusList
    {
        get => actualStatusList;
        set
        {
            ObservableCollection<string> currentOutputList = actualStatusList;

            foreach (string info in value)
            {
                currentOutputList.Insert(0, info);
            }

            actualStatusList = currentOutputList;

            OnPropertyChanged(() => ActualStatusList);
        }
    }

    /// <summary>
    /// Every assignment, null included, is written to settings and saved. When the file does not
    /// exist, the method returns early and WajacInpFile keeps its previous text.
    /// </summary>
    public string? SesamFemFile
    {
        get => sesamFemFile;
        set
        {
            sesamFemFile = value;
            Settings.Default.LastUsedSesamToBladedFileFile = value;
            Settings.Default.Save();
            BladedFileSelected = Exists(value);
            OnPropertyChanged(() => SesamFemFile);
            OnPropertyChanged(() => WajacInpInFolder);
            OnPropertyChanged(() => StructureModelFileValidationResult);
            OnPropertyChanged(() => StructureFileErrorBoxVisible);

            if (!BladedFileSelected)
            {
                return;
            }


            string possibleWajacFilePath = Converter.GetWajacInpFile(SesamFemFile);

            if (Exists(possibleWajacFilePath))
            {
                WajacInpFile = possibleWajacFilePath;
            }
            else
            {
                string fileNameFromPath = Path.GetFileName(possibleWajacFilePath);
                // Strips "\" plus the file name to leave the folder, e.g. a candidate path
                // D:\run\name.inp reports "D:\run".
                WajacInpFile = "No Wajac.inp file available in " + (possibleWajacFilePath?.Replace("\\" + fileNameFromPath, string.Empty) ?? "null");
            }
        }
    }

    /// <summary>
    /// Validation runs afresh on every read, and StructureFileErrorBoxVisible reads it again, so
    /// each change of SesamFemFile validates the model twice.
    /// </summary>
    public ValidationResult StructureModelFileValidationResult
        => ValidateStructureModelFile(Path.GetDirectoryName(SesamFemFile), Path.GetFileName(SesamFemFile), StructureType.Fixed, WorkflowType.SuperelementSequential);

    /// <summary>
    /// An invalid model shows the box; a valid model collapses it.
    /// </summary>
    public Visibility StructureFileErrorBoxVisible =>
        StructureModelFileValidationResult.IsValid ?
            Visibility.Collapsed : Visibility.Visible;

    /// <summary>
    /// A folder that does not exist, null included, is stored as an empty string, which keeps
    /// CanRunConvertBladedFolderCommand false. The notification is raised either way.
    /// </summary>
    public string? ProjectFolderPath
    {
        get => projectFolderPath;

        set
        {
            if (Directory.Exists(value))
            {
                if (projectFolderPath != value)
                {
                    projectFolderPath = value;
                }
            }
            else
            {
                projectFolderPath = string.Empty;
            }
            OnPropertyChanged(() => ProjectFolderPath);
        }
    }

    public Visibility structureFileErrorBoxVisible = Visibility.Collapsed;

    /// <summary>
    /// All three must hold: an existing project folder, an existing FEM file and no conversion in
    /// progress.
    /// </summary>
    internal bool CanRunConvertBladedFolderCommand()
    {
        return Directory.Exists(ProjectFolderPath) &&
               Exists(SesamFemFile) &&
               !IsConverting;
    }

    private bool CanRunSelectSourceBladedFileCommand()
    {
        return !IsConverting;
    }

    private void SelectSourceFile()
    {
        OpenFileDialog openFileDialog = new OpenFileDialog
        { Filter = @FileFilter, FilterIndex = 1 };
        // Cancelling the dialog leaves SesamFemFile unchanged.
        DialogResult result = openFileDialog.ShowDialog();

        if (result == System.Windows.Forms.DialogResult.OK)
        {
            SesamFemFile = openFileDialog.FileName;
        }
    }

    internal async void ConvertBladedFiles()
    {
        string actualStatusString;
        try
        {
            // The ArgumentException thrown here is caught below to report the naming rule.
            if (!FileInDirectoryMatchesPattern(SesamFemFile, FilePattern))
            {
                throw new ArgumentException("The file does not match the allowed pattern");
            }

            // The output keeps the FEM file's base name, e.g. folder D:\proj and file
            // C:\in\ModelT1.FEM give D:\proj\ModelT1.prj.
            string? bladedFile = Path.Combine(ProjectFolderPath, Path.ChangeExtension(Path.GetFileName(SesamFemFile), "prj"));

            ActualStatus = "Converting : " + SesamFemFile;
            // Set after the first status message and before the await, so both commands are
            // disabled while the task runs.
            IsConverting = true;
            telemetryProxy?.LogEvent("Converting Sesam To Bladed", null, null);
            // The conversion runs off the UI thread; the version and the Wajac flag are read
            // inside the task, not captured beforehand.
            await Task.Run(() =>
            {
                Converter converter = new(SesamFemFile, bladedFile, SelectedBladedVersion());
                converter.Convert(ShallUseWajacInp);
            });
            actualStatusString = "Converted to: " + bladedFile;
        }
        catch (ArgumentOutOfRangeException)
        {
            actualStatusString = "There was an unexpected error reading the data, please verify the file.";
        }
        catch (ArgumentException)
        {
            actualStatusString = "Could not convert the file '" + SesamFemFile + "'.";
            actualStatusString += " The filename must be of the pattern *T?.FEM or *T??.FEM.";
        }
        catch (Exception e)
        {
            actualStatusString = "Could not convert the file '" + SesamFemFile + "'.";
            actualStatusString += " The filename must be of the pattern *T?.FEM or *T??.FEM.";
            // Appends whatever Log.Debug returns for the exception to the message.
            actualStatusString += " Error: " + Log.Debug(e);
        }

        // Every exception is caught above, so this reset is always reached, even when the failure
        // happened before IsConverting was set.
        IsConverting = false;
        View?.RefreshFocus();

        ActualStatus = actualStatusString;
    }

    /// <summary>
    /// Checked in order 4.7, 4.12, 4.13; with no flag set the result is V4_7_0_0. The setters keep
    /// at most one flag true, so the order only matters in that empty case.
    /// </summary>
    private BladedVersion SelectedBladedVersion()
    {
        return convertToBladed47 ? BladedVersion.V4_7_0_0 :
            ConvertToBladed412 ? BladedVersion.V4_12_0_2 :
            convertToBladed413 ? BladedVersion.V4_13_0_2 : BladedVersion.V4_7_0_0;
    }

    /// <summary>
    /// Returns false when the file or its folder is missing and true for an empty pattern.
    /// Otherwise each ';'-separated pattern is listed in the folder, and the full path must appear
    /// among the results by exact, case-sensitive string equality.
    /// </summary>
    internal static bool FileInDirectoryMatchesPattern(string? filePath, string pattern)
    {
        if (!Exists(filePath))
        {
            return false;
        }
        string? directory = Path.GetDirectoryName(filePath);
        if (!Directory.Exists(directory))
        {
            return false;
        }
        if (string.IsNullOrEmpty(pattern))
        {
            return true;
        }

        foreach (string filePattern in pattern.Split(';'))
        {
            if (Directory.GetFiles(directory, filePattern).Contains(filePath))
            {
                return true;
            }
        }

        return false;
    }
}
