/*
 * Shows an agent's renewals as a pull-to-refresh list. The constructor puts the agent on the view
 * model. OnLoadData fetches only once an agent is set, while a swipe or navigating back re-fetches
 * from the server. A binding on ViewModel.Data wraps all renewals in one header-less section,
 * shows or hides the empty label and stops the refresh spinner. Each row pushes its Renewal into a
 * per-row view model and colours the premium and expiry texts: the label prefix is grey and the
 * value uses the configured main colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentRenewalsFragment : BaseRecyclerFragment<AgentRenewalViewModel>, ISubTabPage
    {
        AgentRenewalsAdapter _adapter;

        public AgentRenewalsFragment(Agent agent)
        {
            // OnLoadData checks this agent and does nothing while it is null.
            ViewModel.Agent = agent;
        }

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            // Coming back to this screen reloads from the server, so the list matches the server
            // again.
            ViewModel.GetMyRenewalsFromServerCommand.Execute(null);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            InitControls();
        }

        void InitControls()
        {
            LabelNoData.Text = Core.Resources.AppResources.YourListIsEmpty;
            _adapter = new AgentRenewalsAdapter(Navigator, Activity);
            // Assigning to the base Adapter property hands the recycler view this adapter, and the
            // binding later fills it through _adapter.
            Adapter = _adapter;
            ApplyData();
        }

        protected override void SetBindings()
        {
            this.SetBinding(
                () => ViewModel.Data)
                .WhenSourceChanges(() =>
                {
                    // The empty label shows when Data is null or has zero items, and hides as soon
                    // as there is at least one.
                    LabelNoData.Visibility = ViewModel.Data != null && ViewModel.Data.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
                    if (ViewModel.Data != null)
                    {
                        // Every renewal goes into a single section with no Group set. This is why
                        // BindItemViewHolder always reads section 0.
                        var data = new List<GroupSections<Renewal>> { new GroupSections<Renewal> { Items = ViewModel.Data } };
                        _adapter.Data = data;
                        _adapter.NotifyDataSetChanged();
                    }
                    // The spinner is stopped on every change, including null data, so a refresh
                    // that yields nothing still ends.
                    SwipeRefreshLayout.Refreshing = false;
                }).AttachTo(_bindings);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Paired with the removal in UnregisterEvents so the handler is never attached twice
            // across register cycles.
            SwipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            ViewModel.GetMyRenewalsFromServerCommand.Execute(null);
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= SwipeRefreshLayout_Refresh;
        }

        public void OnVisible()
        {

        }

        /// <summary>
        /// Called by the sub-tab host. Skipping the command while Agent is null avoids a fetch with
        /// no agent.
        /// </summary>
        public void OnLoadData()
        {
            if (ViewModel.Agent != null)
            {
                ViewModel.GetMyRenewalsCommand.Execute(null);
            }
        }
    }

    public class AgentRenewalsAdapter : BaseSubHeaderRecyclerViewAdapter<Renewal>
    {
        public AgentRenewalsAdapter(Dorveza.Core.Interfaces.Views.INavigator navigator, Android.Content.Context ctx) : base(ctx)
        {
            Navigator = navigator;
        }

        protected override void BindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath position)
        {
            // Only section 0 exists, so position.Row indexes straight into the renewals list.
            var renewal = Data.ElementAt(0).Items.ElementAt(position.Row);
            var viewHolder = holder as AgentRenewalViewHolder;
            viewHolder.UpdateData(renewal);
        }

        protected override RecyclerView.ViewHolder GetItemViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_agent_renewal, parent, false);
            // The Navigator is passed to each row so its view model can open the renewal details.
            var viewHolder = new AgentRenewalViewHolder(itemView) { Navigator = Navigator };
            return viewHolder;
        }
    }

    public class AgentRenewalViewHolder : BaseViewHolder<Renewal, MyRenewalItemViewModel>
    {
        AppCompatTextView _titleTextView;
        AppCompatTextView _expiredDateTextView;
        AppCompatTextView _premiumTextView;
        AppCompatTextView _expiredMonthTextView;

        AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textView_title));
        AppCompatTextView ExpiredDateTextView => _expiredDateTextView ?? (_expiredDateTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textView_expired_date));
        AppCompatTextView PremiumTextView => _premiumTextView ?? (_premiumTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textView_premium));
        AppCompatTextView ExpiredMonthTextView => _expiredMonthTextView ?? (_expiredMonthTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textView_expired_month));
        public AgentRenewalViewHolder(View view) : base(view)
        {
            InitViews();
            // The null-conditional call means a tap before any view model exists does nothing.
            view.Click += (sender, e) =>
            {
                ViewModel?.NavigateToRenewalDetailsCommand.Execute(null);
            };
        }

        void InitViews()
        {
        }

        public override void UpdateData(Renewal model)
        {
            // The renewal is set before the null check, so a null model clears the view model's
            // renewal but leaves the old texts.
            ViewModel.Renewal = model;
            if (model != null)
            {
                TitleTextView.Text = ViewModel.ProductName;
                ExpiredMonthTextView.Text = ViewModel.ExpireIn;
                SetPremiumText(ViewModel.Premium);
                SetExpiredDateText(ViewModel.DateOfExpiry);
            }
        }

        /// <summary>
        /// The premium text must start with LabelRenewalPremium and be at least that long, or
        /// SetSpan rejects the range. The first span greys characters from 0 to the label length,
        /// and the second colours the rest. For example, a 9-character label in a 12-character text
        /// gives grey 0–9 and main colour 9–12.
        /// </summary>
        void SetPremiumText(string premium)
        {
            var spannable = new Android.Text.SpannableString(premium);
            spannable.SetSpan(
                new Android.Text.Style.ForegroundColorSpan(Android.Graphics.Color.ParseColor("#b5b5b5")),
                0,
                AppResources.LabelRenewalPremium.Length,
                (Android.Text.SpanTypes)0);
            var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            spannable.SetSpan(
                new Android.Text.Style.ForegroundColorSpan(color),
                AppResources.LabelRenewalPremium.Length,
              ViewModel.Premium.Length,
              (Android.Text.SpanTypes)0);

            PremiumTextView.TextFormatted = spannable;
        }

        /// <summary>
        /// Works like SetPremiumText, using LabelDateOfExpiry as the grey prefix and the main
        /// colour from its end to the end of DateOfExpiry.
        /// </summary>
        void SetExpiredDateText(string expiredDate)
        {
            var spannable = new Android.Text.SpannableString(expiredDate);
            spannable.SetSpan(
                new Android.Text.Style.ForegroundColorSpan(Android.Graphics.Color.ParseColor("#b5b5b5")),
                0,
                AppResources.LabelDateOfExpiry.Length,
                (Android.Text.SpanTypes)0);
            var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            spannable.SetSpan(
                new Android.Text.Style.ForegroundColorSpan(color),
                AppResources.LabelDateOfExpiry.Length,
              ViewModel.DateOfExpiry.Length,
              (Android.Text.SpanTypes)0);

            ExpiredDateTextView.TextFormatted = spannable;
        }

    }

}
