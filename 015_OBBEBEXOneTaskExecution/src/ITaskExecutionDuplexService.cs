namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// The task execution service as exposed to a client that receives its events back through
    /// an <see cref="ITaskExecutionEvent"/> callback.
    /// </summary>
    public interface ITaskExecutionDuplexService : ITaskExecutionService
    {
    }
}
