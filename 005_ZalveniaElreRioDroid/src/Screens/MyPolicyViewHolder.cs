/*
 * Binds one policy row. Each UpdateData hands the Policy to the holder's MyPolicyItemViewModel,
 * then builds the title, expiry, renewal premium and agent lines from that view model's strings.
 * Each styled line has a label part in a fixed colour followed by a value in the branding main
 * colour, which is read from SimpleIoc's IBrandingConfigs on every bind. Tapping the row runs the
 * view model's policy-details command.
 */
using System;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.Models;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Dorveza.Core.Definition;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyPolicyViewHolder : BaseViewHolder<Policy, MyPolicyItemViewModel>
    {
        private AppCompatTextView _titleTextView;
        private AppCompatTextView _agentManagedTextView;
        private AppCompatTextView _premiumTextView;
        private AppCompatTextView _expiredMonthTextView;
        
        private AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.title_text_view));
        
        private AppCompatTextView AgentManagedTextView => _agentManagedTextView ?? (_agentManagedTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.agent_managed_text_view));
        
        private AppCompatTextView PremiumTextView => _premiumTextView ?? (_premiumTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.premium_text_view));
        
        private AppCompatTextView ExpiredMonthTextView => _expiredMonthTextView ?? (_expiredMonthTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.expired_month_text_view));

        
        public MyPolicyViewHolder(View view) : base(view)
        {
            InitViews();
            
            // The handler is attached once per holder and reads ViewModel at tap time, so it acts
            // on whichever policy was bound last. The null-conditional skips the tap when no view
            // model is set.
            view.Click += (sender, e) =>
            {
                ViewModel?.NavigateToPolicyDetailsCommand.Execute(null);
            };
        }
        
        private void InitViews()
        {
        }

        public override void UpdateData(Policy model)
        {
            ViewModel.Policy = model;

            // A null policy still reaches the view model, but the row's text is left unchanged.
            if (model != null)
            {
                // The company policy number is appended only when it is present, giving the title,
                // " - " and then the number. Otherwise the title stands alone.
                if (!string.IsNullOrEmpty(model.CompanyPolicyNumber))
                {
                    TitleTextView.Text = ViewModel.PolicyTitle + " - " + model.CompanyPolicyNumber;
                }
                else
                {
                    TitleTextView.Text = ViewModel.PolicyTitle;
                }

                var brandingConfigs = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IBrandingConfigs>();
                var mainColor = ColorUtils.FromHex(brandingConfigs.MainColor1);

                SetExpiredMonthText(ViewModel.ExpireIn, mainColor);

                var premium = string.Concat(AppResources.LabelRenewalPremium, ": ", ViewModel.PolicyPremium);
                SetPremiumText(premium, mainColor);

                SetAgentManagedText(ViewModel.PolicyAgent, mainColor);
            }
        }
        
        private void SetExpiredMonthText(string expireIn, Color mainColor)
        {
            var spanString = new SpannableString(expireIn);
            // The split relies on expireIn starting with the LabelExpiringIn text. The first
            // LabelExpiringIn.Length characters get the fixed label colour, and the rest gets the
            // main colour.
            spanString.SetSpan(new ForegroundColorSpan(Color.ParseColor("#80000000")), 0, AppResources.LabelExpiringIn.Length, SpanTypes.ExclusiveExclusive);
            spanString.SetSpan(new ForegroundColorSpan(mainColor), AppResources.LabelExpiringIn.Length, expireIn.Length, SpanTypes.ExclusiveExclusive);
                
            ExpiredMonthTextView.TextFormatted = spanString;
        }

        private void SetPremiumText(string premium, Color mainColor)
        {
            var spanString = new SpannableString(premium);
            // The +1 pulls the colon after the label into the first span. For a 7-character label,
            // "Premium: 100" has length 12: 0–8 covers "Premium:" and 8–12 covers " 100" in the
            // main colour.
            spanString.SetSpan(new ForegroundColorSpan(Color.ParseColor("#b5b5b5")), 0, AppResources.LabelRenewalPremium.Length + 1, SpanTypes.ExclusiveExclusive);
            spanString.SetSpan(new ForegroundColorSpan(mainColor), AppResources.LabelRenewalPremium.Length + 1, premium.Length, SpanTypes.ExclusiveExclusive);
                
            PremiumTextView.TextFormatted = spanString;
        }

        private void SetAgentManagedText(string agentManaged, Color mainColor)
        {
            // The split point is where the agent's full name starts inside the agent line. For
            // "Managed by X" with the name "X", the index is 11, so 0–11 keeps the fixed colour
            // and 11–12 takes the main colour.
            var productIndex = agentManaged.IndexOf(ViewModel.AgentFullName, StringComparison.Ordinal);
            
            var spanStringManaged = new SpannableString(agentManaged);
            spanStringManaged.SetSpan(new ForegroundColorSpan(Color.ParseColor("#b5b5b5")), 0, productIndex, SpanTypes.ExclusiveExclusive);
            spanStringManaged.SetSpan(new ForegroundColorSpan(mainColor), productIndex, agentManaged.Length, SpanTypes.ExclusiveExclusive);
                
            AgentManagedTextView.TextFormatted = spanStringManaged;
        }
    }
}
