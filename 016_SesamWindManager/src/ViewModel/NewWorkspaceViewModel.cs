/*
 * Holds the choices made for a new workspace as bindable properties, each raising a change
 * notification when set. Save copies the four selected types into the project settings given to
 * the constructor. Until Save is called the settings object is untouched, so leaving without
 * saving changes nothing. The selector and visibility properties only steer what the view shows
 * and are never saved.
 */
using System.Windows;
using MELVENIX.Sesam.Wind.Helpers.Windows;
using static SesamWindManager.Controls.WorkspaceTypeSelector;
using SesamWindModel;

namespace SesamWindManager.ViewModel
{
    public class NewWorkspaceViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// The settings object is kept by reference and written only by Save; the selections start
        /// from the field defaults, not from the settings' current values.
        /// </summary>
        public NewWorkspaceViewModel(SesamWindExtensionSetUpProjectSettings projectSettings)
        {
            this.projectSettings = projectSettings;
        }

        readonly SesamWindExtensionSetUpProjectSettings projectSettings;

        /// <summary>
        /// By default every workspace type selector is shown.
        /// </summary>
        WorkspaceTypeVisibleSelectors visibleWorkspaceTypeSelectors = WorkspaceTypeVisibleSelectors.AllSelectors;
        public WorkspaceTypeVisibleSelectors VisibleWorkspaceTypeSelectors
        {
            get => visibleWorkspaceTypeSelectors;
            set
            {
                visibleWorkspaceTypeSelectors = value;
                OnPropertyChanged(nameof(VisibleWorkspaceTypeSelectors));
            }
        }


        /// <summary>
        /// Left unset, so it starts at Visibility's default value, Visible, unlike the
        /// coupled-analysis section, which starts collapsed.
        /// </summary>
        Visibility workflowTypeVisibility;
        public Visibility WorkflowTypeVisibility
        {
            get => workflowTypeVisibility;
            set
            {
                workflowTypeVisibility = value;
                OnPropertyChanged(nameof(WorkflowTypeVisibility));
            }
        }

        Visibility coupledAnalysisTypeVisibility = Visibility.Collapsed;
        public Visibility CoupledAnalysisTypeVisibility
        {
            get => coupledAnalysisTypeVisibility;
            set
            {
                coupledAnalysisTypeVisibility = value;
                OnPropertyChanged(nameof(CoupledAnalysisTypeVisibility));
            }
        }

        WorkspaceType selectedWorkspaceType;
        public WorkspaceType SelectedWorkspaceType
        {
            get => selectedWorkspaceType;
            set { 
                selectedWorkspaceType = value; 
                // Every setter notifies on each assignment, even when the value has not changed.
                OnPropertyChanged(() => SelectedWorkspaceType);
            }
        }

        StructureType selectedStructureType;
        public StructureType SelectedStructureType
        {
            get => selectedStructureType;
            set
            { 
                selectedStructureType = value; 
                OnPropertyChanged(() => SelectedStructureType);
            }
        }

        /// <summary>
        /// Superelement sequential is the preselected workflow, while coupled analysis starts as
        /// Undefined.
        /// </summary>
        WorkflowType selectedWorkflowType = WorkflowType.SuperelementSequential;
        public WorkflowType SelectedWorkflowType
        {
            get => selectedWorkflowType;
            set { 
                selectedWorkflowType = value; 
                OnPropertyChanged(() => SelectedWorkflowType);
            }
        }

        CoupledAnalysisType selectedCoupledAnalysisType = CoupledAnalysisType.Undefined;
        public CoupledAnalysisType SelectedCoupledAnalysisType
        {
            get => selectedCoupledAnalysisType;
            set { 
                selectedCoupledAnalysisType = value; 
                OnPropertyChanged(() => SelectedCoupledAnalysisType);
            }
        }

        /// <summary>
        /// Writes all four selections, including defaults the user never changed, and overwrites
        /// earlier values in the settings; calling it again writes the current selections again.
        /// </summary>
        public void Save()
        {
            projectSettings.WorkspaceType = SelectedWorkspaceType;
            projectSettings.StructureType = SelectedStructureType;
            projectSettings.WorkflowType = SelectedWorkflowType;
            projectSettings.CoupledAnalysisType = SelectedCoupledAnalysisType;
        }
    }
}
