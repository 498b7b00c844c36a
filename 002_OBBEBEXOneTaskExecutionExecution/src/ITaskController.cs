/*
 * Exposes read-only aborted and suspended flags alongside suspend, resume and abort commands.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface ITaskController
    {
        bool IsAborted { get; }

        bool IsSuspended { get; }

        void Suspend();
        void Resume();
        void Abort();
    }
}
