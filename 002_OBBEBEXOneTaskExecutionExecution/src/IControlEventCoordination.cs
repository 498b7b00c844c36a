/*
 * Three parameterless void calls, which IScope inherits alongside ITaskController.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface IControlEventCoordination
    {
        void WaitIfJobIsSuspended();
        void ExitIfJobIsAborted();
        void CheckIfSuspendOrAbort();
    }
}
