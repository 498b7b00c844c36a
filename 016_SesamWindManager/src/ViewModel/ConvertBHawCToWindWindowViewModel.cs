/*
 * Lets the user pick a folder of BHawC .dat files, shows each file with a status and a default
 * selection, and starts one background converter job for each selected file. Setting BHawCFolder
 * saves it to the application settings and calls FindBHawCFilesInFolder, which pairs each .dat
 * with a .sel file of the same name and rebuilds ListOfBHawCToBeConverted; toggling
 * ManualChannelInput rebuilds the list the same way. Convert builds a SesamWindLoadcase and a
 * WindAnalysisJob for each selected file and records them in JobsDictionary and TasksInExecution.
 * ConverterJobPropertyChanged turns job events into timestamped status lines and, once
 * NumberOfFilesConverted reaches NumberOfFilesToConvert, clears the task list and reports
 * completion. ConvertAsync is a separate path that converts a single file directly on a background
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using GALDALOR.Sesam.ExecutionModel;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.Bladed.LoadFileConverter;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using OBBEBEX.One.TaskExecution;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel;
using SesamWindManager.Models;
using SesamWindManager.Mvvm;
using SesamWindManager.Telemetry;
using SesamWindManager.Validation;
using System.Collections.Generic;
using MELVENIX.Sesam.Wind.Workflow;
using SesamWindModel;
using StructureWithResults;


namespace SesamWindManager.ViewModel
{
  public class ConvertBHawCToWindWindowViewModel : ConverterBaseViewModel
  {
    /// <summary>
    /// May be null; Convert calls it with ?. so telemetry is optional.
    /// </summary>
    private readonly TelemetryProxy telemetryProxy;
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
    /// <summary>
    /// Status prefix that marks a row as convertible; SelectAllBHawCFiles matches it ignoring case,
    /// so every status FindBHawCFilesInFolder writes beginning with "OK" counts.
    /// </summary>
    private const string OkText = "OK";
    /// <summary>
    /// Used only to refresh focus after the last job finishes; null is tolerated.
    /// </summary>
    public ConvertBHawCToWindWindow View { get; set; }

    private bool bHawCFileSelected;
    private string actualStatus;
    private ObservableCollection<string> actualStatusList = [];
    private bool manualChannelInput;
    private string bHawCFolder;
    /// <summary>
    /// Full paths of the .dat files found by the last folder scan.
    /// </summary>
    private List<string> bHawCFiles = [];
    private ObservableCollection<ConvertFileListItem> listOfBHawCFilesToBeConverted;

    /// <summary>
    /// Used both to read channel numbers from .sel files and by ConvertAsync.
    /// </summary>
    internal readonly BHawCToWindConverter BHawCToWindConverter = new();

    private string projectFolderPath;

    private List<StructureWithResultsBeamMaterial> propertyMaterials;

    /// <summary>
    /// Any exception inside the try is logged rather than rethrown, so the view model is still
    /// created. BHawCFolder is assigned through its setter, so construction already saves the
    /// setting and scans the last used folder.
    /// </summary>
    public ConvertBHawCToWindWindowViewModel(string projectFolderPath, TelemetryProxy proxy)
    {
      // These run before the try, so the idle state and progress bar are set even if setup fails.
      IsConverting = false;
      ResetProgressBar(1);

      try
      {
        Log.Info(MethodBase.GetCurrentMethod());

        telemetryProxy = proxy;
        SelectSourceFolderCommand = new DelegateCommand(SelectSourceFolder, CanRunSelectSourceFolderCommand);
        ConvertCommand = new DelegateCommand(Convert, CanRunConvertCommand);
        CancelConversionsCommand = new DelegateCommand(CancelConversions, CanRunCancelConversionsCommand);
        SelectAllBHawCFilesCommand = new DelegateCommand(SelectAllBHawCFiles, CanRunSelectAllBHawCFilesCommand);
        SelectNoneBHawCFilesCommand = new DelegateCommand(DeselectAllBladedFiles, CanRunSelectNoneBladedFilesCommand);
        ProjectFolderPath = projectFolderPath;
        // On first use this setting may be null; Directory.GetFiles then throws inside
        // FindBHawCFilesInFolder, the exception is logged and the list is left empty.
        BHawCFolder = SesamWindManager.Properties.Settings.Default.LastUsedBHawCSourceFolder;
        MaxNumberOfParallelConversions = TaskProcessor.Count;
      }
      catch (Exception exception)
      {
        Log.Error(string.Format("Exception in {0}: ", MethodBase.GetCurrentMethod()?.Name), exception);
      }
    }

    /******************
     * UI HANDLING    *
     ******************/
    public ICommand SelectSourceFolderCommand { get; private set; }

    /// <summary>
    /// Every Can... method here returns false while converting, so the folder and the selection are
    /// frozen until all jobs finish.
    /// </summary>
    public bool CanRunSelectSourceFolderCommand()
    {
      return !IsConverting;
    }

    public bool BHawCFileSelected
    {
      get { return bHawCFileSelected; }
      set
      {
        // Equality guard skips redundant change notifications.
        if (bHawCFileSelected == value)
          return;
        bHawCFileSelected = value;
        OnPropertyChanged(() => BHawCFileSelected);
      }
    }

    /// <summary>
    /// Opens the dialog at the current folder only if it still exists. Cancelling changes nothing;
    /// OK goes through the BHawCFolder setter, which rescans.
    /// </summary>
    public void SelectSourceFolder()
    {
      var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

      if (BHawCFolder != null && Directory.Exists(BHawCFolder))
      {
        folderBrowserDialog.SelectedPath = BHawCFolder;
      }

      if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        BHawCFolder = folderBrowserDialog.SelectedPath;
      }
    }

    public ICommand SelectAllBHawCFilesCommand { get; private set; }

    public bool CanRunSelectAllBHawCFilesCommand()
    {
      return !IsConverting;
    }

    /// <summary>
    /// Selects exactly the rows whose status starts with OkText and deselects all others, so a row
    /// marked "No corresponding .sel file" ends up unselected.
    /// </summary>
    public void SelectAllBHawCFiles()
    {
      foreach (var file in ListOfBHawCToBeConverted)
      {
        file.IsSelected = file.FileStatus.StartsWith(OkText, StringComparison.OrdinalIgnoreCase);
      }
      OnPropertyChanged(() => ListOfBHawCToBeConverted);
    }

    public ICommand SelectNoneBHawCFilesCommand { get; private set; }
    
    public bool CanRunSelectNoneBladedFilesCommand()
    {
      return !IsConverting;
    }

    /// <summary>
    /// Despite its name, it clears the selection of the BHawC list.
    /// </summary>
    public void DeselectAllBladedFiles()
    {
      foreach (var file in ListOfBHawCToBeConverted)
      {
        file.IsSelected = false;
      }
      OnPropertyChanged(() => ListOfBHawCToBeConverted);
    }

    public string ActualStatus
    {
      get { return actualStatus; }
      set
      {
        // Builds a prefix such as "09:05:03:007 | message"; the log receives the value without the
        // prefix.
        var statusMessage = $"{DateTime.Now.Hour:00}:{DateTime.Now.Minute:00}:{DateTime.Now.Second:00}:{DateTime.Now.Millisecond:000} | {value}";
        actualStatus = statusMessage;
        // This does not replace the history. The ActualStatusList setter inserts the line at the
        // top of the existing collection, so messages accumulate newest first.
        ActualStatusList = [statusMessage];
        Log.Info(value);
        OnPropertyChanged(() => ActualStatus);
      }
    }

    public bool ManualChannelInput
    {
      get { return manualChannelInput; }
      set
      {
        if (manualChannelInput == value)
          return;

        manualChannelInput = value;
        // The rescan is needed because each row's status and default selection depend on this
        // flag.
        FindBHawCFilesInFolder();
        OnPropertyChanged(() => ManualChannelInput);
      }
    }

    /// <summary>
    /// Always true; passed to both GetChannels and Convert on the converter.
    /// </summary>
    public static bool UseE1N1 => true;

    public ObservableCollection<string> ActualStatusList
    {
      get { return actualStatusList; }
      set
      {
        // Keeps the same collection instance so bindings see the inserts. Each item of value is
        // inserted at index 0 in turn, so for a multi-item value the last item ends up on top.
        var collection = actualStatusList;
        foreach (var line in value)
        {
          collection.Insert(0, line);
        }
        actualStatusList = collection;
        OnPropertyChanged(() => ActualStatusList);
      }
    }

    public ValidationResult FolderValidationResult { get; set; }

    public string BHawCFolder
    {
      get { return bHawCFolder; }
      // There is no equality guard, so every assignment, even of the same path, saves the settings
      // and rescans the folder.
      set
      {
        bHawCFolder = value;
        SesamWindManager.Properties.Settings.Default.LastUsedBHawCSourceFolder = value;
        SesamWindManager.Properties.Settings.Default.Save();
        FindBHawCFilesInFolder();

        if (Directory.Exists(value))
        {
          BHawCFileSelected = true;
          FolderValidationResult = ValidationResult.Passed();
        }
        else
        {
          // A null path is shown as "null" in the detailed message.
          FolderValidationResult = ValidationResult.Failed("The folder does not exist.", "Source folder '" + (value ?? "null") + "' does not exist.");
          BHawCFileSelected = false;
        }

        OnPropertyChanged(() => BHawCFolder);
        OnPropertyChanged(() => FolderValidationResult);
      }
    }

    /// <summary>
    /// Backed by application settings, so the value persists between sessions. Negative input is
    /// clamped to 0 (for example, -3 is stored as 0), and each change is saved immediately. The
    /// value is copied into every job's context.
    /// </summary>
    public int UserDefinedFx
    {
      get => SesamWindManager.Properties.Settings.Default.UserDefinedFx;
      set
      {
        if (SesamWindManager.Properties.Settings.Default.UserDefinedFx == value)
          return;
        SesamWindManager.Properties.Settings.Default.UserDefinedFx = value > 0 ? value : 0;
        SesamWindManager.Properties.Settings.Default.Save();
        OnPropertyChanged(() => UserDefinedFx);
      }
    }

    /// <summary>
    /// Same clamp-and-save rule as UserDefinedFx.
    /// </summary>
    public int UserDefinedFy
    {
      get => SesamWindManager.Properties.Settings.Default.UserDefinedFy;
      set
      {
        if (SesamWindManager.Properties.Settings.Default.UserDefinedFy == value)
          return;
        SesamWindManager.Properties.Settings.Default.UserDefinedFy = value > 0 ? value : 0;
        SesamWindManager.Properties.Settings.Default.Save();
        OnPropertyChanged(() => UserDefinedFy);
      }
    }

    /// <summary>
    /// Same clamp-and-save rule as UserDefinedFx.
    /// </summary>
    public int UserDefinedFz
    {
      get => SesamWindManager.Properties.Settings.Default.UserDefinedFz;
      set
      {
        if (SesamWindManager.Properties.Settings.Default.UserDefinedFz == value)
          return;
        SesamWindManager.Properties.Settings.Default.UserDefinedFz = value > 0 ? value : 0;
        SesamWindManager.Properties.Settings.Default.Save();
        OnPropertyChanged(() => UserDefinedFz);
      }
    }

    /// <summary>
    /// Same clamp-and-save rule as UserDefinedFx.
    /// </summary>
    public int UserDefinedMx
    {
      get => SesamWindManager.Properties.Settings.Default.UserDefinedMx;
      set
      {
        if (SesamWindManager.Properties.Settings.Default.UserDefinedMx == value)
          return;
        SesamWindManager.Properties.Settings.Default.UserDefinedMx = value > 0 ? value : 0;
        SesamWindManager.Properties.Settings.Default.Save();
        OnPropertyChanged(() => UserDefinedMx);
      }
    }

    /// <summary>
    /// Same clamp-and-save rule as UserDefinedFx.
    /// </summary>
    public int UserDefinedMy
    {
      get => SesamWindManager.Properties.Settings.Default.UserDefinedMy;
      set
      {
        if (SesamWindManager.Properties.Settings.Default.UserDefinedMy == value)
          return;
        SesamWindManager.Properties.Settings.Default.UserDefinedMy = value > 0 ? value : 0;
        SesamWindManager.Properties.Settings.Default.Save();
        OnPropertyChanged(() => UserDefinedMy);
      }
    }

    /// <summary>
    /// Same clamp-and-save rule as UserDefinedFx.
    /// </summary>
    public int UserDefinedMz
    {
      get => SesamWindManager.Properties.Settings.Default.UserDefinedMz;
      set
      {
        if (SesamWindManager.Properties.Settings.Default.UserDefinedMz == value)
          return;

        SesamWindManager.Properties.Settings.Default.UserDefinedMz = value > 0 ? value : 0;
        SesamWindManager.Properties.Settings.Default.Save();
        OnPropertyChanged(() => UserDefinedMz);
      }
    }

    /// <summary>
    /// The getter creates the collection lazily, so it is never null for callers.
    /// </summary>
    public ObservableCollection<ConvertFileListItem> ListOfBHawCToBeConverted
    {
      get
      {
        if (listOfBHawCFilesToBeConverted != null)
          return listOfBHawCFilesToBeConverted;

        listOfBHawCFilesToBeConverted = [];
        return listOfBHawCFilesToBeConverted;
      }
      // Refills the same instance rather than replacing it, ordering by path length and then by
      // path. With files in one folder, "run9.dat" therefore comes before "run10.dat".
      set
      {
        if (listOfBHawCFilesToBeConverted == null)
        {
          listOfBHawCFilesToBeConverted = [];
        }

        listOfBHawCFilesToBeConverted.Clear();
        foreach (var item in value.OrderBy(stringItem => stringItem.FileName.Length).ThenBy(stringItem => stringItem.FileName))
        {
          listOfBHawCFilesToBeConverted.Add(item);
        }
        OnPropertyChanged(() => ListOfBHawCToBeConverted);
      }
    }

    public string ProjectFolderPath
    {
      get
      {
        return projectFolderPath;
      }
      set
      {
        // A path that does not exist becomes an empty string. An existing path that differs only
        // by case keeps the stored casing.
        if (Directory.Exists(value))
        {
          if (!string.Equals(projectFolderPath, value, StringComparison.InvariantCultureIgnoreCase))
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

    public List<StructureWithResultsBeamMaterial> Materials
    {
      get => propertyMaterials;
      set
      {
        propertyMaterials = value;
        OnPropertyChanged(() => Materials);
      }
    }

    public ICommand ConvertCommand { get; private set; }

    /// <summary>
    /// Enabled only when idle and at least one row is selected.
    /// </summary>
    public bool CanRunConvertCommand()
    {
      if (IsConverting)
        return false;

      return ListOfBHawCToBeConverted.Where(x => x.IsSelected).ToList().Any();
    }

    internal void Convert()
    {
      // The flag is recomputed after counting, so with no selected files it drops back to false.
      IsConverting = true;

      var filesToConvert = ListOfBHawCToBeConverted.Where(x => x.IsSelected).Select(x => x.FileName).ToList();
      ActualStatus = $"Converting {filesToConvert.Count} file(s) -----------------------------------------";
      ResetProgressBar(filesToConvert.Count);
      IsConverting = filesToConvert.Count > 0;

      telemetryProxy?.LogEvent("Converting BHawC To Sesam", null, new Dictionary<string, double>
      {
        { "NumberOfFiles", filesToConvert.Count }
      });
      // Gives each load case a RowNumber starting at 1, in list order.
      var rowCounter = 1;
      foreach (string fileToConvert in filesToConvert)
      {
        try
        {
          // One new GUID identifies both the combination and its load case.
          SesamWindExtensionSetUpWaveWindCombination waveWindCombination = new SesamWindExtensionSetUpWaveWindCombination { UniqueId = Guid.NewGuid().ToString() };
          // Among the Run flags, only the Bladed-to-SIN and BHawC-to-interface steps are enabled;
          // the file and the manual-channel settings travel in BHawCAndVtsToInterfaceContext.
          var sesamWindLoadCase = new SesamWindLoadcase
          {
            Model = new SesamWindExtensionSetUp { ProjectSettings = new SesamWindExtensionSetUpProjectSettings(), Version = "Version" },
            RowNumber = rowCounter++,
            Combination = waveWindCombination,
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
            UniqueId = waveWindCombination.UniqueId,
            ProjectDirectory = ProjectFolderPath,
            WorkingDirectory = "Not used",
            RelativeStructureFilePath = string.Empty,
            Progress = 0,
            RunSeismicAccelerationMerger = false,
            CleanUpData = new CleanUpContext(),
            RunCleanUp = false,
            UpdateBnbcdForSuperElement = false,
            InterfacePointHeight = 0,
            FrameworkReferredJournalFiles = [],
            ResultSetsTableUri = string.Empty,
            StructuralPartitionsTableUri = string.Empty,
            RunVtsToInterfaceConverter = false,
            RunBHawCToInterfaceConverter = true,
            BHawCAndVtsToInterfaceContext = new BHawCAndVtsToInterfaceExecutionContext
            {
              FileToConvert = fileToConvert,
              ManualChannelInput = ManualChannelInput,
              UserDefinedFx = UserDefinedFx,
              UserDefinedFy = UserDefinedFy,
              UserDefinedFz = UserDefinedFz,
              UserDefinedMx = UserDefinedMx,
              UserDefinedMy = UserDefinedMy,
              UserDefinedMz = UserDefinedMz
            }
          };

          // The task definition is looked up by the name "BHawCToInterfaceConverterTask".
          var windAnalysisJob = new WindAnalysisJob(TaskRepository.GetTaskDefinition("BHawCToInterfaceConverterTask"), waveWindCombination, sesamWindLoadCase)
          {
            ProjectFolderPath = ProjectFolderPath
          };
          // The handler is attached before the job is started, so events the job raises once it
          // runs reach the handler.
          windAnalysisJob.PropertyChanged += ConverterJobPropertyChanged;
          windAnalysisJob.RunLoadCaseAnalysis();
          Log.Debug($"Adding new job: {windAnalysisJob.JobId} - {windAnalysisJob}");
          // Jobs are keyed by JobId; a duplicate key would throw and be reported through the catch
          // below.
          JobsDictionary.Add(windAnalysisJob.JobId, sesamWindLoadCase);
          TasksInExecution.Add(windAnalysisJob);
        }
        catch (Exception e)
        {
          // A failure for one file is shown as status text and the loop goes on with the remaining
          // files. Log.Debug returns the text that is appended.
          var statusText = "Exception occurred in: " + MethodBase.GetCurrentMethod()?.Name + ": " + Log.Debug(e);
          ActualStatus = statusText;
        }
      }
    }

    /// <summary>
    /// Handle the event that a job's status has changed.
    /// </summary>
    private void ConverterJobPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Only JobEvent arguments carry execution events; other property changes are ignored.
      if (e is not JobEvent jobEvent)
        return;

      var statusEvent = jobEvent.ExecutionEvent;

      // Set the status.
      if (!SetEventTypeInStatusText(statusEvent, out var statusText))
        return;

      // Reset IsConverting if all jobs are finished.
      IsConverting = NumberOfFilesConverted < NumberOfFilesToConvert;

      // The file name is shown in quotes, for example 'run1.dat'; it is left empty if no load case
      // is found for the sender.
      var loadCase = GetLc(sender);
      var currentLoadCase = string.Empty;
      if (loadCase != null)
      {
        currentLoadCase = $"'{Path.GetFileName(loadCase.BHawCAndVtsToInterfaceContext.FileToConvert)}'";
      }
      // statusText is passed by reference and may be emptied; an empty status is not shown.
      SetActualStatusBasedOnExecutionEvent(sender, ref statusText, statusEvent, currentLoadCase);

      if (!string.IsNullOrEmpty(statusText))
      {
        ActualStatus = statusText;
      }

      // Only the event that completes the last job passes this point, clearing the task list and
      // reporting completion.
      if (IsConverting)
        return;

      TasksInExecution.Clear();

      ActualStatus = "Finished converting -----------------------------------------";
      View?.RefreshFocus();
    }

    /// <summary>
    /// Runs the conversion on the thread pool. A failure becomes a returned message rather than an
    /// exception, so callers always get a string.
    /// </summary>
    public async Task<string> ConvertAsync(string bhawcFile, string windFile)
    {
      try
      {
        return await Task.Run(() => BHawCToWindConverter.Convert(bhawcFile, windFile, UseE1N1));
      }
      catch (Exception ex)
      {
        return "Could not convert " + bhawcFile + " | Exception: " + Log.Debug(ex);
      }
    }
        
    /// <summary>
    /// Pairs each .dat with a .sel file by replacing ".dat" in the full path, for example
    /// C:\loads\run1.dat with C:\loads\run1.sel. With manual input, every .dat file is selected;
    /// otherwise a file is selected only when its .sel file yields channel numbers.
    /// </summary>
    public void FindBHawCFilesInFolder()
    {
      var dateConvertFileListItems = new ObservableCollection<ConvertFileListItem>();

      try
      {
        bHawCFiles.Clear();
        // Only the top folder is searched; subfolders are ignored.
        bHawCFiles = Directory.GetFiles(BHawCFolder, @"*.dat", SearchOption.TopDirectoryOnly).ToList();
        var selFiles = Directory.GetFiles(BHawCFolder, @"*.sel", SearchOption.TopDirectoryOnly).ToList();

        foreach (var file in bHawCFiles)
        {
          if (selFiles.Contains(file.Replace(".dat", ".sel")))
          {
            if (ManualChannelInput)
            {
              dateConvertFileListItems.Add(new ConvertFileListItem { FileName = file, FileStatus = "OK with user defined columns.", IsSelected = true });
            }
            else
            {
              // Getting channel numbers from the .sel file
              var channels = BHawCToWindConverter.GetChannels(file.Replace(".dat", ".sel"), UseE1N1);

              // A null or all-zero tuple means the six channels were not found, so the row starts
              // unselected.
              if (channels == null || Equals(channels, new Tuple<int, int, int, int, int, int>(0, 0, 0, 0, 0, 0)))
              {
                dateConvertFileListItems.Add(new ConvertFileListItem { FileName = file, FileStatus = "Cannot find Fx, Fy, Fz, Mx, My and Mz columns in .sel file", IsSelected = false });
              }
              else
              {
                // The status starts with OkText, so Select All keeps this row selected.
                dateConvertFileListItems.Add(new ConvertFileListItem { FileName = file, FileStatus = $"{OkText} columns: Fx: {channels.Item1}, Fy: {channels.Item2}, Fz: {channels.Item3}, Mx: {channels.Item4}, My: {channels.Item5}, Mz: {channels.Item6}", IsSelected = true });
              }
            }
          }
          else if (ManualChannelInput)
          {
            dateConvertFileListItems.Add(new ConvertFileListItem { FileName = file, FileStatus = "OK, no corresponding .sel file, but using user defined columns.", IsSelected = true });
          }
          else
          {
            dateConvertFileListItems.Add(new ConvertFileListItem { FileName = file, FileStatus = "No corresponding .sel file", IsSelected = false });
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure, such as a missing or null folder, is logged; the rows collected so far
        // (possibly none) still replace the previous list.
        Log.Error(ex);
      }

      ListOfBHawCToBeConverted = dateConvertFileListItems;
    }
  }
}
