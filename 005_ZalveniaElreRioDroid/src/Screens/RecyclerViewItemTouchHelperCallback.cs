/*
 * Provides swipe-to-delete for RecyclerView rows. Rows may be swiped left except in grid layouts,
 * and while a row is swiped left a red background with a delete icon is painted beneath it. Moves
 * and completed swipes are reported by adapter position to the IItemTouchHelperAdapter given to
 * the constructor.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using Android.Graphics;
    using Android.Support.V7.Widget;
    using Android.Support.V7.Widget.Helper;
    using Zalvenia.ElreRio.Droid.Views;

    public class RecyclerViewItemTouchHelperCallback : ItemTouchHelper.Callback
    {
        public override bool IsItemViewSwipeEnabled => _swipeEnabled;

        private readonly IItemTouchHelperAdapter _adapter;
        /// <summary>
        /// Swipe starts enabled. SetSwipeEnabled changes it, and IsItemViewSwipeEnabled reports the
        /// current value.
        /// </summary>
        private bool _swipeEnabled = true;

        Paint paint = new Paint();

        public RecyclerViewItemTouchHelperCallback(IItemTouchHelperAdapter adapter)
        {
            _adapter = adapter;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // No drag direction is offered. Swiping is left-only and is switched off when the
            // layout manager is a GridLayoutManager.
            int dragFlags = 0;
            int swipeFlags = 0;
            if (!(recyclerView.GetLayoutManager() is GridLayoutManager))
            {
                swipeFlags = ItemTouchHelper.Left;
            }
            return MakeMovementFlags(dragFlags, swipeFlags);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            // Rows of different view types never swap. Otherwise the adapter decides the move from
            // the two positions.
            if (viewHolder.ItemViewType != target.ItemViewType)
            {
                return false;
            }

            return _adapter.OnItemMove(viewHolder.AdapterPosition, target.AdapterPosition);
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            // Action state 1 is swipe. The background and icon are drawn only while the row moves
            // left (dX < 0).
            if (actionState == 1)
            {
                var itemView = viewHolder.ItemView;
                var height = (float)itemView.Bottom - itemView.Top;
                // The icon is a square one third of the row height, inset by that same unit from
                // the right, top and bottom. For example, a 90 px row gets a 30 px icon spanning
                // Right-60 to Right-30.
                var width = height/3;
                if (dX < 0)
                {
                    paint.Color = Color.ParseColor("#D32F2F");
                    RectF background = new RectF((float)itemView.Right + dX, (float)itemView.Top, (float)itemView.Right, (float)itemView.Bottom);
                    c.DrawRect(background, paint);
                    var icon = BitmapFactory.DecodeResource(recyclerView.Context.Resources, Resource.Drawable.delete_icon);
                    RectF iconDest = new RectF(itemView.Right - 2*width, itemView.Top + width, itemView.Right - width, itemView.Bottom - width);
                    c.DrawBitmap(icon, null, iconDest, paint);
                }
            }
            // The base call still moves the row by dX, so the row slides over the drawn
            // background.
            base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            _adapter.OnItemDismiss(viewHolder.AdapterPosition);
        }

        public void SetSwipeEnabled(bool enabled)
        {
            _swipeEnabled = enabled;
        }

        /// <summary>
        /// Runs the base reset of the row's translation and elevation when a swipe or drag ends.
        /// </summary>
        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            base.ClearView(recyclerView, viewHolder);
        }
    }
}
