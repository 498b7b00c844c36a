/*
 * Fetches the cloud workspaces for one local workspace and feeds a dialog where the user either
 * connects to a running cloud job or picks a finished workspace to download. LoadData asks the
 * shared provider for two lists. Running jobs are wrapped as JobViewModel rows and finished
 * workspaces are kept as they are, each list sorted newest first by start time and given a
 * placeholder row when empty. The three commands set SelectedJob, SelectedWorkspace and
 * DialogResult so that at most one choice survives, then close the dialog found by its title.
 * LoadData has to run before the lists hold anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.PlatformClient;
using OBBEBEX.One.Compute.Core.Scheduling;
using OBBEBEX.One.Compute.Core.PlatformClient.Exceptions;
using MELVENIX.Sesam.Wind.Helpers.Date;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.Mvvm;
using SesamWindManager.Models;
using SesamWindManager.Providers;
using System.Reflection;
using StringExtensions = MELVENIX.Sesam.Wind.Helpers.Extensions.StringExtensions;

namespace SesamWindManager.ViewModel;

/// <summary>
/// Dialog view model. The caller reads SelectedJob, SelectedWorkspace and DialogResult once the
/// window has closed.
/// </summary>
public class CloudJobSelectionViewModel : ScalableBaseViewModel

{
    private readonly IOneComputePlatformClient client;
    private readonly string workspaceName;
    private readonly string workspaceId;
    /// <summary>
    /// The only mutable setting here. It is read by DownloadHeader, and its setter also raises a
    /// change notification for that header.
    /// </summary>
    private int numberOfParallelTasks;
    private readonly bool syncMode;
    private readonly bool downloadMode;
    private OperationState state;

    public bool IsDosAndCloudMode { get; }


    /// <summary>
    /// Each dialog creates its own provider instance.
    /// </summary>
    private readonly CloudWorkspaceInformationProvider cloudWorkspaceInformationProvider = new();

    public CloudJobSelectionViewModel(
        IOneComputePlatformClient client,
        string workspaceName,
        string workspaceId,
        bool syncMode,
        bool downloadMode,
        bool isDosAndCloudMode)
    {
        this.client = client;
        this.workspaceName = workspaceName;
        this.workspaceId = workspaceId;
        this.syncMode = syncMode;
        this.downloadMode = downloadMode;
        this.IsDosAndCloudMode = isDosAndCloudMode;
        // Each command is paired with a can-execute predicate. Placeholder rows are built so that
        // these predicates reject them.
        this.ConnectToCloudJobCommand = new DelegateCommand(this.ConnectToCloudJob, this.CanRunConnectToCloudJob);
        this.DownloadWorkspaceCommand = new DelegateCommand(this.DownloadWorkspace, this.CanRunDownloadWorkspace);
        this.CancelCommand = new DelegateCommand(this.Cancel, CanRunCancel);

        // Both collections start empty so that bindings have a non-null source before LoadData
        // completes.
        this.CloudJobs = new ObservableCollection<JobViewModel>();
        this.CloudWorkspaces = new ObservableCollection<CloudWorkspace>();
    }

    /// <summary>
    /// Replaces both collections instead of filling them. The properties are plain auto-properties,
    /// so the change notifications have to be raised by hand.
    /// </summary>
    private void Initialize(IEnumerable<JobViewModel> jobs, IEnumerable<CloudWorkspace> workspaces)
    {
        this.CloudJobs = jobs != null
            ? new ObservableCollection<JobViewModel>(jobs.Select(j => j))
            : new ObservableCollection<JobViewModel>();
        OnPropertyChanged(nameof(this.CloudJobs));

        this.CloudWorkspaces = workspaces != null
            ? new ObservableCollection<CloudWorkspace>(workspaces)
            : new ObservableCollection<CloudWorkspace>();
        OnPropertyChanged(nameof(this.CloudWorkspaces));
    }

    public async Task LoadData()
    {
        try
        {
            this.State = OperationState.Fetching;

            var completedFaultedAbortedWorkspaces = new List<CloudWorkspace>();
            var executingPendingCreatedWorkspaces = new List<CloudWorkspace>();

            // The two lists are passed in for the provider to fill, split into finished
            // (completed, faulted or aborted) and still active (executing, pending or created)
            // runs.
            await this.cloudWorkspaceInformationProvider.GetWorkspacesAndJobs(
                this.workspaceName, this.workspaceId,
                this.client, true, true,
                completedFaultedAbortedWorkspaces, executingPendingCreatedWorkspaces, this.IsDosAndCloudMode);
            var jobViewModels = new List<JobViewModel>();
            // Sorts newest first by the job's start time, so every active workspace is expected to
            // carry a non-null Job.
            foreach (var ws in executingPendingCreatedWorkspaces.OrderByDescending(j => j.Job.StartTime))
            {

                var jvm = new JobViewModel(ws.Job)
                {
                    JobType = ws.JobType,
                    Description = ws.Description
                };

                jobViewModels.Add(jvm);
            }

            // The placeholder row is built from a null JobInfo. The constructor then returns
            // early, so JobId stays null and CanRunConnectToCloudJob is false for this row.
            if (!jobViewModels.Any())
            {
                var jvm = new JobViewModel(null)
                {
                    JobType = "N/A",
                    JobReferenceName = "No available jobs"
                };
                jobViewModels.Add(jvm);
            }

            // Both branches yield IOrderedEnumerable, so the conditional type-checks. The
            // empty-case placeholder has a null Job, which CanRunDownloadWorkspace rejects.
            var workspaces = completedFaultedAbortedWorkspaces.Any()
                ? completedFaultedAbortedWorkspaces.OrderByDescending(w => w.Job.StartTime)
                : CreateEmptyWorkspaceList();

            this.Initialize(jobViewModels, workspaces);
        }
        catch (Exception e)
        {
            // The finally block then sets Complete, so listeners see Error followed immediately by
            // Complete.
            this.State = OperationState.Error;
            var msg = "An error occurred. Most likely reason: User authentication failed.";

            // For these access-related exceptions, the generic text is replaced by what Log.Debug
            // returns for the inner exception's message, or for the exception's own message if
            // there is no inner one.
            if (e is UnauthorizedAccessException or ForbiddenException or AccessViolationException or PaymentRequiredException)
            {
                msg = Log.Debug(e.InnerException != null ? e.InnerException.Message : e.Message);
            }

            // The error row has a null Job, so the download command stays disabled while the
            // message is shown.
            var ws = new List<CloudWorkspace>
            {
                new(string.Empty, msg, null!)
            };

            // The job list shows the same message as a Faulted row.
            var jvm = new JobViewModel(new JobInfo())
            {
                Status = WorkStatus.Faulted,
                Description = msg
            };

            var jvms = new List<JobViewModel> { jvm };
            this.Initialize(jvms, ws);
        }
        finally
        {
            this.State = OperationState.Complete;
        }
    }

    /// <summary>
    /// Returns a single-row placeholder list, already typed as ordered to match the other branch at
    /// its call site.
    /// </summary>
    private static IOrderedEnumerable<CloudWorkspace> CreateEmptyWorkspaceList()
    {
        var ws = new List<CloudWorkspace>()
        {
            new("No available workspaces", "N/A", null!) { JobType = "N/A" }
        };

        return ws.OrderByDescending(w => w);
    }

    public OperationState State
    {
        get => this.state;
        set
        {
            this.state = value;
            OnPropertyChanged(nameof(this.State));
        }
    }

    public Visibility DownloadUiPartVisibility
    {
        get
        {
            if (!this.downloadMode)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }

    public Visibility SyncUiPartVisibility
    {
        get
        {
            if (!this.syncMode)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }

    /// <summary>
    /// Returns the first open window whose trimmed title matches the trimmed name through the Is
    /// extension, or null when none matches. It reads Application.Current.Windows, so it is meant
    /// for the UI thread.
    /// </summary>
    public static Window GetWindow(string windowName)
    {
        Window window = null;
        foreach (Window item in Application.Current.Windows)
        {
            if (item.Title.Trim().Is(windowName.Trim()))
            {
                window = item;
                break;
            }
        }
        return window;
    }

    /// <summary>
    /// The commands look up the dialog by this string, so the window's title must equal it or Close
    /// is never reached. Only syncMode affects it.
    /// </summary>
    public string WindowTitle
    {
        get
        {
            if (!this.syncMode)
            {
                return "Download Results from Cloud";
            }

            return "Connect to Ongoing Cloud Job";
        }
    }

    #region Cloud Job Stuff

    private JobViewModel selectedJob;
    private bool isJobSelected;

    public ICommand ConnectToCloudJobCommand { get; set; }

    internal bool CanRunConnectToCloudJob()
    {
        // True only when a job is selected and its JobId is neither null nor empty. Placeholder
        // rows fail this check.
        return this.SelectedJob is { JobId: { } } && !string.IsNullOrEmpty(this.SelectedJob.JobId);
    }

    /// <summary>
    /// Clears the workspace choice so the caller sees only the job, then reports success and
    /// closes.
    /// </summary>
    internal void ConnectToCloudJob()
    {
        this.SelectedWorkspace = null;
        this.DialogResult = true;

        CloudJobSelectionViewModel.GetWindow(this.WindowTitle)?.Close();
    }

    public ICommand DownloadWorkspaceCommand { get; set; }

    /// <summary>
    /// Requires a selected workspace with a non-null Job. The empty and error placeholders both
    /// have a null Job, so they are rejected.
    /// </summary>
    internal bool CanRunDownloadWorkspace()
    {
        return this.SelectedWorkspace is { Job: { } };
    }

    /// <summary>
    /// The mirror of ConnectToCloudJob: it drops the job choice so only the workspace remains.
    /// </summary>
    private void DownloadWorkspace()
    {
        this.SelectedJob = null;
        this.DialogResult = true;

        CloudJobSelectionViewModel.GetWindow(this.WindowTitle)?.Close();
    }

    public ICommand CancelCommand { get; set; }

    internal static bool CanRunCancel() => true;

    /// <summary>
    /// Clears both selections and reports false, so the caller gets no choice.
    /// </summary>
    private void Cancel()
    {
        this.SelectedJob = null;
        this.SelectedWorkspace = null;
        this.DialogResult = false;

        CloudJobSelectionViewModel.GetWindow(this.WindowTitle)?.Close();
    }

    public string Description { get; set; }

    public ObservableCollection<JobViewModel> CloudJobs { get; set; }

    /// <summary>
    /// The setter keeps IsCloudJobSelected in step with whether a job is set.
    /// </summary>
    public JobViewModel SelectedJob
    {
        get => this.selectedJob;

        set
        {
            this.selectedJob = value;
            OnPropertyChanged(nameof(this.SelectedJob));
            this.IsCloudJobSelected = this.selectedJob != null;
        }
    }

    public bool IsCloudJobSelected
    {
        get => this.isJobSelected;

        set
        {
            this.isJobSelected = value;
            OnPropertyChanged(nameof(this.IsCloudJobSelected));
        }
    }

    #endregion Cloud Job Stuff

    #region Cloud Workspace Stuff

    public string WorkspaceDescription { get; set; }

    public ObservableCollection<CloudWorkspace> CloudWorkspaces { get; set; }

    private CloudWorkspace selectedWorkspace;
    private bool isWorkspaceSelected;

    /// <summary>
    /// Like SelectedJob, the setter keeps IsWorkspaceSelected in step with whether a value is set.
    /// </summary>
    public CloudWorkspace SelectedWorkspace
    {
        get => this.selectedWorkspace;
        set
        {
            this.selectedWorkspace = value;
            OnPropertyChanged(nameof(this.SelectedWorkspace));
            this.IsWorkspaceSelected = this.selectedWorkspace != null;
        }
    }

    public string SelectedWorkspaceName => this.selectedWorkspace?.Name;

    public bool IsWorkspaceSelected
    {
        get => this.isWorkspaceSelected;

        set
        {
            this.isWorkspaceSelected = value;
            OnPropertyChanged(nameof(this.IsWorkspaceSelected));
        }
    }

    #endregion Cloud Workspace Stuff

    #region Download UI Part

    /// <summary>
    /// The leading underscore marks the WPF access key. A value of 4 gives "_Download (Max. 4 load
    /// cases in parallel)"; zero or a negative value gives plain "_Download".
    /// </summary>
    public string DownloadHeader
    {
        get
        {
            if (this.numberOfParallelTasks <= 0)
            {
                return "_Download";
            }

            return $"_Download (Max. {this.numberOfParallelTasks} load cases in parallel)";
        }
    }

    public int NumberOfParallelTasks
    {
        get => this.numberOfParallelTasks;

        set
        {
            this.numberOfParallelTasks = value;
            // DownloadHeader is derived from this value, so it gets its own notification.
            OnPropertyChanged(() => this.NumberOfParallelTasks);
            OnPropertyChanged(() => this.DownloadHeader);
        }
    }

    #endregion

    /// <summary>
    /// One logger per declaring type, found by reflection from this static initializer.
    /// </summary>
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
    /// <summary>
    /// Set by the three commands just before closing: true after connect or download, false after
    /// cancel.
    /// </summary>
    public bool DialogResult;

    public class JobViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// A null jobInfo leaves every property at its default. Placeholder rows rely on this.
        /// </summary>
        public JobViewModel(JobInfo jobInfo)
        {
            if (jobInfo == null)
            {
                return;
            }

            var localStartTime = MELVENIX.Sesam.Wind.Helpers.Date.TimeZone.GetLocalTime(jobInfo.StartTime, true);
            this.JobId = jobInfo.JobId;
            // The fraction is scaled by 100 and truncated by the int cast, so 0.456 gives 45.
            this.Progress = (int)(jobInfo.Progress * 100d);
            this.Status = jobInfo.Status;
            // Each part is zero-padded, so month 3 becomes "03" and a 5-second value becomes "05".
            this.StartDate = $"{localStartTime.Year:0000}-{localStartTime.Month:00}-{localStartTime.Day:00}";
            this.StartTime = $"{localStartTime.Hour:00}:{localStartTime.Minute:00}:{localStartTime.Second:00}";
            // Null reference names and messages become empty strings so bindings never get null.
            this.JobReferenceName = jobInfo.ClientReference ?? "";
            this.JobMessage = jobInfo.Message ?? "";
            // Combines the date and time into one display string joined by ", ".
            this.StartedOnTime = this.StartDate + ", " + this.StartTime;
            this.Description = string.Empty;
        }

        public string JobId { get; set; }
        public int Progress { get; set; }

        public string StartDate { get; set; }

        public string StartTime { get; set; }

        public string StartedOnTime { get; set; }

        public WorkStatus Status { get; set; }

        public string JobReferenceName { get; set; }

        public string JobMessage { get; set; }

        public string JobType { get; set; }

        public string Description { get; set; }

    }

}
