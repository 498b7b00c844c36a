/*
 * Exposes a task's execution context as a property that can be replaced.
 */
namespace Weldetec.TaskExecution
{
    public interface ITaskData
    {
        IExecutionContext TaskContext
        {
            get;
            set;
        }
    }
}
