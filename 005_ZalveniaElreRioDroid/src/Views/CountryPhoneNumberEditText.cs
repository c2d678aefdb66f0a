/*
 * Builds a horizontal pair in code: a spinner listing every dial entry from DialInfoManager, and a
 * phone-keypad text field that takes the remaining width. The spinner's positions follow the order
 * of DialInfoManager.DialInfo, which lets SelectedDialInfo map the chosen position straight back
 * to its entry.
 */
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Droid.Implementations;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// A phone number with its country: a dial code picker (Singapore first selected) beside the
    /// number field.
    /// </summary>
    public class CountryPhoneNumberEditText : LinearLayout
    {
        private const string DefaultCountryCode = "SG";
        private AppCompatSpinner _dialCodeSpinner;
        private AppCompatEditText _phoneNumberEditText;

        /// <summary>
        /// Relies on the spinner adapter having been built from the same sequence in the same
        /// order, so that position n is element n.
        /// </summary>
        public DialInfo SelectedDialInfo => DialInfoManager.DialInfo.ElementAt(_dialCodeSpinner.SelectedItemPosition);

        public string PhoneNumber
        {
            get => _phoneNumberEditText.Text;
            set => _phoneNumberEditText.Text = value;
        }

        public CountryPhoneNumberEditText(Context context) : base(context)
        {
            Initialize(context);
        }

        public CountryPhoneNumberEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Horizontal;
            _dialCodeSpinner = new AppCompatSpinner(context);
            // Each label is the flag, a space, a plus sign and the dial code; for example, a dial
            // code of 1 shows as the flag followed by " +1".
            var dialCodes = DialInfoManager.DialInfo.Select(dial => dial.FlagEmoji + " +" + dial.DialCode).ToArray();
            var adapter = new SimpleSpinnerAdapter(context, Resource.Layout.spinneritem_left_text, dialCodes);
            adapter.SetDropDownViewResource(Resource.Layout.spinneritem_left_text);
            _dialCodeSpinner.Adapter = adapter;
            // Starts on the entry whose index DialInfoManager reports for the default country
            // code.
            _dialCodeSpinner.SetSelection(DialInfoManager.IndexOf(DefaultCountryCode));
            _phoneNumberEditText = new AppCompatEditText(context) { InputType = Android.Text.InputTypes.ClassPhone };
            AddView(_dialCodeSpinner);
            AddView(_phoneNumberEditText, new LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
        }
    }
}
