/*
 * Lists the finished cloud workspaces of one local workspace so the user can pick one to rerun
 * against, or, when direct results exist, choose a new run instead. LoadData fills CloudWorkspaces
 * newest first from the shared provider and selects the first entry. When there is nothing to list
 * or the load fails, it shows a single placeholder row. The paired properties DirectResultsNewRun
 * and DirectResultsReRun are kept as opposites. Together with the selection and
 * listHasAvailableWorkspaces, they decide CanRun and whether the list is enabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.PlatformClient;
using MELVENIX.Sesam.Wind.Helpers.Date;
using SesamWindManager.Mvvm;
using SesamWindManager.Models;
using SesamWindManager.Providers;

namespace SesamWindManager.ViewModel;

public class CloudWorkspaceSelectionViewModel : ScalableBaseViewModel
{
    private readonly IOneComputePlatformClient client;
    private readonly string workspaceName;
    private readonly string workspaceId;
    /// <summary>
    /// Separates a real list from a placeholder row, so a placeholder can never make CanRun true.
    /// </summary>
    private bool listHasAvailableWorkspaces;
    private OperationState state;
    private bool directResultsReRun;
    private bool directResultsNewRun;
    private bool isWorkspaceSelected;

    public bool HasDirectResults { get; }

    public bool IsDosAndCloudMode { get; }

    private readonly CloudWorkspaceInformationProvider cloudWorkspaceInformationProvider = new();

    public CloudWorkspaceSelectionViewModel(IOneComputePlatformClient client, string workspaceName, string workspaceId, bool hasDirectResults, bool isDosAndCloudMode)
    {
        this.client = client;
        this.workspaceName = workspaceName;
        this.workspaceId = workspaceId;
        this.IsDosAndCloudMode = isDosAndCloudMode;
        this.HasDirectResults = hasDirectResults;
        // Starts in new-run mode through the setter, which also clears the selection. LoadData
        // later selects the first real workspace.
        this.DirectResultsNewRun = true;
        this.CloudWorkspaces = new ObservableCollection<CloudWorkspace>();
    }

    public async Task LoadData()
    {
        try
        {
            this.State = OperationState.Fetching;

            var completedFaultedAbortedWorkspaces = new List<CloudWorkspace>();
            var executingPendingCreatedWorkspaces = new List<CloudWorkspace>();

            await this.cloudWorkspaceInformationProvider.GetWorkspacesAndJobs(this.workspaceName, this.workspaceId,
                this.client, true, true,
                completedFaultedAbortedWorkspaces, executingPendingCreatedWorkspaces, this.IsDosAndCloudMode);

            // Newest first by the job's start time.
            var workspaces = completedFaultedAbortedWorkspaces?.OrderByDescending(w => w.Job.StartTime).ToList();

            if (workspaces.Any())
            {
                this.CloudWorkspaces = new ObservableCollection<CloudWorkspace>(workspaces);
                
                this.listHasAvailableWorkspaces = true;
                // Selecting the first entry makes CanRun true as soon as a real list is loaded.
                SelectedWorkspace = CloudWorkspaces.FirstOrDefault();
            }
            else
            {
                // This placeholder has a non-null JobInfo, but listHasAvailableWorkspaces stays
                // false, so selecting it cannot enable running.
                this.CloudWorkspaces = new ObservableCollection<CloudWorkspace>()
                {
                    new("No available runs", "N/A", new JobInfo()) { JobType = "N/A" }
                };
                this.listHasAvailableWorkspaces = false;
            }

            OnPropertyChanged(nameof(this.CloudWorkspaces));
        }
        catch (Exception)
        {
            // The finally block then overwrites this with Complete, so listeners see both values
            // in turn.
            this.State = OperationState.Error;
            var msg = "An error occurred. Most likely reason: User authentication failed.";


            this.CloudWorkspaces = new ObservableCollection<CloudWorkspace>()
            {
                new(string.Empty, msg, new JobInfo())
            };

            this.listHasAvailableWorkspaces = false;
            OnPropertyChanged(nameof(this.CloudWorkspaces));
        }
        finally
        {
            this.State = OperationState.Complete;
        }
    }

    public OperationState State
    {
        get => this.state;
        set
        {
            this.state = value;
            OnPropertyChanged(nameof(this.State));

            // MinHeightGridCloudJobs is derived from the state, so it is refreshed on every
            // change.
            OnPropertyChanged(nameof(this.MinHeightGridCloudJobs));
        }
    }

    /// <summary>
    /// Keeps the grid 300 high while fetching, and 0 in every other state.
    /// </summary>
    public int MinHeightGridCloudJobs =>
        this.state switch
        {
            OperationState.Fetching => 300,
            _ => 0
        };

    /// <summary>
    /// Writes both backing fields directly, so the paired setter is not called and no recursion
    /// occurs. Switching to rerun selects the first real workspace again, so CanRun becomes true
    /// right away.
    /// </summary>
    public bool DirectResultsReRun
    {
        get => this.directResultsReRun;
        set
        {
            this.directResultsReRun = value;
            this.directResultsNewRun = !value;
            OnPropertyChanged(() => this.CloudJobsSelectionEnabled);
            OnPropertyChanged(() => this.DirectResultsVisibility);
            OnPropertyChanged(() => this.DirectResultsReRun);
            OnPropertyChanged(() => this.DirectResultsNewRun);
            OnPropertyChanged(() => this.CanRun);

            if (this.listHasAvailableWorkspaces)
            {
                this.SelectedWorkspace = this.CloudWorkspaces.FirstOrDefault();
            }
        }
    }

    public bool DirectResultsNewRun
    {
        get => this.directResultsNewRun;
        set
        {
            this.directResultsNewRun = value;
            this.directResultsReRun = !value;
            // Assigning null still goes through the SelectedWorkspace setter, which sets
            // isWorkspaceSelected to false.
            this.SelectedWorkspace = null;
            OnPropertyChanged(() => this.DirectResultsNewRun);
            OnPropertyChanged(() => this.DirectResultsReRun);
            OnPropertyChanged(() => this.DirectResultsVisibility);
            OnPropertyChanged(() => this.CloudJobsSelectionEnabled);
            OnPropertyChanged(() => this.CanRun);
        }
    }

    public Visibility DirectResultsVisibility
    {
        get
        {
            if (!this.HasDirectResults)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }

    /// <summary>
    /// The list can be used in rerun mode, or always when there are no direct results to offer.
    /// </summary>
    public bool CloudJobsSelectionEnabled => this.DirectResultsReRun || !HasDirectResults;

    public ObservableCollection<CloudWorkspace> CloudWorkspaces { get; set; }

    private CloudWorkspace? selectedWorkspace;

    public CloudWorkspace SelectedWorkspace
    {
        get => this.selectedWorkspace;
        set
        {
            this.selectedWorkspace = value;
            this.isWorkspaceSelected = value != null;
            OnPropertyChanged(() => this.SelectedWorkspace);
            OnPropertyChanged(() => this.CanRun);
        }
    }

    public string SelectedWorkspaceName => this.selectedWorkspace?.Name;
    /// <summary>
    /// With direct results and a new run, this is true whatever the list holds. Otherwise it needs
    /// a real list and a selection: a rerun on the placeholder list gives false.
    /// </summary>
    public bool CanRun => (this.listHasAvailableWorkspaces && this.isWorkspaceSelected) ||
                          (this.HasDirectResults && this.directResultsNewRun);

    private string cancelButtonText;
    public string CancelButtonText
    {
        // A null or empty value falls back to "Cancel". The setter skips the notification when the
        // value is unchanged.
        get => string.IsNullOrEmpty(this.cancelButtonText) ? "Cancel" : this.cancelButtonText;
        set
        {
            if (this.cancelButtonText == value)
            {
                return;
            }

            this.cancelButtonText = value;
            OnPropertyChanged(nameof(this.CancelButtonText));
        }
    }

    private string cancelButtonPrefixText;
    public string CancelButtonPrefixText
    {
        // Same fallback and unchanged-value check as CancelButtonText.
        get => string.IsNullOrEmpty(this.cancelButtonPrefixText) ? "Cancel" : this.cancelButtonPrefixText;
        set
        {
            if (this.cancelButtonPrefixText == value)
            {
                return;
            }

            this.cancelButtonPrefixText = value;
            OnPropertyChanged(nameof(this.CancelButtonPrefixText));
        }
    }
}
