/*
 * An ObservableCollection that takes many items at once with a single set of change notifications.
 * Reset calls Clear, which raises its own Reset notification, and then refills through AddRange; a
 * null range just leaves the collection empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Dorveza.Core.Helpers
{
    public class SmartCollection<T> : ObservableCollection<T>
    {
        public SmartCollection()
            : base()
        {

        }

        public SmartCollection(IEnumerable<T> collection)
            : base(collection)
        {

        }

        /// <summary>
        /// Adds through Items, so no per-item notifications are raised; one set (Count, Item[]
        /// and a Reset) follows the whole range.
        /// </summary>
        public void AddRange(IEnumerable<T> range)
        {
            // A null range throws here; an empty range still raises all three notifications.
            foreach (var item in range)
            {
                Items.Add(item);
            }

            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // Reset tells bound views to reread the whole list.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Reset(IEnumerable<T> range)
        {
            this.Clear();

            if (range != null)
            {
                this.AddRange(range);
            }
        }
    }
}
