/*
 * Lists the user's vehicles in a RecyclerView, with a button that opens the add-vehicle screen and
 * a pull-to-refresh. Pulling runs a service reload command, while loading the tab and returning
 * from another screen run GetVehiclesCommand instead. A single binding on the view model's Data
 * wraps the whole list in one group section for the adapter. The same binding also toggles the
 * empty-list label and stops the spinner.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Android.Support.Percent;
using ZXing.Mobile;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Droid.Helper;
using Dorveza.Droid.Helpers;
using FFImageLoading;
using FFImageLoading.Transformations;
using Zalvenia.ElreRio.Core.Resources;
using Android.Graphics.Drawables;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProfileVehicleFragment : BaseFragment<MyVehiclesViewModel>, ISubTabPage
    {
        /// <summary>
        /// The adapter receives the navigator and activity, so item interactions can navigate.
        /// </summary>
        ProfileVehileAdapter _adapter;

        protected SwipeRefreshLayout SwipeRefreshLayout => _swipeRefreshLayout ?? (_swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout));
        SwipeRefreshLayout _swipeRefreshLayout;

        /// <summary>
        /// This view is looked up through RootView directly, unlike the other views here.
        /// </summary>
        protected AppCompatTextView NoDataTextView => _noDataTextView ?? (_noDataTextView = RootView.FindViewById<AppCompatTextView>(Resource.Id.tvNodata));
        AppCompatTextView _noDataTextView;

        protected RecyclerView ProfileVehicleRecyclerView => _profileVehicleRecyclerView ?? (_profileVehicleRecyclerView = FindViewById<RecyclerView>(Resource.Id.productRecyclerView));
        RecyclerView _profileVehicleRecyclerView;

        protected AppCompatButton AddNewVehicleButton => _addNewVehicleButton ?? (_addNewVehicleButton = FindViewById<AppCompatButton>(Resource.Id.addNewVehicle));
        AppCompatButton _addNewVehicleButton;

        protected override int LayoutResource => Resource.Layout.my_vehicles;


        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControl();
        }

        /// <summary>
        /// The spinner is cleared before the reload starts, and the Data binding clears it again
        /// when results arrive.
        /// </summary>
        public void RefreshLayout(object sender, EventArgs e)
        {
            SwipeRefreshLayout.Refreshing = false;
            ViewModel.GetVehiclesServiceCommand.Execute(null);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            SwipeRefreshLayout.Refresh += RefreshLayout;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= RefreshLayout;

        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.Data).WhenSourceChanges(() =>
            {
                // When the list has items the label is hidden. Otherwise it takes the fragment
                // root view's current visibility, so it shows while the screen itself is visible.
                NoDataTextView.Visibility = ViewModel.Data != null && ViewModel.Data.Count > 0 ? ViewStates.Gone : View.Visibility;

                if (ViewModel.Data != null)
                {
                    // The whole list goes into a single group section, since the adapter works
                    // with sections.
                    List<GroupSections<Vehicle>> _items = new List<GroupSections<Vehicle>>
                    {
                        new GroupSections<Vehicle>()
                        {
                            Items = ViewModel.Data
                        }
                    };

                    _adapter.Data = _items;
                    _adapter.NotifyDataSetChanged();
                }
                // This runs even when Data is null, so a refresh that yields no list still stops
                // the spinner.
                SwipeRefreshLayout.Refreshing = false;

            }).AttachTo(_bindings);
        }

        void InitControl()
        {
            NoDataTextView.Text = AppResources.EmptyList;
            var layoutManager = new LinearLayoutManager(global::Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            ProfileVehicleRecyclerView.SetLayoutManager(layoutManager);
            _adapter = new ProfileVehileAdapter(this.Navigator, Activity);
            ProfileVehicleRecyclerView.SetAdapter(_adapter);
            var respTypeface = TypefaceManager.Instance.GetFont(global::Android.App.Application.Context, "Fonts/OpenSans-Light.ttf");
            AddNewVehicleButton.Typeface = respTypeface;
            AddNewVehicleButton.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));
            AddNewVehicleButton.Click += (sender, e) =>
            {
                ViewModel.NavigateToVehicleAdd.Execute(null);
            };

            SwipeRefreshLayout.SetColorSchemeColors(
                App.Instance.Configs.MainColor1,
                App.Instance.Configs.MainColor1,
                Resource.Color.line_color);
        }

        /// <summary>
        /// Returning from another screen, such as the add-vehicle screen, reloads the list.
        /// </summary>
        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            ViewModel.GetVehiclesCommand.Execute(null);
        }

        public void OnVisible()
        {
        }

        /// <summary>
        /// The load is skipped while VehiclesManager is null, and in that case the list keeps its
        /// previous contents.
        /// </summary>
        public void OnLoadData()
        {
            if (ViewModel.VehiclesManager != null)
            {
                ViewModel.GetVehiclesCommand.Execute(null);
            }
        }
    }
}
