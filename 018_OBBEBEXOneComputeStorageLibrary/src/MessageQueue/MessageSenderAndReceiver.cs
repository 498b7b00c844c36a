/*
 * Sends and receives typed messages on job-scoped queues obtained from an IStorageServiceFactory.
 * The caller first supplies the factory and job id through the two setters; each queue name is
 * then combined with the job id and sanitized by MessageQueueHelper. Sending creates a send-only
 * queue for each call and disposes it afterwards. Receiving, completing and failing share queues
 * cached by sanitized name, so a message taken with GetMessageAsync is completed through the same
 * queue object. Every operation traces the exception, logs its message, then rethrows it
 * unchanged.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using OBBEBEX.One.Compute.Core.Messages;
using OBBEBEX.One.Compute.Core.ServiceContracts;
using OBBEBEX.One.Compute.StorageLibrary.Factory;
using System.Composition;

namespace OBBEBEX.One.Compute.StorageLibrary.MessageQueue
{
    /// <summary>
    /// Generic message sender implementation making the best of the IMessageQueue factory implementations available 
    /// in the IStorageServiceFactory interface to send messages onto a message queue.
    /// </summary>
    [Export(typeof(IMessageSender))]
    [Export(typeof(IMessageReceiver))]
    [Shared]
    public class MessageSenderAndReceiver : IMessageSender, IMessageReceiver, IMessageSenderInitialization, IMessageSender<ScheduleWorkMessage>
    {
        private static readonly string LoggingSource = typeof(MessageSenderAndReceiver).FullName;
        /// <summary>
        /// Cache of receiving queues keyed by sanitized name. The values are object because each
        /// entry has its own T, so every name must be used with a single message type or the later
        /// as-cast yields null.
        /// </summary>
        private readonly Dictionary<string, object> messageQueues;
        private readonly ILogger logger;
        private IStorageServiceFactory storageServiceFactory;
        private string jobId;
        /// <summary>
        /// Only the constructor assigns this, so the factory is always asked not to create missing
        /// queues.
        /// </summary>
        private bool createQueueIfNotExists;

        [ImportingConstructor]
        public MessageSenderAndReceiver(ILogger logger)
        {
            this.createQueueIfNotExists = false;
            this.logger = logger;
            this.messageQueues = new Dictionary<string, object>();
        }

        public virtual async Task SendMessageAsync<T>(string messageQueue, T message)
            where T : class
        {
            try
            {
                // For example, queue "WorkToSchedule" with job id "Job_42" becomes
                // "worktoschedule-job42". With no job id set, the trailing dash is trimmed, giving
                // "worktoschedule".
                string messageQueueName = MessageQueueHelper.GetJobMessageQueueName(messageQueue, this.jobId);
                // Sending rejects names longer than 58 characters even though the helper allows up
                // to 63; the receive path does not apply this limit.
                if (messageQueueName.Length > 58)
                {
                    throw new System.ArgumentException($"The queue name {messageQueueName} is too long. It must contain less than 59 characters.");
                }
                // The last argument marks the queue as send-only, and the queue is not cached.
                var queue = this.storageServiceFactory.CreateMessageQueue<T>(messageQueueName, this.createQueueIfNotExists, false);
                await queue.SendMessage(message);
                (queue as System.IDisposable)?.Dispose();
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e);
                await this.logger.LogErrorAsync(LoggingSource, e.Message);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        public virtual async Task<T> GetMessageAsync<T>(string messageQueue)
            where T : class
        {
            try
            {
                var queue = this.GetMessageQueue<T>(messageQueue);
                return await queue.GetMessage();
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e);
                await this.logger.LogErrorAsync(LoggingSource, e.Message);
                throw;
            }
        }

        public async Task CompleteMessageAsync<T>(string messageQueue, T message)
            where T : class
        {
            try
            {
                var queue = this.GetMessageQueue<T>(messageQueue);
                await queue.CompleteMessage(message);
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e);
                await this.logger.LogErrorAsync(LoggingSource, e.Message);
                throw;
            }
        }

        public async Task FailMessageAsync<T>(string messageQueue, T message, string error)
            where T : class
        {
            try
            {
                var queue = this.GetMessageQueue<T>(messageQueue);
                await queue.FailMessage(message, error);
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e);
                await this.logger.LogErrorAsync(LoggingSource, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Sets the storage service, should be called before usage of instance of this class unless it is 
        /// supplied to a constructor.
        /// </summary>
        /// <param name="storageServiceFactory"></param>
        public void SetStorageService(IStorageServiceFactory storageServiceFactory)
        {
            this.storageServiceFactory = storageServiceFactory;
        }

        public void SetJobId(string jobId)
        {
            this.jobId = jobId;
        }

        public async Task SendMessageAsync(string messageQueue, ScheduleWorkMessage message)
        {
            // Satisfies IMessageSender<ScheduleWorkMessage> by forwarding to the generic sender,
            // so job-id handling and the length check apply here too.
            await this.SendMessageAsync<ScheduleWorkMessage>(messageQueue, message);
        }

        private IMessageQueue<T> GetMessageQueue<T>(string messageQueue, bool willReceiveMessages = true)
            where T : class
        {
            string queueName = MessageQueueHelper.GetJobMessageQueueName(messageQueue, jobId);
            if (!this.messageQueues.ContainsKey(queueName))
            {
                var queue = this.storageServiceFactory.CreateMessageQueue<T>(queueName, this.createQueueIfNotExists, willReceiveMessages);
                this.messageQueues[queueName] = queue;
            }

            var specificQueue = this.messageQueues[queueName] as IMessageQueue<T>;
            return specificQueue;
        }
    }
}
