using System.Collections.Generic;
using Android.Views;

namespace Zalvenia.ElreRio.Droid.Views.DynamicItemsView
{
    /// <summary>
    /// Supplies the views of a DynamicItemsView, one per position.
    /// </summary>
    public abstract class Adapter<TModel>
    {
        public IEnumerable<TModel> Items { get; set; }

        public abstract int Count { get; }

        /// <summary>
        /// May return null, and then nothing is shown for that position.
        /// </summary>
        public abstract View GetItemView(int position);
    }
}
