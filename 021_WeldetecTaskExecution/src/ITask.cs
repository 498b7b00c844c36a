using Weldetec.TaskExecution.Tasks;

namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Base interface for all tasks
    /// </summary>
    public interface ITask : IIdentity
    {
        /// <summary>
        /// The top of the parent chain.
        /// </summary>
        ITask RootTask
        {
            get;
        }

        /// <summary>
        /// Link to the parent task of this one
        /// </summary>
        ITask ParentTask
        {
            get;
            set;
        }

        /// <summary>
        /// Flow control: determines wether a job is executable based on availability of its inputs
        /// </summary>
        bool CanExecute(IExecutionContext context);

        /// <summary>
        /// Execution interface
        /// </summary>
        void Execute(IExecutionContext context);
               
        /// <summary>
        /// Link to attached activity
        /// </summary>
        ITaskActivity Activity
        {
            get;
            set;
        }

        /// <summary>
        /// Declares that this task must finish before it can run.
        /// </summary>
        void DependsOn(ITask task);

        /// <summary>
        /// The callback receives the task, its context, the event type, a progress value and a
        /// message.
        /// </summary>
        void NotifyProgress(TaskExecutionProgressNotification callback, IExecutionContext context);

        bool HasTaskVariable(string varName);
        object GetTaskVariable(string varName);

        void SetTaskVariable(string varName, object value);

        string GetTaskInformation();
    }
}
