/*
 * A check box row with one title line and a state icon, inflated from its own layout into itself
 * when constructed. Title reads and writes the inflated TextView directly. Adapters call
 * UpdateData after a toggle so that the icon follows IsSelected.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens.QuoteRequest
{
    public class SingleLineCheckBox : CheckBoxGroupItem
    {
        ImageView _iconImageView;
        TextView _titleTextView;

        public string Title { get => _titleTextView.Text; set => _titleTextView.Text = value; }

        public SingleLineCheckBox(Context context) : base(context)
        {
            Initialize(context);
        }

        public SingleLineCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        void Initialize(Context context)
        {
            Inflate(context, Resource.Layout.component_single_line_checkbox, this);
            InitViews();
        }

        void InitViews()
        {
            _titleTextView = FindViewById<TextView>(Resource.Id.component_single_line_checkbox_title_textView);
            _iconImageView = FindViewById<ImageView>(Resource.Id.component_single_line_checkbox_imageView);
        }

        public void UpdateData()
        {
            // When selected, draws the check icon tinted with the configured main color from a hex
            // string. When unselected, draws the uncheck icon and removes the tint, which would
            // otherwise carry over from the earlier selected state.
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
