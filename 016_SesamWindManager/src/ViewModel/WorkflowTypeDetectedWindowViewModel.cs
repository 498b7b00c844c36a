/*
 * Builds a one-sentence message naming the detected workflow type; any value other than
 * SuperelementSequential is described as "Integrated with Direct Results".
 */
using SesamWindManager.ViewModel;
using SesamWindModel;

namespace SesamWindManager.ViewModel
{
    public class WorkflowTypeDetectedWindowViewModel : ScalableBaseViewModel
    {
        public string Message { get; }

        public WorkflowTypeDetectedWindowViewModel(WorkflowType detectedWorkflowType)
        {
            var workflowTypeAsText = detectedWorkflowType ==
             WorkflowType.SuperelementSequential
                 ? "\"Superelement / Sequential\""
                 : "\"Integrated with Direct Results\"";

            Message = $"The workflow type has been detected from the load " +
                      $"case parameters in this workspace and set to {workflowTypeAsText}.";
        }
    }
}
