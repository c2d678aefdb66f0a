using Android.Views;

namespace Zalvenia.ElreRio.Droid.Views.GridLayout
{
    /// <summary>
    /// Base of the grid adapters: Count cells, each created for the row that holds it.
    /// </summary>
    public abstract class GridLayoutAdapter : IGridLayoutAdapter
    {
        public abstract int Count { get; }

        public abstract View GetItemView(RowView container, int position);
    }
}
