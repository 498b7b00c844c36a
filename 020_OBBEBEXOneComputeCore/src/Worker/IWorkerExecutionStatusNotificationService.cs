namespace OBBEBEX.One.Compute.Core.Worker
{
    /// <summary>
    /// Lets a running worker report its status to its host.
    /// </summary>
    public interface IWorkerExecutionStatusNotificationService
    {
    }
}
