/*
 * Draws one vertical bar column: a name label at the bottom, a colored bar above it whose height
 * follows Percent, and an amount label just above the bar, all centered horizontally. Initialize
 * creates the three child views, and OnLayout positions them by hand from bottom to top, because
 * the bar's top edge places the amount label. Each property setter stores its value and forwards
 * it to the matching child once that child exists, requesting a new layout where the size can
 * change. Constructors that receive attributes call Initialize before ExtractAttributes, so XML
 * values override the code defaults and reach children that already exist.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Views.Benefit
{
    /// <summary>
    /// FrameLayout serves only as the container here; both OnMeasure and OnLayout are overridden,
    /// and neither calls the base implementation.
    /// </summary>
    public class SumAssuredTotalAmountView : FrameLayout
    {
        /// <summary>
        /// Fallback height of 100 dp in pixels, computed once in the static constructor and used
        /// whenever the height spec is not Exactly.
        /// </summary>
        private static readonly int DefaultHeight;
        private const string TotalAmountFontPath = "Fonts/OpenSans-Regular.ttf";
        private const string NameFontPath = "Fonts/OpenSans-Regular.ttf";
        private AppCompatTextView _totalAmountTextView;
        private AppCompatTextView _nameTextView;
        private View _percentView;
        /// <summary>
        /// Initial label text, shown until a value is set in code or through the totalAmountText
        /// attribute.
        /// </summary>
        private string _totalAmountText = "amount";
        private Color _totalAmountTextColor;
        private Typeface _totalAmountTypeface;
        private float _totalAmountTextSize;
        private string _name = "name";
        private Color _nameTextColor;
        private Typeface _nameTypeface;
        private float _nameTextSize;
        private Color _percentColor;
        /// <summary>
        /// Multiplier applied to the wider label's width; it is used only while PercentWidth is
        /// negative.
        /// </summary>
        private float _percentWidthRatio = 1f;
        /// <summary>
        /// A negative value, such as the default -1, makes the bar width come from
        /// PercentWidthRatio; zero or more is a fixed width in pixels.
        /// </summary>
        private int _percentWidth = -1;
        /// <summary>
        /// Fraction of the free height the bar fills. At 1 the bar rises until the amount label
        /// touches the top padding.
        /// </summary>
        private float _percent = 1f;
        private int _verticalSpacing;

        public string TotalAmountText
        {
            get => _totalAmountText;
            set
            {
                _totalAmountText = value;
                // Initialize sets properties before the text views exist, so this check just
                // stores the value. AddTotalAmountTextView later copies the stored value into the
                // new view.
                if (_totalAmountTextView != null)
                {
                    _totalAmountTextView.Text = value;
                    RequestLayout();
                }
            }
        }

        public Color TotalAmountTextColor
        {
            get => _totalAmountTextColor;
            set
            {
                _totalAmountTextColor = value;
                // A color change does not affect size, so no layout is requested.
                _totalAmountTextView?.SetTextColor(value);
            }
        }

        public Typeface TotalAmountTypeface
        {
            get => _totalAmountTypeface;
            set
            {
                _totalAmountTypeface = value;
                if (_totalAmountTextView != null)
                {
                    _totalAmountTextView.SetTypeface(value, TypefaceStyle.Normal);
                    RequestLayout();
                }
            }
        }

        public float TotalAmountTextSize
        {
            get => _totalAmountTextSize;
            set
            {
                _totalAmountTextSize = value;
                if (_totalAmountTextView != null)
                {
                    // The value is interpreted as sp.
                    _totalAmountTextView.SetTextSize(ComplexUnitType.Sp, value);
                    RequestLayout();
                }
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                if (_nameTextView != null)
                {
                    _nameTextView.Text = value;
                    RequestLayout();
                }
            }
        }

        public Color NameTextColor
        {
            get => _nameTextColor;
            set
            {
                _nameTextColor = value;
                _nameTextView?.SetTextColor(value);
            }
        }

        public Typeface NameTypeface
        {
            get => _nameTypeface;
            set
            {
                _nameTypeface = value;
                if (_nameTextView != null)
                {
                    _nameTextView.SetTypeface(value, TypefaceStyle.Normal);
                    RequestLayout();
                }
            }
        }

        public float NameTextSize
        {
            get => _nameTextSize;
            set
            {
                _nameTextSize = value;
                if (_nameTextView != null)
                {
                    _nameTextView.SetTextSize(ComplexUnitType.Sp, value);
                    RequestLayout();
                }
            }
        }

        public Color PercentColor
        {
            get => _percentColor;
            set
            {
                _percentColor = value;
                _percentView?.SetBackgroundColor(value);
            }
        }

        public float PercentWidthRatio
        {
            get => _percentWidthRatio;
            set
            {
                _percentWidthRatio = value;
                // The ratio, fixed width, Percent and spacing only feed the geometry in OnLayout,
                // so their setters just request a layout; no child needs updating.
                RequestLayout();
            }
        }

        public int PercentWidth
        {
            get => _percentWidth;
            set
            {
                _percentWidth = value;
                RequestLayout();
            }
        }

        public float Percent
        {
            get => _percent;
            set
            {
                _percent = value;
                RequestLayout();
            }
        }

        public int VerticalSpacing
        {
            get => _verticalSpacing;
            set
            {
                _verticalSpacing = value;
                RequestLayout();
            }
        }

        static SumAssuredTotalAmountView()
        {
            // Uses the application context, because a static constructor has no instance context.
            DefaultHeight = (int)Dorveza.Droid.Helpers.UnitConverter.ConvertDpToPx(Android.App.Application.Context, 100);
        }

        /// <summary>
        /// Construction from code alone skips ExtractAttributes, so the defaults from Initialize
        /// stay in place.
        /// </summary>
        public SumAssuredTotalAmountView(Context context) : base(context)
        {
            Initialize(context);
        }

        public SumAssuredTotalAmountView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
            ExtractAttributes(context, attrs);
        }

        public SumAssuredTotalAmountView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(context);
            ExtractAttributes(context, attrs);
        }

        public SumAssuredTotalAmountView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize(context);
            ExtractAttributes(context, attrs);
        }

        private void ExtractAttributes(Context context, IAttributeSet attrs)
        {
            // Values missing from the XML fall back to the current property values, so the
            // defaults from Initialize survive.
            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.SumAssuredTotalAmountView, 0, 0);
            ExtractAmountAttributes(context, a);
            ExtractNameAttributes(context, a);
            ExtractPercentAttributes(context, a);
        }

        private void ExtractPercentAttributes(Context context, TypedArray typedArray)
        {
            var percentValue = typedArray.GetString(Resource.Styleable.SumAssuredTotalAmountView_percent);
            // Percent arrives as a string. Missing or unparseable text leaves the current value,
            // and parsing follows the current culture.
            if (float.TryParse(percentValue, out var percent))
            {
                Percent = percent;
            }

            // The current PercentColor is passed as the default, so an absent attribute keeps the
            // color from Initialize.
            PercentColor = typedArray.GetColor(Resource.Styleable.SumAssuredTotalAmountView_percentColor, PercentColor);

            var percentWidthRatioValue = typedArray.GetString(Resource.Styleable.SumAssuredTotalAmountView_percentWidthRatio);
            if (float.TryParse(percentWidthRatioValue, out var percentWidthRatio))
            {
                PercentWidthRatio = percentWidthRatio;
            }
        }

        private void ExtractNameAttributes(Context context, TypedArray typedArray)
        {
            // An empty or missing name keeps the current text.
            var name = typedArray.GetString(Resource.Styleable.SumAssuredTotalAmountView_name);
            if (!string.IsNullOrEmpty(name))
            {
                Name = name;
            }

            // GetDimension returns pixels, which are converted back to sp before the setter
            // applies them as sp.
            var nameScaledDensity = context.Resources.DisplayMetrics.ScaledDensity;
            NameTextSize = typedArray.GetDimension(Resource.Styleable.SumAssuredTotalAmountView_nameTextSize, NameTextSize * nameScaledDensity) / nameScaledDensity;
            NameTextColor = typedArray.GetColor(Resource.Styleable.SumAssuredTotalAmountView_nameTextColor, NameTextColor);

            var nameFontPath = typedArray.GetString(Resource.Styleable.SumAssuredTotalAmountView_nameFontPath);
            if (!string.IsNullOrEmpty(nameFontPath))
            {
                // The font path is resolved through TypefaceManager and replaces the default
                // typeface.
                NameTypeface = TypefaceManager.Instance.GetFont(context, nameFontPath);
            }
        }

        private void ExtractAmountAttributes(Context context, TypedArray typedArray)
        {
            var totalAmountText = typedArray.GetString(Resource.Styleable.SumAssuredTotalAmountView_totalAmountText);
            if (!string.IsNullOrEmpty(totalAmountText))
            {
                TotalAmountText = totalAmountText;
            }

            var amountScaledDensity = context.Resources.DisplayMetrics.ScaledDensity;
            // This is the same pixel round trip as the name size. With size 12 and a scaled
            // density of 3, the default is 36 px, which divides back to 12 when the attribute is
            // absent.
            TotalAmountTextSize = typedArray.GetDimension(Resource.Styleable.SumAssuredTotalAmountView_totalAmountTextSize, TotalAmountTextSize * amountScaledDensity) / amountScaledDensity;
            TotalAmountTextColor = typedArray.GetColor(Resource.Styleable.SumAssuredTotalAmountView_totalAmountTextColor, TotalAmountTextColor);

            var totalAmountFontPath = typedArray.GetString(Resource.Styleable.SumAssuredTotalAmountView_totalAmountFontPath);
            if (!string.IsNullOrEmpty(totalAmountFontPath))
            {
                TotalAmountTypeface = TypefaceManager.Instance.GetFont(context, totalAmountFontPath);
            }
        }

        private void Initialize(Context context)
        {
            // A 4 dp gap, used between the amount label and the bar and between the bar and the
            // name label.
            VerticalSpacing = (int)Dorveza.Droid.Helpers.UnitConverter.ConvertDpToPx(context, 4);

            // Dark gray default for the amount label; the name label copies it below.
            TotalAmountTextColor = Color.Rgb(74, 74, 74);
            TotalAmountTextSize = 12;
            // Both font constants name the same file, so the two labels start with one typeface.
            TotalAmountTypeface = TypefaceManager.Instance.GetFont(context, TotalAmountFontPath);

            NameTextColor = TotalAmountTextColor;
            NameTextSize = 15;
            NameTypeface = TypefaceManager.Instance.GetFont(context, NameFontPath);

            // The bar color comes from the recordingLudoPrimaryColor attribute through a GetColor
            // helper, with Color.Black passed as the second argument.
            PercentColor = context.GetColor(Resource.Attribute.recordingLudoPrimaryColor, Color.Black);

            // The views are created after the properties above, so each Add method copies the
            // stored values into its new view.
            AddTotalAmountTextView(context);
            AddNameTextView(context);
            AddPercentView(context);
        }

        private void AddPercentView(Context context)
        {
            // A plain View with only a background color serves as the bar; LayoutPercentView sets
            // all of its size.
            _percentView = new View(context);
            _percentView.SetBackgroundColor(PercentColor);
            AddView(_percentView);
        }

        private void AddNameTextView(Context context)
        {
            _nameTextView = new AppCompatTextView(context);
            _nameTextView.Text = Name;
            // TextSize on the view takes sp, the same unit the setters use.
            _nameTextView.TextSize = NameTextSize;
            _nameTextView.SetTextColor(NameTextColor);
            _nameTextView.SetTypeface(NameTypeface, TypefaceStyle.Normal);
            AddView(_nameTextView);
        }

        private void AddTotalAmountTextView(Context context)
        {
            _totalAmountTextView = new AppCompatTextView(context);
            _totalAmountTextView.Text = TotalAmountText;
            _totalAmountTextView.TextSize = TotalAmountTextSize;
            _totalAmountTextView.SetTextColor(TotalAmountTextColor);
            _totalAmountTextView.SetTypeface(TotalAmountTypeface, TypefaceStyle.Normal);
            AddView(_totalAmountTextView);
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            // The inner size, less padding, bounds the re-measure below.
            var width = right - left - PaddingLeft - PaddingRight;
            var height = bottom - top - PaddingTop - PaddingBottom;

            var widthMeasureSpec = MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.AtMost);
            var heightMeasureSpec = MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.AtMost);
            // Children are measured again with AtMost against the final bounds, so their measured
            // sizes reflect the space actually given rather than the parent's original specs.
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                child.Measure(widthMeasureSpec, heightMeasureSpec);
            }

            // The order is required: the bar's bottom depends on the name label's height, and the
            // amount label is placed from the top edge the bar returns.
            LayoutNameTextView(right - left, bottom - top);
            var percentRect = LayoutPercentView(0, right - left, bottom - top);
            LayoutTotalAmountTextView(right - left, percentRect);
        }

        private Rect LayoutTotalAmountTextView(int right, Rect percentRect)
        {
            // These measured sizes come from the re-measure at the start of OnLayout.
            var width = _totalAmountTextView.MeasuredWidth;
            var height = _totalAmountTextView.MeasuredHeight;

            // The amount label sits one VerticalSpacing above the bar's top edge and is centered
            // in the view width.
            var bottom = percentRect.Top - VerticalSpacing;
            var top = bottom - height;
            var left = (int)((right - width) / 2F);
            _totalAmountTextView.Layout(left, top, left + width, bottom);
            return new Rect()
            {
                Top = top,
                Left = left,
                Right = left + width,
                Bottom = bottom
            };
        }

        private Rect LayoutPercentView(int left, int right, int bottom)
        {
            var nameTextWidth = _nameTextView.MeasuredWidth;
            var nameTextHeight = _nameTextView.MeasuredHeight;

            var amountTextWidth = _totalAmountTextView.MeasuredWidth;
            var amountTextHeight = _totalAmountTextView.MeasuredHeight;

            int width;
            // Example: with PercentWidth -1, labels 80 and 120 px wide and a ratio of 0.5, the bar
            // is 60 px wide; with PercentWidth 40 it is 40 px regardless of the labels.
            if (PercentWidth >= 0)
            {
                width = PercentWidth;
            }
            else
            {
                width = (int)(Math.Max(nameTextWidth, amountTextWidth) * PercentWidthRatio);
            }

            // The bar is centered within the full view width, without regard to left and right
            // padding.
            var viewLeft = (int)((right - left - width) / 2F);
            var viewRight = viewLeft + width;
            // The bar ends one gap above the name label.
            var viewBottom = bottom - PaddingBottom - nameTextHeight - VerticalSpacing;
            // The span from the bar bottom up to the amount label's height below the top padding
            // is scaled by Percent, then the top is moved down one gap. Example: height 200, no
            // padding, name 30, amount 20, gap 4 gives viewBottom 166; Percent 0.5 gives 166 - 146
            // * 0.5 + 4 = 97, and Percent 1 gives 24, which puts the amount label at 0 to 20.
            var viewTop = (int)(viewBottom - (viewBottom - (amountTextHeight + PaddingTop)) * Percent + VerticalSpacing);
            _percentView.Layout(viewLeft, viewTop, viewRight, viewBottom);

            return new Rect()
            {
                Top = viewTop,
                Left = viewLeft,
                Right = viewRight,
                Bottom = viewBottom
            };
        }

        private Rect LayoutNameTextView(int right, int bottom)
        {
            var width = _nameTextView.MeasuredWidth;
            var height = _nameTextView.MeasuredHeight;

            // Bottom-aligned inside the bottom padding; bottom is the view height passed in by
            // OnLayout.
            var top = bottom - height - PaddingBottom;
            // Centered horizontally within the full view width, truncated to whole pixels.
            var left = (int)((right - width) / 2F);
            _nameTextView.Layout(left, top, left + width, top + height);

            return new Rect()
            {
                Top = top,
                Left = left,
                Right = left + width,
                Bottom = top + height
            };
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Tracks the widest visible label; the bar is left out because its width is derived
            // from the labels.
            var maxChildWidth = 0;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone)
                    continue;

                // Gone children are skipped, so they are not measured and add no width.
                MeasureChild(child, widthMeasureSpec, heightMeasureSpec);
                if (child != _percentView)
                {
                    maxChildWidth = Math.Max(child.MeasuredWidth, maxChildWidth);
                }
            }
            var widthSpecMode = MeasureSpec.GetMode(widthMeasureSpec);
            var widthSpecSize = MeasureSpec.GetSize(widthMeasureSpec);
            var hightSpecMode = MeasureSpec.GetMode(heightMeasureSpec);
            var heightSpecSize = MeasureSpec.GetSize(heightMeasureSpec);

            int measuredWidth;
            if (widthSpecMode == MeasureSpecMode.Exactly)
            {
                measuredWidth = widthSpecSize - PaddingLeft - PaddingRight;
            }
            else
            {
                // AtMost and Unspecified both size the width to the widest label, not to the spec
                // size.
                measuredWidth = maxChildWidth;
            }

            int measuredHeight;
            if (hightSpecMode == MeasureSpecMode.Exactly)
            {
                measuredHeight = heightSpecSize - PaddingTop - PaddingBottom;
            }
            else if (hightSpecMode == MeasureSpecMode.AtMost)
            {
                // AtMost caps the 100 dp default at the available size, while Unspecified below
                // uses the default as it is; padding is then added on top in both cases.
                measuredHeight = Math.Min(DefaultHeight, heightSpecSize);
            }
            else
            {
                measuredHeight = DefaultHeight;
            }

            // Padding is added on top; in Exactly mode it was subtracted above, so the result
            // matches the given size.
            SetMeasuredDimension(measuredWidth + PaddingLeft + PaddingRight, measuredHeight + PaddingTop + PaddingBottom);
        }

        /// <summary>
        /// Local rectangle record; inside this class the name Rect refers to it rather than
        /// Android.Graphics.Rect.
        /// </summary>
        private class Rect
        {
            public int Top { get; set; }
            public int Left { get; set; }
            public int Right { get; set; }
            public int Bottom { get; set; }
        }
    }
}
