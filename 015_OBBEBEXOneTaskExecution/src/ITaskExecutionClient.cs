namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Marks the client end of a connection to the task execution service.
    /// </summary>
    public interface ITaskExecutionClient
    {
    }
}
