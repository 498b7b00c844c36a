using System.Collections.Generic;

namespace OBBEBEX.One.TaskExecution.Utilities
{
    /// <summary>
    /// Prioritized Queue with items queued by (int, T) pair.
    /// </summary>
    /// <remarks>
    /// The queue is not synchronized. Items are dequeued in the same order as enqueued for items with equal priority.
    /// Optimum performance is archived when all items are enqued with the same priority.
    /// </remarks>
    public class PrioritizedQueue<T> where T : class
    {
        /// <summary>
        /// Keys ascend, so the last key holds the highest priority.
        /// </summary>
        private SortedList<int, List<T>> _items;

        public PrioritizedQueue()
        {
            _items = new SortedList<int, List<T>>();
        }

        /// <summary>
        /// Ties go to the end of their list, so equal priorities come out first in, first out.
        /// </summary>
        public void Add(int priority, T item)
        {
            if (!_items.ContainsKey(priority))
                _items.Add(priority, new List<T>());
            _items[priority].Add(item);
        }

        public int Count
        {
            get
            {
                int count = 0;
                var it = _items.Values.GetEnumerator();
                while (it.MoveNext())
                {
                    count += it.Current.Count;
                }
                return count;
            }
        }

        public T Peek()
        {
            T item = null;
            // Returns null when the queue is empty, and also when the top list was emptied by an
            // outside caller.
            if (_items.Count > 0)
            {
                int k = _items.Keys[_items.Count - 1];
                var lst = _items[k];
                if (lst.Count > 0)
                    item = lst[0];
            }
            return item;
        }

        public T Dequeue()
        {
            T item = null;
            if (_items.Count > 0)
            {
                // get key of last item
                int k = _items.Keys[_items.Count-1];
                var lst = _items[k];
                if (lst.Count > 0)
                {
                    item = lst[0];
                    lst.RemoveAt(0);
                }
                // Drops a key once its list is empty, so the next call moves on to the next lower
                // priority.
                if (lst.Count == 0)
                    _items.RemoveAt(_items.Count - 1);
            }
            return item;
        }

        /// <summary>
        /// Exposes the live list, with no copy and no lock.
        /// </summary>
        internal SortedList<int, List<T>> Items
        {
            get { return _items; }
        }

        internal void Clear()
        {
            _items.Clear();
        }
    }
}
