// Stands in for the support library's GridLayoutManager: a list in spanCount columns.
using Android.Content;

namespace Android.Support.V7.Widget
{
    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context)
        {
            SpanCount = spanCount;
        }

        public int SpanCount { get; set; }
    }
}
