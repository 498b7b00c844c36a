using System.Collections.Specialized;
using System.Windows.Controls;

namespace SesamWindManager.Controls
{
    /// <summary>
    /// A ListBox that scrolls to the last added item whenever items are added.
    /// </summary>
    public class ScrollingListBox : ListBox
    {
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // Resets and removals carry no new items, so nothing scrolls for them.
            int newItemsCount = e.NewItems?.Count ?? 0;
            if (newItemsCount > 0)
            {
                // Scroll to the last added item
                this.ScrollIntoView(e.NewItems[newItemsCount - 1]);
            }
            // The base runs after the scroll request, so the list's own change handling still
            // takes place.
            base.OnItemsChanged(e);
        }
    }
}
