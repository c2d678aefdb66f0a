// Stands in for the support library's RecyclerView. Nothing scrolls or recycles: given an
// adapter, it asks it for the count, and creates and binds one holder per item, whose views are
// its children in order; a data change notice rebuilds them (an item change rebinds that one).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;

        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private Adapter _adapter;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LayoutManager GetLayoutManager() => _layoutManager;

        /// <summary>
        /// Only stores the manager and links it back to this list, unlike Android, which throws
        /// when the manager is already attached to another list.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout)
        {
            _layoutManager = layout;
            if (layout != null)
            {
                layout.RecyclerView = this;
            }
        }

        private LayoutManager _layoutManager;

        public Adapter GetAdapter() => _adapter;

        public void SetAdapter(Adapter adapter)
        {
            _adapter?.Detach(this);
            _adapter = adapter;
            _adapter?.Attach(this);
            if (RootView is DecorLayout)
            {
                Rebuild();
            }
            else
            {
                // As on Android, a list not yet in a window asks its adapter at the next layout.
                Post(() =>
                {
                    if (_adapter == adapter)
                    {
                        Rebuild();
                    }
                });
            }
        }

        private readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
        /// <summary>
        /// Decorations are stored but never asked for offsets or drawn, unlike Android, which calls
        /// GetItemOffsets for each child.
        /// </summary>
        private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        /// <summary>
        /// The animator is only kept for GetItemAnimator and nothing is animated, unlike Android,
        /// which animates item changes with it.
        /// </summary>
        private ItemAnimator _itemAnimator = new DefaultItemAnimator();

        public bool HasFixedSize { get; set; }

        public bool ClipToPadding { get; private set; } = true;

        /// <summary>
        /// Only records the flag, unlike Android, which uses it to clip children to the padding.
        /// </summary>
        public void SetClipToPadding(bool clipToPadding) => ClipToPadding = clipToPadding;

        public ItemAnimator GetItemAnimator() => _itemAnimator;

        public void SetItemAnimator(ItemAnimator animator) => _itemAnimator = animator;

        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

        public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);

        public void RemoveOnScrollListener(OnScrollListener listener) => _scrollListeners.Remove(listener);

        /// <summary>
        /// Every item is laid out at once, so scrolling moves nothing; the scroll listeners are
        /// told, as after a scroll.
        /// </summary>
        public void ScrollToPosition(int position) => _scrollListeners.ToList().ForEach(l => l.OnScrolled(this, 0, 0));

        public void SmoothScrollToPosition(int position) => ScrollToPosition(position);

        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < _holders.Count ? _holders[position] : null;

        /// <summary>
        /// Builds every item even when no layout manager is set, unlike Android, which skips layout
        /// and shows nothing without one.
        /// </summary>
        internal void Rebuild()
        {
            RemoveAllViews();
            _holders.Clear();
            var count = _adapter?.ItemCount ?? 0;
            for (var position = 0; position < count; position++)
            {
                var viewType = _adapter.GetItemViewType(position);
                var holder = _adapter.OnCreateViewHolder(this, viewType);
                holder.Position = position;
                holder.ViewType = viewType;
                _adapter.OnBindViewHolder(holder, position);
                _holders.Add(holder);
                AddView(holder.ItemView);
            }
        }

        internal void Rebind(int position)
        {
            if (position >= 0 && position < _holders.Count)
            {
                _adapter.OnBindViewHolder(_holders[position], position);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> _views = new List<RecyclerView>();

            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public void NotifyDataSetChanged() => _views.ForEach(v => v.Rebuild());

            public void NotifyItemChanged(int position) => _views.ForEach(v => v.Rebind(position));

            /// <summary>
            /// Structural changes rebuild the holders, which then match the adapter again.
            /// </summary>
            public void NotifyItemInserted(int position) => NotifyDataSetChanged();

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => NotifyDataSetChanged();

            public void NotifyItemRemoved(int position) => NotifyDataSetChanged();

            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => NotifyDataSetChanged();

            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Enumerable.Range(positionStart, itemCount).ToList().ForEach(NotifyItemChanged);

            internal void Attach(RecyclerView view) => _views.Add(view);

            internal void Detach(RecyclerView view) => _views.Remove(view);
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public View ItemView { get; }

            internal int Position { get; set; } = -1;

            internal int ViewType { get; set; }

            public int ItemViewType => ViewType;

            public int AdapterPosition => Position;

            public int LayoutPosition => Position;
        }

        /// <summary>
        /// Places the holders' views; every item is laid out, so the item at a position is the
        /// list's child at that position.
        /// </summary>
        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView RecyclerView { get; set; }

            public Android.Views.View FindViewByPosition(int position) => RecyclerView?.FindViewHolderForAdapterPosition(position)?.ItemView;
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
            }

            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
            }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, State state)
            {
            }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
        }

        public class State : Java.Lang.Object
        {
        }

        /// <summary>
        /// Stands in for RecyclerView.LayoutParams: margins.
        /// </summary>
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        /// <summary>
        /// Android asks the layout manager here and throws when there is none, while this stub
        /// always gives wrap-content margin params.
        /// </summary>
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
    }
}
