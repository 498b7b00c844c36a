/*
 * Extends the execution context with per-task coordination: registering tasks, waiting on or
 * signalling their completion, and job-level suspend and abort checks.
 */
using System.Threading;

namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Interface for task coordination in context
    /// </summary>
    public interface ITaskContextCoordination : IExecutionContext
    {
        void RegisterTaskInContext(ITask task);
        void WaitOnTaskCompletion(ITask task);
        void Complete(ITask task);
        EventWaitHandle CompletionEvent(ITask task);
        void WaitIfJobIsSuspended();
        void ExitIfJobIsAborted();
    }
}
