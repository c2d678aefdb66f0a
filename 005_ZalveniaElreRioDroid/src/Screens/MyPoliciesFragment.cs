/*
 * Shows the user's policies in a pull-to-refresh list backed by MyPoliciesViewModel. OnCreatedView
 * calls InitControls, which creates the MyPoliciesAdapter and hands it to the base Adapter. After
 * that, every change of ViewModel.Data flows through the binding into that adapter. Server fetches
 * start on OnStart, on a pull to refresh and on returning from another screen, while OnLoadData
 * runs the view model's other load command.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyPoliciesFragment : BaseRecyclerFragment<MyPoliciesViewModel>, ISubTabPage
    {
        private MyPoliciesAdapter _adapter;

        protected override void SetBindings()
        {
            _bindings.Add(
                this.SetBinding(() => ViewModel.Data).WhenSourceChanges(() =>
                {
                    // The empty label shows for both null and zero-count data, but a null Data
                    // leaves the adapter holding its previous data.
                    LabelNoData.Visibility = ViewModel.Data != null && ViewModel.Data.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
                    
                    if (ViewModel.Data != null)
                    {
                        _adapter.Data = ViewModel.Data;
                        _adapter.NotifyDataSetChanged();
                    }

                    // Any data change ends the refresh spinner, whichever path started the load.
                    SwipeRefreshLayout.Refreshing = false;
                }));
        }
        
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            
            SwipeRefreshLayout.Refresh += OnRefresh;
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            // The spinner is hidden at once, before the fetch even starts, so the user sees no
            // progress while the server command runs.
            SwipeRefreshLayout.Refreshing = false;

            ViewModel.GetMyPoliciesFromServerCommand.Execute(null);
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

        public override void OnStart()
        {
            base.OnStart();
            
            ViewModel.GetMyPoliciesFromServerCommand.Execute(null);
        }

        private void InitControls()
        {
            LabelNoData.Text = AppResources.YourListIsEmpty;
            
            _adapter = new MyPoliciesAdapter(Navigator, Activity);

            // The adapter is assigned before ApplyData, so it is already in place when data is
            // applied.
            Adapter = _adapter;
            ApplyData();
        }

        public void OnLoadData()
        {
            ViewModel.GetMyPoliciesCommand.Execute(null);
        }

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            
            ViewModel.GetMyPoliciesFromServerCommand.Execute(null);
        }

        /// <summary>
        /// ISubTabPage requires this method; it does nothing here, because loading is driven by
        /// OnStart and OnLoadData.
        /// </summary>
        public void OnVisible()
        {
        }
    }
}
