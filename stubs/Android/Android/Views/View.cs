// Stands in for android.view.View. Nothing is drawn or measured: a view keeps what is set on it
// (id, visibility, enabled, clickable, tag, colour background, layout params, listeners) and
// reads the framework attributes of its layout element in its (Context, IAttributeSet)
// constructor, as Android's does.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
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
        private ViewStates _visibility = ViewStates.Visible;
        private bool _enabled = true;

        public View(Context context) : this(context, null)
        {
        }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// defStyleAttr is ignored, as is defStyleRes from the four-argument form, so no default
        /// style is applied as on Android.
        /// </summary>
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

                _visibility = set.Get("android:visibility") switch
                {
                    "gone" => ViewStates.Gone,
                    "invisible" => ViewStates.Invisible,
                    _ => ViewStates.Visible
                };
                _enabled = set.Get("android:enabled") != "false";
                Clickable = set.Get("android:clickable") == "true";
                var tag = set.Resolved("android:tag");
                if (tag != null)
                {
                    Tag = new Java.Lang.String(tag);
                }

                // Only a background that resolves to a '#' colour is kept; Android also loads
                // drawable resources here.
                if (set.Resolved("android:background") is string background && background.StartsWith("#"))
                {
                    Background = new ColorDrawable(Color.ParseColor(background));
                }

                // Android's View constructor leaves layout params unset; here they come from the
                // element and stay when a layout is inflated without a root.
                LayoutParameters = new ViewGroup.LayoutParams(context, attrs);
            }
        }

        public View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; }

        public Resources Resources => Context.Resources;

        public virtual int Id { get; set; } = NoId;

        /// <summary>
        /// As on Android, the constructor sets the state itself and calls no override.
        /// </summary>
        public virtual ViewStates Visibility { get => _visibility; set => _visibility = value; }

        public virtual bool Enabled { get => _enabled; set => _enabled = value; }

        public Java.Lang.Object Tag { get; set; }

        public IViewParent Parent { get; internal set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public View RootView => Parent is View parent ? parent.RootView : this;

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Right => Left + Width;

        public int Bottom => Top + Height;

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        public float Alpha { get; set; } = 1;

        public bool Clickable { get; set; }

        public bool LongClickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public bool IsFocused { get; private set; }

        public TextAlignment TextAlignment { get; set; }

        public ViewOutlineProvider OutlineProvider { get; set; }

        public bool ClipToOutline { get; set; }

        public float Elevation { get; set; }

        public float TranslationX { get; set; }

        public ViewTreeObserver ViewTreeObserver => _viewTreeObserver ?? (_viewTreeObserver = new ViewTreeObserver());

        /// <summary>
        /// Non-null while the view is in a shown window.
        /// </summary>
        public IBinder WindowToken => RootView is DecorLayout decor && decor.Window.IsShowing ? decor.Window.Token : null;

        #region Layout

        private static int _nextGeneratedId = 1;

        /// <summary>
        /// Interlocked.Increment returns the new value, so ids start at 2 and never wrap; Android's
        /// start at 1 and wrap back to 1.
        /// </summary>
        public static int GenerateViewId() => System.Threading.Interlocked.Increment(ref _nextGeneratedId);

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public int MinimumWidth { get; private set; }

        public int MinimumHeight { get; private set; }

        public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;

        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;

        public virtual void SetPaddingRelative(int start, int top, int end, int bottom) => SetPadding(start, top, end, bottom);

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        /// <summary>
        /// Nothing is laid out by itself, so the measured size is the exact or at-most size the
        /// specs give, else what the layout params ask for in pixels (0 for match_parent and
        /// wrap_content).
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // With an unspecified spec, Android takes the suggested minimum size (the minimum size
            // or the background's), not the layout params' size used here.
            int Size(int spec, int? asked) => MeasureSpec.GetMode(spec) != MeasureSpecMode.Unspecified ? MeasureSpec.GetSize(spec) : Math.Max(0, asked ?? 0);
            SetMeasuredDimension(Size(widthMeasureSpec, LayoutParameters?.Width), Size(heightMeasureSpec, LayoutParameters?.Height));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        /// <summary>
        /// Places the view; a new size is told to OnSizeChanged, then OnLayout places the children.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            var changed = l != Left || t != Top || r - l != Width || b - t != Height;
            int oldWidth = Width, oldHeight = Height;
            Left = l;
            Top = t;
            Width = r - l;
            Height = b - t;
            if (Width != oldWidth || Height != oldHeight)
            {
                OnSizeChanged(Width, Height, oldWidth, oldHeight);
            }

            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        /// <summary>
        /// Does nothing here; Android marks this view and its parents for a new layout pass.
        /// </summary>
        public virtual void RequestLayout()
        {
        }

        public void BringToFront()
        {
            if (Parent is ViewGroup parent)
            {
                parent.RemoveView(this);
                parent.AddView(this);
            }
        }

        /// <summary>
        /// Android's packed measure spec: the mode in the top two bits, the size below.
        /// </summary>
        public static class MeasureSpec
        {
            private const int ModeMask = 0x3 << 30;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);

            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }

        #endregion

        #region Drawing

        public Drawable Background { get; set; }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Context.GetDrawable(resid);

        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public void SetWillNotCacheDrawing(bool willNotCacheDrawing)
        {
        }

        /// <summary>
        /// Nothing is drawn on screen; Draw runs OnDraw on the canvas given (a bitmap's).
        /// </summary>
        public virtual void Draw(Canvas canvas) => OnDraw(canvas);

        /// <summary>
        /// Draw hands the canvas to OnDraw alone; Android's draw also paints the background and the
        /// children.
        /// </summary>
        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public void Invalidate()
        {
        }

        public virtual void InvalidateDrawable(Drawable drawable)
        {
        }

        #endregion

        #region Focus

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        /// <summary>
        /// Focus is always taken and true returned, and no other view loses focus; Android refuses
        /// a view that is not focusable, visible and enabled.
        /// </summary>
        public bool RequestFocus()
        {
            if (!IsFocused)
            {
                IsFocused = true;
                FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            }

            return true;
        }

        public bool RequestFocusFromTouch() => RequestFocus();

        public void ClearFocus()
        {
            if (IsFocused)
            {
                IsFocused = false;
                FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
            }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }

        #endregion

        /// <summary>
        /// Queues the action on the UI thread.
        /// </summary>
        public bool Post(Action action) => new Handler(Looper.MainLooper).Post(action);

        public bool PostDelayed(Action action, long delayMillis) => new Handler(Looper.MainLooper).PostDelayed(action, delayMillis);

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

        /// <summary>
        /// As on Android, a view given a click listener becomes clickable.
        /// </summary>
        public void SetOnClickListener(IOnClickListener l)
        {
            _onClickListener = l;
            Clickable = true;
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

        private IOnTouchListener _onTouchListener;

        /// <summary>
        /// A clickable view takes the touch, and an enabled one is clicked when the finger lifts; a
        /// view that is not clickable leaves the touch to its parent.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            var clickable = Clickable || LongClickable;
            // An Up alone clicks here; Android clicks only after a Down pressed the view, and
            // starts a long click while it is held.
            if (clickable && Enabled && e.Action == MotionEventActions.Up)
            {
                PerformClick();
            }

            return clickable;
        }

        public void SetOnTouchListener(IOnTouchListener l) => _onTouchListener = l;

        public event EventHandler<TouchEventArgs> Touch
        {
            // Each added handler replaces the one before, and any removal clears the listener;
            // Xamarin's Touch event keeps every added handler.
            add => _onTouchListener = new TouchDispatcher(value);
            remove => _onTouchListener = null;
        }

        /// <summary>
        /// Adding a handler leaves LongClickable as it is; Xamarin's LongClick sets a long click
        /// listener, which on Android makes the view long-clickable.
        /// </summary>
        public event EventHandler<LongClickEventArgs> LongClick;

        /// <summary>
        /// Tells the touch listener of the event, then the view itself if the listener took none.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e) => (_onTouchListener?.OnTouch(this, e) ?? false) || OnTouchEvent(e);

        public bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return LongClick != null && args.Handled;
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        private class TouchDispatcher : Java.Lang.Object, IOnTouchListener
        {
            private readonly EventHandler<TouchEventArgs> _handler;

            public TouchDispatcher(EventHandler<TouchEventArgs> handler)
            {
                _handler = handler;
            }

            public bool OnTouch(View v, MotionEvent e)
            {
                var args = new TouchEventArgs(true, e);
                _handler(v, args);
                return args.Handled;
            }
        }

        #endregion
    }
}
