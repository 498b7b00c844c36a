namespace OBBEBEX.One.Compute.Core.Worker
{
    /// <summary>
    /// Lets a running worker report its status to its host.
    /// </summary>
    public interface IWorkerExecutionStatusNotificationService
    {
        /// <summary>
        /// Tells how far the work has come, from 0 to 1, and what it does now.
        /// </summary>
        void UpdateProgress(double progress, string message);
    }
}
