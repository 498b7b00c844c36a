namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Interface for jobs with specific data type
    /// </summary>
    public interface ITask<TData> : ITask, IIdentity
        where TData : IExecutionContext
    {
        /// <summary>
        /// Execute an job with parameter typed data context
        /// </summary>
        void Execute(TData data);
    }
}
