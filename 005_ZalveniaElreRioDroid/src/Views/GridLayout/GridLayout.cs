/*
 * Builds a vertical stack of three-cell rows from an IGridLayoutAdapter and replaces any earlier
 * content each time SetItems runs.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Views.GridLayout
{
    /// <summary>
    /// Cells in rows of three, filled from an adapter; a last row that is not full keeps the
    /// cells their width.
    /// </summary>
    public class GridLayout : LinearLayout
    {
        private const int ColumnCount = 3;

        public GridLayout(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
        }

        internal void SetItems(IGridLayoutAdapter adapter)
        {
            RemoveAllViews();
            RowView row = null;
            for (var position = 0; position < adapter.Count; position++)
            {
                // Every third position opens a new row; 7 items start rows at positions 0, 3 and
                // 6. Position 0 always opens one, so row is never null below.
                if (position % ColumnCount == 0)
                {
                    row = new RowView(Context) { WeightSum = ColumnCount };
                    AddView(row, new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
                }

                var itemView = adapter.GetItemView(row, position) ?? new View(Context);
                // Each cell has weight 1 of the row's weight sum of 3, so a lone last cell keeps a
                // third of the width. A null item becomes an empty View so that it still holds its
                // column.
                row.AddView(itemView, new LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
            }
        }
    }
}
