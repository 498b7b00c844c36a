/*
 * Holds messages for dispatch by priority, keeping each one both in a PrioritizedQueue, which
 * orders by priority and then arrival, and in a dictionary keyed by a Guid for lookup by id.
 * AddMessage, Dequeue, Remove and Clear lock the inner queue object, while the other members read
 * it without locking. Block makes AddMessage drop new messages until Unblock is called. An id must
 * not be added again while it is still in the table.
 */
using System;
using System.Collections.Generic;
using OBBEBEX.One.TaskExecution.Utilities;
using System.Threading;
using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// A priorotized message queue
    /// </summary>
    internal class MessageQueue<T>  where T : class
    {
        /// <summary>
        /// Higher priority numbers are dequeued first; equal priorities keep insertion order.
        /// </summary>
        private PrioritizedQueue<T> _msgQueue;  // one queue pr job priority
        private Dictionary<Guid, T> _msgTable;    // for fast look-up of messages
        private bool _isBlocked = false;

        internal MessageQueue()
        {
            _msgQueue = new PrioritizedQueue<T>();
            _msgTable = new Dictionary<Guid, T>();
        }

        /// <summary>
        /// Counts ids in the lookup table. Dequeue takes messages only from the priority queue, so
        /// after a Dequeue this can exceed NumberOfPendingMessages.
        /// </summary>
        public int Count { get => _msgTable.Count; }
        
        public int NumberOfPendingMessages
        {
            get
            {
                int count = 0;
                var it = _msgQueue.Items.Values.GetEnumerator();
                while (it.MoveNext())
                {
                    count += it.Current.Count;
                }
                return count;
            }
        }

        public bool HasPendingMessages { get => _msgQueue.Count > 0; }

        public bool MessageIsPending(Guid msgId)
        {
            return _msgTable.ContainsKey(msgId);
        }

        public bool HasMessage(Guid msgId)
        {
            return _msgTable.ContainsKey(msgId);
        }

        public T GetMessage(Guid msgId)
        {
            T msg = null;
            if (_msgTable.ContainsKey(msgId))
            {
                msg = _msgTable[msgId];
            }
            return msg;
        }

        public void Block()
        {
            _isBlocked = true;
        }

        public void Unblock()
        {
            _isBlocked = false;
        }

        public void AddMessage(int priority, Guid messageId, T message)
        {
            // While blocked, the message is logged as discarded and dropped without an exception.
            if (_isBlocked)
            {
                Log.Error("Queue is blocked, message discarded");
                return;
            }
            Monitor.Enter(_msgQueue);
            if (!_msgTable.ContainsKey(messageId))
            {
                _msgQueue.Add(priority, message);
                _msgTable.Add(messageId, message);
            }
            else
            {
                // The lock is released by hand before throwing, because the Exit after the if/else
                // would otherwise never run.
                Monitor.Exit(_msgQueue);
                var errMsg = string.Format("Message {0} already in message queue. It should be removed before reposting", messageId);
                Log.Error(errMsg);
                throw new ApplicationException(errMsg);
            }
            Monitor.Exit(_msgQueue);
        }

        public T Peek()
        {
            return _msgQueue.Peek();
        }

        /// <summary>
        /// Removes the message from the queue and returns it
        /// </summary>
        public T Dequeue()
        {
            T msg;
            Monitor.Enter(_msgQueue);
            {
                // Takes the oldest message of the highest priority: after Add(2,a), Add(7,b),
                // Add(2,c), successive calls return b, then a, then c.
                msg = _msgQueue.Dequeue();
            }
            Monitor.Exit(_msgQueue);
            return msg;
        }

        internal void Remove(Guid jobId)
        {
            Monitor.Enter(_msgQueue);
            // An unknown id is ignored.
            if (_msgTable.ContainsKey(jobId))
            {
                var msg = _msgTable[jobId];

                // find message in _msgQueue
                int found = -1;
                // Scans the priority lists from the lowest key up and removes only the first entry
                // equal to the stored message. A list emptied this way stays in the SortedList.
                for (int i = 0; i < _msgQueue.Items.Keys.Count; i++)
                {
                    int k = _msgQueue.Items.Keys[i];
                    var lst = _msgQueue.Items[k];
                    for (int j = 0; j < lst.Count; j++)
                    {
                        if (lst[j].Equals(msg))
                        {
                            lst.RemoveAt(j);
                            found = 1; // stop looping
                            break;
                        }
                    }
                    if (found != -1)
                    {
                        break;
                    }

                }
                _msgTable.Remove(jobId);
            }
            Monitor.Exit(_msgQueue);
        }

        internal void Clear()
        {
            Monitor.Enter(_msgQueue);
            _msgTable.Clear();
            _msgQueue.Clear();
            Monitor.Exit(_msgQueue);
        }

        public void CopyTo(List<T> list)
        {
            // Walks the keys from highest to lowest, so the list receives messages in dequeue
            // order. For example, with priorities 1 and 5, the priority-5 messages come first.
            for (int i = _msgQueue.Items.Count - 1; i >= 0; i--)
            {
                int k = _msgQueue.Items.Keys[i];
                list.AddRange(_msgQueue.Items[k]);
            }
        }
    }
}
