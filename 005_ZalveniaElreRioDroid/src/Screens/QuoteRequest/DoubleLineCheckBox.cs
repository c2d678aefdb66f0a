/*
 * A compound check box row with a title, a subtitle and a state icon, inflated from its own layout
 * resource into itself. Both constructors run Initialize, which inflates the layout and then looks
 * up the child views, so MainText and SubText can be used right after construction. UpdateData
 * must be called after IsSelected changes, since it swaps the icon image and tint to match.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens.QuoteRequest
{
    public class DoubleLineCheckBox : CheckBoxGroupItem
    {
        TextView _titleTextView;
        TextView _subTitleTextView;
        ImageView _iconImageView;

        /// <summary>
        /// Both text properties read and write the inflated TextViews directly and keep no copy of
        /// their own.
        /// </summary>
        public string MainText { get => _titleTextView.Text; set => _titleTextView.Text = value; }
        public string SubText { get => _subTitleTextView.Text; set => _subTitleTextView.Text = value; }

        public DoubleLineCheckBox(Android.Content.Context context) : base (context)
        {
            Initialize(context);
        }

        public DoubleLineCheckBox(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        void Initialize(Android.Content.Context context)
        {
            Inflate(context, Resource.Layout.component_double_line_checkbox, this);
            InitViews();
        }

        void InitViews()
        {
            _subTitleTextView = FindViewById<TextView>(Resource.Id.component_double_line_checkbox_sub_title_textView);
            _titleTextView = FindViewById<TextView>(Resource.Id.component_double_line_checkbox_title_textView);
            _iconImageView = FindViewById<ImageView>(Resource.Id.component_double_line_checkbox_imageView);

            // Title and subtitle share the same regular font, obtained from the app's
            // TypefaceManager.
            var typeface = TypefaceManager.Instance.GetFont(Application.Context, "Fonts/OpenSans-Regular.ttf");
            _titleTextView.Typeface = typeface;
            _subTitleTextView.Typeface = typeface;

            // Adds 5 dp of top and bottom padding, converted to pixels by the helper for the
            // current device.
            var verticalPaddingValue = (int)UnitConverter.ConvertDpToPx(Android.App.Application.Context, 5);
            SetPadding(0, verticalPaddingValue, 0, verticalPaddingValue);
        }

        public void UpdateData()
        {            
            // When selected, the check icon is tinted with the configured main color, read from a
            // hex string. When unselected, the filter is cleared so the uncheck icon keeps its own
            // colors instead of inheriting the earlier tint.
            if (IsSelected)
            {
                var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
                _iconImageView.SetColorFilter(color);
                _iconImageView.SetImageResource(Resource.Drawable.buttonCheckIcon);
            }
            else
            {
                _iconImageView.SetImageResource(Resource.Drawable.buttonUncheckIcon);
                _iconImageView.SetColorFilter(null);
            }            
        }
    }
}
