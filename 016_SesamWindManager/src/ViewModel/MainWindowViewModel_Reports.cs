/*
 * Reports on fixed-structure results for the selected wave-wind combinations. It finds when result
 * files were last written, checks that the expected output files exist, and accumulates FLS
 * fatigue damage. SummaryOfResultsAsync sets FlsResultReadingInProgress and computes FatDamResults
 * on a background task. It then builds per-run lifetime shares and per-load-case occurrence
 * factors, which ScaleAllFatDamResultsDamages applies before the complete results table is built
 * and filtered. The report writers wait on the matching in-progress flag before reading
 * ResultsTable or the ULS tables, and the Can* methods enable the report and upload commands from
 * the same state.
 */
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.DamageResults.ExportToFile;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using MELVENIX.Sesam.Wind.Helpers.ApplicationsUsed;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Results.Floating.Helpers;
using MELVENIX.Sesam.Wind.Helpers.AVM;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using SesamWindFatigueResultsModel;
using SesamWindManager.Helpers;
using SesamWindManager.Properties;
using SesamWindManager.View;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using SesamWindModel;
using System.Windows.Input;
using FatigueDamageResultModel = MELVENIX.Sesam.Wind.DamageResults.Floating.FatigueDamageResultModel;
using DamageResultsHelpers = MELVENIX.Sesam.Wind.DamageResults.Helpers;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using MELVENIX.Sesam.Wind.Helpers.Windows.Collection;

namespace SesamWindManager.ViewModel
{
  public partial class MainWindowViewModel
  {
    /// <summary>
    /// Returns the latest completion time over the given folders, plus whether any folder is
    /// missing inputs and which ones. With no folders it returns no date, nothing missing and a
    /// null list.
    /// </summary>
    private (DateTime? LastCompletion, bool IsMissing, List<string> MissingInputs) GetCompletionDateFlsUls(IReadOnlyCollection<string> foldersWhereThereShouldBeResults)
    {
      switch (foldersWhereThereShouldBeResults.Count)
      {
        case 0:
          return (LastCompletion: null, IsMissing: false, MissingInputs: null);
        // With one folder, ULS and Default workspaces try the ULS result first and fall back to
        // the SIN file. Other workspaces go straight to the SIN file.
        case 1:
        {
          // Special Case in this part of the code: WindMOST but not ScoreULS
          if (this.Model?.ProjectSettings?.WorkspaceType == WorkspaceType.ULS
              || this.Model?.ProjectSettings?.WorkspaceType == WorkspaceType.Default)
          {
            (DateTime? LastCompletion, bool IsMissing, List<string> MissingInputs) lastCompletionUls
              = GetLastWaveWindCompletionDateTimeForUlsResultFile(foldersWhereThereShouldBeResults.FirstOrDefault());

            // A ULS result without a date is dropped entirely, including its IsMissing flag, and
            // the SIN lookup decides the outcome.
            if (lastCompletionUls.LastCompletion.HasValue)
            {
              return lastCompletionUls;
            }
          }

          return GetLastWaveWindCompletionDateTimeForSinFile(foldersWhereThereShouldBeResults.FirstOrDefault());
        }
        // With several folders, a ULS workspace prefers the ULS result per folder and other
        // workspaces, Default included, prefer the SIN file. Either way the other source is the
        // fallback when the first has no date.
        default: // n > 1
        {
          (DateTime? LastCompletion, bool IsMissing, List<string> MissingInputs) lastCompletionDateTime = (LastCompletion: null, IsMissing: false, MissingInputs: null);
          foreach (string folder in foldersWhereThereShouldBeResults)
          {
            (DateTime? LastCompletion, bool IsMissing, List<string> MissingInputs) lastCompletionDateTimeTemp;
            // Special Case in this part of the code: WindMOST but not ScoreULS
            if (this.Model?.ProjectSettings?.WorkspaceType == WorkspaceType.ULS)
            {
              (DateTime? LastCompletion, bool IsMissing, List<string> MissingInputs) lastCompletionUls = GetLastWaveWindCompletionDateTimeForUlsResultFile(folder);
              lastCompletionDateTimeTemp = lastCompletionUls.LastCompletion.HasValue ? lastCompletionUls : GetLastWaveWindCompletionDateTimeForSinFile(folder);
            }
            else
            {
              (DateTime? LastCompletion, bool IsMissing, List<string> MissingInputs) lastCompletionSin = GetLastWaveWindCompletionDateTimeForSinFile(folder);
              lastCompletionDateTimeTemp = lastCompletionSin.LastCompletion.HasValue ? lastCompletionSin : GetLastWaveWindCompletionDateTimeForUlsResultFile(folder);
            }

            // Take the latest date in all we have found, the reason is that we calculate the summary by adding the results available for each of the
            // selected wave - wind combinations
            if (lastCompletionDateTimeTemp.LastCompletion.HasValue
                && ((lastCompletionDateTime.LastCompletion == null) || (lastCompletionDateTimeTemp.LastCompletion.Value > lastCompletionDateTime.LastCompletion) ))
            {
              // Keeps the newest date seen. For example, folders finishing at 10:00, 12:30 and
              // 11:15 give 12:30. Folders without a date do not reset it.
              lastCompletionDateTime.LastCompletion = lastCompletionDateTimeTemp.LastCompletion;
            }

            // Missing inputs are merged across all folders, so one incomplete folder marks the
            // whole set as missing.
            if (lastCompletionDateTimeTemp.IsMissing)
            {
              lastCompletionDateTime.IsMissing = true;
              // The list starts as null and is only created on the first missing folder, so a
              // result with nothing missing keeps MissingInputs null.
              lastCompletionDateTime.MissingInputs ??= [];

              lastCompletionDateTime.MissingInputs.AddRange(lastCompletionDateTimeTemp.MissingInputs);
            }
          }

          return lastCompletionDateTime;
        }
      }
    }


