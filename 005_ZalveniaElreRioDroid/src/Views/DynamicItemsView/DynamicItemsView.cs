/*
 * Lays out an adapter's item views vertically, creating all of them at once with no recycling.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Views.DynamicItemsView
{
    /// <summary>
    /// Vertical list that holds every item view at once, as its adapter builds them.
    /// </summary>
    public class DynamicItemsView : LinearLayout
    {
        public DynamicItemsView(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        public DynamicItemsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
        }

        public void SetAdapter<TModel>(Adapter<TModel> adapter)
        {
            // Clears the previous adapter's views, so setting an adapter again replaces the list
            // rather than adding to it.
            RemoveAllViews();
            for (var i = 0; i < adapter.Count; i++)
            {
                var itemView = adapter.GetItemView(i);
                // Null views are skipped, so the child count can be lower than adapter.Count.
                if (itemView != null)
                {
                    AddView(itemView);
                }
            }
        }
    }
}
