/*
 * Enumerates task lifecycle event kinds with explicit values 0 to 8, so their numbers stay fixed
 * even if members are reordered.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public enum TaskProgressEventType
    {
        TaskStarted   = 0,
        TaskProgress  = 1,
        TaskCompleted = 2,
        TaskAborted   = 3,
        TaskSuspended = 4,
        TaskResumed   = 5,
        TaskBreaked   = 6,
        TaskFaulted   = 7,
        Canceled      = 8
    }
}
