namespace Weldetec.TaskExecution
{
    /// <summary>
    /// A task made of child tasks; an optional per-child duration estimate can be used to weigh
    /// progress.
    /// </summary>
    public interface ICompositeTask : ITask, IIdentity, ICompositeItem<ITask>
    {
        /// <summary>
        /// Late bind access to the tasks contain in this composite
        /// </summary>
        TaskCollection Tasks
        {
            get;
        }

        /// <summary>
        /// Add another task to this composite task
        /// </summary>
        /// <returns>The added task</returns>
        ICompositeTask AddTask(ITask item);

        /// <summary>
        /// Add another task to this composite task
        /// </summary>
        ICompositeTask AddTask(ITask item, double elapsedTimeEstimateInSeconds);

        double GetEstimatedDuration(ITask childTask);
    } // interface
} // ns
