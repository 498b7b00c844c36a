/*
 * Wraps an Azure Storage queue as a typed work queue: messages are serialized to JSON on send, and
 * on receive they are deserialized and tracked until the caller completes or fails them. The
 * latest pop receipt for each message id is kept in messageReceipts. Every visibility update and
 * delete reads it, and every update replaces it, because the service invalidates a receipt once it
 * issues a new one. Received messages also sit in CurrentMessages, where a background loop started
 * by Initialize renews their invisibility every quarter of MessageInvisibilityTimeSeconds until
 * Dispose cancels it. Messages that fail to deserialize, or that are passed to FailMessage, are
 * copied to the optional "-fail" queue and deleted from the main queue.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.MessageQueue
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using global::Azure;
    using global::Azure.Core;
    using global::Azure.Storage.Blobs;
    using global::Azure.Storage.Queues;
    using global::Azure.Storage.Queues.Models;

    using OBBEBEX.One.Compute.Core.ServiceContracts;
    using OBBEBEX.One.Compute.StorageLibrary.Azure.Table;
    using OBBEBEX.One.Compute.StorageLibrary.MessageQueue;

    using Newtonsoft.Json;

    /// <summary>
    /// Azure implementation for a message queue. Functions as a standard queue.
    /// </summary>
    public class AzureMessageQueue<T> : IMessageQueue<T>, IDisposable
        where T : class
    {
        /// <summary>
        /// Full generic type name, passed as the source tag on every log call from this class.
        /// </summary>
        private static readonly string LoggingSource = typeof(AzureMessageQueue<T>).FullName;

        /// <summary>
        /// Upper bound for PeekMessages, matching the service limit of 32 messages per peek
        /// request.
        /// </summary>
        private const int MaxMessageCount = 32;


        /// <summary>
        /// Stops the invisibility maintenance loop. It is created in Initialize and cancelled in
        /// Dispose.
        /// </summary>
        private CancellationTokenSource processMessagesTokenSource;
        /// <summary>
        /// Maps message id to the most recent pop receipt. Entries are added on receive,
        /// overwritten after each visibility update and removed just before a delete, so any
        /// operation on a message must read its receipt from here rather than from the QueueMessage
        /// object.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> messageReceipts = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// For a queue named "jobs" with logFailedMessages true, failed payloads go to "jobs-fail".
        /// Passing willReceiveMessages false skips the renewal loop, which is how
        /// AzureMessageSender builds a send-only instance.
        /// </summary>
        public AzureMessageQueue(string connectionString, string queueName, ILogger logger, bool logFailedMessages = true, bool willReceiveMessages = true, bool createIfNotExists = true)
        {
            this.StorageAccount = new BlobServiceClient(connectionString, GetBlobClientOption());
            this.CloudQueue = new QueueClient(connectionString, queueName, GetQueueClientOption());

            if (createIfNotExists)
            {
                // A blocking call to the service, made on every construction when
                // createIfNotExists is true.
                this.CloudQueue.CreateIfNotExists();
            }

            if (logFailedMessages)
            {
                this.ErrorQueue = new QueueClient(connectionString, queueName + "-fail", GetQueueClientOption());

                if (createIfNotExists)
                {
                    this.ErrorQueue.CreateIfNotExists();
                }
            }

            // Runs last, so that the clients exist before the renewal loop can start using
            // CloudQueue.
            Initialize(logger, willReceiveMessages);
        }

        /// <summary>
        /// The SAS constructor creates no error queue and no blob client, so ErrorQueue and
        /// StorageAccount stay null. Failed messages are then only logged and deleted. The renewal
        /// loop is always started.
        /// </summary>
        public AzureMessageQueue(string sasUri, ILogger logger)
        {
            this.CloudQueue = new QueueClient(new Uri(sasUri), GetQueueClientOption());

            Initialize(logger, true);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Used for both serialization and deserialization. Initialize sets indented output and
        /// TypeNameHandling.Auto, so senders and receivers need compatible settings for derived
        /// payload types to round-trip.
        /// </summary>
        public JsonSerializerSettings MessageSerializerSettings { get; set; }

        /// <summary>
        /// The time, in seconds, that a received message stays invisible on the queue. It is periodically renewed while the message is in process.
        /// </summary>
        public int MessageInvisibilityTimeSeconds { get; set; } = 600;

        /// <summary>
        /// A dictionary of the current messages in-process. Enables completion of work for the message. The value of the key-value pair can
        /// also be used as a way to correlate back to the original job within the queue, which could also be useful for payload cleanup.
        /// </summary>
        protected ConcurrentDictionary<T, QueueMessage> MessagesInProcess { get; } = new ConcurrentDictionary<T, QueueMessage>();

        /// <summary>
        /// The current messages 
        /// </summary>
        protected HashSet<QueueMessage> CurrentMessages { get; } = new HashSet<QueueMessage>();

        /// <summary>
        /// Assigned only in Initialize, which throws ArgumentNullException for a null logger.
        /// </summary>
        protected ILogger Logger { get; private set; }

        protected QueueClient CloudQueue { get; }

        /// <summary>
        /// Null when logFailedMessages is false or the SAS constructor was used. Every caller
        /// guards it with ?. and falls back to Task.CompletedTask.
        /// </summary>
        protected QueueClient ErrorQueue { get; }

        protected BlobServiceClient StorageAccount { get; }

        /// <summary>
        /// Removes the queue in Azure.
        /// </summary>
        public void DeleteQueue()
        {
            // Succeeds even if the queue is already gone, and the error queue is removed only when
            // one was configured.
            this.CloudQueue.DeleteIfExists();

            if (this.ErrorQueue != null)
            {
                this.ErrorQueue.DeleteIfExists();
            }
        }

        /// <summary>
        /// A null message throws before the try block, so that case is not logged. Serialization
        /// and send failures are traced, logged and rethrown.
        /// </summary>
        public virtual async Task SendMessage(T message, TimeSpan? lifeTime = null)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            try
            {
                // Passing typeof(T) as the declared type means TypeNameHandling.Auto writes a
                // $type field only when the runtime type differs from T.
                var messageText = JsonConvert.SerializeObject(message, typeof(T), this.MessageSerializerSettings);

                await SendMessageInternalAsync(messageText, lifeTime);
            }
            catch (System.Exception exception)
            {
                Trace.WriteLine(exception);
                await this.Logger.LogErrorAsync(LoggingSource, exception.Message);

                throw;
            }
        }

        /// <summary>
        /// Peeking leaves visibility and receipts unchanged. The result is a lazy Select, so
        /// payloads are deserialized on enumeration, and again on each further enumeration.
        /// </summary>
        public virtual async Task<IEnumerable<T>> PeekMessages(int messageCount)
        {
            if (messageCount > MaxMessageCount)
            {
                throw new ArgumentOutOfRangeException("messageCount", $"The maximum number of messages to peek is {MaxMessageCount}.");
            }

            var messages = (await this.CloudQueue.PeekMessagesAsync(messageCount)).Value;
            return messages?.Select(
                (message) =>
                {
                    return JsonConvert.DeserializeObject<T>(message.MessageText, this.MessageSerializerSettings);
                });
        }

        public virtual async Task<T> GetMessage()
        {
            // Receives with the service's default visibility timeout, so the invisibility is
            // extended below to the configured length.
            var retrievedMessage = await this.CloudQueue.ReceiveMessageAsync();
            var receivedMessage = retrievedMessage.Value;
            if (receivedMessage == null)
            {
                // An empty queue yields null, the same result the catch block returns for a bad
                // payload.
                return default(T);
            }

            // The receipt and the CurrentMessages entry are registered before deserialization, so
            // both the immediate extension and the background loop can find this message.
            UpdateReceipt(receivedMessage);

            lock (this.CurrentMessages)
            {
                this.CurrentMessages.Add(receivedMessage);
            }

            // Resets the invisibility to MessageInvisibilityTimeSeconds from now, for example 600
            // seconds, and stores the new receipt that the update returns.
            await SetMessageInvisibilityAsync(receivedMessage);

            try
            {
                var message = JsonConvert.DeserializeObject<T>(receivedMessage.MessageText, this.MessageSerializerSettings);

                if (message == null)
                {
                    throw new ApplicationException(
                        $"Unable to deserialize the message ({receivedMessage.MessageId}) payload ({receivedMessage.MessageText})");
                }

                // Keyed by the deserialized object, so later CompleteMessage and FailMessage
                // lookups rely on T's equality. For a class without overrides, that means passing
                // back this same instance.
                this.MessagesInProcess[message] = receivedMessage;

                return message;
            }
            catch (System.Exception exception)
            {
                Trace.WriteLine(exception);

                // The message is removed from CurrentMessages first, so the renewal loop stops
                // touching it before it is deleted.
                lock (this.CurrentMessages)
                {
                    this.CurrentMessages.Remove(receivedMessage);
                }

                var loggingTask = this.Logger.LogErrorAsync(LoggingSource, exception.Message);
                // Forwards the raw text, not a re-serialized object, because the payload could not
                // be deserialized.
                var errorTask = this.ErrorQueue?.SendMessageAsync(receivedMessage.MessageText) ?? Task.CompletedTask;
                var deleteTask = DeleteMessageAsync(receivedMessage);

                // Logging, the error-queue copy and the delete run concurrently. An exception from
                // any of them propagates to the caller.
                await Task.WhenAll(loggingTask, errorTask, deleteTask);

                return default(T);
            }
        }

        /// <summary>
        /// Returns silently for a message not obtained through GetMessage, or already completed.
        /// Otherwise it stops renewal, deletes the message with its stored receipt, and only then
        /// drops the MessagesInProcess entry.
        /// </summary>
        public async Task CompleteMessage(T jobMessage)
        {
            if (!this.MessagesInProcess.ContainsKey(jobMessage))
            {
                return;
            }

            var message = this.MessagesInProcess[jobMessage];

            if (this.CurrentMessages.Contains(message))
            {
                lock (this.CurrentMessages)
                {
                    this.CurrentMessages.Remove(message);
                }
            }

            await DeleteMessageAsync(message);

            this.MessagesInProcess.TryRemove(jobMessage, out QueueMessage _);
        }

        /// <summary>
        /// Same sequence as CompleteMessage, but it also logs the error and copies the original
        /// message text to the error queue before the entry is removed.
        /// </summary>
        public async Task FailMessage(T jobMessage, string error)
        {
            if (!this.MessagesInProcess.ContainsKey(jobMessage))
            {
                return;
            }

            Trace.WriteLine(error);

            var loggingTask = this.Logger.LogErrorAsync(LoggingSource, error);

            var message = this.MessagesInProcess[jobMessage];

            if (this.CurrentMessages.Contains(message))
            {
                lock (this.CurrentMessages)
                {
                    this.CurrentMessages.Remove(message);
                }
            }

            var fatalTask = this.ErrorQueue?.SendMessageAsync(message.MessageText) ?? Task.CompletedTask;
            var deleteTask = DeleteMessageAsync(message);

            await Task.WhenAll(loggingTask, fatalTask, deleteTask);

            this.MessagesInProcess.TryRemove(jobMessage, out QueueMessage _);
        }

        /// <summary>
        /// Only cancels the renewal loop. A pending Delay ends early through the token, and the
        /// loop exits at its next condition check.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // stop running update task
                this.processMessagesTokenSource.Cancel();
            }
        }

        protected async Task SendMessageInternalAsync(string messageText, TimeSpan? lifeTime)
        {
            // A null lifeTime leaves the service's default time-to-live in effect.
            await this.CloudQueue.SendMessageAsync(messageText, timeToLive: lifeTime);
        }

        /// <summary>
        /// Without a stored receipt the update is skipped with a warning, which is what happens
        /// once DeleteMessageAsync has removed it.
        /// </summary>
        protected async Task SetMessageInvisibilityAsync(QueueMessage message)
        {
            if (this.messageReceipts.TryGetValue(message.MessageId, out string popReceipt))
            {
                // The visibility timeout is measured from the moment of the update, not added to
                // the remaining time.
                var result = (await this.CloudQueue.UpdateMessageAsync(message.MessageId, popReceipt, visibilityTimeout: TimeSpan.FromSeconds(this.MessageInvisibilityTimeSeconds))).Value;

                if (result == null)
                {
                    await this.Logger.LogWarningAsync(
                        LoggingSource,
                        $"Message ({message.MessageId}) could not be updated, so update of receipt was skipped...");
                }
                else
                {
                    UpdateReceipt(message.MessageId, result.PopReceipt);
                }
            }
            else
            {
                await this.Logger.LogWarningAsync(
                    LoggingSource,
                    $"Message ({message.MessageId}) receipt could not be located, so update (of visibility) was skipped...");
            }
        }

        /// <summary>
        /// Returns null, after logging a warning, when no receipt is stored. Otherwise it returns
        /// the service response.
        /// </summary>
        protected async Task<Response> DeleteMessageAsync(QueueMessage message)
        {
            if (this.messageReceipts.TryGetValue(message.MessageId, out string popReceipt))
            {
                // The receipt is removed before the delete call, so renewals that arrive
                // afterwards log a warning instead of using a receipt that the delete will
                // invalidate.
                DeleteReceipt(message.MessageId);

                return await this.CloudQueue.DeleteMessageAsync(message.MessageId, popReceipt);
            }

            await this.Logger.LogWarningAsync(
                LoggingSource,
                $"Message ({message.MessageId}) receipt could not be located, so deletion was skipped...");

            return null;
        }

        /// <summary>
        /// Records the receipt that came with a freshly received message.
        /// </summary>
        protected void UpdateReceipt(QueueMessage message)
        {
            UpdateReceipt(message.MessageId, message.PopReceipt);
        }

        /// <summary>
        /// Retry policy shared by the queue and blob clients: exponential back-off starting at 1
        /// second, with up to 5 retries.
        /// </summary>
        private static class StorageOptions
        {
            public const int DelaySeconds = 1;
            public const int MaxRetries = 5;
            public const RetryMode Mode = RetryMode.Exponential;
        }

        private static QueueClientOptions GetQueueClientOption()
        {
            QueueClientOptions queueClientOptions = new QueueClientOptions(QueueClientOptions.ServiceVersion.V2023_11_03);
            queueClientOptions.Retry.Delay = TimeSpan.FromSeconds(StorageOptions.DelaySeconds);
            queueClientOptions.Retry.MaxRetries = StorageOptions.MaxRetries;
            queueClientOptions.Retry.Mode = StorageOptions.Mode;
            return queueClientOptions;
        }

        private static BlobClientOptions GetBlobClientOption()
        {
            BlobClientOptions blobClientOptions = new BlobClientOptions(BlobClientOptions.ServiceVersion.V2023_11_03);
            blobClientOptions.Retry.Delay = TimeSpan.FromSeconds(StorageOptions.DelaySeconds);
            blobClientOptions.Retry.MaxRetries = StorageOptions.MaxRetries;
            blobClientOptions.Retry.Mode = StorageOptions.Mode;
            return blobClientOptions;
        }

        private void Initialize(ILogger logger, bool willReceiveMessages)
        {
            // Indented JSON with TypeNameHandling.Auto becomes the default for every send, peek
            // and receive, unless the caller replaces MessageSerializerSettings.
            this.MessageSerializerSettings = new JsonSerializerSettings { Formatting = Formatting.Indented, TypeNameHandling = TypeNameHandling.Auto };
            // Assigned before the loop starts, because the loop's renewals log warnings through
            // it.
            this.Logger = logger ?? throw new ArgumentNullException("logger");
            this.processMessagesTokenSource = new CancellationTokenSource();

            // Individual queue access don't wait for this thread before allowing to run queue stuff concurrently.
            if (willReceiveMessages)
            {
                // Started without awaiting. The loop keeps running in the background until the
                // token is cancelled.
                MaintainMessageInvisibilityAsync(this.processMessagesTokenSource.Token);
            }
        }

        // utility methods
        private void UpdateReceipt(string messageId, string popReceipt)
        {
            // Overwrites any earlier receipt for the same id.
            this.messageReceipts[messageId] = popReceipt;
        }

        private void DeleteReceipt(string messageId)
        {
            // A missing receipt only logs a warning, synchronously.
            if (!this.messageReceipts.TryRemove(messageId, out string _))
            {
                this.Logger.LogWarning(
                    LoggingSource,
                    $"Message ({messageId}) receipt could not be located, so delete of receipt was skipped...");
            }
        }

        /// <summary>
        /// With the default 600 seconds, renewals happen roughly every 150 seconds, well inside the
        /// invisibility window. All errors are traced and swallowed so the loop keeps running.
        /// </summary>
        private async void MaintainMessageInvisibilityAsync(CancellationToken cancellationToken)
        {
            var lastUpdateTime = DateTime.UtcNow;

            while (!cancellationToken.IsCancellationRequested)
            {
                await Delay(lastUpdateTime, cancellationToken);

                // Taken right after the wait, so the next Delay subtracts the time spent on this
                // round of renewals.
                lastUpdateTime = DateTime.UtcNow;

                var tasks = new List<Task>();

                List<QueueMessage> currentMessages;
                lock (this.CurrentMessages)
                {
                    // A snapshot taken under the lock lets GetMessage, CompleteMessage and
                    // FailMessage change the set while the renewals run.
                    currentMessages = this.CurrentMessages.ToList();
                }

                foreach (var message in currentMessages)
                {
                    try
                    {
                        var task = SetMessageInvisibilityAsync(message);

                        tasks.Add(task);
                    }
                    catch (System.Exception exception)
                    {
                        Trace.WriteLine($"**** Failed to update the message visibility time for message ({message}).");
                        Trace.WriteLine(exception);
                    }
                }

                try
                {
                    // Task.WhenAll rethrows the first failure. The other renewals in the round
                    // have still been attempted.
                    await Task.WhenAll(tasks);
                }
                catch (System.Exception exception)
                {
                    Trace.WriteLine("**** Failed to update the message visibility time for one or more messages.");
                    Trace.WriteLine(exception);
                }
            }
        }

        /// <summary>
        /// Waits a quarter of MessageInvisibilityTimeSeconds, minus the time already elapsed. For
        /// example, at 600 seconds with 20 seconds spent renewing, it waits 130 seconds. If 150
        /// seconds or more have elapsed, it returns at once. Cancellation is swallowed so the
        /// caller can check the token.
        /// </summary>
        private async Task Delay(DateTime lastMessageUpdateTime, CancellationToken cancellationToken)
        {
            // delay for less than message invisibility...
            var desiredAwakeningTimespan = TimeSpan.FromSeconds(this.MessageInvisibilityTimeSeconds / 4d);
            var elapsedTimespan = DateTime.UtcNow - lastMessageUpdateTime;

            if (elapsedTimespan < desiredAwakeningTimespan)
            {
                // account for any "processing time" spent prior to delay resuming...
                try
                {
                    await Task.Delay(desiredAwakeningTimespan - elapsedTimespan, cancellationToken);
                }
                catch (TaskCanceledException)
                {
                    // ignored...
                }
            }
        }
    }
}
