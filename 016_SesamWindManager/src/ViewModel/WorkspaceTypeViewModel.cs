/*
 * Lets a view edit the workspace, structure, workflow and coupled-analysis types of the settings
 * object given at construction. ApplyProjectSettings copies the settings into the bindable
 * properties, the view changes them, and Save writes them back. Nothing changes the settings until
 * Save is called, so closing without it leaves them as they were. The visibility and
 * visible-selector properties are only raised to the view and are never saved.
 */
using System.Windows;
using SesamWindManager.Controls;
using SesamWindModel;

namespace SesamWindManager.ViewModel;

public class WorkspaceTypeViewModel : ScalableBaseViewModel
{
    private readonly SesamWindExtensionSetUpProjectSettings projectSettings;

    private WorkspaceType selectedWorkspaceType;
    private StructureType selectedStructureType;
    private WorkflowType selectedWorkflowType;
    private CoupledAnalysisType selectedCoupledAnalysisType;
    /// <summary>
    /// All selectors are shown unless the owner narrows this.
    /// </summary>
    private WorkspaceTypeSelector.WorkspaceTypeVisibleSelectors visibleWorkspaceTypeSelectors =
        WorkspaceTypeSelector.WorkspaceTypeVisibleSelectors.AllSelectors;
    /// <summary>
    /// Left at the enum's zero value, Visibility.Visible, while the coupled-analysis selector
    /// starts collapsed.
    /// </summary>
    private Visibility workflowTypeVisibility;
    private Visibility coupledAnalysisTypeVisibility = Visibility.Collapsed;

    public WorkspaceTypeViewModel(SesamWindExtensionSetUpProjectSettings projectSettings)
    {
        this.projectSettings = projectSettings;
    }

    #region Methods
    /// <summary>
    /// Goes through the property setters so that each bound selector receives a change
    /// notification.
    /// </summary>
    public void ApplyProjectSettings()
    {
        SelectedWorkspaceType = projectSettings.WorkspaceType;
        SelectedStructureType = projectSettings.StructureType;
        SelectedWorkflowType = projectSettings.WorkflowType;
        SelectedCoupledAnalysisType = projectSettings.CoupledAnalysisType;
    }
    #endregion

    #region  Properties
    public WorkspaceType SelectedWorkspaceType
    {
        get => selectedWorkspaceType;
        set
        {
            selectedWorkspaceType = value;
            OnPropertyChanged(() => SelectedWorkspaceType);
        }
    }

    public StructureType SelectedStructureType
    {
        get => selectedStructureType;
        set
        {
            selectedStructureType = value;
            OnPropertyChanged(() => SelectedStructureType);
        }
    }

    public WorkflowType SelectedWorkflowType
    {
        get => selectedWorkflowType;
        set
        {
            selectedWorkflowType = value;
            OnPropertyChanged(() => SelectedWorkflowType);
        }
    }

    public CoupledAnalysisType SelectedCoupledAnalysisType
    {
        get => selectedCoupledAnalysisType;
        set
        {
            selectedCoupledAnalysisType = value;
            OnPropertyChanged(() => SelectedCoupledAnalysisType);
        }
    }

    public WorkspaceTypeSelector.WorkspaceTypeVisibleSelectors VisibleWorkspaceTypeSelectors
    {
        get => visibleWorkspaceTypeSelectors;
        set
        {
            visibleWorkspaceTypeSelectors = value;
            OnPropertyChanged(nameof(VisibleWorkspaceTypeSelectors));
        }
    }

    public Visibility WorkflowTypeVisibility
    {
        get => workflowTypeVisibility;
        set
        {
            workflowTypeVisibility = value;
            OnPropertyChanged(nameof(WorkflowTypeVisibility));
        }
    }

    public Visibility CoupledAnalysisTypeVisibility
    {
        get => coupledAnalysisTypeVisibility;
        set
        {
            coupledAnalysisTypeVisibility = value;
            OnPropertyChanged(nameof(CoupledAnalysisTypeVisibility));
        }
    }
    #endregion

    /// <summary>
    /// Copies the four selections back into the same settings object that ApplyProjectSettings read
    /// from.
    /// </summary>
    public void Save()
    {
        projectSettings.WorkspaceType = SelectedWorkspaceType;
        projectSettings.StructureType = SelectedStructureType;
        projectSettings.WorkflowType = SelectedWorkflowType;
        projectSettings.CoupledAnalysisType = SelectedCoupledAnalysisType;
    }
}
