using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MELVENIX.Sesam.Wind.Helpers.Windows.Collection
{
    /// <summary>
    /// An observable collection that stays quiet while many items are added: a range is added
    /// with a single Reset notification, and nothing is raised when the range is empty.
    /// </summary>
    public class TranquilObservableCollection<T> : ObservableCollection<T>
    {
        public TranquilObservableCollection()
        {
        }

        public TranquilObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Adds the items in order and then raises one Reset notification, or none if no item
        /// was added.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            var added = false;
            foreach (var item in items)
            {
                Items.Add(item);
                added = true;
            }

            if (!added)
            {
                return;
            }

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
