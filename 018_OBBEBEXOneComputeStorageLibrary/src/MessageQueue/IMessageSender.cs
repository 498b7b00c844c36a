/*
 * Declares sending to a named queue, either generic per call or fixed to one message type.
 */
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.StorageLibrary.MessageQueue
{
    public interface IMessageSender
    {
        Task SendMessageAsync<T>(string messageQueue, T message)
            where T : class;
    }

    public interface IMessageSender<in T>
        where T : class
    {
        Task SendMessageAsync(string messageQueue, T message);
    }
}
