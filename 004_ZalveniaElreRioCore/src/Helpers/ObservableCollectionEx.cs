using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Zalvenia.ElreRio.Core.Helpers
{
    /// <summary>
    /// An ObservableCollection that can add or replace many items while raising only one set of
    /// notifications.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        public ObservableCollectionEx() : base()
		{

		}

		public ObservableCollectionEx(IEnumerable<T> collection) : base(collection)
		{

		}

        public ObservableCollectionEx(List<T> list) : base(list)
        {

        }

        /// <summary>
        /// Adds the elements of the specified collection to the end of the <see cref="ObservableCollection{T}"/>.
        /// </summary>
        /// <param name="range">
        /// The collection whose elements should be added to the end of the <see cref="ObservableCollection{T}"/>.
        /// </param>
        public void AddRange(IEnumerable<T> range)
        {
            // Items are added directly to Items, so no per-item change events fire. A null range
            // throws here.
            foreach (var item in range)
            {
                Items.Add(item);
            }

            // These are the property names that bindings listen for on collections. They must be
            // raised by hand because Items bypasses them.
            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));

			// A single Reset tells listeners to reread the whole collection.
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Replaces all the elements with the specified collection.
        /// </summary>
        /// <param name="range">
        /// The collection whose elements replace the current ones; null leaves the collection empty.
        /// </param>
        public void Reset(IEnumerable<T> range)
        {
            // The collection stays empty when range is null, and the same three notifications are
            // still raised.
            Items.Clear();

            if (range != null)
            {
                foreach (var item in range)
                {
                    Items.Add(item);
                }
            }

            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));

			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