    /// <summary>
    /// The ScoreULS lookup is used only when the workspace is ULS and code checking with the Sesam
    /// core is on. Every other case, including no project settings, uses the regular ULS result
    /// file lookup.
    /// </summary>
    private (DateTime? LastCompletion, bool IsMissing, List<string> MissingInputs) GetLastWaveWindCompletionDateTimeForUlsResultFile(string folder)
    {
      SesamWindExtensionSetUpProjectSettings projectSettings = Model?.ProjectSettings;

      if (projectSettings?.WorkspaceType != WorkspaceType.ULS || !projectSettings.CodeCheckWithSesamCore)
      {
        return LastWaveWindCompletionDateTimeForUlsResultFile(folder);
      }

      //ScoreuULS case
      return GetLastScoreUlsCompletionDateTime(folder);
    }
    /// <summary>
    /// Completion time for a ScoreULS folder is the newest write time among the .h5 files directly
    /// in it, ignoring subfolders. A folder without .h5 files gives no date and a null list. Any
    /// exception, such as a missing folder, gives the same no-date result and is not reported as
    /// missing.
    /// </summary>
    internal static (DateTime? LastCompletion, bool IsMissing, List<string> MissingInputs) GetLastScoreUlsCompletionDateTime(string folder)
    {
      try
      {
        // Materialised so the count check and the Max both work on the same snapshot of the
        // folder.
        List<string> resultFiles = [.. Directory.EnumerateFiles(folder, "*.h5", SearchOption.TopDirectoryOnly)];

        return resultFiles.Count == 0
          ? (LastCompletion: null, IsMissing: false, MissingInputs: null)
          : (LastCompletion: resultFiles.Max(File.GetLastWriteTime), IsMissing: false, MissingInputs: []);
      }
      catch (Exception)
      {
        return (LastCompletion: null, IsMissing: false, MissingInputs: null);
      }
    }

    /// <summary>
    /// Hooks the task collection so the execution counters and the simulation length lock follow
    /// every change to running tasks.
    /// </summary>
    private void ConfigureTasksInExecutionChangeHandling()
    {
      this.TasksInExecution.Changed += TasksInExecutionChanged;
    }

    /// <summary>
    /// Re-announces both counters on every collection change, because they are read from
    /// TasksInExecution rather than stored separately.
    /// </summary>
    private void TasksInExecutionChanged(object sender, EventArgs e)
    {
      if (Log.IsDebugEnabled)
      {
        Log.Debug($"{MethodBase.GetCurrentMethod().Name} - {nameof(this.StartedExecutions)}: {this.StartedExecutions}, {nameof(this.CompletedExecutions)}: {this.CompletedExecutions}");
      }

      OnPropertyChanged(() => this.StartedExecutions);
      OnPropertyChanged(() => this.CompletedExecutions);

      // Simulation length can only be edited when no task is in execution.
      this.SimulationLengthChangeIsEnabled = !this.TasksInExecution.Any();
    }

