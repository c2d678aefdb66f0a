// Stands in for android.view.View. Nothing is drawn or measured: a view keeps what is set on it
// (id, visibility, enabled, tag, layout params, listeners) and reads the framework attributes of
// its layout element in its (Context, IAttributeSet) constructor, as Android's does.
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;

        private IOnClickListener _onClickListener;
        private ViewTreeObserver _viewTreeObserver;

        public View(Context context) : this(context, null)
        {
        }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr)
        {
            Context = context;
            if (attrs is XmlAttributeSet set)
            {
                var id = set.Get("android:id");
                if (id != null)
                {
                    Id = ResourceStore.ReferenceId(id);
                }

                Visibility = set.Get("android:visibility") switch
                {
                    "gone" => ViewStates.Gone,
                    "invisible" => ViewStates.Invisible,
                    _ => ViewStates.Visible
                };
                Enabled = set.Get("android:enabled") != "false";
                var tag = set.Resolved("android:tag");
                if (tag != null)
                {
                    Tag = new Java.Lang.String(tag);
                }

                LayoutParameters = new ViewGroup.LayoutParams(context, attrs);
            }
        }

        public View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; }

        public Resources Resources => Context.Resources;

        public virtual int Id { get; set; } = NoId;

        public virtual ViewStates Visibility { get; set; } = ViewStates.Visible;

        public virtual bool Enabled { get; set; } = true;

        public Java.Lang.Object Tag { get; set; }

        public IViewParent Parent { get; internal set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public View RootView => Parent is View parent ? parent.RootView : this;

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        public float TranslationX { get; set; }

        public ViewTreeObserver ViewTreeObserver => _viewTreeObserver ?? (_viewTreeObserver = new ViewTreeObserver());

        /// <summary>
        /// Non-null while the view is in a shown window.
        /// </summary>
        public IBinder WindowToken => RootView is DecorLayout decor && decor.Window.IsShowing ? decor.Window.Token : null;

        /// <summary>
        /// Nothing is laid out, so the measured size is what the layout params ask for in pixels
        /// (0 for match_parent and wrap_content).
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasuredWidth = Math.Max(0, LayoutParameters?.Width ?? 0);
            MeasuredHeight = Math.Max(0, LayoutParameters?.Height ?? 0);
        }

        #region Click

        public event EventHandler Click
        {
            add
            {
                var dispatcher = _onClickListener as ClickDispatcher;
                if (dispatcher == null)
                {
                    SetOnClickListener(dispatcher = new ClickDispatcher(this));
                }

                dispatcher.Handlers += value;
            }

            remove
            {
                if (_onClickListener is ClickDispatcher dispatcher)
                {
                    dispatcher.Handlers -= value;
                }
            }
        }

        public void SetOnClickListener(IOnClickListener l)
        {
            _onClickListener = l;
        }

        public bool HasOnClickListeners => _onClickListener != null;

        /// <summary>
        /// Calls the click listener, as a tap on the view does; false when it has none.
        /// </summary>
        public virtual bool PerformClick()
        {
            if (_onClickListener == null)
            {
                return false;
            }

            _onClickListener.OnClick(this);
            return true;
        }

        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        private class ClickDispatcher : Java.Lang.Object, IOnClickListener
        {
            private readonly View _view;

            public ClickDispatcher(View view)
            {
                _view = view;
            }

            public EventHandler Handlers;

            public void OnClick(View v) => Handlers?.Invoke(_view, EventArgs.Empty);
        }

        #endregion

        #region Tree

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        /// <summary>
        /// Called by LayoutInflater once the view's children from the layout are added.
        /// </summary>
        protected virtual void OnFinishInflate()
        {
        }

        internal void FinishInflate() => OnFinishInflate();

        #endregion

        #region Touch

        public virtual bool OnTouchEvent(MotionEvent e) => Enabled && HasOnClickListeners;

        #endregion
    }
}
