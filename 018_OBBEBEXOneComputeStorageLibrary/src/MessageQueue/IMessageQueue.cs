/*
 * Declares a typed queue: send with an optional lifetime, peek a number of messages, take one
 * message, then complete it or fail it with an error.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBBEBEX.One.Compute.StorageLibrary.MessageQueue
{
    public interface IMessageQueue<T>
        where T : class
    {
        Task SendMessage(T message, TimeSpan? lifeTime = null);

        Task<IEnumerable<T>> PeekMessages(int messageCount);

        Task<T> GetMessage();

        Task CompleteMessage(T message);

        Task FailMessage(T message, string error);
    }
}