    /// <summary>
    /// Puts a combination into the faulted state with its error appended to the job status. An
    /// empty status or one still starting with the scheduling text is replaced outright. Otherwise
    /// the error is appended after a period, for example "Run failed" plus "No input" gives "Run
    /// failed. No input". An error already contained in the status is not added again. Progress is
    /// forced to 100 so the row shows as finished.
    /// </summary>
    internal static void AddErrorMessageSetProgressAndStateToFaulted(SesamWindExtensionSetUpWaveWindCombination lc, string error)
    {
      if (string.IsNullOrEmpty(lc.JobStatus) || lc.JobStatus.StartsWith(Resources.Scheduling))
      {
        lc.JobStatus = error;
      }
      else if (!lc.JobStatus.Contains(error))
      {
        lc.JobStatus = $"{lc.JobStatus}. {error}";
      }

      lc.Progress = 100.0;
      lc.AnalysisState = AnalysisState.Faulted;
      Log.Error(lc.JobStatus);
    }

    /// <summary>
    /// True only if every expected folder for the combination passes the result-file check. An
    /// empty folder set yields true, since All over nothing succeeds.
    /// </summary>
    private bool AllWaveWindCombinationFoldersContainResultFilesForFixed(SesamWindExtensionSetUpWaveWindCombination combination, string workingFolder)
    {
      IReadOnlyCollection<string> foldersWhereThereShouldBeResults = this.FoldersWhereThereShouldBeResults(combination, workingFolder);

      // Special verification in case on a Score ULS assesment
      return foldersWhereThereShouldBeResults.All(this.WaveWindCombinationFolderContainsResultFileForFixed);
    }

    /// <summary>
    /// For ScoreULS a folder counts as having results when at least one .h5 file exists. Otherwise
    /// any one of the four framework or superelement output files is enough, each helper giving an
    /// empty string when its file is not found. An exception while looking counts as no results.
    /// </summary>
    private bool WaveWindCombinationFolderContainsResultFileForFixed(string folder)
    {
      SesamWindExtensionSetUpProjectSettings projectSettings = Model?.ProjectSettings;

      if (projectSettings?.WorkspaceType == WorkspaceType.ULS && projectSettings.CodeCheckWithSesamCore)
      {
        (DateTime? LastCompletion, bool IsMissing, List<string> MissingInputs) = GetLastScoreUlsCompletionDateTime(folder);

        return LastCompletion.HasValue;
      }

      try
      {
        return ((ExecutionFileHelper.GetFrameworkOutPutFileSinWithCompletePath(folder) != string.Empty)
                || (ExecutionFileHelper.GetFrameworkOutPutFileLisWithCompletePath(folder) != string.Empty)
                || (ExecutionFileHelper.GetSuperelementOutPutFileDat(folder) != string.Empty)
                || (ExecutionFileHelper.GetSuperelementOutPutFileSes(folder) != string.Empty));
      }
      catch (Exception)
      {
        return false;
      }
    }
    /// <summary>
    /// Per-hot-spot fatigue damage from the last accumulation; scaling rewrites its damages and
    /// sums in place.
    /// </summary>
    private List<FatDam> FatDamResults { get; set; }

    /// <summary>
    /// Set while SummaryOfResultsAsync accumulates FLS results. The FLS report writer and a second
    /// summary run wait on it, and it disables report generation. Change notification is raised
    /// only on a real change.
    /// </summary>
    public bool FlsResultReadingInProgress
    {
      get
      {
        return this.flsResultReadingInProgress;
      }
      set
      {
        if (this.flsResultReadingInProgress != value)
        {
          this.flsResultReadingInProgress = value;
          OnPropertyChanged(() => this.FlsResultReadingInProgress);
        }
      }
    }
    /// <summary>
    /// Guards the ULS member results table; the member report writer waits while it is true.
    /// </summary>
    public bool UlsMemberResultReadingInProgress
    {
      get
      {
        return this.ulsMemberResultReadingInProgress;
      }
      set
      {
        if (this.ulsMemberResultReadingInProgress != value)
        {
          this.ulsMemberResultReadingInProgress = value;
          OnPropertyChanged(() => this.UlsMemberResultReadingInProgress);
        }
      }
    }
    /// <summary>
    /// Guards the ULS punch results table; the punch report writer waits while it is true.
    /// </summary>
    public bool UlsPunchResultReadingInProgress
    {
      get
      {
        return this.ulsPunchResultReadingInProgress;
      }
      set
      {
        if (this.ulsPunchResultReadingInProgress != value)
        {
          this.ulsPunchResultReadingInProgress = value;
          OnPropertyChanged(() => this.UlsPunchResultReadingInProgress);
        }
      }
    }

