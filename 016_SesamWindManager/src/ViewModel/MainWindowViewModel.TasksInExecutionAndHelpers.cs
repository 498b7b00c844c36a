/*
 * Helpers for the main window view model. They refresh the bound properties after the settings
 * change, decide which project files are uploaded for post-processing, collect load cases for
 * analysis and compute ULS and FLS result summaries. They also keep track of the analysis jobs
 * that are running. The nested TasksInExecutionHolder is a lock-guarded registry of jobs keyed by
 * job ID. It counts started and completed executions and accepts a job whose completion arrives
 * before its registration. Once cancellation begins, it cancels every job added afterwards until
 * Clear resets it.
 */
using OBBEBEX.One.Compute.Core.JobProperties;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.Cloud.Shared;
using MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using MELVENIX.Sesam.Wind.StructureCompute;
using SesamWindManager.Models;
using SesamWindManager.Providers;
using SesamWindModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GALDALOR.Sesam.Wind.ExecutionModel;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
#pragma warning disable CA1416
        /// <summary>
        /// Raises a change notification for every readable public property of the view model, so
        /// all bindings re-read their values. It then re-runs the view refresh, the timing
        /// validation and the structure file validation against the current settings.
        /// </summary>
        private void RefreshNotificationWorkflowSettings()
        {
            void RefreshAllBindingProperties()
            {
                // The property list is built by reflection only when the cached list is null or
                // empty, so later refreshes reuse it.
                if (propertyInfos == null || propertyInfos.Count == 0)
                {
                    propertyInfos = GetType()
                        .GetProperties()
                        .Where(p => p.CanRead)
                        .ToList();
                }

                foreach (var property in propertyInfos)
                    OnPropertyChanged(property.Name);
            }

            RefreshAllBindingProperties();
            RefreshViewRequired();
            IsThereErrorInTiming(SeastateSimlength, TimeStep, TimeIncrement, OutputPostProcessingTimeIncrement);
            RevalidateStructureFileTextBox();
        }

        private void EnsureResponseReconstructionInputFoldersForProject(string projectFile)
        {
            // Path.GetDirectoryName returns null for a root path or a null input, and in that case
            // no folders are created.
            string folderPath = Path.GetDirectoryName(projectFile);
            if (folderPath == null)
                return;

            EnsureResponseReconstructionInputFolders(folderPath);
        }

  /// <summary>
  /// Uses plain substring replacement, so a match inside a longer token is removed too, and the
  /// spaces around removed options stay. "--help" is replaced before "-h". If "-h" went first,
  /// "--help" would become "-elp". Example: "run --help -x" gives "run  -x". The argument must not
  /// be null.
  /// </summary>
  internal static string RemoveHelpOptions(string cmdlineArgs)
  {
   var options = new List<string>() { "-?", "--help", "-h" };
   options.ForEach(c => cmdlineArgs = cmdlineArgs.Replace(c, ""));
   return cmdlineArgs;
  }

        private List<SesamWindLoadcase> CollectFloatingLoadcasesForAnalysis()
        {
            return GetCollectionOfFloatingLoadCasesAndAddTasksInExecutionForOneCompute(SesamWindManager.Properties.Resources.Uploading);
        }

  internal static bool HasFileName(ProjectFile file)
  {
   // True only when the file is non-null and its FileName is non-null with at least one character.
   return file is { FileName: { Length: > 0 } };
  }

        /// <summary>
        /// The bool argument picks the member summary (false) here and the punch summary (true)
        /// below. Each progress report adds its increment atomically to the backing counter and
        /// assigns the total to the property. Progress&lt;T&gt; runs this callback on the
        /// synchronization context captured when it was created.
        /// </summary>
        private Task<UlsDam.UlsSummaryResult> ComputeUlsMemberSummaryAsync() => UlsDam.CalculateSummaryOfResults(
            Model,
            ProjectFolderPath,
            false,
            new Progress<int>(value => NumberOfUlsMemberResultsCalculated = Interlocked.Add(ref numberOfUlsMemberResultsCalculated, value))
        );

        private Task<UlsDam.UlsSummaryResult> ComputeUlsPunchSummaryAsync() => UlsDam.CalculateSummaryOfResults(
            Model,
            ProjectFolderPath,
            true,
            new Progress<int>(value => NumberOfUlsPunchResultsCalculated = Interlocked.Add(ref numberOfUlsPunchResultsCalculated, value))
        );

        /// <summary>
        /// That's a key for a fast lookup of damage records. It's a key for O(1) lookup in a dictionary.
        /// It has a structure that:
        ///  1. Implements equality (Equals) semantics consistent with its components
        ///  2. Implements a hash code consistent with its components
        /// </summary>
        private record DamageLookUpRecord(int CheckpointId, double Damage, DamageType? DamageType, string PlateSide);

        internal class TasksInExecutionHolder
        {
            private readonly Lock syncLock = new();
            private readonly HashSet<WindAnalysisJob> earlyCompletedJobs = new();

            public event EventHandler? Changed;

            /// <summary>
            /// ToList runs inside the lock, so callers get a copy they can enumerate while jobs are
            /// added or removed.
            /// </summary>
            public IEnumerable<WindAnalysisJob> Values
            {
                get
                {
                    using var scope = syncLock.EnterScope();
                    return TaskLookup.Values.ToList();
                }
            }

            public int Count
            {
                get
                {
                    using var scope = syncLock.EnterScope();
                    return TaskLookup.Count;
                }
            }

            /// <summary>
            /// Returns null when a cancellation is already in progress or no job is registered.
            /// Otherwise it switches on both flags and returns a snapshot of the jobs for the
            /// caller to cancel. cancelNewJobs stays set until Clear, so jobs registered later are
            /// cancelled as they arrive.
            /// </summary>
            public List<WindAnalysisJob>? TryBeginCancellation()
            {
                using var scope = syncLock.EnterScope();

                if (isCancelling || TaskLookup.Count == 0)
                    return null;

                isCancelling = true;
                cancelNewJobs = true;
                return TaskLookup.Values.ToList();
            }

            public bool IsCancelling
            {
                get
                {
                    using var scope = syncLock.EnterScope();
                    return isCancelling;
                }
                set
                {
                    using var scope = syncLock.EnterScope();
                    isCancelling = value;
                }
            }

            /// <summary>
            /// Not guarded by its own lock. Add and TryRegisterJob increment it while holding
            /// syncLock.
            /// </summary>
            public int StartedExecutions { get; set; } = 0;

            private int propertyCompletedExecutions = 0;

            /// <summary>
            /// The setter ignores unchanged and negative values. It leaves cancelling mode once
            /// completed equals started. It is only set by Clear, which holds syncLock while the
            /// setter re-enters it through Count and IsCancelling; System.Threading.Lock lets the
            /// same thread re-enter.
            /// </summary>
            public int CompletedExecutions
            {
                get => propertyCompletedExecutions;
                private set
                {
                    Log.Debug($"Completed Executions: {value} StartedExecutions: {StartedExecutions} Count: {Count}");
                    if (propertyCompletedExecutions == value)
                    {
                        return;
                    }

                    if (value >= 0)
                    {
                        propertyCompletedExecutions = value;
                    }

                    if (IsCancelling && CompletedExecutions == StartedExecutions)
                    {
                        IsCancelling = false;
                    }
                }
            }

            public void IncrementCompletedExecutions()
            {
                // The counter is incremented atomically outside the lock, and the comparison with
                // StartedExecutions is made under it. Example: while cancelling with 3 started,
                // completion going from 2 to 3 clears isCancelling.
                Interlocked.Increment(ref propertyCompletedExecutions);

                using (syncLock.EnterScope())
                {
                    if (isCancelling && CompletedExecutions == StartedExecutions)
                    {
                        isCancelling = false;
                    }
                }

                Log.Debug($"Completed Executions: {propertyCompletedExecutions} StartedExecutions: {StartedExecutions} Count: {Count}");
            }

            public bool Any()
            {
                using var scope = syncLock.EnterScope();
                return TaskLookup.Count > 0;
            }

            public void Add(WindAnalysisJob job)
            {
                if (job == null)
                {
                    Log.Error($"Not adding new task. Job is null.");
                    return;
                }

                bool shouldCancel;
                using (syncLock.EnterScope())
                {
                    // The job finished before it was registered, so it counts as both started and
                    // completed. Example: started 2 and completed 1 become 3 and 2. Nothing is
                    // cancelled because the job is already done.
                    if (earlyCompletedJobs.Remove(job))
                    {
                        Log.Debug($"Task ID: [{job.JobId}] completed before it was registered. Counting it as started and completed.");
                        StartedExecutions++;
                        IncrementCompletedExecutions();
                        shouldCancel = false;
                    }
                    else
                    {
                        shouldCancel = TryRegisterJob(job);
                    }
                }

                // Changed is raised and job.Cancel is called after syncLock is released, so
                // handlers and the cancellation do not run while holding the lock.
                OnChanged();

                if (shouldCancel)
                {
                    job.Cancel();
                }
            }

            /// <summary>
            /// Must be called while holding syncLock. A duplicate ID is logged and returns false,
            /// without counting or cancelling. In cancel-new-jobs mode the new job marks the holder
            /// as cancelling again, and Add cancels it.
            /// </summary>
            private bool TryRegisterJob(WindAnalysisJob job)
            {
                if (TaskLookup.ContainsKey(job.JobId))
                {
                    Log.Error($"Not adding new task. ID: [{job.JobId}] already exists.");
                    return false;
                }

                Log.Debug($"Adding new task. ID: [{job.JobId}]");
                TaskLookup.Add(job.JobId, job);
                StartedExecutions++;
                if (cancelNewJobs)
                {
                    isCancelling = true;
                }

                return cancelNewJobs;
            }

            /// <summary>
            /// A job ID that is not registered is kept as an early completion for Add to match
            /// later. A different instance with a registered ID is ignored. Only the registered
            /// instance itself is removed and counted as completed.
            /// </summary>
            public void Remove(WindAnalysisJob job)
            {
                if (job == null)
                    return;

                using (syncLock.EnterScope())
                {
                    if (!TaskLookup.TryGetValue(job.JobId, out var currentJob))
                    {
                        earlyCompletedJobs.Add(job);
                        return;
                    }

                    if (!ReferenceEquals(currentJob, job))
                    {
                        Log.Debug($"Ignoring completion of stale job instance. ID: [{job.JobId}]");
                        return;
                    }

                    TaskLookup.Remove(job.JobId);
                    IncrementCompletedExecutions();
                }

                OnChanged();
            }

            /// <summary>
            /// Resets every counter and both flags, which also ends the mode that cancels newly
            /// added jobs.
            /// </summary>
            public void Clear()
            {
                using (syncLock.EnterScope())
                {
                    TaskLookup.Clear();
                    earlyCompletedJobs.Clear();
                    CompletedExecutions = 0;
                    StartedExecutions = 0;
                    isCancelling = false;
                    cancelNewJobs = false;
                }

                OnChanged();
            }

            private Dictionary<string, WindAnalysisJob> TaskLookup { get; } = new Dictionary<string, WindAnalysisJob>();

            private void OnChanged()
            {
                Changed?.Invoke(this, new EventArgs());
            }

            private bool isCancelling;
            private bool cancelNewJobs;
        }

        private List<MELVENIX.Sesam.Wind.DamageResults.FatDam> CalculateFatigueResults(ref ConcurrentBag<string> messages)
        {
            // The result is stored in FatDamResults, which CreateCompleteFlsResultsTable reads, so
            // this must run before the table is built. messages is passed by ref, so the callee
            // may add to or replace the bag.
            List<MELVENIX.Sesam.Wind.DamageResults.FatDam> fatiqueCalculations = MELVENIX.Sesam.Wind.DamageResults.FatDam.CalculateSummaryOfResults(Model, ProjectFolderPath, ref messages);
            FatDamResults = fatiqueCalculations;
            return fatiqueCalculations;
        }

        private List<DamageResultsTableRow> CreateCompleteFlsResultsTable()
        {
            // Combines the stored fatigue results with the model's wave-wind combinations and
            // keeps the table in CompleteFlsResultsTable.
            List<DamageResultsTableRow> flsDamageResults = MELVENIX.Sesam.Wind.DamageResults.Operations.CreateDamageResultsTable(FatDamResults, Model.WaveWindCombination);
            CompleteFlsResultsTable = flsDamageResults;
            return flsDamageResults;
        }

        private Dictionary<string, double> CalculateFLSScalingResults(ref ConcurrentBag<string> messages)
        {
            return GetListOfFatigueScalingPerLoadCase(ref messages);
        }

        private bool ShouldUploadPostProcessingFile(ProjectFile file, bool resultFilesAreUsed, SuperelementFormatType superelementFormatType)
        {
            // The checks run in order: an empty name rejects, then the journal filter rejects. A
            // full (not post-processing-only) or Bladed run accepts everything left. Otherwise
            // only .jnl files are accepted, .SIN files when result files are used locally with no
            // cloud workspace, and the setup file.
            if (file is not { FileName.Length: > 0 })
                return false;

            if (!ShouldUploadPostProcessingJournalFile(file.FileName, Model.ProjectSettings.CodeCheckWithSesamCore))
                return false;

            if (!ShallRunPostProcessingOnly(superelementFormatType) || Model.General.ShallRunBladedAnalysis)
                return true;

  var fileNameExtension = Path.GetExtension(file.FileName);
  // The extension is compared in lower case, so ".JNL" and ".jnl" both match. Path.GetExtension
  // returns an empty string for a name without an extension.
  if (fileNameExtension?.ToLower() == ".jnl")
                return true;

  if (resultFilesAreUsed && (SelectedCloudWorkspace == null))
  {
   if (fileNameExtension?.ToLower() == ".SIN".ToLower())
    return true;
  }

  // The setup file is matched by name with a culture-aware, case-insensitive comparison.
  return string.Equals(file.FileName, SetupFileName, StringComparison.CurrentCultureIgnoreCase);
        }

        private bool ShouldUploadInpFile(FileInformation file, SuperelementFormatType superelementFormatType)
        {
            // Every non-.SIN file is uploaded. A .SIN file is uploaded only for a local run, a
            // full analysis or a Bladed run.
            if (Path.GetExtension(file.FileName)?.ToLower() != ".SIN".ToLower())
                return true;

            return
                    (SelectedCloudWorkspace == null) // local
                    || !ShallRunPostProcessingOnly(superelementFormatType)
                    || Model.General.ShallRunBladedAnalysis;
        }

        private static FileInformation CreateFileInformation(ProjectFile file, WorkspaceNameProvider workspaceNameProvider)
        {
            return FileInformationProvider.ToFileInformation(file, workspaceNameProvider.WorkspaceName, workspaceNameProvider.WorkspaceNameTimestamped);
        }

        private List<SesamWindLoadcase> CollectLoadcasesForAnalysis(bool isSuperelementAnalysis, SuperelementFormatType superelementFormatType, List<SesamWindExtensionSetUpWaveWindCombination> loadCasesWithInputDataErrors)
        {
            return GetCollectionOfLoadCasesAndAddTasksInExecutionForOneCompute(isSuperelementAnalysis, superelementFormatType, SesamWindManager.Properties.Resources.Uploading, loadCasesWithInputDataErrors);
        }

        private ImmutableList<(string, string)> GetCoupledAnalysisBladedFiles()
        {
            return GetFilesGroupedByFolder(CommonConstants.CoupledAnalysisResponseReconstructionBladedFileExtensions);
        }

        private ImmutableList<(string, string)> GetCoupledAnalysisSimaFiles()
        {
            return GetFilesGroupedByFolder(CommonConstants.CoupledAnalysisSimaFileExtensions);
        }

        /// <summary>
        /// Item1 is the folder and Item2 the file name. The folder must equal the load case's
        /// output folder for the coupled analysis type, ignoring case. The name must contain the
        /// load case name as a case-insensitive substring.
        /// </summary>
        private bool IsOutputFileOfLoadCase((string, string) file, SesamWindExtensionSetUpWaveWindCombination loadCase)
        {
            return string.Equals(file.Item1, SesamWindModelExtensions.OutputFilesFolder(loadCase, Model.ProjectSettings.CoupledAnalysisType),
                       StringComparison.OrdinalIgnoreCase) &&
                   file.Item2.Contains(loadCase.Name, StringComparison.OrdinalIgnoreCase);
        }

        private ParallelLoopResult ForEachSelectedWaveWindCombination(Action<SesamWindExtensionSetUpWaveWindCombination> action)
        {
            // The action runs concurrently for the selected combinations, so it must be
            // thread-safe. Exceptions from the action reach the caller wrapped in an
            // AggregateException.
            return Parallel.ForEach(SelectedWaveWindCombinations, action);
        }
    }
}
