// Stands in for the support library's ItemTouchHelper: swipe and drag of a RecyclerView's rows,
// ruled by a callback. The stand-in device has no touch screen, so no gesture ever starts; the
// callback's movement flags are packed as Android packs them.
namespace Android.Support.V7.Widget.Helper
{
    public class ItemTouchHelper : Java.Lang.Object
    {
        public const int Up = 1;
        public const int Down = 2;
        public const int Left = 4;
        public const int Right = 8;
        public const int Start = 16;
        public const int End = 32;
        public const int ActionStateIdle = 0;
        public const int ActionStateSwipe = 1;
        public const int ActionStateDrag = 2;

        private readonly Callback _callback;

        public ItemTouchHelper(Callback callback)
        {
            _callback = callback;
        }

        public RecyclerView RecyclerView { get; private set; }

        public void AttachToRecyclerView(RecyclerView recyclerView) => RecyclerView = recyclerView;

        public abstract class Callback : Java.Lang.Object
        {
            public virtual bool IsItemViewSwipeEnabled => true;

            public virtual bool IsLongPressDragEnabled => true;

            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);

            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            /// <summary>
            /// Moves the row's view with the finger.
            /// </summary>
            public virtual void OnChildDraw(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) => viewHolder.ItemView.TranslationX = dX;

            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => viewHolder.ItemView.TranslationX = 0;

            /// <summary>
            /// The directions in the byte of the action state.
            /// </summary>
            public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);

            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);
        }
    }
}
