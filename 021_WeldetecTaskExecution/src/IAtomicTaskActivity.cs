/*
 * Activity contract pairing a readiness check in a context with execution on behalf of its
 * spawning task.
 */
namespace Weldetec.TaskExecution
{
    public interface IAtomicTaskActivity : ITaskActivity
    {
        bool CanExecute(IExecutionContext context);

        void Execute(ITask spawningTask, IExecutionContext context);
    } // interface
} // namespace
