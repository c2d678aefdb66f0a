/*
 * Builds a three-level nested quote list from one flat list of quotes. MyQuotesAdapter shows one
 * row per distinct product category. Each of those rows hosts an inner RecyclerView whose
 * MyQuotesByAgentAdater shows one row per distinct agent within that category. Each agent row
 * hosts a MyQuotesAgentAdapter that lists that agent's quotes, newest first. Groups are recomputed
 * from the flat list on every count and every bind, and nothing is cached. Tapping a leaf quote
 * sends it through the default MvvmLight Messenger with the "navigate_to_quote_detail" token.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Views;
using FFImageLoading;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Screens;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Each row of this adapter is one product category. Items holds every quote unsplit.
    /// </summary>
    public class MyQuotesAdapter : RecyclerView.Adapter
    {
        public List<Quote> Items { get; set; }  // all items
        public override int ItemCount
        {
            get
            {
                // Counts distinct ProductCategory values; for example, categories Motor, Home,
                // Motor give 2 rows. A null category counts as one value of its own.
                if (Items == null) return 0;

                var groupProductCate = Items.Select(p => p.ProductCategory).Distinct().ToList();

                return groupProductCate?.Count ?? 0;
            }
        }//product category

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemHolder = holder as MyQuotesViewHolder;
            if (Items != null && Items.Count > 0)
            {
                // Rebuilds the same distinct list that ItemCount uses, so position picks the
                // matching category. FindAll keeps that category's quotes in their original order,
                // so position 1 in the example above receives only the Home quotes.
                var groupProductCate = Items.Select(p => p.ProductCategory).Distinct().ToList(); // GET product category
                // The empty check runs before Equals, so null and empty-category quotes are left
                // out of the group.
                var itemGroupedByProductCate = Items.FindAll(obj => !string.IsNullOrEmpty(obj.ProductCategory) && obj.ProductCategory.Equals(groupProductCate[position])); // grouping item by product category
                itemHolder.UpdateData(itemGroupedByProductCate); // update data by product category
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.my_quotes_list_item, parent, false);

            var itemHolder = new MyQuotesViewHolder(view);
            return itemHolder;
        }
    }

    /// <summary>
    /// Items is one category's quotes, and each row is one agent.
    /// </summary>
    public class MyQuotesByAgentAdater : RecyclerView.Adapter
    {
        public List<Quote> Items { get; set; }  // Per product category
        public override int ItemCount
        {
            get
            {
                // group by agentId
                var groupProductCate = Items.Select(p => p.AgentId).Distinct().ToList();

                return groupProductCate?.Count ?? 0;
            }
        }//no. of agent

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemHolder = holder as MyQuotesByAgentViewHolder;
            if (Items != null && Items.Count > 0)
            {
                // Same scheme as the category level. Five quotes from agents A, B, A give two
                // rows, with position 0 receiving A's three quotes.
                var groupAgent = Items.Select(p => p.AgentId).Distinct().ToList(); // group by agentId
                // Quotes with a null or empty AgentId are dropped from their group.
                var itemGroupedByAgent = Items.FindAll(obj => !string.IsNullOrEmpty(obj.AgentId) && obj.AgentId.Equals(groupAgent[position])); // group item by agentId
                itemHolder.UpdateData(itemGroupedByAgent); // update data by agentId
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.quotes_by_agent_item, parent, false);

            var itemVH = new MyQuotesByAgentViewHolder(view);
            return itemVH;
        }
    }

    /// <summary>
    /// One product-category row. It owns the nested per-agent list, which InitViews creates once
    /// per holder and reuses across binds.
    /// </summary>
    public class MyQuotesViewHolder : BaseViewHolder<List<Quote>, MyQuotesItemViewModel>
    {
        private MyQuotesByAgentAdater _adapter;

        private FFImageLoading.Views.ImageViewAsync _imgProduct;
        private Android.Support.V7.Widget.AppCompatTextView _tvProduct;
        private Android.Support.V7.Widget.AppCompatTextView _tvQuoteNumber;
        private Android.Support.V7.Widget.RecyclerView _myQuotesRecyclerView;

        public MyQuotesViewHolder(View view) : base(view)
        {
            InitViews(view);
            view.Click += (sender, e) =>
            {
                ViewModel?.NavigateToQuoteListCommand.Execute(null);
            };
        }

        /// <summary>
        /// ViewModel.Quotes is set before the empty check, so the row's tap command sees whatever
        /// list was passed. The header, icon and request mode all come from the first quote only.
        /// </summary>
        public override void UpdateData(List<Quote> model)
        {
            base.UpdateData(model);

            ViewModel.Quotes = model;
            if (model != null && model.Count > 0)
            {
                var productCate = model[0].ProductCategory ?? "";
                _tvProduct.Text = productCate;

                if (!string.IsNullOrEmpty(model[0].ProductIconURL))
                    ImageService.Instance.LoadUrl(model[0].ProductIconURL).IntoAsync(_imgProduct);
                else
                    ImageService.Instance.LoadCompiledResource("icon_invalid_image").IntoAsync(_imgProduct);

                // For ordinary quotes, the label gets the quote count and the agent count: 5
                // quotes from 2 agents format NotQuoteRequest with 5 and 2, and the agent list
                // shows both agents.
                if (!model[0].IsQuoteRequest)
                {
                    var groupAgent = model.Select(p => p.AgentId).Distinct().ToList();
                    if (model.Count > 0)
                    {
                        _tvQuoteNumber.Text = string.Format(AppResources.NotQuoteRequest, model.Count, groupAgent.Count);//from {0} agents"
                    }
                    _adapter.Items = model;
                }
                else
                {
                    // For quote requests, only the count is shown, and the agent list is emptied
                    // with a fresh empty list.
                    _tvQuoteNumber.Text = string.Format(AppResources.IsQuoteRequest, model.Count);
                    _adapter.Items = new List<Quote>();
                }
                _adapter.NotifyDataSetChanged();
            }
        }

        private void InitViews(View view)
        {
            _tvProduct = view.FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.tvProduct);
            _tvQuoteNumber = view.FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.tvQuoteNumber);
            _imgProduct = view.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.imgProduct);

            _myQuotesRecyclerView = view.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.my_quotes_by_agent_recycler_view);
            // The inner list gets its own LinearLayoutManager, whose default orientation is
            // vertical.
            var agentLinearLayoutManager = new Android.Support.V7.Widget.LinearLayoutManager(ItemView.Context);
            _myQuotesRecyclerView.SetLayoutManager(agentLinearLayoutManager);

            // Starts with an empty list so the inner adapter's unchecked ItemCount works before
            // the first bind.
            _adapter = new MyQuotesByAgentAdater { Items = new List<Quote>() };
            _myQuotesRecyclerView.SetAdapter(_adapter);
            // Tints the product icon with the app's configured MainColor1 hex colour.
            var adx = Dorveza.Droid.Helpers.ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            _imgProduct.SetColorFilter(adx);
        }
    }

    /// <summary>
    /// One agent row inside a category. It shows the agent's name and avatar above a nested list of
    /// that agent's quotes.
    /// </summary>
    public class MyQuotesByAgentViewHolder : RecyclerView.ViewHolder
    {
        private MyQuotesAgentAdapter _adapter;

        private FFImageLoading.Views.ImageViewAsync _imgAgent;
        private Android.Support.V7.Widget.AppCompatTextView _tvName;
        private Android.Support.V7.Widget.RecyclerView _myQuotesRecyclerView;

        public MyQuotesByAgentViewHolder(View view) : base(view)
        {
            InitViews(view);
        }

        public void UpdateData(List<Quote> quotes)
        {
            if (quotes != null && quotes.Count > 0)
            {
                // Name and avatar come from the first quote. A null last name shows
                // AppResources.Unknown, and a missing avatar URL loads the bundled default image;
                // both images are cropped to a circle.
                _tvName.Text = quotes[0].AgentLastname ?? AppResources.Unknown;
                if (string.IsNullOrEmpty(quotes[0].AgentAvatarUrl))
                    ImageService.Instance.LoadCompiledResource("user_default").Transform(new FFImageLoading.Transformations.CircleTransformation()).IntoAsync(_imgAgent);
                else
                    ImageService.Instance.LoadUrl(quotes[0].AgentAvatarUrl).Transform(new FFImageLoading.Transformations.CircleTransformation()).IntoAsync(_imgAgent);

                // Sorts into a new list by CreatedAtUTC, newest first, so the caller's list order
                // is left as it was.
                _adapter.Items = quotes.OrderByDescending(arg => arg.CreatedAtUTC).ToList();
                _adapter.NotifyDataSetChanged();
            }
        }

        private void InitViews(View view)
        {
            _tvName = view.FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.tvName);
            _imgAgent = view.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.imgAgent);
            // The id matches the one in the category row, but each lookup searches only this row's
            // own inflated view.
            _myQuotesRecyclerView = view.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.my_quotes_by_agent_recycler_view);
            var agentLinearLayoutManager = new Android.Support.V7.Widget.LinearLayoutManager(ItemView.Context);
            _myQuotesRecyclerView.SetLayoutManager(agentLinearLayoutManager);
            _adapter = new MyQuotesAgentAdapter();
            _myQuotesRecyclerView.SetAdapter(_adapter);
        }
    }

    /// <summary>
    /// Leaf list: one row per quote for a single agent, in the order it receives them.
    /// </summary>
    public class MyQuotesAgentAdapter : RecyclerView.Adapter
    {
        public List<Quote> Items { get; set; }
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
            var itemHolder = holder as MyQuotesAgentViewHolder;
            if (Items != null && Items.Count > 0)
            {
                // Flags the final row; with 3 items, only position 2 gets isLast and hides its
                // separator line.
                itemHolder.UpdateData(Items[position], position == Items.Count - 1);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.quotes_agent_item, parent, false);

            var itemHolder = new MyQuotesAgentViewHolder(view);
            return itemHolder;
        }
    }

    public class MyQuotesAgentViewHolder : RecyclerView.ViewHolder
    {
        private Android.Support.V7.Widget.AppCompatTextView _tvProductName;
        private Android.Support.V7.Widget.AppCompatTextView _tvPremium;
        private View _lineSeparateView;
        /// <summary>
        /// Remembers the bound quote for the click handler, because the holder is recycled across
        /// positions.
        /// </summary>
        private Quote _quote;

        public MyQuotesAgentViewHolder(View view) : base(view)
        {
            InitViews(view);

            // Sends nothing until the first bind has set _quote; after that it always sends the
            // quote bound most recently.
            view.Click += (sender, e) =>
            {
                if (_quote != null)
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_quote, "navigate_to_quote_detail");
            };
        }

        public void UpdateData(Quote quote, bool isLast)
        {
            if (quote != null)
            {
                _quote = quote;
                _tvProductName.Text = quote.InsurerName;
                // Premium is formatted with PremiumFormat, and the Premium label is then appended
                // after a space.
                _tvPremium.Text = string.Format(AppResources.PremiumFormat, quote.Premium) + " " + AppResources.Premium;
                _lineSeparateView.Visibility = isLast ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        private void InitViews(View view)
        {
            _tvProductName = view.FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.tvProductName);
            _tvPremium = view.FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.tvPremium);
            _lineSeparateView = view.FindViewById<View>(Resource.Id.lineSeparateView);
        }
    }
}