    public bool HasUlsPunchCheckResults => UlsPunchResultsTable != null && UlsPunchResultsTable.Any();

    public bool HasUlsMemberCheckResults => UlsMemberResultsTable != null && UlsMemberResultsTable.Any();

    /// <summary>
    /// A null ResultsTable makes the comparison false, so only floating FLS results can then make
    /// this true.
    /// </summary>
    public bool HasAnyFlsResults => ResultsTable?.Count > 0 || FloatingFlsResultsAvailable;

    public bool HasAnyResults => HasAnyFlsResults || HasUlsMemberCheckResults || HasUlsPunchCheckResults;

    public ICommand GenerateFixedFlsResultsReportCommand { get; private set; }

    /// <summary>
    /// Report generation needs at least one selected combination and no FLS accumulation already
    /// running.
    /// </summary>
    internal bool CanGenerateFixedFlsResultsReport()
    {
      return
        !FlsResultReadingInProgress &&
        SelectedWaveWindCombinations.Any();
    }

    /// <summary>
    /// Shows a wait cursor, refreshes the node number/name mapping, and clears the previous table
    /// before a full re-accumulation.
    /// </summary>
    public async Task GenerateFixedFlsResultsReportAsync()
    {
      Log.Debug(nameof(GenerateFixedFlsResultsReportAsync));
      Cursor.Current = Cursors.WaitCursor;
      SetUpInternalNodeNrAndExternalNodeName();
      ResultsTable?.Clear();
      await SummaryOfResultsAsync();
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// Compares versions component by component, so an installed 10.10 passes a required 10.2. An
    /// unreadable version string on either side is logged and treated as not sufficient.
    /// </summary>
    private static bool FrameworkVersionOkForPileSoil()
    {
      try
      {
        Version installedVersion = new(InstalledVersions.FrameworkVersionNumber());

        Version versionRequired = new(MainWindowViewModel.FrameworkVersionRequiredForPileSoil);

        return installedVersion >= versionRequired;
      }
      catch (Exception exc)
      {
        Log.Error($"{MethodBase.GetCurrentMethod()?.Name} Exception: ", exc);
        return false;
      }

    }

    /// <summary>
    /// Reports the hot spot count and appends the safety factor note when it is on. With a null
    /// list the note is appended to whatever status was already shown.
    /// </summary>
    private void ShowStatusOfResultCalculationInActualStatus(List<FatDam> fatDamResults)
    {
      if (fatDamResults != null)
      {
        ActualStatus = $"Showing Results for {fatDamResults.Count} hot spots.";
      }

      if (this.safetyFactorIsOn)
      {
        ActualStatus += "\tThe fatigue safety factor is turned on, results may look strange because of this. Please read the framework user manual to find more information.";
      }

    }

    public async Task SummaryOfResultsAsync()
    {
      // Nothing is accumulated when the model has no wave-wind combinations.
      if (this.Model.WaveWindCombination == null)
      {
        return;
      }

      // Collects problems raised on the background task; they become status text and, outside DOS
      // mode, one summary dialog.
      ConcurrentBag<string> messages = [];

      try
      {
        // Blocks until a running accumulation releases the flag, so two runs never fill
        // FatDamResults at the same time.
        while (this.FlsResultReadingInProgress)
        {
          Thread.SpinWait(100);
        }

        FlsResultReadingInProgress = true;

        this.ActualStatus = "Accumulating Results.";

        // Start clearing the results
        OnPropertyChanged(() => this.FrameworkFilesList);
        // Refreshes the FLS columns before new results arrive, since the framework file list can
        // change the columns shown.
        MainWindow?.UpdateFlsResultColumns();

        this.NumberOfResultsCalculated = 0;
        this.FatDamResults?.Clear();
        // The counter is reset and the handler attached just for this run. The event is raised
        // through the FatDam type, so a handler left attached would keep counting on every later
        // run.
        FatDam.ResultsCalculated += this.FatDamResultsCalculated;

        Stopwatch stopwatch = Stopwatch.StartNew();

        // The heavy damage calculation runs off the calling thread and replaces FatDamResults with
        // the new list.
        await Task.Run(() => this.FatDamResults = this.CalculateFatigueResults(ref messages));

        stopwatch.Stop();

        FatDam.ResultsCalculated -= this.FatDamResultsCalculated;

        DamageResultsHelpers.ModelDataInfo modelDataInfo = DamageResultsHelpers.GetModelDataFromFirstSelectedCombination(this.ProjectFolderPath, this.Model);

        // Telemetry is optional; with no proxy the null task is replaced by a completed one so the
        // await still works. Elapsed time is rounded up to 30-second steps before sending.
        await (this.TelemetryProxy?.LogEvent("Results FLS Fixed",
                         new Dictionary<string, string>
                         {
                           ["ProbabilityMode"] = this.Model.ProjectSettings.ProbabilityMode,
                           ["SumProbabilitiesForSelectedOnly"] = this.Model.ProjectSettings.SumProbabilitiesForSelectedOnly.ToString(),
                           ["OnlyWorstForEachNode"] = this.ShallShowWorstResultsForEachNode.ToString(),
                         },
                         new Dictionary<string, double>
                         {
                           ["AccumulationTime"] = this.Model.ProjectSettings.AccumulationTime,
                           ["ElapsedTimeInSeconds"] = DamageResultsHelpers.RoundUpToNearest30Seconds(stopwatch.Elapsed.TotalSeconds),
                           ["NumberOfProcessors"] = Utils.GetAvailableProcessors(),
                           ["AvailableDiskSpaceInGB"] = Utils.GetTotalFreeSpaceInGb(ProjectFolderPath),
                           ["AvailableMemoryInGB"] = Utils.GetAvailableMemoryInGb(),
                           ["NumberOfNodes"] = modelDataInfo.NumberOfNodes,
                           ["NumberOfElements"] = modelDataInfo.NumberOfElements,
                           ["ElementsBetweenSeaLevelAndMudLine"] = modelDataInfo.ElementsBetweenSeaLevelAndMudLine,
                           ["NumberOfResults"] = FatDamResults?.Count ?? 0
                         })
          ?? Task.CompletedTask);

        this.DisplayMessages(messages);

        // Since the scaling of the results is a self-standing process (needs just the scaling factor combined with the precalculated results)
        // it has been moved into a new function that is called after the results are ready.
        // This will be then utilised two times, once in rthis method and once after a scaling update is performed.

        this.ActualStatus = "Scaling Results.";
        // Lifetime shares are computed after calculation, and scaling then applies both them and
        // the occurrence factors. The same scaling step is reused after a scaling update without
        // recalculating damage.
        var lifetimeScaling = this.GetLifetimeScaling(this.Model);

        await this.ScaleAllFatDamResultsDamages(lifetimeScaling);

        // Having the results ready, it allows now to perform an accumulation and create all results
        await Task.Run(() => this.CreateCompleteFlsResultsTable());
        // Filtering runs after the full table exists, because it works on the accumulated rows.
        this.FilterResultsTable();

        this.ShowStatusOfResultCalculationInActualStatus(this.FatDamResults);

        // Three outcomes: filtered rows exist, damage was read but every row was filtered out, or
        // no damage could be read at all.
        this.ActualStatus = this.ResultsTable.Any() ? "Results ready." : this.FatDamResults.Any() ? "No results available. Please check the option 'Show results bigger than' is set with appropriate data." : "No results could be read. Please check if the necessary files are in the correct locations.";
      }
      catch (Exception exception)
      {
        // Any failure ends as the logged message in the status bar instead of propagating to the
        // command.
        string errMsg = Log.Debug(exception);
        Log.Error("Exception in " + MethodBase.GetCurrentMethod()?.Name + ": " + errMsg);
        this.ActualStatus = errMsg;
      }
      finally
      {
        // The flag is always released here, so waiting report writers and later runs are not
        // blocked after a failure.
        this.FlsResultReadingInProgress = false;

        if (!this.IsDosMode)
        {
          if (messages.Any())
          {
            MessageWindow messageWindow = new MessageWindow("Some of the selected DLCs do not have damage results. Please check the log for more details.", "File errors", MessageBoxButton.OK, SesamWindManager.Properties.Settings.Default.WindowScaleFactor);
            messageWindow.ShowDialog();
          }
        }
      }
    }

    /// <summary>
    /// Maps each framework file number to its share of the total lifetime. For example, lifetimes
    /// 20 and 5 for files 0 and 1 give 0.8 and 0.2. A failure returns an empty map, and scaling
    /// then leaves every damage out of the sums.
    /// </summary>
    private Dictionary<int, double> GetLifetimeScaling(SesamWindExtensionSetUp model)
    {
      // This function calculates the scaling per lifetime in relation to total lifetime.
      // Column will be equal to 1 (no scaling) if:
      //  There are no additional frameworks
      //  The lifetime is the same as the total lifetime (all lifetimes are the same)

      OnPropertyChanged(() => this.FrameworkFilesList);
      Dictionary<int, double> lifetimeScaling = [];
      try
      {
        // With no additional framework files only run 0 exists, and it keeps its full damage.
        if (model.ProjectSettings.NumberOfAdditionalFrameworkFiles <= 0)
        {
          lifetimeScaling.Add(0, 1);
          return lifetimeScaling;
        }

        List<InputFileSpecification> relevantFiles = this.GetRelevantFrameworkFilesInfo(model);
        double totalLifetime = relevantFiles.Sum(file => file.Lifetime);

        foreach (InputFileSpecification file in relevantFiles)
        {
          lifetimeScaling.Add(file.Number, file.Lifetime / totalLifetime);
        }
      }
      catch (Exception)
      {
        this.ActualStatus = "Could not calculate the life-time scaling.";
        return new Dictionary<int, double>();
      }

      return lifetimeScaling;
    }

    /// <summary>
    /// Collects the specifications numbered 0 to NumberOfAdditionalFrameworkFiles inclusive: the
    /// base file plus each additional one. Numbers without a specification are skipped, and only
    /// the first match per number is used.
    /// </summary>
    private List<InputFileSpecification> GetRelevantFrameworkFilesInfo(SesamWindExtensionSetUp model)
    {
      List<InputFileSpecification> relevantFiles = [];
      for (int i = 0; i <= this.NumberOfAdditionalFrameworkFiles; i++)
      {
        InputFileSpecification inputFileSpecification
          = model.ProjectSettings.FrameworkFiles.FirstOrDefault(x => x.Number.Equals(i));

        if (inputFileSpecification != null)
        {
            relevantFiles.Add(inputFileSpecification);
        }
      }

      return relevantFiles;
    }

    /// <summary>
    /// Rebuilds every hot spot's totals from its per-second damages. Each scaled damage is PerSec
    /// times the load case occurrence factor times the run's lifetime share. For example, 1e-9 per
    /// second, a factor of 3.15e7 and a share of 0.8 give 0.0252.
    /// </summary>
    private async Task ScaleAllFatDamResultsDamages(IReadOnlyDictionary<int, double> lifetimeScaling)
    {
      try
      {
        ConcurrentBag<string> messages = [];

        Dictionary<string, double> fatigueScalingFactors = [];
        // Occurrence factors are computed on a background task and keyed by combination UniqueId.
        await Task.Run(() => fatigueScalingFactors = this.GetListOfFatigueScalingPerLoadCase(ref messages));

        // Show messages, in case any
        this.DisplayMessages(messages);

        // Update the results
        foreach (FatDam item in this.FatDamResults)
        {
          // DamSum and RunSum are reset because this scaling runs again after a scaling update;
          // without the reset sums would pile up.
          item.DamSum = 0;
          for (int i = 0; i < item.RunSum.Count; i++)
          {
            item.RunSum[i] = 0;
          }

          foreach (Damage damage in item.Damages)
          {
            // Damages whose load case has no factor (for example, unselected combinations) or
            // whose run has no lifetime share are not counted in either sum.
            if (fatigueScalingFactors.TryGetValue(damage.Lc, out double fatigueScalingFactor) && lifetimeScaling.ContainsKey(damage.Run))
            {
              damage.Scaled = (damage.PerSec * fatigueScalingFactor) * lifetimeScaling[damage.Run];
              item.DamSum += damage.Scaled;

              // running sum for each additional framework file
              if (item.RunSum.Count - 1 >= damage.Run)
              {
                item.RunSum[damage.Run] += damage.Scaled;
              }
              else
              {
                item.RunSum.Add(damage.Scaled);
              }
            }
          }
        }
      }
      catch (Exception exception)
      {
        string errMsg = Log.Debug(exception);
        Log.Error("Exception in ScaleAllFatDamResultsDamages: " + errMsg);
        this.ActualStatus = errMsg;
      }
    }

    /// <summary>
    /// Each message replaces the status text, so the last message is the one left visible.
    /// </summary>
    private void DisplayMessages(IEnumerable<string> messages)
    {
      foreach (string message in messages)
      {
        this.ActualStatus = (message);
      }
    }

    /// <summary>
    /// Builds one occurrence factor per selected combination from its effective simulation length,
    /// its occurrence count, the summed occurrences, the probability mode and the accumulation
    /// time. An unparsable probability mode or a repeated UniqueId stops the loop. The exception
    /// goes into messages, and the factors added so far are still returned.
    /// </summary>
    private Dictionary<string, double> GetListOfFatigueScalingPerLoadCase(ref ConcurrentBag<string> messages)
    {
      Dictionary<string, double> fatigueScalingFactors = [];
      try
      {
        double sumOfOccurrences = OccurenceHelper.GetSumOfOccurrences(this.SumProbabilitiesForSelectedOnly, this.Model);

        foreach (SesamWindExtensionSetUpWaveWindCombination item in this.Model.WaveWindCombination.Where(wwc => wwc.Selected))
        {
          double realSimulationLength = TimingsCalculator.GetRealSimulationLength(item.GetSimulationLength(this.Model.ProjectSettings),
                                                                                  item.OffsetTime,
                                                                                  item.FatigueStopTime);

          double totalTimeOfAccumulation = this.Model.ProjectSettings.AccumulationTime;

          ProbabilityMode selectedProbabilityMode = Enum.Parse<ProbabilityMode>(this.Model.ProjectSettings.ProbabilityMode);

          double fatigueScalingFactor = OccurenceFactorCalculator.CalculateOccurrenceFactor(realSimulationLength,
                                                                                            item.NumberofOccurrences,
                                                                                            sumOfOccurrences,
                                                                                            selectedProbabilityMode,
                                                                                            totalTimeOfAccumulation);

          fatigueScalingFactors.Add(item.UniqueId, fatigueScalingFactor);
        }
      }
      catch (Exception exception)
      {
        messages.Add("Exception: GetListOfFatigueScalingPerLoadCase Exception: " + Log.Debug(exception));
      }

      return fatigueScalingFactors;
    }

    /// <summary>
    /// Raised from the background calculation; adds each reported batch to the running count shown
    /// while results accumulate.
    /// </summary>
    private void FatDamResultsCalculated(object sender, FatDam.FatDamResultsCalculatedEventArgs e)
    {
      this.NumberOfResultsCalculated += e.ResultsCalculated;
    }

    /// <summary>
    /// Picks the writer from the report type name, ignoring case. Telemetry is logged only after a
    /// successful write. Unknown types and write failures end as status messages instead of
    /// exceptions.
    /// </summary>
    internal void SaveFixedWorkspaceReportToFile(string reportFile, string reportType)
    {
      try
      {
        if (ReportTypeIsFls(reportType))
        {
          SaveFixedFlsWorkspaceReportToFile(reportFile);
          this.LogSaveReportTelemetry("Fixed", "FLS", "Complete", "Plain");
        }
        else if (ReportTypeIsUlsMember(reportType))
        {
          SaveFixedUlsMemberWorkspaceReportToFile(reportFile);
          this.LogSaveReportTelemetry("Fixed", "ULS", "Complete", "MemberCheck");
        }
        else if (ReportTypeIsUlsPunch(reportType))
        {
          SaveFixedUlsPunchWorkspaceReportToFile(reportFile);
          this.LogSaveReportTelemetry("Fixed", "ULS", "Complete", "PunchCheck");
        }
        else
        {
          string message = "Unknown report type: " + reportType + ". No report will be produced.";
          Log.Error(message);
          this.ActualStatus = message;
        }
      }
      catch (Exception exception)
      {
        this.ActualStatus = "Error writing results to file. See log for more information.";
        Log.Error("Exception in: SaveFixedWorkspaceReportToFile => ", exception);
      }
    }

    private static bool ReportTypeIsUlsPunch(string reportType)
    {
      return string.Equals(reportType, "ULSPunch", StringComparison.OrdinalIgnoreCase);
    }

    private static bool ReportTypeIsUlsMember(string reportType)
    {
      return string.Equals(reportType, "ULSMember", StringComparison.OrdinalIgnoreCase);
    }

    private static bool ReportTypeIsFls(string reportType)
    {
      return string.Equals(reportType, "FLS", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Waits until punch results are no longer being read. The last argument is true only when at
    /// least one additional framework file is configured.
    /// </summary>
    private void SaveFixedUlsPunchWorkspaceReportToFile(string reportFile)
    {
      while (this.UlsPunchResultReadingInProgress)
      {
        Thread.SpinWait(100);
      }

      FixedResultsWriter.UlsToFile(this.UlsPunchResultsTable,
                                     reportFile,
                                     this.ShallShowGuidInReports,
                                     this.NumberOfAdditionalFrameworkFiles is > 0);
    }

    /// <summary>
    /// Same wait and additional-file flag as the punch report, applied to the member check table.
    /// </summary>
    private void SaveFixedUlsMemberWorkspaceReportToFile(string reportFile)
    {
      while (this.UlsMemberResultReadingInProgress)
      {
        Thread.SpinWait(100);
      }
      FixedResultsWriter.UlsToFile(this.UlsMemberResultsTable,
                                       reportFile,
                                       this.ShallShowGuidInReports,
                                       this.NumberOfAdditionalFrameworkFiles is > 0);
    }

    /// <summary>
    /// Waits for FLS accumulation to finish. Each framework file's lifetime is passed as a weight
    /// in list order, and the list is empty when no framework files are set.
    /// </summary>
    private void SaveFixedFlsWorkspaceReportToFile(string reportFile)
    {
      while (this.FlsResultReadingInProgress)
      {
        Thread.SpinWait(100);
      }

      List<double> weights = [];

      if (Model.ProjectSettings?.FrameworkFiles != null)
      {
        weights.AddRange(Model.ProjectSettings.FrameworkFiles.Select(frameworkFile => frameworkFile.Lifetime));
      }

      FixedResultsWriter.FlsToFile(this.ResultsTable, reportFile, this.ShallShowGuidInReports, weights);
    }

    /// <summary>
    /// The telemetry task is not awaited, so saving a report never waits on it. With no proxy,
    /// nothing is sent.
    /// </summary>
    internal void LogSaveReportTelemetry(string structureType, string checkType, string reportScope, string reportType = "")
    {
      this.TelemetryProxy?.LogEvent("Save Report",
                                    new Dictionary<string, string>
                                      {
                                        ["StructureType"] = structureType,
                                        ["CheckType"] = checkType,
                                        ["ReportScope"] = reportScope,
                                        ["ReportType"] = reportType
                                      },
                                    null)
                         .ConfigureAwait(false);
    }

    public ICommand UploadFloatingFlsToSesamInsightCommand { get; private set; }

    /// <summary>
    /// Enabled only when floating FLS results exist and hold at least one row.
    /// </summary>
    internal bool CanUploadFloatingFlsResults()
    {
      TranquilObservableCollection<FatigueDamageResultModel> flsResults = this.FloatingFlsResults;
      if (flsResults is null)
      {
        return false;
      }

      return flsResults.Any();
    }

    public ICommand UploadFlsToSesamInsightCommand { get; private set; }

    internal bool CanUploadFlsResults()
    {
      return this.ResultsTable != null &&
             this.ResultsTable.Any();
    }

    public ICommand UploadUlsToSesamInsightCommand { get; private set; }

    /// <summary>
    /// Enabled when either the member table or the punch table holds rows.
    /// </summary>
    internal bool CanUploadUlsResults()
    {
      return this.HasUlsMemberCheckResults && ShallUploadMemberCheckResults ||
             this.HasUlsPunchCheckResults && ShallUploadJointPunchCheckResults;
    }

    private bool ShallUploadMemberCheckResults => UlsMemberResultsTable?.Count > 0;
    private bool ShallUploadJointPunchCheckResults => UlsPunchResultsTable?.Count > 0;

    /// <summary>
    /// Opens the upload dialog only when the structure file exists. The warning dialog returns
    /// whichever button is pressed. A Default workspace, or ULS on a floating structure, is
    /// rejected by the throw, which the catch below turns into status text.
    /// </summary>
    internal void OpenUploaderToSesamInsight(StructureType structureType, WorkspaceType workspaceType)
    {
      try
      {
        if (string.IsNullOrEmpty(StructureFile) || !File.Exists(StructureFile))
        {
          MessageWindow dialog = new MessageWindow("Make sure that the structure file does exist.",
                                             "Warning",
                                             MessageBoxButton.OKCancel,
                                             scaleFactor: Settings.Default.WindowScaleFactor);
          dialog.ShowDialog();
          return;
        }

        if (workspaceType == WorkspaceType.Default
         || structureType == StructureType.Floating && workspaceType == WorkspaceType.ULS)
        {
          throw new ArgumentException(InvalidSesamInsightUploadArgumentsMessage);
        }

        var uploader = new SesamInsightUploader(CreateSesamInsightUploaderViewModel(structureType, workspaceType));
        uploader.ShowDialog();
      }
      catch (Exception exception)
      {
        var errMsg = Log.Debug(exception);
        Log.Error("Exception in OpenUploaderToSesamInsight: " + errMsg);
        this.ActualStatus = errMsg;
      }
    }
  }
}
