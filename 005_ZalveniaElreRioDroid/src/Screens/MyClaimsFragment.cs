/*
 * Shows the current user's claims in a grouped pull-to-refresh list. OnLoadData runs the claims
 * command, while pulling or returning from another screen runs the server command. New Data flows
 * through the binding into the adapter and updates the empty label. The spinner is cleared both on
 * a data change and when the view model raises RequestingEnded, so it stops even if a request ends
 * without Data changing.
 */
using System;
using Android.Views;
using Android.Widget;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyClaimsFragment : BaseRecyclerFragment<MyClaimsViewModel>, ISubTabPage
    {
        private MyClaimsAdapter _adapter;

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.Data)
                .WhenSourceChanges(() =>
                {
                    // The empty label shows whenever Data is null or has zero groups.
                    LabelNoData.Visibility = ViewModel.Data != null && ViewModel.Data.Count > 0
                        ? ViewStates.Gone
                        : ViewStates.Visible;

                    // _adapter is created in InitControls, and it must exist before Data changes,
                    // since it is dereferenced here.
                    if (ViewModel.Data != null)
                    {
                        _adapter.Data = ViewModel.Data;
                        _adapter.NotifyDataSetChanged();
                    }
                    
                    SwipeRefreshLayout.Refreshing = false;
                }).AttachTo(_bindings);
        }
        
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            SwipeRefreshLayout.Refresh += OnRefresh;
            // Each subscription here has a matching removal in UnregisterEvents. Without that,
            // repeated registration would stack the handlers.
            ViewModel.RequestingEnded += OnRefreshingEnded;
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            ViewModel.GetMyClaimsFromServerCommand.Execute(null);
        }

        /// <summary>
        /// This stops the spinner on RequestingEnded, covering requests that finish without
        /// changing Data.
        /// </summary>
        private void OnRefreshingEnded()
        {
            SwipeRefreshLayout.Refreshing = false;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= OnRefresh;
            ViewModel.RequestingEnded -= OnRefreshingEnded;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            InitControls();
        }

        private void InitControls()
        {
            LabelNoData.Text = AppResources.YourListIsEmpty;
            // The adapter is assigned to the base Adapter before ApplyData is called.
            _adapter = new MyClaimsAdapter(Navigator, Activity);
            Adapter = _adapter;
            ApplyData();
        }

        /// <summary>
        /// No work is done when the tab becomes visible.
        /// </summary>
        public void OnVisible()
        {
        }

        public void OnLoadData()
        {
            // This runs without any precondition, unlike the agent claims tab, which requires an
            // agent.
            ViewModel.GetMyClaimsCommand.Execute(null);
        }
        
        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            // Coming back to this screen reloads the claims from the server.
            ViewModel.GetMyClaimsFromServerCommand.Execute(null);
        }
    }
}
