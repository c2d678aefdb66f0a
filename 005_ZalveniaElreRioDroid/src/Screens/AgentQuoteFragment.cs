/*
 * Shows an agent's quotes in a pull-to-refresh recycler list. Creating the fragment with an agent
 * stores it on the view model, and OnLoadData loads quotes only when an agent is set. A swipe
 * reloads through a separate command. Bindings on GroupQuotes push each new list into the adapter
 * and toggle the empty-state label, while the IsBusy binding stops the refresh spinner.
 */
using Android.Widget;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Content;
using Android.Content.Res;
using Android.Support.V4.App;
using Android.Views;
using System;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentQuoteFragment : BaseRecyclerFragment<AgentQuotesViewModel>, ISubTabPage
    {
        private AgentQuoteAdapter _adapter;

        public AgentQuoteFragment() { }

        public AgentQuoteFragment(Agent agent)
        {
            // With the parameterless constructor the agent stays unset, and OnLoadData then does
            // nothing.
            ViewModel.Agent = agent;
        }

        public void OnLoadData()
        {
            if (ViewModel.Agent != null)
                ViewModel.GetQuotesCommand.Execute(null);
        }

        public void OnVisible() { }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            // Init all controls
            InitControls();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            // The handler is attached here and detached in UnregisterEvents, so repeated
            // registration cycles never stack handlers.
            SwipeRefreshLayout.Refresh += OnRefresh;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            SwipeRefreshLayout.Refresh -= OnRefresh;
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            // A swipe runs GetQuotesServiceCommand, not the GetQuotesCommand used by OnLoadData.
            ViewModel.GetQuotesServiceCommand.Execute(null);
        }

        protected override void SetBindings()
        {
            _bindings.Add(this.SetBinding(() => ViewModel.GroupQuotes).WhenSourceChanges(() =>
            {
                // The label shows for a null or empty list: Count 0 gives Visible, Count 3 gives
                // Gone.
                LabelNoData.Visibility = ViewModel.GroupQuotes != null && ViewModel.GroupQuotes.Count > 0 ? ViewStates.Gone : ViewStates.Visible;

                // A null list leaves the adapter's previous rows in place while the empty label
                // shows.
                if (ViewModel.GroupQuotes != null)
                {
                    _adapter.Data = ViewModel.GroupQuotes;
                    _adapter.NotifyDataSetChanged();
                }

                // Any list change ends the spinner, whatever IsBusy says.
                SwipeRefreshLayout.Refreshing = false;
            }));

            _bindings.Add(this.SetBinding(() => ViewModel.IsBusy).WhenSourceChanges(() =>
            {
                if (!ViewModel.IsBusy)
                {
                    // This covers a load that finishes without changing GroupQuotes.
                    SwipeRefreshLayout.Refreshing = false;
                }
            }));
        }

        private void InitControls()
        {
            // Set texts
            LabelNoData.Text = AppResources.YourListIsEmpty;

            // Init adapter
            _adapter = new AgentQuoteAdapter(Activity);
            // The GroupQuotes binding writes to _adapter, so that callback must not fire before
            // this runs.
            RecyclerView.SetAdapter(_adapter);
        }
    }
}
