/*
 * Supplies an item count and the view for each position within a row.
 */
using Android.Views;

namespace Zalvenia.ElreRio.Droid.Views.GridLayout
{
    interface IGridLayoutAdapter
    {
        int Count { get; }
        View GetItemView(RowView container, int position);
    }
}
