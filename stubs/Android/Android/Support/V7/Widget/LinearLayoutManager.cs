// Stands in for the support library's LinearLayoutManager: a list in a row or a column; every
// item is laid out, so all are visible.
using Android.Content;

namespace Android.Support.V7.Widget
{
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        public int Orientation { get; set; }

        public bool ReverseLayout { get; set; }

        public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : RecyclerView.NoPosition;

        public int FindLastVisibleItemPosition() => ItemCount - 1;

        private int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
    }
}
