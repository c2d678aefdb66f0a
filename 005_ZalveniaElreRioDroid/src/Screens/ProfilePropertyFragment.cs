/*
 * A sub-tab page that lists the user's properties, built the same way as the dependants page.
 * InitControl creates the adapter with the fragment's Navigator and wires the add button. The
 * binding on ViewModel.Data refreshes the adapter and the empty-list label. GetPropertiesCommand
 * runs on OnLoadData, but only when PropertyManager is set, and again after navigating back.
 * Pull-to-refresh runs GetPropertiesServiceCommand through a handler that is attached in
 * RegisterEvents and detached in UnregisterEvents.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using System;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Helpers;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProfilePropertyFragment : BaseFragment<MyPropertyViewModel>, ISubTabPage
    {
        private ProfilePropertyAdapter _adapter;

        #region Initial properties
        private SwipeRefreshLayout _swipeRefreshlayout;
        /// <summary>
        /// These views are looked up on first access and cached in their backing fields.
        /// </summary>
        public SwipeRefreshLayout SwipeRefreshlayout => _swipeRefreshlayout ?? (_swipeRefreshlayout = FindViewById<SwipeRefreshLayout>(Resource.Id.profile_property_refresh));

        private RecyclerView _profilePropertyRecyclerView;
        public RecyclerView ProfilePropertyRecyclerView => _profilePropertyRecyclerView ?? (_profilePropertyRecyclerView = FindViewById<RecyclerView>(Resource.Id.profile_property_recyclerview));

        private AppCompatTextView _noDataTextView;
        public AppCompatTextView NoDataTextView => _noDataTextView ?? (_noDataTextView = FindViewById<AppCompatTextView>(Resource.Id.no_data_textview));

        private AppCompatButton _addPropertyButton;
        public AppCompatButton AddPropertyButton => _addPropertyButton ?? (_addPropertyButton = FindViewById<AppCompatButton>(Resource.Id.add_property_button));

        #endregion

        protected override int LayoutResource => Resource.Layout.fragment_me_property;

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            // Reloads the properties when the user returns to this page, for example from the add
            // or edit screens.
            ViewModel.GetPropertiesCommand.Execute(null);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Sets up _adapter, which the Data binding callback writes into.
            InitControl();
        }

        public void RefreshLayout(object sender, EventArgs e)
        {
            // Hides the spinner immediately, before the service command runs; the binding clears
            // it again when data arrives.
            SwipeRefreshlayout.Refreshing = false;
            ViewModel.GetPropertiesServiceCommand.Execute(null);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Paired with the removal in UnregisterEvents, so the handler is attached at most once
            // per registration.
            SwipeRefreshlayout.Refresh += RefreshLayout;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshlayout.Refresh -= RefreshLayout;
        }

        protected override void SetBindings()
        {
            _bindings.Add(
                this.SetBinding(() => ViewModel.Data)
                .WhenSourceChanges(() =>
                {
                    // Hidden when there is at least one property; otherwise the label copies the
                    // root view's visibility, so an empty or null list shows it.
                    NoDataTextView.Visibility = ViewModel.Data != null && ViewModel.Data.Count > 0 ? ViewStates.Gone : this.View.Visibility;
                    if (ViewModel.Data != null)
                    {
                        // Hands the view model's list to the adapter and redraws every row.
                        _adapter.Items = ViewModel.Data;
                        _adapter.NotifyDataSetChanged();
                    }
                    SwipeRefreshlayout.Refreshing = false;
                }));
        }

        private void InitControl()
        {
            NoDataTextView.Text = AppResources.EmptyList;
            var layoutManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            ProfilePropertyRecyclerView.SetLayoutManager(layoutManager);
            // The adapter gets the fragment's Navigator at construction time.
            _adapter = new ProfilePropertyAdapter(Navigator);
            ProfilePropertyRecyclerView.SetAdapter(_adapter);

            Typeface typeface = TypefaceManager.Instance.GetFont(Android.App.Application.Context, "Fonts/OpenSans-Light.ttf");
            AddPropertyButton.Typeface = typeface;
      
            AddPropertyButton.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));
            AddPropertyButton.Click += (object sender, EventArgs e) =>
            {
                // Adding a property is done by the view model's navigation command.
                ViewModel.NavigateToPropertyAdd.Execute(null);
            };

            // Sets the colours the refresh spinner cycles through.
            SwipeRefreshlayout.SetColorSchemeColors(App.Instance.Configs.MainColor1, App.Instance.Configs.MainColor1, Resource.Color.pigment_green);
        }

        public void OnVisible()
        {

        }

        /// <summary>
        /// The sub-tab hook for loading data. It skips loading when the view model has no
        /// PropertyManager.
        /// </summary>
        public void OnLoadData()
        {
            if (ViewModel.PropertyManager != null)
            {
                ViewModel.GetPropertiesCommand.Execute(null);
            }
        }
    }
}
