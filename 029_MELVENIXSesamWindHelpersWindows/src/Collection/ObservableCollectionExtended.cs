using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MELVENIX.Sesam.Wind.Helpers.Windows.Collection
{
    /// <summary>
    /// An observable collection that can add many items with a single Reset notification, so a
    /// bound grid is refreshed once instead of once per item.
    /// </summary>
    public class ObservableCollectionExtended<T> : ObservableCollection<T>
    {
        public ObservableCollectionExtended()
        {
        }

        public ObservableCollectionExtended(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Adds the items in order and then raises one Reset notification.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            foreach (var item in items)
            {
                Items.Add(item);
            }

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
