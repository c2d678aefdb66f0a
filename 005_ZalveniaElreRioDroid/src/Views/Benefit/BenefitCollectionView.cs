/*
 * Shows a list of IBenefitObject items as coloured BenefitView tiles in two inflated layouts.
 * Main, non-empty items go into the main layout, and the remaining non-empty items go into the
 * additional layout, which the show-more button can hide or reveal. Assigning Data rebuilds both
 * layouts and reuses BenefitView instances kept in two per-layout pools. Tile colours come from a
 * palette indexed by position, and they are re-applied to existing children whenever the palette
 * or either text colour changes. Collapsible and IsExpanded work together: when not collapsible,
 * the button is hidden and the additional layout is shown whenever either setter runs.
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
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Droid.Helper;
using System;


namespace Zalvenia.ElreRio.Droid.Views.Benefit
{
    public class BenefitCollectionView : LinearLayout
    {
        #region Parameters

        #region Data

        /// <summary>
        /// Assigning Data rebuilds both layouts at once. A null value makes the Where call in
        /// NotifyDataSetChanged throw ArgumentNullException.
        /// </summary>
        private IEnumerable<IBenefitObject> _data;
        public IEnumerable<IBenefitObject> Data
        {
            get => _data;
            set
            {
                _data = value;

                NotifyDataSetChanged();
            }
        }
        #endregion

        #region Configuration

        /// <summary>
        /// Raised only from the show-more click, and only when the state actually changes. The
        /// argument is the new IsExpanded value; setting IsExpanded from code never raises it.
        /// </summary>
        public event EventHandler<bool> OnExpandStatusChanged;

        /// <summary>
        /// Neither this setter nor Collapsible runs during Initialize, so the additional layout
        /// starts in whatever state the inflated layout defines.
        /// </summary>
        private bool _isExpanded = true;
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;

                // When collapsible, the additional layout follows the flag and sits flush under
                // the button. Otherwise it is forced visible and pushed down 8dp, whatever the
                // flag says.
                if (Collapsible)
                {
                    AdditionalBenefitLinearLayout.Visibility = _isExpanded ? ViewStates.Visible : ViewStates.Gone;
                    (AdditionalBenefitLinearLayout.LayoutParameters as LinearLayout.LayoutParams).TopMargin = 0;
                }
                else
                {
                    AdditionalBenefitLinearLayout.Visibility = ViewStates.Visible;

                    (AdditionalBenefitLinearLayout.LayoutParameters as LinearLayout.LayoutParams).TopMargin = (int)UnitConverter.ConvertDpToPx(Context, 8);
                }
            }
        }

        private bool _collapsible = true;
        public bool Collapsible
        {
            get => _collapsible;
            set
            {
                _collapsible = value;

                // Turning collapsing off forces IsExpanded to true (x | true), while turning it on
                // keeps the current state. The assignment also re-runs the IsExpanded setter, so
                // visibility and margin match the new mode.
                IsExpanded = IsExpanded | !value;

                ShowMoreButton.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        #endregion

        #region Views

        /// <summary>
        /// Per-layout pools indexed by tile position. Each rebuild detaches these views but keeps
        /// them here, so AddBenefitViews can re-add them instead of creating new ones.
        /// </summary>
        private readonly List<BenefitView> _mainBenefitViews = new List<BenefitView>();
        private readonly List<BenefitView> _additionalBenefitViews = new List<BenefitView>();

        #region Theme

        private Color[] _colorPalette;
        public Color[] ColorPalette
        {
            get => _colorPalette;
            set
            {
                // Re-colours existing tiles by their child index. Tiles created later are coloured
                // in GetNewBenefitView.
                _colorPalette = value;

                ApplyTheme(MainBenefitLinearLayout);
                ApplyTheme(AdditionalBenefitLinearLayout);
            }
        }

        /// <summary>
        /// Text colour for tiles in the later part of the palette (see ApplyTheme). Its setter
        /// re-themes existing tiles, which reads ColorPalette, so the palette is assigned first in
        /// Initialize.
        /// </summary>
        private Color _darkThemeTextColor;
        /// <summary>
        /// Used in color pallete.
        /// </summary>
        public Color DarkThemeTextColor
        {
            get => _darkThemeTextColor;
            set
            {
                _darkThemeTextColor = value;

                ApplyTheme(MainBenefitLinearLayout);
                ApplyTheme(AdditionalBenefitLinearLayout);
            }
        }

        /// <summary>
        /// Text colour for tiles whose palette index falls in the first half. Initialize defaults
        /// it to the palette's last colour.
        /// </summary>
        private Color _lightThemeTextColor;
        /// <summary>
        /// Used in color pallete.
        /// </summary>
        public Color LightThemeTextColor
        {
            get => _lightThemeTextColor;
            set
            {
                _lightThemeTextColor = value;

                ApplyTheme(MainBenefitLinearLayout);
                ApplyTheme(AdditionalBenefitLinearLayout);
            }
        }

        #region ShowMoreButton

        private string _showMoreButtonTitle;
        public string ShowMoreButtonTitle
        {
            get => _showMoreButtonTitle;
            set
            {
                _showMoreButtonTitle = value;
                ShowMoreButton.Text = value;
            }
        }

        private string _showMoreButtonFontPath;
        public string ShowMoreButtonFontPath
        {
            get => _showMoreButtonFontPath;
            set
            {
                _showMoreButtonFontPath = value;
                // A null or empty path leaves the button's current typeface in place.
                if (!string.IsNullOrEmpty(value))
                {
                    var font = TypefaceManager.Instance.GetFont(Context, value);
                    ShowMoreButton.SetTypeface(font, TypefaceStyle.Normal);
                }
            }
        }

        private float _showMoreButtonFontSize;
        public float ShowMoreButtonFontSize
        {
            get => _showMoreButtonFontSize;
            set
            {
                _showMoreButtonFontSize = value;
                // The size is in scaled pixels, so it follows the user's font-size setting.
                ShowMoreButton.SetTextSize(ComplexUnitType.Sp, value);
            }
        }

        private Color _showMoreButtonTitleColor;
        public Color ShowMoreButtonTitleColor
        {
            get => _showMoreButtonTitleColor;
            set
            {
                _showMoreButtonTitleColor = value;
                ShowMoreButton.SetTextColor(value);
            }
        }


        #endregion
        #endregion
        /// <summary>
        /// Each accessor caches its FindViewById result on first use. It only resolves after
        /// Initialize has inflated benefit_collection_view into this view.
        /// </summary>
        protected LinearLayout MainBenefitLinearLayout => _mainBenefitLinearLayout ??= FindViewById<LinearLayout>(Resource.Id.mainBenefitLinearLayout);
        private LinearLayout _mainBenefitLinearLayout;

        protected AppCompatButton ShowMoreButton => _showMoreButton ??= FindViewById<AppCompatButton>(Resource.Id.showMoreButton);
        private AppCompatButton _showMoreButton;

        protected LinearLayout AdditionalBenefitLinearLayout => _additionalBenefitLinearLayout ??= FindViewById<LinearLayout>(Resource.Id.additionalBenefitLinearLayout);
        private LinearLayout _additionalBenefitLinearLayout;
        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing native instance. Initialize does not run here, so nothing is inflated
        /// and no defaults are set.
        /// </summary>
        public BenefitCollectionView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public BenefitCollectionView(Context context) : base(context)
        {
            Initialize(context);
        }

        public BenefitCollectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public BenefitCollectionView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(context);
        }

        public BenefitCollectionView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize(context);
        }
        #endregion

        #region Initialization

        private void Initialize(Context context)
        {
            // Must come first, because every view accessor and styling setter below needs the
            // inflated children.
            Inflate(context, Resource.Layout.benefit_collection_view, this);

            Orientation = Android.Widget.Orientation.Vertical;

            #region Styles.

            #region Default Values

            // The palette is set before the text colours because LightThemeTextColor reads its
            // last entry; an empty palette makes Last() throw.
            ColorPalette = context.GetColors(Resource.Attribute.benefit_collection_view_default_pallete);
            DarkThemeTextColor = Color.White;
            LightThemeTextColor = ColorPalette.Last();

            ShowMoreButtonTitle = "Show More";
            ShowMoreButtonFontPath = "Fonts/OpenSans-Regular.ttf";
            ShowMoreButtonTitleColor = Color.Rgb(128, 128, 128);
            ShowMoreButtonFontSize = 12f;

            #endregion

            #endregion

            ShowMoreButton.SetAllCaps(false);
            // When not collapsible, the computed state is always true, so a click changes anything
            // only if IsExpanded was set to false from code. Example: collapsible and expanded
            // gives false, so the additional layout hides and OnExpandStatusChanged(false) fires.
            ShowMoreButton.Click += (sender, e) =>
            {
                var isExpanded = !IsExpanded | !Collapsible;
                if (isExpanded != IsExpanded)
                {
                    IsExpanded = isExpanded;
                    OnExpandStatusChanged?.Invoke(this, isExpanded);
                }
            };
        }
        #endregion

        /// <summary>
        /// Detaches all pooled tiles, then refills the main layout and then the additional one.
        /// Except also collapses duplicates by default equality: a repeated non-main item gets one
        /// tile, while repeated main items each get their own. Empty items are dropped, main or
        /// not.
        /// </summary>
        private void NotifyDataSetChanged()
        {
            RemoveAllViews(_mainBenefitViews);
            RemoveAllViews(_additionalBenefitViews);


            var mainBenefits = Data.Where(arg => arg.IsMain && !arg.IsEmpty);
            AddMainBenefitViews(mainBenefits);

            var additionalBenefits = Data.Except(mainBenefits).Where(arg => !arg.IsEmpty);
            AddAdditionalBenefitViews(additionalBenefits);
        }

        private void AddAdditionalBenefitViews(IEnumerable<IBenefitObject> additionalBenefits)
        {
            // Full-width tiles stacked at their natural height.
            LayoutParams layoutParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);

            AddBenefitViews(additionalBenefits, AdditionalBenefitLinearLayout, _additionalBenefitViews, layoutParams);
        }

        private void AddMainBenefitViews(IEnumerable<IBenefitObject> mainBenefits)
        {
            // Width 0 with weight 1 gives each main tile an equal share of the row when the main
            // layout is horizontal.
            LayoutParams layoutParams = new LayoutParams(0, LayoutParams.WrapContent, 1.0f);

            AddBenefitViews(mainBenefits, MainBenefitLinearLayout, _mainBenefitViews, layoutParams);
        }

        /// <summary>
        /// benefits is a deferred query, so Count() and ElementAt(i) re-run its filter over Data on
        /// every pass of the loop.
        /// </summary>
        private void AddBenefitViews(IEnumerable<IBenefitObject> benefits, LinearLayout layoutView, List<BenefitView> benefitViews, LinearLayout.LayoutParams layoutParams = null)
        {
            var margin = (int)UnitConverter.ConvertDpToPx(Context, 8);
            for (int i = 0; i < benefits.Count(); i++)
            {
                #region View Initialization.

                BenefitView benefitView = null;
                // After the detach, the child count starts at 0 and rises by one per AddView, so
                // it equals the pool size only once every pooled view is back. Example: a pool of
                // 3 and 5 items reuses views 0 to 2 and creates views 3 and 4. This relies on the
                // layout holding only pooled tiles.
                if (layoutView.ChildCount == benefitViews.Count)
                {
                    benefitView = GetNewBenefitView(i);
                    benefitViews.Add(benefitView);
                }
                else
                {
                    benefitView = benefitViews[i];
                }
                #endregion

                #region Assign Data.

                var data = benefits.ElementAt(i);
                benefitView.Title = data.Title;
                benefitView.Content = data.Content;
                benefitView.Subtitle = data.Subtitle;

                #endregion

                #region Assign layoutParams.
                // Copies the template so the margin set below does not carry over to later tiles.
                // The first tile has no leading margin, and each later one is spaced 8dp along the
                // layout's orientation.
                var layout = new LayoutParams(layoutParams);
                if (i > 0)
                {
                    if (layoutView.Orientation == Android.Widget.Orientation.Vertical)
                    {
                        layout.TopMargin = margin;
                    }
                    else
                    {
                        layout.LeftMargin = margin;
                    }
                }
                #endregion

                #region Assign view.
                layoutView.AddView(benefitView, layout);
                #endregion
            }
        }

        #region Theme

        /// <summary>
        /// New tiles are themed once for their position. Reused tiles keep that colouring because
        /// they return to the same index.
        /// </summary>
        private BenefitView GetNewBenefitView(int position)
        {
            BenefitView benefitView = new BenefitView(Context);
            ApplyTheme(benefitView, position);
            return benefitView;
        }

        private void ApplyTheme(BenefitView view, int position)
        {
            // The palette wraps by position: with 5 colours, position 5 uses colour 0. An empty
            // palette makes the modulo throw.
            int fixedposition = position % ColorPalette.Length;
            var color = ColorPalette[fixedposition];
            view.SetBackgroundColor(color);

            var textColor = DarkThemeTextColor;
            // Indexes below (length - 1) / 2 use LightThemeTextColor and the rest use
            // DarkThemeTextColor. With 5 colours the threshold is 2.0, so indexes 0 and 1 get the
            // light colour and 2 to 4 the dark one. With a single colour, every tile gets the dark
            // colour.
            if (fixedposition < (ColorPalette.Length - 1) / 2.0f)
            {
                textColor = LightThemeTextColor;
            }

            view.TitleTextColor = view.ContentTextColor = view.SubtitleTextColor = textColor;
        }

        private void ApplyTheme(LinearLayout layoutView)
        {
            // The colour index is the child position, which matches the index AddBenefitViews used
            // when every child is a tile.
            for (int i = 0; i < layoutView.ChildCount; i++)
            {
                var view = layoutView.GetChildAt(i);
                if (view is BenefitView)
                {
                    ApplyTheme(view as BenefitView, i);
                }
            }
        }
        #endregion

        /// <summary>
        /// The views stay in their pool, so the next rebuild can re-add them.
        /// </summary>
        private void RemoveAllViews(IEnumerable<BenefitView> views)
        {
            foreach (var view in views)
            {
                view.RemoveFromParent();
            }
        }

        #region IDispose

        /// <summary>
        /// Only the managed pool lists are cleared; the pooled views themselves are not disposed
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _mainBenefitViews.Clear();
                _additionalBenefitViews.Clear();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
