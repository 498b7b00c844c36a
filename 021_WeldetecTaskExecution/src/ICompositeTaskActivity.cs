namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Hooks that receive the parent's context and the child's derived context, so values can be
    /// copied between them.
    /// </summary>
    public delegate void PreProcessChildActivity(ITask childTask, IExecutionContext currentActivityContext, IExecutionContext childActivityContext);

    public delegate void PostProcessChildActivity(ITask childTask, IExecutionContext currentActivityContext, IExecutionContext childActivityContext);


    /// <summary>
    /// An activity that wraps a set of child tasks, with hooks around the whole run and around each
    /// child.
    /// </summary>
    public interface ICompositeTaskActivity : ITaskActivity
    {
        /// <summary>
        /// Called before executing a composite task
        /// </summary>
        void BeforeExecute(ITask spawningTask, IExecutionContext context);

        /// <summary>
        /// Called after a composite task has finished executing
        /// </summary>
        void AfterExecute(ITask spawningTask, IExecutionContext context);

        /// <summary>
        /// Called before the execution of a child task
        /// </summary>
        void PreProcessChildTask(ITask spawningTask, ITask childTask, IExecutionContext currentActivityContext, IExecutionContext childActivityContext);

        /// <summary>
        /// Called after the execution of a child task
        /// </summary>
        void PostProcessChildTask(ITask spawningTask, ITask childTask, IExecutionContext currentActivityContext, IExecutionContext childActivityContext);
    } // interface
} // namespace
