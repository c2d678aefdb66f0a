/*
 * A vertical section made of an inflated header, holding a title label and a right button, plus at
 * most one content view. Both AddView overrides route children: the view with id header_view goes
 * straight to the base, and any other view becomes ContentView. The ContentView setter gives it 15
 * dp horizontal and 10 dp vertical margins. Adding a second content view throws. The XML
 * constructors also read SectionView styled attributes for the button's visibility, text, colour
 * and size, the title's text, colour and size, and the header background.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Droid.Helper;
using System;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest
{
    public class SectionView : LinearLayout
    {
        /// <summary>
        /// Starts at 12 but is only applied to the label when TextSizeTitle is assigned.
        /// </summary>
        private int _textSizeTitle = 12;
        private RelativeLayout _headerView;
        private View _contentView;
        private Android.Support.V7.Widget.AppCompatTextView _lblTitle;
        private Button _btnRight;

        public Button RightButton
        {
            get => _btnRight;
            set => _btnRight = value;
        }

        public int TextSizeTitle
        {
            get => _textSizeTitle;
            set
            {
                _textSizeTitle = value;
                _lblTitle.TextSize = value;
            }
        }

        public new string Title
        {
            get => _lblTitle.Text;
            set => _lblTitle.Text = value;
        }

        public Java.Lang.ICharSequence TitleFormatted
        {
            get => _lblTitle.TextFormatted;
            set => _lblTitle.TextFormatted = value;
        }

        /// <summary>
        /// Reuses the child's LinearLayout.LayoutParams when it has them, otherwise uses
        /// match-parent width and wrap-content height. Any margins already on those params are
        /// overwritten.
        /// </summary>
        public View ContentView
        {
            get => _contentView;
            set
            {
                _contentView = value;

                if (value != null)
                {
                    LayoutParams lp = null;
                    if (value.LayoutParameters != null && value.LayoutParameters is LayoutParams)
                    {
                        lp = value.LayoutParameters as LayoutParams;
                    }
                    else
                    {
                        lp = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
                    }

                    var marginVer = (int)Context.ConvertDpToPx(10f);
                    var marginHor = (int)Context.ConvertDpToPx(15f);
                    lp.SetMargins(marginHor, marginVer, marginHor, marginVer);
                    value.LayoutParameters = lp;

                    base.AddView(value);
                }
            }
        }

        /// <summary>
        /// This constructor skips ExtractAttributes, so the button and header keep the inflated
        /// layout's defaults.
        /// </summary>
        public SectionView(Context context) : base(context)
        {
            Initialize(context);
        }

        public SectionView(Context context, IAttributeSet attr)
            : base(context, attr)
        {
            Initialize(context);
            ExtractAttributes(attr);
        }

        public SectionView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize(context);
            ExtractAttributes(attrs);
        }

        /// <summary>
        /// Indexes are positions in the Resource.Styleable.SectionView array: 0 hides the button, 1
        /// to 3 set the button's text, colour and pixel size, 4 sets the header background, and 5
        /// to 7 set the title's text, colour and pixel size. Missing strings keep the current text,
        /// and missing colours and sizes fall back to app resources.
        /// </summary>
        private void ExtractAttributes(IAttributeSet attrs)
        {
            Android.Content.Res.TypedArray a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.SectionView, 0, 0);

            var hideBtn = a.GetBoolean(0, false);
            _btnRight.Visibility = hideBtn ? ViewStates.Gone : ViewStates.Visible;

            var rightBtnText = a.GetString(1);
            _btnRight.Text = rightBtnText ?? _btnRight.Text;

            var primaryDarkColor = ResourcesUtil.GetColor(Android.App.Application.Context, Resource.Color.header_Text_colorDark);
            var btnTextColor = a.GetColor(2, primaryDarkColor.ToArgb());
            _btnRight.SetTextColor(btnTextColor);

            var commonTextSize = ResourcesUtil.GetDimesion(Resource.Dimension.normalTextSize);
            var btnTextSize = a.GetDimension(3, commonTextSize);
            _btnRight.SetTextSize(ComplexUnitType.Px, btnTextSize);

            var titleText = a.GetString(5);
            _lblTitle.Text = titleText ?? _lblTitle.Text;

            var titleTextColor = ResourcesUtil.GetColor(Android.App.Application.Context, Resource.Color.mainColor_colorDark).ToArgb();
            var titleTextColor2 = a.GetColor(6, titleTextColor);
            _lblTitle.SetTextColor(titleTextColor2);

            var titleTextSize = a.GetDimension(7, commonTextSize);
            _lblTitle.SetTextSize(ComplexUnitType.Px, titleTextSize);

            var headerBgColor = ResourcesUtil.GetColor(Android.App.Application.Context, Resource.Color.header_Frame_colorLight).ToArgb();
            var headerBgColor2 = a.GetColor(4, headerBgColor);
            _headerView.SetBackgroundColor(headerBgColor2);
        }

        private void Initialize(Context context)
        {
            Inflate(context, Resource.Layout.SectionView, this);
            InitViews();
        }

        private void InitViews()
        {
            Orientation = Orientation.Vertical;
            _headerView = FindViewById<RelativeLayout>(Resource.Id.header_view);
            _lblTitle = FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.lblTitle);
            _btnRight = FindViewById<Button>(Resource.Id.btnRight);
            _lblTitle.Typeface = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Semibold.ttf");
            _btnRight.Typeface = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Regular.ttf");
            var primaryDarkColor = ResourcesUtil.GetColor(Context, Resource.Color.mainColor_colorDark);
            _lblTitle.SetTextColor(primaryDarkColor);
        }

        /// <summary>
        /// Once ContentView is set, any further call throws InvalidOperationException.
        /// </summary>
        public override void AddView(View child)
        {
            if (ContentView == null)
            {
                ContentView = child;
            }
            else
            {
                throw new InvalidOperationException("SectionView cannot have more than 1 child view.");
            }

            if (child != _headerView)
            {
                _contentView = child;
            }
        }

        /// <summary>
        /// Inflating in Initialize adds children through this overload. Checking the id keeps the
        /// header out of ContentView; every other child keeps the given params and is passed on as
        /// content.
        /// </summary>
        public override void AddView(View child, ViewGroup.LayoutParams @params)
        {
            if (child.Id == Resource.Id.header_view)
            {
                base.AddView(child, @params);
            }
            else
            {
                child.LayoutParameters = @params;
                AddView(child);
            }
        }
    }
}
