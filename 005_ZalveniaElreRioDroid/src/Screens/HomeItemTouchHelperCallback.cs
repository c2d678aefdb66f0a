/*
 * Gives sub-header rows of a RecyclerView their own touch flags, while every other row keeps the
 * swipe rules of RecyclerViewItemTouchHelperCallback.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using Android.Support.V7.Widget;
    using Android.Support.V7.Widget.Helper;
    using Zalvenia.ElreRio.Droid.Views;

    public class HomeItemTouchHelperCallback : RecyclerViewItemTouchHelperCallback
    {
        public HomeItemTouchHelperCallback(IItemTouchHelperAdapter adapter) : base(adapter)
        {
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Sub-header rows skip the base class's grid check and get MakeFlag(0, Left) instead.
            if (viewHolder is HomeSubHeaderViewHolder)
            {
                return MakeFlag(0, ItemTouchHelper.Left);
            }
            else
            {
                return base.GetMovementFlags(recyclerView, viewHolder);
            }
        }
    }
}
