/*
 * Holds the workflow type chosen in a window, starting at SuperelementSequential.
 */
using SesamWindManager.Mvvm;
using SesamWindManager.ViewModel;
using SesamWindModel;

namespace SesamWindManager.ViewModel
{
    public class WorkflowTypeWindowViewModel : ScalableBaseViewModel
    {
        public WorkflowType SelectedWorkflowType { get; set; } = WorkflowType.SuperelementSequential;
    }
}
