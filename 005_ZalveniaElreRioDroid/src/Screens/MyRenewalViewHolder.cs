using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Helpers;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// One renewal row showing product name, time to expiry, premium and expiry date, each in two
    /// colours.
    /// </summary>
    public class MyRenewalViewHolder : BaseViewHolder<Renewal, MyRenewalItemViewModel>
    {
        private AppCompatTextView _titleTextView;
        private AppCompatTextView _expiredDateTextView;
        private AppCompatTextView _premiumTextView;
        private AppCompatTextView _expiredMonthTextView;
        
        private AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.title_text_view));
        
        private AppCompatTextView ExpiredDateTextView => _expiredDateTextView ?? (_expiredDateTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.expired_date_text_view));
        
        private AppCompatTextView PremiumTextView => _premiumTextView ?? (_premiumTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.premium_text_view));
        
        private AppCompatTextView ExpiredMonthTextView => _expiredMonthTextView ?? (_expiredMonthTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.expired_month_text_view));

        
        public MyRenewalViewHolder(View view) : base(view)
        {
            InitViews();
            
            // Wired once per holder; the tap acts on whichever renewal the holder is bound to when
            // tapped.
            view.Click += (sender, e) =>
            {
                ViewModel?.NavigateToRenewalDetailsCommand.Execute(null);
            };
        }
        
        private void InitViews()
        {
        }

        public override void UpdateData(Renewal model)
        {
            // The view model is updated even for null, so a recycled row does not open the renewal
            // it showed before.
            ViewModel.Renewal = model;

            if (model != null)
            {
                TitleTextView.Text = ViewModel.ProductName;
                
                SetExpiredMonthText(ViewModel.ExpireIn);
                SetPremiumText(ViewModel.Premium);
                SetExpiredDateText(ViewModel.DateOfExpiry);
            }
        }

        /// <summary>
        /// Assumes expireIn starts with LabelExpiringIn: the label part is drawn half-transparent
        /// black and the rest in the brand colour.
        /// </summary>
        private void SetExpiredMonthText(string expireIn)
        {
            var spanString = new SpannableString(expireIn);
            // If expireIn is shorter than the label, this span end is out of range and SetSpan
            // throws.
            spanString.SetSpan(new ForegroundColorSpan(Color.ParseColor("#80000000")), 0, AppResources.LabelExpiringIn.Length, SpanTypes.ExclusiveExclusive);
            var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            spanString.SetSpan(new ForegroundColorSpan(color), AppResources.LabelExpiringIn.Length, expireIn.Length, SpanTypes.ExclusiveExclusive);
                
            ExpiredMonthTextView.TextFormatted = spanString;
        }
        
        /// <summary>
        /// Same split as the expiry text, but the label part is grey; premium must begin with
        /// LabelRenewalPremium.
        /// </summary>
        private void SetPremiumText(string premium)
        {
            var spanString = new SpannableString(premium);
            spanString.SetSpan(new ForegroundColorSpan(Color.ParseColor("#b5b5b5")), 0, AppResources.LabelRenewalPremium.Length, SpanTypes.ExclusiveExclusive);
            var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            spanString.SetSpan(new ForegroundColorSpan(color), AppResources.LabelRenewalPremium.Length, premium.Length, SpanTypes.ExclusiveExclusive);
                
            PremiumTextView.TextFormatted = spanString;
        }
        
        /// <summary>
        /// The label prefix LabelDateOfExpiry is grey and the date after it is in the brand colour.
        /// </summary>
        private void SetExpiredDateText(string expiredDate)
        {
            var spanString = new SpannableString(expiredDate);
            spanString.SetSpan(new ForegroundColorSpan(Color.ParseColor("#b5b5b5")), 0, AppResources.LabelDateOfExpiry.Length, SpanTypes.ExclusiveExclusive);
            var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            spanString.SetSpan(new ForegroundColorSpan(color), AppResources.LabelDateOfExpiry.Length, expiredDate.Length, SpanTypes.ExclusiveExclusive);
                
            ExpiredDateTextView.TextFormatted = spanString;
        }
    }
}
