/*
 * Reports a null Items as zero cells and builds a new ItemView for each position asked for, filled
 * from the item at that index.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views.GridLayout
{
    /// <summary>
    /// One ItemView per grid item, in the order of Items.
    /// </summary>
    public class ResourceGridLayoutAdapter : GridLayoutAdapter
    {
        public IEnumerable<GridItem> Items { get; set; }

        public override int Count => Items?.Count() ?? 0;

        public override View GetItemView(RowView container, int position)
        {
            var view = new ItemView(container.Context);
            // ElementAt throws when the position is not below Count.
            view.SetData(Items.ElementAt(position));
            return view;
        }
    }
}
