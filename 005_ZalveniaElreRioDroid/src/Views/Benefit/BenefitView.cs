/*
 * Lays out one benefit tile as a custom ViewGroup holding three inflated text views. The title
 * sits at the padded top-left, the content sits VerticalSpacing below it, and the subtitle is
 * pinned to the padded bottom-right corner. OnMeasure measures the children against the padded
 * area, then picks the tile's own size from the parent's constraints, falling back to a 110dp
 * default edge. OnLayout places the children from their measured sizes. Text and styling setters
 * store the value and push it straight into the matching text view.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Droid.Helper;
using System;
using Android.Support.V7.Widget;

namespace Zalvenia.ElreRio.Droid.Views.Benefit
{
    public class BenefitView : ViewGroup
    {
        /// <summary>
        /// Default edge length in dp, converted to pixels once per instance into DefaultSize.
        /// </summary>
        private const float MinSize = 110f;

        /// <summary>
        /// Readonly, so it is filled through the out parameter of LoadParameters, which C# allows
        /// only inside a constructor.
        /// </summary>
        private readonly int DefaultSize;

        #region Parameters

        #region Data

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                TitleTextView.Text = value;
            }
        }

        #endregion

        #region Theme

        #region Title

        private float _titleTextSize;
        public float TitleTextSize
        {
            get => _titleTextSize;
            set
            {
                _titleTextSize = value;
                // The size is in scaled pixels, so it follows the user's font-size setting.
                TitleTextView.SetTextSize(ComplexUnitType.Sp, value);
            }
        }

        private Color _titleTextColor;
        public Color TitleTextColor
        {
            get => _titleTextColor;
            set
            {
                _titleTextColor = value;
                TitleTextView.SetTextColor(value);
            }
        }

        private string _titleFontPath;
        public string TitleFontPath
        {
            get => _titleFontPath;
            set
            {
                _titleFontPath = value;
                // A null or empty path keeps the current typeface.
                if (!string.IsNullOrEmpty(value))
                {
                    var font = TypefaceManager.Instance.GetFont(Context, value);
                    TitleTextView.SetTypeface(font, TypefaceStyle.Normal);
                }
            }
        }

        #endregion

        #region Content
        private string _content;
        public string Content
        {
            get => _content;
            set
            {
                _content = value;
                ContentTextView.Text = value;
            }
        }

        private float _contentTextSize;
        public float ContentTextSize
        {
            get => _contentTextSize;
            set
            {
                _contentTextSize = value;
                ContentTextView.SetTextSize(ComplexUnitType.Sp, value);
            }
        }

        private Color _contentTextColor;
        public Color ContentTextColor
        {
            get => _contentTextColor;
            set
            {
                _contentTextColor = value;
                ContentTextView.SetTextColor(value);
            }
        }

        private string _contentFontPath;
        public string ContentFontPath
        {
            get => _contentFontPath;
            set
            {
                _contentFontPath = value;
                if (!string.IsNullOrEmpty(value))
                {
                    var font = TypefaceManager.Instance.GetFont(Context, value);
                    ContentTextView.SetTypeface(font, TypefaceStyle.Normal);
                }
            }
        }

        #endregion

        private string _subtitle;
        public string Subtitle
        {
            get => _subtitle;
            set
            {
                _subtitle = value;
                SubtitleTextView.Text = value;
            }
        }

        #region Subtitle

        private float _subtitleTextSize;
        public float SubtitleTextSize
        {
            get => _subtitleTextSize;
            set
            {
                _subtitleTextSize = value;
                SubtitleTextView.SetTextSize(ComplexUnitType.Sp, value);
            }
        }

        private Color _subtitleTextColor;
        public Color SubtitleTextColor
        {
            get => _subtitleTextColor;
            set
            {
                _subtitleTextColor = value;
                SubtitleTextView.SetTextColor(value);
            }
        }

        private string _subtitleFontPath;
        public string SubtitleFontPath
        {
            get => _subtitleFontPath;
            set
            {
                _subtitleFontPath = value;
                if (!string.IsNullOrEmpty(value))
                {
                    var font = TypefaceManager.Instance.GetFont(Context, value);
                    SubtitleTextView.SetTypeface(font, TypefaceStyle.Normal);
                }
            }
        }

        #endregion

        private int _verticalSpacing;
        public int VerticalSpacing
        {
            get => _verticalSpacing;
            set
            {
                _verticalSpacing = value;
                // Measurement and layout both read the spacing, so a new value requests a fresh
                // pass.
                RequestLayout();
            }
        }

        /// <summary>
        /// Each accessor caches its FindViewById result on first use. It only resolves after
        /// Initialize has inflated benefit_item.
        /// </summary>
        protected AppCompatTextView TitleTextView => _titleTextView ??= FindViewById<AppCompatTextView>(Resource.Id.titleTextView);
        private AppCompatTextView _titleTextView;

        protected AppCompatTextView ContentTextView => _contentTextView ??= FindViewById<AppCompatTextView>(Resource.Id.contentTextView);
        private AppCompatTextView _contentTextView;


        protected AppCompatTextView SubtitleTextView => _subtitleTextView ??= FindViewById<AppCompatTextView>(Resource.Id.subtitleTextView);
        private AppCompatTextView _subtitleTextView;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing native instance. DefaultSize stays 0, and no layout or defaults are
        /// applied.
        /// </summary>
        public BenefitView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public BenefitView(Context context) : base(context)
        {
            LoadParameters(context, out DefaultSize);
            Initialize(context);
        }

        public BenefitView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LoadParameters(context, out DefaultSize);
            Initialize(context);
        }

        public BenefitView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            LoadParameters(context, out DefaultSize);
            Initialize(context);
        }

        public BenefitView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            LoadParameters(context, out DefaultSize);
            Initialize(context);
        }

        #endregion

        #region Initialization

        private void LoadParameters(Context context, out int defaultSize)
        {
            defaultSize = (int)UnitConverter.ConvertDpToPx(context, MinSize);
        }

        private void Initialize(Context context)
        {
            // Equal padding on every side; OnMeasure and OnLayout subtract it to get the content
            // area.
            var padding = Resources.GetDimensionPixelSize(Resource.Dimension.view_default_margin);
            SetPadding(padding, padding, padding, padding);

            // Must come before the defaults, because every setter below writes into these inflated
            // text views.
            Inflate(context, Resource.Layout.benefit_item, this);

            #region Styles.

            #region Default Values

            TitleFontPath = "Fonts/OpenSans-Regular.ttf";
            TitleTextSize = 17f;
            // The title colour comes from the primary_black_color resource, with Color.Black
            // passed as the fallback argument.
            TitleTextColor = context.GetColor(Resource.Color.primary_black_color, Color.Black);

            ContentFontPath = "Fonts/OpenSans-Regular.ttf";
            ContentTextSize = 12f;
            // Content and subtitle copy the title colour. BenefitCollectionView later overwrites
            // all three with a single theme colour.
            ContentTextColor = TitleTextColor;

            SubtitleFontPath = "Fonts/OpenSans-Regular.ttf";
            SubtitleTextSize = 12f;
            SubtitleTextColor = TitleTextColor;

            // A 4dp gap between title and content, which OnMeasure reserves twice.
            VerticalSpacing = (int)UnitConverter.ConvertDpToPx(context, 4);
            #endregion

            #endregion
        }
        #endregion

        #region Measurement + Drawing

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var widthMode = MeasureSpec.GetMode(widthMeasureSpec);
            var widthSize = MeasureSpec.GetSize(widthMeasureSpec);

            var heightMode = MeasureSpec.GetMode(heightMeasureSpec);
            var heightSize = MeasureSpec.GetSize(heightMeasureSpec);

            var widthWithoutPadding = widthSize - PaddingLeft - PaddingRight;
            var heightWithoutPadding = heightSize - PaddingTop - PaddingBottom;

            // Children may use up to the padded area in both directions, whatever mode the parent
            // gave.
            var widthWoPaddingPackedMeasure = MeasureSpec.MakeMeasureSpec(widthWithoutPadding, MeasureSpecMode.AtMost);
            var heightWoPaddingMeasure = MeasureSpec.MakeMeasureSpec(heightWithoutPadding, MeasureSpecMode.AtMost);

            #region Measure children.

            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                child.Measure(widthWoPaddingPackedMeasure, heightWoPaddingMeasure);
            }

            #endregion

            int width;
            int height;

            #region Measure this

            // The default inner size, used for both width and height, is DefaultSize minus the
            // horizontal padding. Example: if 110dp is 220px and padding is 16px per side, this is
            // 188px.
            var defaultHeight = DefaultSize - PaddingLeft - PaddingRight;

            #region Width
            if (widthMode == MeasureSpecMode.Exactly)
            {
                width = widthWithoutPadding;
            }
            else if (widthMode == MeasureSpecMode.AtMost)
            {
                // The default is capped by the space offered. With 300px offered and 16px padding,
                // the inner space is 268, so the width is 188; with 150px offered, the width is
                // 118.
                width = Math.Min(defaultHeight, widthWithoutPadding);
            }
            else
            {
                width = defaultHeight;
            }
            #endregion

            #region Height

            if (heightMode == MeasureSpecMode.Exactly)
            {
                height = heightWithoutPadding;
            }
            else if (heightMode == MeasureSpecMode.AtMost)
            {
                // The height grows to fit all three texts plus two spacings, even past the
                // parent's limit; otherwise it is the capped default. This leaves at least
                // VerticalSpacing between content and subtitle after layout, which the Exactly and
                // Unspecified branches do not reserve.
                height = Math.Max(TitleTextView.MeasuredHeight + ContentTextView.MeasuredHeight + SubtitleTextView.MeasuredHeight + 2* VerticalSpacing, Math.Min(defaultHeight, heightWithoutPadding));
            }
            else
            {
                // Unspecified ignores the text heights and uses the default size.
                height = defaultHeight;
            }
            #endregion 

            #endregion

            // Padding is added back so the reported size covers the whole tile.
            SetMeasuredDimension(width + PaddingLeft + PaddingRight, height + PaddingTop + PaddingBottom);
        }

        /// <summary>
        /// Children are placed in this view's own coordinates, so the subtitle box is built from
        /// the width and height (r - l, b - t) rather than the raw edges.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var titleRect = LayoutTitleTextView();
            LayoutContentTextView(titleRect);

            Rect contentRect = new Rect(0, 0, r - l, b - t);
            LayoutSubtitleTextView(contentRect);
        }

        /// <summary>
        /// Anchors the subtitle's measured size to the bottom-right corner inside the padding,
        /// independent of where the title and content end.
        /// </summary>
        private void LayoutSubtitleTextView(Rect contentRect)
        {
            var right = contentRect.Right - PaddingRight;
            var left = right - SubtitleTextView.MeasuredWidth;

            var bottom = contentRect.Bottom - PaddingBottom;
            var top = bottom - SubtitleTextView.MeasuredHeight;

            SubtitleTextView.Layout(left, top, right, bottom);
        }

        private void LayoutContentTextView(Rect titleRect)
        {
            // The content starts at the title's left edge, VerticalSpacing below its bottom.
            var contentTop = titleRect.Bottom + VerticalSpacing;
            var contentLeft = titleRect.Left;

            var contentRight = contentLeft + ContentTextView.MeasuredWidth;
            var contentBottom = contentTop + ContentTextView.MeasuredHeight;

            ContentTextView.Layout(contentLeft, contentTop, contentRight, contentBottom);
        }

        /// <summary>
        /// Places the title at the padded top-left with its measured size and returns its box so
        /// the content can be placed under it.
        /// </summary>
        private Rect LayoutTitleTextView()
        {
            int top = PaddingTop;
            int left = PaddingLeft;

            int right = left + TitleTextView.MeasuredWidth;
            int bottom = top + TitleTextView.MeasuredHeight;

            TitleTextView.Layout(left, top, right, bottom);

            return new Rect(left, top, right, bottom);
        }
        #endregion
    }
}
