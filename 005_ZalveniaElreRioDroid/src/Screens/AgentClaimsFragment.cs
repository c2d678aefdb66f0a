/*
 * Lists one agent's claims with pull-to-refresh. The constructor stores the agent on the view
 * model. OnLoadData runs the claims command, and a pull runs the server command. Results arrive
 * through the Data binding, which fills the adapter, toggles the empty label and stops the
 * spinner. The adapter is built in InitControls after the base view is created.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using Dorveza.Core;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentClaimsFragment : BaseRecyclerFragment<AgentClaimViewModel>, ISubTabPage
    {
        private AgentClaimsAdapter _adapter;

        public AgentClaimsFragment(Agent agent)
        {
            // ViewModel must already exist while the fragment is being constructed, since Agent is
            // set on it here.
            ViewModel.Agent = agent;
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.Data)
                .WhenSourceChanges(() =>
                {
                    // The empty label is shown for null or zero-count data and hidden otherwise.
                    LabelNoData.Visibility = ViewModel.Data != null && ViewModel.Data.Count > 0
                        ? ViewStates.Gone
                        : ViewStates.Visible;

                    // Null data leaves the adapter's previous items in place. _adapter must have
                    // been created by InitControls before Data first changes.
                    if (ViewModel.Data != null)
                    {
                        _adapter.Data = ViewModel.Data;
                        _adapter.NotifyDataSetChanged();
                    }
                    // This is the only place this fragment clears the refresh spinner.
                    SwipeRefreshLayout.Refreshing = false;
                }).AttachTo(_bindings);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // This is paired with the removal in UnregisterEvents. Registering twice without
            // unregistering would run OnRefresh twice per pull.
            SwipeRefreshLayout.Refresh += OnRefresh;
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            ViewModel.GetClaimsFromServerCommand.Execute(null);
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= OnRefresh;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            InitControls();
        }

        private void InitControls()
        {
            LabelNoData.Text = AppResources.YourListIsEmpty;
            _adapter = new AgentClaimsAdapter(Navigator, Activity);
            Adapter = _adapter;
            // The adapter is assigned before ApplyData runs.
            ApplyData();
        }

        public void OnVisible()
        {
        }

        public void OnLoadData()
        {
            // Without an agent, no request is made and the list is left as it is.
            if (ViewModel.Agent != null)
            {
                ViewModel.GetClaimsCommand.Execute(null);
            }
        }
    }
}
