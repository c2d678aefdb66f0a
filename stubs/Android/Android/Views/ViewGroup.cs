// Stands in for android.view.ViewGroup: a view with an ordered list of children.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public abstract partial class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public int IndexOfChild(View child) => _children.IndexOf(child);

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());

        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        /// <summary>
        /// As Android, refuses a child that already has a parent.
        /// </summary>
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null)
            {
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }

            child.LayoutParameters = CheckLayoutParams(@params) ? @params : GenerateLayoutParams(@params);
            // No layout pass is requested and no added-view callback runs, unlike Android's
            // addView.
            child.Parent = this;
            _children.Insert(index < 0 ? _children.Count : index, child);
        }

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public virtual void RemoveViewAt(int index) => RemoveView(_children[index]);

        public virtual void RemoveAllViews()
        {
            while (_children.Count > 0)
            {
                RemoveViewAt(_children.Count - 1);
            }
        }

        /// <summary>
        /// The layout params of a child from its layout element's attributes; a layout gives its
        /// own kind, as the params that its children are added with.
        /// </summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => p;

        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;

        /// <summary>
        /// Measures the child with the parent's specs, as the layouts' own OnMeasure do.
        /// </summary>
        protected virtual void MeasureChild(View child, int parentWidthMeasureSpec, int parentHeightMeasureSpec) => child.Measure(parentWidthMeasureSpec, parentHeightMeasureSpec);

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }

            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Stands in for ViewGroup.LayoutParams: the asked width and height in pixels, or
        /// MatchParent / WrapContent.
        /// </summary>
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(Context c, IAttributeSet attrs)
            {
                var set = (XmlAttributeSet)attrs;
                Width = Dimension(c, set.Resolved("android:layout_width"));
                Height = Dimension(c, set.Resolved("android:layout_height"));
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }

            public int Height { get; set; }

            /// <summary>
            /// A missing width or height gives WrapContent here; Android throws, asking for the
            /// layout_width or layout_height attribute.
            /// </summary>
            internal static int Dimension(Context c, string text) => text == null ? WrapContent : (int)TypedValue.ParseDimension(text, c.Resources.DisplayMetrics);
        }

        /// <summary>
        /// Stands in for ViewGroup.MarginLayoutParams: layout params with margins in pixels.
        /// </summary>
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                var set = (XmlAttributeSet)attrs;
                // A side's own margin wins over android:layout_margin here, while on Android
                // layout_margin, when set, wins over every side; Android also reads the start,
                // end, horizontal and vertical margins, which are not read here.
                int Margin(string side) => set.Resolved("android:layout_margin" + side) is string text ? Dimension(c, text) : set.Resolved("android:layout_margin") is string all ? Dimension(c, all) : 0;
                SetMargins(Margin("Left"), Margin("Top"), Margin("Right"), Margin("Bottom"));
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams margins)
                {
                    SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
                }
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
