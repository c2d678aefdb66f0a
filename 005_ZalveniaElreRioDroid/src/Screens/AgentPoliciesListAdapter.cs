/*
 * Shows an agent's policies in a pull-to-refresh list. AgentPolicyFragment creates an
 * AgentPoliciesAdapter in InitControls. A binding on ViewModel.Policies then hands each new
 * collection to that adapter and redraws it. OnCreateViewHolder builds one AgentPolicyViewHolder
 * per row, and OnBindViewHolder feeds it a Policy to fill its four text views. Tapping a row runs
 * the row view model's navigation command for the policy bound last. The binding callback writes
 * to _adapter, so InitControls has to have run before that callback fires.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using System;
using Zalvenia.ElreRio.Core.Resources;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Helpers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Holds no copy of the data: Items is replaced from outside by the fragment's binding, and the
    /// count falls back to 0 while Items is null.
    /// </summary>
    public class AgentPoliciesAdapter : RecyclerView.Adapter
    {
        public SmartCollection<Policy> Items { get; set; }
        public override int ItemCount
        {
            get
            {
                if (Items != null) return Items.Count;
                return 0;
            }
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast relies on every holder coming from OnCreateViewHolder below; position
            // indexes Items directly, so it must be below Items.Count.
            var policyHolder = holder as AgentPolicyViewHolder;
            if (Items != null)
            {
                var item = Items[position];
                policyHolder.UpdateData(item);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because RecyclerView adds the row view to the parent itself;
            // the parent is passed only so the layout params resolve.
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.policies_item, parent, false);

            var quoteHolder = new AgentPolicyViewHolder(view);
            return quoteHolder;
        }
    }

    public class AgentPolicyFragment : BaseRecyclerFragment<AgentPoliciesViewModel>, ISubTabPage
    {
        public AgentPolicyFragment() { }

        /// <summary>
        /// Stores the agent on the view model so that OnLoadData has something to fetch for.
        /// </summary>
        public AgentPolicyFragment(Agent agent) : base()
        {
            ViewModel.Agent = agent;
        }

        /// <summary>
        /// Does nothing while no agent is set, for example after the parameterless constructor when
        /// nothing assigns one later.
        /// </summary>
        public void OnLoadData()
        {
            if (ViewModel.Agent != null)
                ViewModel.GetPoliciesCommand.Execute(null);
        }
        public void OnVisible() { }

        private AgentPoliciesAdapter _adapter;

        protected override void OnCreatedView(Android.Views.LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            InitControls();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Paired with the removal in UnregisterEvents, so repeated register/unregister cycles
            // never leave OnRefresh subscribed twice.
            SwipeRefreshLayout.Refresh += OnRefresh;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= OnRefresh;
        }
        private void OnRefresh(object sender, EventArgs e)
        {
            // Pull-to-refresh runs GetPoliciesServiceCommand, which is a separate command from the
            // GetPoliciesCommand used by OnLoadData.
            ViewModel.GetPoliciesServiceCommand.Execute(null);
        }
        protected override void SetBindings()
        {
            // Runs each time Policies changes. A null or empty collection shows the "no data"
            // label, and three policies hide it. The whole list is rebound with
            // NotifyDataSetChanged.
            this.SetBinding(() => ViewModel.Policies).WhenSourceChanges(() =>
            {
                LabelNoData.Visibility = ViewModel.Policies != null && ViewModel.Policies.Count > 0 ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
                _adapter.Items = ViewModel.Policies;
                _adapter.NotifyDataSetChanged();
                // Stops the refresh spinner whether the change came from a pull or from the first
                // load.
                SwipeRefreshLayout.Refreshing = false;
            }).AttachTo(_bindings);
        }

        /// <summary>
        /// Must run before the Policies binding callback, which dereferences _adapter.
        /// </summary>
        private void InitControls()
        {
            LabelNoData.Text = AppResources.YourListIsEmpty;
            _adapter = new AgentPoliciesAdapter();
            RecyclerView.SetAdapter(_adapter);
        }
    }
    public class AgentPolicyViewHolder : BaseViewHolder<Core.Models.Policy, MyPolicyItemViewModel>
    {
        private Android.Support.V7.Widget.AppCompatTextView _tvProductCategory;
        private Android.Support.V7.Widget.AppCompatTextView _tvProductName;
        private Android.Support.V7.Widget.AppCompatTextView _tvDate;
        private Android.Support.V7.Widget.AppCompatTextView _tvPremium;

        public AgentPolicyViewHolder(View view) : base(view)
        {
            InitViews(view);
            InitEvents(view);
        }

        /// <summary>
        /// Sets ViewModel.Policy so that a later tap navigates for this row's policy. Premium uses
        /// the "N" format, for example 1234.5 shows as "1,234.50" under a culture with comma
        /// grouping. Category shows as "Motor - P1" when a company policy number exists, and just
        /// "Motor" otherwise.
        /// </summary>
        public override void UpdateData(Policy model)
        {
            base.UpdateData(model);
            if (model != null)
            {
                ViewModel.Policy = model;
                _tvProductName.Text = model.InsurerName;
                _tvPremium.Text = string.Format(AppResources.PremiumWithCurrencyUnitTemplate, model.Premium.ToString("N"));
                if (!string.IsNullOrEmpty(model.CompanyPolicyNumber))
                    _tvProductCategory.Text = model.ProductCategory + " - " + model.CompanyPolicyNumber;
                else
                    _tvProductCategory.Text = model.ProductCategory ?? "";
                // Shows the start and expiry dates as abbreviated month, two-digit day and
                // four-digit year, joined by " - ".
                _tvDate.Text = string.Format("{0:MMM dd yyyy} - {1:MMM dd yyyy}", model.StartDate, model.ExpiryDate);
            }
        }

        private void InitViews(View view)
        {
            _tvProductCategory = view.FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.tvProductCategory);
            _tvProductName = view.FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.tvProductName);
            _tvDate = view.FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.tvDate);
            _tvPremium = view.FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.tvPremium);
        }

        private void InitEvents(View view)
        {
            view.Click += (sender, e) =>
            {
                // The null-conditional skips the tap while the base class has no ViewModel.
                ViewModel?.NavigateToPolicyDetailsCommand.Execute(null);
            };
        }
    }
}
