/*
 * Shows the current user's renewals in a pull-to-refresh list backed by MyRenewalsAdapter.
 * OnLoadData runs the renewals command, and pulling or navigating back runs the server command.
 * Data changes pass through the binding into the adapter and toggle the empty label. The spinner
 * is cleared on each data change and on the view model's RequestingEnded event. Handlers are added
 * in RegisterEvents and removed in UnregisterEvents as matching pairs.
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
    public class MyRenewalsFragment : BaseRecyclerFragment<MyRenewalViewModel>, ISubTabPage
    {
        private MyRenewalsAdapter _adapter;

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            // Returning to this screen requests fresh renewals from the server after the base
            // handling.
            ViewModel.GetMyRenewalsFromServerCommand.Execute(null);
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.Data)
                .WhenSourceChanges(() =>
                {
                    // The empty label shows for null or zero-count data.
                    LabelNoData.Visibility = ViewModel.Data != null && ViewModel.Data.Count > 0
                        ? ViewStates.Gone
                        : ViewStates.Visible;

                    // Null data keeps the adapter's previous content. _adapter must already exist,
                    // because InitControls creates it.
                    if (ViewModel.Data != null)
                    {
                        _adapter.Data = ViewModel.Data;
                        _adapter.NotifyDataSetChanged();
                    }
                    // Every Data change, null included, stops the spinner.
                    SwipeRefreshLayout.Refreshing = false;
                }).AttachTo(_bindings);
        }
        
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            SwipeRefreshLayout.Refresh += OnRefresh;
            // These subscriptions must be undone in UnregisterEvents, or a second registration
            // would run each handler twice.
            ViewModel.RequestingEnded += OnRefreshingEnded;
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            ViewModel.GetMyRenewalsFromServerCommand.Execute(null);
        }

        private void OnRefreshingEnded()
        {
            // This clears the spinner when a request ends, even if Data never changed.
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
            // The adapter is set on the base before ApplyData runs.
            _adapter = new MyRenewalsAdapter(Navigator, Activity);
            Adapter = _adapter;
            ApplyData();
        }

        /// <summary>
        /// Becoming visible triggers no loading here.
        /// </summary>
        public void OnVisible()
        {
        }

        public void OnLoadData()
        {
            // Loading has no precondition, since no agent or other input is checked first.
            ViewModel.GetMyRenewalsCommand.Execute(null);
        }
    }
}
