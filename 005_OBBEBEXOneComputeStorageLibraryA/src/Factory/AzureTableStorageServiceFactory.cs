/*
 * Builds the Azure-backed storage services that the compute layer uses from connection strings.
 * Most Create methods keep the instance they build in a field and return that same instance on
 * later calls. The work item, result, work item status and job status services also compare the
 * new connection string with the cached one and throw when they differ. Message queues and file
 * transfer services are created fresh on each call, and queues are bound to the connection string
 * given to the constructor.
 */
using OBBEBEX.One.Compute.Core.DataTransfer;
using OBBEBEX.One.Compute.Core.FlowModel;
using OBBEBEX.One.Compute.Core.JobProperties;
using OBBEBEX.One.Compute.Core.JobStatus;
using OBBEBEX.One.Compute.Core.Messages;
using OBBEBEX.One.Compute.Core.ServiceContracts;
using OBBEBEX.One.Compute.StorageLibrary.Azure.Account;
using OBBEBEX.One.Compute.StorageLibrary.Azure.FileTransfer;
using OBBEBEX.One.Compute.StorageLibrary.Azure.MessageQueue;
using OBBEBEX.One.Compute.StorageLibrary.Azure.TableServices;
using OBBEBEX.One.Compute.StorageLibrary.ConnectionResolver;
using OBBEBEX.One.Compute.StorageLibrary.Factory;
using OBBEBEX.One.Compute.StorageLibrary.MessageQueue;
using System;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Factory
{
    /// <summary>
    ///     Azure Table Storage Service Factory.
    /// </summary>
    public class AzureTableStorageServiceFactory : IStorageServiceFactory
    {
        /// <summary>
        /// Resolved once at construction and used only for creating and deleting message queues.
        /// </summary>
        private readonly string storageConnectionString;
        /// <summary>
        /// Lazily created on the first matching Create call and then reused; none of these cached
        /// fields is ever reset.
        /// </summary>
        private AzureStorageWorkItemService workItemStorageService;
        private AzureStorageResultService resultStorageService;
        private AzureStorageStatusService jobStatusService;
        private AzureStorageStatusService workItemStatusService;
        private AzureStorageJobPropertiesService jobPropertiesService;
        private IMessageSender<ScheduleWorkMessage> messageSenderService;
        private IDynamicWorkMonitorFactory dynamicWorkMonitorFactory;

        /// <summary>
        /// The resolver is called exactly once, here, and a null resolver throws
        /// NullReferenceException before the other constructor's null checks run.
        /// </summary>
        public AzureTableStorageServiceFactory(IStorageConnectionStringResolver storageConnectionStringResolver, ILogger logger)
            : this(storageConnectionStringResolver.ResolveStorageConnectionString(), logger)
        {
        }

        public AzureTableStorageServiceFactory(string storageConnectionString, ILogger logger)
        {
            this.storageConnectionString = storageConnectionString ?? throw new ArgumentNullException(nameof(storageConnectionString), "storageConnectionString connection string can not be null");
            this.Logger = logger ?? throw new ArgumentNullException(nameof(logger), "logger can not be null");
        }

        private ILogger Logger { get; }

        /// <summary>
        /// Not cached: every call returns a new BlobStorageFileTransferService.
        /// </summary>
        public IFileTransferService GetFileTransferService(WorkUnit Id)
        {
            return new BlobStorageFileTransferService();
        }

        /// <summary>
        /// Example: a first call with string A caches a service for A. A later call with A returns
        /// that service, while a call with B throws ArgumentException. The comparison is ordinal
        /// string equality, so strings that differ only in case or spacing count as different
        /// sources.
        /// </summary>
        public IFlowModelStorageService<WorkItem> CreateWorkItemStorageService(string workItemStorageConnectionString)
        {
            if (this.workItemStorageService != null && this.workItemStorageService.StorageConnectionString != workItemStorageConnectionString)
            {
                throw new ArgumentException("Do not support creating multiple instances of IFlowModelStorageService<WorkItem> to different data sources.");
            }

            return this.workItemStorageService ?? (this.workItemStorageService = new AzureStorageWorkItemService(workItemStorageConnectionString, null));
        }

        public IFlowModelStorageService<Result> CreateResultStorageService(string resultStorageConnectionString)
        {
            if (this.resultStorageService != null && this.resultStorageService.StorageConnectionString != resultStorageConnectionString)
            {
                throw new ArgumentException("Do not support creating multiple instances of IFlowModelStorageService<Result> to different data sources.");
            }

            return this.resultStorageService ?? (this.resultStorageService = new AzureStorageResultService(resultStorageConnectionString, null));
        }

        public IWorkItemStatusService CreateWorkItemStatusService(string workItemStatusConnectionString)
        {
            if (this.workItemStatusService != null && this.workItemStatusService.WorkItemStatusStorageConnectionString != workItemStatusConnectionString)
            {
                throw new ArgumentException("Do not support creating multiple instances of IWorkItemStatusService to different data sources.");
            }

            // Passes null for the first account and the work item status account for the second;
            // CreateJobStatusService fills the same two constructor slots.
            return this.workItemStatusService ?? (this.workItemStatusService = new AzureStorageStatusService(null, new AccountInfo(workItemStatusConnectionString)));
        }

        public IJobStatusService CreateJobStatusService(string jobStatusStorageConnectionString, string workItemStatusStorageConnectionString = null)
        {
            if (this.jobStatusService != null && this.jobStatusService.JobStatusStorageConnectionString != jobStatusStorageConnectionString)
            {
                throw new ArgumentException("Do not support creating multiple instances of IJobStatusService to different data sources.");
            }

            // Both AccountInfo objects are built before the cache is consulted, so the connection
            // strings are parsed by a TableServiceClient on every call, even when the cached
            // service is returned.
            var jobStatusStorageAccount = new AccountInfo(jobStatusStorageConnectionString);
            // With no separate work item status string, the job status account fills both slots.
            var jobStorageAccount = string.IsNullOrEmpty(workItemStatusStorageConnectionString) ? jobStatusStorageAccount : new AccountInfo(workItemStatusStorageConnectionString);

            return this.jobStatusService ?? (this.jobStatusService = new AzureStorageStatusService(jobStatusStorageAccount, jobStorageAccount));
        }

        public IJobPropertiesService CreateJobPropertiesService(string globalStorageConnectionString, string localStorageConnectionString)
        {
            // Unlike the methods above, a later call with different strings silently gets the
            // first instance; the message sender and dynamic work monitor factory behave the same
            // way.
            return this.jobPropertiesService ?? (this.jobPropertiesService =
                new AzureStorageJobPropertiesService(new AccountInfo(globalStorageConnectionString), new AccountInfo(localStorageConnectionString)));
        }

        public IMessageSender<ScheduleWorkMessage> CreateMessageSenderService(string messageSenderStorageConnectionString)
        {
            return this.messageSenderService ?? (this.messageSenderService = new AzureScheduleWorkMessageSender(messageSenderStorageConnectionString, this.Logger));
        }

        public IDynamicWorkMonitorFactory CreateDynamicWorkMonitorFactory(string messageReceiverStorageConnectionString)
        {
            return this.dynamicWorkMonitorFactory ?? (this.dynamicWorkMonitorFactory = new AzureDynamicWorkMonitorFactory(messageReceiverStorageConnectionString));
        }

        /// <summary>
        /// Each call builds a new queue object with failed-message logging turned on; the caller's
        /// flags decide whether it receives messages and whether it may create the queue.
        /// </summary>
        public IMessageQueue<T> CreateMessageQueue<T>(string messageQueue, bool createIfNotExists = true, bool willReceiveMessages = true) where T : class
        {
            var azureStorageAccount = this.storageConnectionString ?? throw new ArgumentNullException(nameof(messageQueue), "A storage connection string is needed to create a message queue.");
            return new AzureMessageQueue<T>(azureStorageAccount, messageQueue, this.Logger, logFailedMessages: true, willReceiveMessages, createIfNotExists);
        }

        public void DeleteMessageQueue(string messageQueue)
        {
            var azureStorageAccount = this.storageConnectionString ??
                throw new ArgumentNullException(nameof(messageQueue), "A storage connection string is needed to create a message queue.");

            // A short-lived handle with receiving and creation turned off, used only to issue the
            // delete.
            var messageQueueInstance = new AzureMessageQueue<object>(azureStorageAccount, messageQueue, this.Logger, logFailedMessages: true, willReceiveMessages: false, createIfNotExists: false);
            messageQueueInstance.DeleteQueue();
        }
    }
}
