/*
 * Check box item for a quote-request answer that, when ticked, reveals a text field for a custom
 * value and adds that text to the answer JSON. Setting Data copies the answer's title, stored
 * custom value and chosen state into the views. Setting IsSelected, whether from Data or
 * elsewhere, swaps the check box icon and tint and shows or hides the text field. UpdateAnswer
 * lets the base class update the JSON first, then writes the field's text under the CustomizeValue
 * key, but only while the item is selected.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Newtonsoft.Json.Linq;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using Color = Android.Graphics.Color;
using EditText = Android.Widget.EditText;

namespace Zalvenia.ElreRio.Droid.Screens.QuoteRequest
{
    public class CustomizableValueCheckBox : CheckBoxGroupItem
    {
        /// <summary>
        /// JSON property name for the typed value; it is protected so subclasses use the same key.
        /// </summary>
        protected const string CustomizeValueKey = "CustomizeValue";

        private ImageView _iconImageView;
        private TextView _titleTextView;
        private SimpleAnswerJson _data;

        internal EditText _customizeValueEditText;

        public SimpleAnswerJson Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                // value must not be null, because UpdateData reads its Detail and other members
                // directly.
                UpdateData(value);
            }
        }

        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                base.IsSelected = value;
                // Appearance follows every assignment, including the one UpdateData makes, so the
                // text field is visible only while the item is selected.
                UpdateAppearance(value);
            }
        }

        public CustomizableValueCheckBox(Context context)
            : base(context)
        {
            Initialize(context);
        }

        public CustomizableValueCheckBox(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            View.Inflate(context, Resource.Layout.CheckBoxCustomizeValueItem, this);
            InitViews();
            // 7.5 dp is converted to pixels by UnitConverter and truncated by the int cast, then
            // applied as top and bottom padding.
            var paddingValue = (int)UnitConverter.ConvertDpToPx(context, 7.5f);
            SetPadding(0, paddingValue, 0, paddingValue);
        }

        private void InitViews()
        {
            _titleTextView = FindViewById<TextView>(Resource.Id.messageTextView);
            _iconImageView = FindViewById<ImageView>(Resource.Id.checkBoxImage);
            _customizeValueEditText = FindViewById<EditText>(Resource.Id.customizeValueEditText);
            _customizeValueEditText.WithMultipleLineDescriptionStyle();
        }

        private void UpdateData(SimpleAnswerJson data)
        {
            _titleTextView.Text = data.Detail.Text;
            // The stored custom value is restored before IsSelected is set, so the field already
            // holds it when it becomes visible.
            _customizeValueEditText.Text = data.CustomizeValue;
            IsSelected = data.IsChosen;
        }

        private void UpdateAppearance(bool isSelected)
        {
            if (isSelected)
            {
                // The tint comes from the app's configured main colour and is read on each
                // selection.
                var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
                _iconImageView.SetColorFilter(color);
                _iconImageView.SetImageResource(Resource.Drawable.icon_checked_checkbox);
                _customizeValueEditText.Visibility = ViewStates.Visible;
            }
            else
            {
                _iconImageView.SetImageResource(Resource.Drawable.icon_checkbox);
                // Null clears the tint, so the unchecked icon shows its own colours.
                _iconImageView.SetColorFilter(null);
                // Gone removes the field from layout, so it takes no space while unticked.
                _customizeValueEditText.Visibility = ViewStates.Gone;
            }
        }

        public override JToken UpdateAnswer(JToken answer)
        {
            // The base result is not used; the answer token passed in is the one modified and
            // returned.
            base.UpdateAnswer(answer);
            if (IsSelected)
            {
                // Deselected items add nothing here, so a value already present on this token
                // stays as it was.
                answer[CustomizeValueKey] = _customizeValueEditText.Text;
            }
            return answer;
        }
    }
}
