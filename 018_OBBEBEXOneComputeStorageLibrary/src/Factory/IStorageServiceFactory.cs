using OBBEBEX.One.Compute.Core.DataTransfer;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobProperties;
using OBBEBEX.One.Compute.Core.JobStatus;
using OBBEBEX.One.Compute.Core.Messages;
using OBBEBEX.One.Compute.StorageLibrary.MessageQueue;

namespace OBBEBEX.One.Compute.StorageLibrary.Factory
{
    /// <summary>
    /// Interface enlisting services implemented for different storage solutions used by the job manager.
    /// </summary>
    public interface IStorageServiceFactory
    {
        /// <summary>
        /// File transfer service.
        /// </summary>
        /// <param name="workUnit">Context for connecting to file transfer service.</param>
        IFileTransferService GetFileTransferService(WorkUnit workUnit);

        /// <summary>
        /// Gets the work item storage service.
        /// </summary>
        /// <param name="storageConnectionString"></param>
        IFlowModelStorageService<WorkItem> CreateWorkItemStorageService(string storageConnectionString);

        /// <summary>
        /// Gets the result storage service.
        /// </summary>
        /// <param name="storageConnectionString"></param>
        IFlowModelStorageService<Result> CreateResultStorageService(string storageConnectionString);
        
        /// <summary>
        /// Creates the service for per-work-item status records in the given storage account.
        /// </summary>
        IWorkItemStatusService CreateWorkItemStatusService(string storageConnectionString);

        /// <summary>
        /// Job status and work item status can use separate accounts. The second connection string
        /// is optional and defaults to null.
        /// </summary>
        IJobStatusService CreateJobStatusService(string jobStatusStorageConnectionString, string workItemStatusStorageConnectionString = null);

        /// <summary>
        /// Job properties take two accounts, a global one and a local one.
        /// </summary>
        IJobPropertiesService CreateJobPropertiesService(string globalStorageConnectionString, string localStorageConnectionString);

        /// <summary>
        /// Creates a message sender service based on a single account. This service 
        /// sends the messages in one batch.
        /// </summary>
        /// <param name="storageConnectionString">Connection string to use for the message sender service.</param>
        IMessageSender<ScheduleWorkMessage> CreateMessageSenderService(string storageConnectionString);

        /// <summary>
        /// Creates the factory for dynamic work monitors on the given account.
        /// </summary>
        IDynamicWorkMonitorFactory CreateDynamicWorkMonitorFactory(string storageConnectionString);

        /// <summary>
        /// Creates a message queue based on a single storage account.
        /// </summary>
        /// <typeparam name="T">The type of the message belonging to the message queue.</typeparam>
        /// <param name="messageQueue">The name of the wanted queue. .</param>
        /// <param name="createIfNotExists">If true, creates the queue if it doesn't exists.</param>
        /// <param name="willReceiveMessages">True if we want to receive messages, otherwise false. Receiving messages sets a timeout.</param>
        IMessageQueue<T> CreateMessageQueue<T>(string messageQueue, bool createIfNotExists = true, bool willReceiveMessages = true)
            where T : class;

        /// <summary>
        /// Deletes the queue with the given name, the same name that was passed to
        /// CreateMessageQueue.
        /// </summary>
        void DeleteMessageQueue(string messageQueue);
    }
}
