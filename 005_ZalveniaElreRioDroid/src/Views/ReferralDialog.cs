/*
 * OnCreateView builds the field and the two buttons in code. OK closes the dialog and then hands
 * the trimmed code and its type to ReferralCallBack; Cancel only closes it and calls nothing.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// Asks who referred the customer to the agent being added. OK hands back the referral code
    /// typed (type 1), or with none typed the agent's own reference (type 2).
    /// </summary>
    public class ReferralDialog : DialogFragment
    {
        /// <summary>
        /// These are the two values passed as the callback's second argument.
        /// </summary>
        private const int ReferralCodeType = 1;
        private const int AgentReferenceType = 2;

        public Action<string, int> ReferralCallBack { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var context = inflater.Context;
            var layout = new LinearLayout(context) { Orientation = Orientation.Vertical };
            var referralEditText = new AppCompatEditText(context) { Hint = "Referral code (optional)" };
            var okButton = new AppCompatButton(context) { Text = AppResources.ButtonOK };
            var cancelButton = new AppCompatButton(context) { Text = AppResources.ButtonCancel };
            layout.AddView(referralEditText);
            layout.AddView(okButton);
            layout.AddView(cancelButton);

            okButton.Click += (sender, e) =>
            {
                // Trimming means "  AB12 " is sent as "AB12" with type 1, while an entry of only
                // spaces becomes an empty string and picks type 2.
                var code = referralEditText.Text?.Trim();
                Dismiss();
                // With no callback set, OK just closes the dialog.
                ReferralCallBack?.Invoke(code, string.IsNullOrEmpty(code) ? AgentReferenceType : ReferralCodeType);
            };
            cancelButton.Click += (sender, e) => Dismiss();
            return layout;
        }
    }
}
