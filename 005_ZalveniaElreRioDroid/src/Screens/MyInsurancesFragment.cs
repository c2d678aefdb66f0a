/*
 * Hosts four sub-tabs (dashboard, policies, renewals, claims) in a SubTabView whose adapter builds
 * child pages from each tab's content type, and switches the dynamic header between an add button
 * and a notification bell as tabs change. The starting tab comes from the constructor and is
 * applied to the header when the view is created and to the pager when data loads. Returning from
 * another screen can override it through NavigationParameter. Header button clicks go to the
 * current tab's callback, so only the claims tab reacts, by running the view model's policy-list
 * navigation.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Dorveza.Core;
using Dorveza.Core.Interfaces;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Models;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.AppCenter.Crashes;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using System;

namespace Zalvenia.ElreRio.Droid.Screens
{
    using Zalvenia.ElreRio.Droid.Views;
    using Zalvenia.ElreRio.Droid.Views.Headers;
    using System.Linq;

    public class MyInsurancesFragment : BaseFragmentWithDynamicHeader<AddButtonHeader, ElreRioViewModel>
    {
        /// <summary>
        /// Index into _tabItems of the tab to open first; the parameterless constructor leaves it
        /// at 0, the dashboard.
        /// </summary>
        int _selectedTabPosition;
        SubTabItemEx[] _tabItems;
        SubTabView _subTabView;
        ISwitchableTab _mainTab;

        /// <summary>
        /// Looked up on first use and cached for the life of this fragment instance.
        /// </summary>
        SubTabView SubTabView => _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.subtab_plsvw));
        public IDialogServiceEx DialogService => ServiceLocator.Current.GetInstance<IDialogServiceEx>();

        protected override int LayoutResource => Resource.Layout.frag_my_insurances;
        ISwitchableTab MainTab => _mainTab ?? (_mainTab = ServiceLocator.Current.GetInstance<ISwitchableTab>());

        public MyInsurancesFragment() { }
        public MyInsurancesFragment(int selectedTabPosition)
        {
            _selectedTabPosition = selectedTabPosition;
        }

        protected override void OnNavigateBack()
        {
            // NavigationParameter is unboxed as a tab index and then cleared, so a later return
            // without a parameter keeps the current tab.
            if (NavigationParameter != null)
            {
                SubTabView.SetCurrentItem((int)NavigationParameter);
                NavigationParameter = null;
            }
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Runs after the base load so the pager lands on the tab chosen in the constructor.
            SubTabView.SetCurrentItem(_selectedTabPosition);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Kept in a field because the header logic and the click handler index it by tab
            // position; the adapter only receives the TabItem part.
            _tabItems = GetSubTabItems();
            var items = _tabItems.Select(arg => arg.TabItem);
            var subTabAdapter = new SubTabViewAdapter(ChildFragmentManager) { Items = items };

            // Detached again in Dispose.
            SubTabView.OnItemSelected += OnItemSelected;
            SubTabView.Adapter = subTabAdapter;

            // The header is set up here for the starting tab.
            ShowButtonHeader(_selectedTabPosition);

            ViewModel.Navigator = ServiceLocator.Current.GetInstance<INavigator>();
        }

        SubTabItemEx[] GetSubTabItems()
        {
            // Array order fixes the positions 0 to 3 used by _selectedTabPosition,
            // NavigationParameter and SubTabView.CurrentItem.
            return new SubTabItemEx[]
            {
                new SubTabItemEx{TabItem = new SubTabItem { Title = AppResources.MyDashboard, ContentType = (int)ScreenKey.MyDashboard}},
                new SubTabItemEx{TabItem = new SubTabItem { Title = AppResources.MyPolicies, ContentType = (int)ScreenKey.MyPolicies}},
                new SubTabItemEx{TabItem = new SubTabItem { Title = AppResources.MyRenewals, ContentType = (int)ScreenKey.MyRenewals}},
                new SubTabItemEx{TabItem = new SubTabItem { Title = AppResources.MyClaims, ContentType = (int)ScreenKey.MyClaims },
                    IsAddButtonShown = true, CallbackHandler = () => ViewModel.NavigateToPolicyList.Execute(null) }
            };
        }

        void OnItemSelected(object sender, int e)
        {
            ShowButtonHeader(e);
        }

        void ShowButtonHeader(int position)
        {
            // Position must be 0 to 3. Position 3 (claims) shows the add button and returns;
            // positions 0 to 2 get the bell, whose click goes back through the navigator.
            if (_tabItems[position].IsAddButtonShown)
            {
                HeaderView.ShowAddButton();
                return;
            }

            HeaderView.IsAddNotificationBell = true;
            HeaderView.OnNotificationItemClicked = Navigator.GoBack;
        }

        protected override void RegisterEvents()
        {
            HeaderView.OnItemButtonClicked += OnHeaderItemButtonClicked;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            HeaderView.OnItemButtonClicked -= OnHeaderItemButtonClicked;
        }

        void OnHeaderItemButtonClicked(object sender, ScreenKey e)
        {
            // The first three tabs have no CallbackHandler, so a click there does nothing.
            var subTabItem = _tabItems[SubTabView.CurrentItem];
            subTabItem.CallbackHandler?.Invoke();
        }

        protected override void SetBindings()
        {
        }

        protected override void Dispose(bool disposing)
        {
            SubTabView.OnItemSelected -= OnItemSelected;
            base.Dispose(disposing);
        }


        private struct SubTabItemEx
        {
            public SubTabItem TabItem { get; set; }
            public bool IsAddButtonShown { get; set; }
            public bool IsGuidelineButtonShown { get; set; }
            public Action CallbackHandler { get; set; }
        }
    }
}
