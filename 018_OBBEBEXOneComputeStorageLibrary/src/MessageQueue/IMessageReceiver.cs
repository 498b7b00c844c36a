/*
 * Declares receiving by queue name: take a message, then mark it completed or failed with an error
 * text.
 */
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.StorageLibrary.MessageQueue
{
    public interface IMessageReceiver
    {
        Task<T> GetMessageAsync<T>(string messageQueue)
            where T : class;

        Task CompleteMessageAsync<T>(string messageQueue, T message)
            where T : class;

        Task FailMessageAsync<T>(string messageQueue, T message, string error)
            where T : class;
    }
}
