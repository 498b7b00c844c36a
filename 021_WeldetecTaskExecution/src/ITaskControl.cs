/*
 * Per-task hooks taking a coordinating context: steps before and after execution, a completion
 * wait handle, and progress computation.
 */
using System.Threading;

namespace Weldetec.TaskExecution
{
    public interface ITaskControl
    {
        EventWaitHandle CompletionEvent(ITaskContextCoordination context);
        void PreExecute(ITaskContextCoordination context);
        void PostExecute(ITaskContextCoordination context);
        void ComputeProgress(IExecutionContext context);
    }
}
