/*
 * Sends a typed message to a named queue by building a short-lived AzureMessageQueue for each
 * call, with the renewal loop disabled, and disposing it afterwards. Because the queue is built
 * with its defaults, each call also creates the main and "-fail" queues if they are missing.
 * Failures are traced, logged and rethrown.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.MessageQueue
{
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;

    using OBBEBEX.One.Compute.Core.ServiceContracts;
    using OBBEBEX.One.Compute.StorageLibrary.MessageQueue;

    public class AzureMessageSender<T>:IMessageSender<T>
        where T:class
    {
        private static readonly string LoggingSource = typeof(AzureMessageSender<T>).FullName;

        private readonly string connectionString;
        private readonly ILogger logger;

        public AzureMessageSender(string connectionString, ILogger logger)
        {
            this.connectionString = connectionString;
            this.logger = logger;
        }

        public virtual async Task SendMessageAsync(string messageQueue, T message)
        {
            try
            {
                // A new queue client is built for every message, so nothing is held between calls
                // apart from the connection string and logger.
                using (var queue = new AzureMessageQueue<T>(this.connectionString, messageQueue, this.logger, willReceiveMessages: false))
                {
                    await queue.SendMessage(message);
                }
            }
            catch (System.Exception exception)
            {
                Trace.WriteLine(exception);
                await this.logger.LogErrorAsync(LoggingSource, exception.Message);

                throw;
            }
        }
    }
}
