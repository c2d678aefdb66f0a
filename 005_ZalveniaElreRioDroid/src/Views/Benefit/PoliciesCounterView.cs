/*
 * Draws a circular badge: an oval outline in the app's main color around a large number above a
 * centered caption of up to two lines. Initialize first stores default colors, sizes and fonts
 * through the properties. Their setters only touch views that already exist, so Initialize then
 * builds the oval background, the vertical content layout and the two text views, which read those
 * stored values. OnMeasure forces a square no larger than the space offered, OnLayout centers each
 * child inside its margins, and the AddView overrides reject any child other than the internal
 * content layout.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Droid.Helper;
using System;
using AndroidGradientDrawable = Android.Graphics.Drawables.GradientDrawable;
using AndroidColor = Android.Graphics.Color;
using AndroidDrawable = Android.Graphics.Drawables.Drawable;
using AndroidAppCompatTextView = Android.Support.V7.Widget.AppCompatTextView;
using AndroidLayoutParams = Android.Views.ViewGroup.LayoutParams;
using AndroidMeasureSpecMode = Android.Views.MeasureSpecMode;
using AndroidView = Android.Views.View;
using AndroidViewGroup = Android.Views.ViewGroup;
using AndroidViewStates = Android.Views.ViewStates;
using AndroidUtil = Android.Util;
using Android.Views;

namespace Zalvenia.ElreRio.Droid.Views.Benefit
{
    public class PoliciesCounterView : FrameLayout
    {
        /// <summary>
        /// Fallback edge length of 120 dp, computed once from the application context when the
        /// class is first used. It applies when the parent gives no size or an upper bound larger
        /// than this.
        /// </summary>
        private static readonly int DefaultSize = (int)UnitConverter.ConvertDpToPx(Android.App.Application.Context, 120);
        /// <summary>
        /// Shared by both text views; the content layout's params are built as a copy of it.
        /// </summary>
        private static readonly AndroidViewGroup.LayoutParams WrapContentLayoutParams = new AndroidLayoutParams(AndroidLayoutParams.WrapContent, AndroidLayoutParams.WrapContent);

        /// <summary>
        /// Asset paths passed to TypefaceManager for the count and title fonts.
        /// </summary>
        const string CountTextViewFontPath = "Fonts/OpenSans-Semibold.ttf";
        const string TitleTextViewFontPath = "Fonts/OpenSans-Regular.ttf";

        private AndroidGradientDrawable _backgroundDrawable;

        private LinearLayout _contentLinearLayout;
        private AndroidAppCompatTextView _countTextView;
        private AndroidAppCompatTextView _titleTextView;

        private AndroidColor _strokeColor;
        private int _strokeWidth;

        private AndroidColor _countTextViewTextColor;
        private float _countTextViewTextSize;
        private Typeface _countTextViewTypeface;
        private int _count;

        private AndroidColor _titleTextViewTextColor;
        private float _titleTextViewTextSize;
        private Typeface _titleTextViewTypeface;
        private string _title;

        /// <summary>
        /// Changing either stroke property re-applies both values to the drawable, reading the
        /// other property's current value. Before InitBackgroundDrawable runs, only the field is
        /// stored.
        /// </summary>
        public AndroidColor StrokeColor
        {
            get => _strokeColor;
            set
            {
                _strokeColor = value;
                if (_backgroundDrawable != null)
                {
                    _backgroundDrawable.SetStroke(StrokeWidth, value);
                }
            }
        }

        public int StrokeWidth
        {
            get => _strokeWidth;
            set
            {
                _strokeWidth = value;
                if (_backgroundDrawable != null)
                {
                    _backgroundDrawable.SetStroke(value, StrokeColor);
                }
            }
        }

        /// <summary>
        /// Each text property below follows the same rule: the value is kept in its field and
        /// applied only if the text view already exists. This lets Initialize set defaults before
        /// the views are created.
        /// </summary>
        public AndroidColor CountTextViewTextColor
        {
            get => _countTextViewTextColor;
            set
            {
                _countTextViewTextColor = value;
                if (_countTextView != null)
                {
                    _countTextView.SetTextColor(value);
                }
            }
        }

        public float CountTextViewTextSize
        {
            get => _countTextViewTextSize;
            set
            {
                _countTextViewTextSize = value;
                if (_countTextView != null)
                {
                    // Sizes are in scaled pixels, so the value 25 follows the user's font-size
                    // setting.
                    _countTextView.SetTextSize(AndroidUtil.ComplexUnitType.Sp, value);
                }
            }
        }

        public Typeface CountTextViewTypeface
        {
            get => _countTextViewTypeface;
            set
            {
                _countTextViewTypeface = value;
                if (_countTextView != null)
                {
                    _countTextView.SetTypeface(value, TypefaceStyle.Normal);
                }
            }
        }

        public int Count
        {
            get => _count;
            set
            {
                _count = value;
                if (_countTextView != null)
                {
                    // The "D" format writes plain decimal digits with a leading minus for
                    // negatives and no group separators, for example 42 as "42" and -3 as "-3".
                    _countTextView.Text = value.ToString("D");
                }
            }
        }

        public AndroidColor TitleTextViewTextColor
        {
            get => _titleTextViewTextColor;
            set
            {
                _titleTextViewTextColor = value;
                if (_titleTextView != null)
                {
                    _titleTextView.SetTextColor(value);
                }
            }
        }

        public float TitleTextViewTextSize
        {
            get => _titleTextViewTextSize;
            set
            {
                _titleTextViewTextSize = value;
                if (_titleTextView != null)
                {
                    _titleTextView.SetTextSize(AndroidUtil.ComplexUnitType.Sp, value);
                }
            }
        }

        public Typeface TitleTextViewTypeface
        {
            get => _titleTextViewTypeface;
            set
            {
                _titleTextViewTypeface = value;
                if (_titleTextView != null)
                {
                    _titleTextView.SetTypeface(value, TypefaceStyle.Normal);
                }
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                if (_titleTextView != null)
                {
                    _titleTextView.Text = value;
                }
            }
        }

        /// <summary>
        /// Runtime constructor for wrapping an existing Java object. It skips Initialize, so such
        /// an instance gets no background or text views, and its property setters only store
        /// values.
        /// </summary>
        public PoliciesCounterView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public PoliciesCounterView(Context context) : base(context)
        {
            Initialize(context);
        }

        public PoliciesCounterView(Context context, AndroidUtil.IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public PoliciesCounterView(Context context, AndroidUtil.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(context);
        }

        public PoliciesCounterView(Context context, AndroidUtil.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            // Order matters here. Every view is still null while these properties are set, so
            // these lines only record defaults, which the Init methods below copy into the new
            // views.
            StrokeColor = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            StrokeWidth = (int)UnitConverter.ConvertDpToPx(context, 7.5f);

            CountTextViewTextColor = ColorUtils.ColorPalette(App.Instance.Configs.MainColor1, brightnessDifferent: -0.2f);
            CountTextViewTextSize = 25.0f;
            CountTextViewTypeface = TypefaceManager.Instance.GetFont(context, CountTextViewFontPath);

            // The title reuses the stroke color. The count uses the same main color passed to
            // ColorPalette with a brightnessDifferent of -0.2.
            TitleTextViewTextColor = StrokeColor;
            TitleTextViewTextSize = 15.0f;
            TitleTextViewTypeface = TypefaceManager.Instance.GetFont(context, TitleTextViewFontPath);

            // InitContentView must run before the two text-view methods because both add to
            // _contentLinearLayout. The count view is added first, so the number sits above the
            // title.
            InitBackgroundDrawable();
            InitContentView(context);
            InitCountTextView(context);
            InitTitleTextView(context);
        }

        private void InitTitleTextView(Context context)
        {
            _titleTextView = new AndroidAppCompatTextView(context);
            _titleTextView.SetTextColor(TitleTextViewTextColor);
            _titleTextView.SetTextSize(AndroidUtil.ComplexUnitType.Sp, TitleTextViewTextSize);
            _titleTextView.SetTypeface(TitleTextViewTypeface, TypefaceStyle.Normal);
            _titleTextView.SetMaxLines(2);
            _titleTextView.Gravity = GravityFlags.Center;
            _titleTextView.Text = Title;
            _contentLinearLayout.AddView(_titleTextView, WrapContentLayoutParams);
        }

        private void InitCountTextView(Context context)
        {
            _countTextView = new AndroidAppCompatTextView(context);
            _countTextView.SetTextColor(CountTextViewTextColor);
            _countTextView.SetTextSize(AndroidUtil.ComplexUnitType.Sp, CountTextViewTextSize);
            _countTextView.SetTypeface(CountTextViewTypeface, TypefaceStyle.Normal);
            _countTextView.Text = Count.ToString("D");
            _contentLinearLayout.AddView(_countTextView, WrapContentLayoutParams);
        }

        private void InitContentView(Context context)
        {
            _contentLinearLayout = new LinearLayout(context)
            {
                Orientation = Orientation.Vertical
            };
            _contentLinearLayout.SetGravity(GravityFlags.Center);

            // MediumDistance margins are set on every side; OnLayout subtracts them when it
            // re-measures the content.
            var contentLinearLayoutLayoutParams = new FrameLayout.LayoutParams(WrapContentLayoutParams);
            var padding = context.Resources.GetDimensionPixelSize(Resource.Dimension.MediumDistance);
            contentLinearLayoutLayoutParams.SetMargins(padding, padding, padding, padding);
            // Goes through the two-argument AddView override, which sets these params and then
            // calls the one-argument override. The child check there passes because
            // _contentLinearLayout was assigned just above.
            AddView(_contentLinearLayout, contentLinearLayoutLayoutParams);
        }

        private void InitBackgroundDrawable()
        {
            _backgroundDrawable = new AndroidGradientDrawable();
            _backgroundDrawable.SetShape(Android.Graphics.Drawables.ShapeType.Oval);
            _backgroundDrawable.SetStroke(StrokeWidth, StrokeColor);

            // The oval fills this view's bounds, so it is drawn as a circle only because OnMeasure
            // makes those bounds square.
            this.Background = _backgroundDrawable;
        }

        /// <summary>
        /// Each axis is resolved separately: an exact size is taken as is, an upper bound is capped
        /// at DefaultSize, and no constraint gives DefaultSize. The smaller result becomes both
        /// sides. Example with a DefaultSize of 240 px: a width of exactly 300 and a height of at
        /// most 500 give 300 and 240, so the view measures 240 by 240.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var widthMode = MeasureSpec.GetMode(widthMeasureSpec);
            var widthSize = MeasureSpec.GetSize(widthMeasureSpec);

            var heightMode = MeasureSpec.GetMode(heightMeasureSpec);
            var heightSize = MeasureSpec.GetSize(heightMeasureSpec);

            int width;
            if (widthMode == AndroidMeasureSpecMode.Exactly)
                width = widthSize;
            else if (widthMode == AndroidMeasureSpecMode.AtMost)
                width = System.Math.Min(DefaultSize, widthSize);
            else
                width = DefaultSize;

            int height;
            if (heightMode == AndroidMeasureSpecMode.Exactly)
                height = heightSize;
            else if (heightMode == AndroidMeasureSpecMode.AtMost)
                height = System.Math.Min(DefaultSize, heightSize);
            else
                height = DefaultSize;

            int finalSize = System.Math.Min(width, height);
            SetMeasuredDimension(finalSize, finalSize);

            int childCount = ChildCount;
            // Children are measured against the parent's original specs here only so they have a
            // size. OnLayout measures them again against the square actually granted.
            for (int i = 0; i < childCount; ++i)
            {
                AndroidView child = GetChildAt(i);
                if (child.Visibility != AndroidViewStates.Gone)
                {
                    MeasureChild(child, widthMeasureSpec, heightMeasureSpec);
                }
            }
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            int width = right - left;
            int height = bottom - top;

            int count = ChildCount;
            for (int i = 0; i < count; ++i)
            {
                AndroidView child = GetChildAt(i);
                if (child.Visibility != AndroidViewStates.Gone)
                {
                    // Reads the margins as FrameLayout params, which is the type InitContentView
                    // gives the content layout.
                    int topMargin = (child.LayoutParameters as FrameLayout.LayoutParams).TopMargin;
                    int leftMargin = (child.LayoutParameters as FrameLayout.LayoutParams).LeftMargin;
                    int rightMargin = (child.LayoutParameters as FrameLayout.LayoutParams).RightMargin;
                    int bottonMargin = (child.LayoutParameters as FrameLayout.LayoutParams).BottomMargin;

                    int childWidth = 0;
                    int childHeight = 0;

                    int availableWidth = width - (leftMargin + rightMargin);
                    int avaliableHeight = height - (topMargin + bottonMargin);

                    // Re-measures with the square's size minus the margins as an upper bound, so
                    // the content can shrink to fit. Example: a 240 px square with 16 px margins
                    // lets the child use at most 208 by 208.
                    child.Measure(
                        MeasureSpec.MakeMeasureSpec(availableWidth, AndroidMeasureSpecMode.AtMost),
                        MeasureSpec.MakeMeasureSpec(avaliableHeight, AndroidMeasureSpecMode.AtMost));

                    childWidth = child.MeasuredWidth;
                    childHeight = child.MeasuredHeight;

                    int childTop;
                    int childLeft;

                    // Centers the child in the whole square, regardless of which side carries the
                    // margins. A child 100 px wide in a 240 px view starts at 70, and integer
                    // division drops any odd pixel.
                    childTop = (int)(height - childHeight) / 2;
                    childLeft = (int)(width - childWidth) / 2;

                    child.Layout(childLeft, childTop, childLeft + childWidth, childTop + childHeight);
                }
            }
        }

        /// <summary>
        /// Only the internal content layout may be added; any other child throws, which keeps the
        /// view limited to its own content.
        /// </summary>
        public override void AddView(AndroidView child)
        {
            if (child == _contentLinearLayout)
            {
                base.AddView(child);
            }
            else
            {
                throw new InvalidOperationException("PoliciesCounterView cannot have child views.");
            }
        }

        /// <summary>
        /// Stores the params on the child before delegating, so the margins set in InitContentView
        /// are kept and the same child check applies to both overloads.
        /// </summary>
        public override void AddView(AndroidView child, AndroidViewGroup.LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }
    }
}
