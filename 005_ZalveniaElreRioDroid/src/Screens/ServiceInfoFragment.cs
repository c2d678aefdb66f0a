using System;
using System.Collections.Generic;

using Android.Views;

using GalaSoft.MvvmLight.Helpers;

using Dorveza.Core.Models;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Views;
using Dorveza.Droid.Helpers;

using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Headers;

using GalaSoft.MvvmLight.Messaging;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Screen for one booked assistance service: a header with back, call-back and call buttons
    /// over two sub-tabs, details and comments, both built from the same ConciergeAndAssistance.
    /// </summary>
    public class ServiceInfoFragment : BaseFragmentWithDynamicHeader<ServiceInfoHeader, ServiceInfoViewModel>
    {
        readonly int _selectedTabPosition;

        public ServiceInfoFragment()
        {
            TabBarHidden = true;
        }

        public ServiceInfoFragment(ConciergeAndAssistance concierge)
        {
            TabBarHidden = true;
            ViewModel.ConciergeAndAssistance = concierge;
        }

        /// <summary>
        /// Item2 is the sub-tab to open first (0 details, 1 comments, by the order in
        /// InitControls). A null Item1 becomes an empty model so the tabs always get a non-null
        /// parameter.
        /// </summary>
        public ServiceInfoFragment(Tuple<ConciergeAndAssistance, int> data)
        {
            TabBarHidden = true;
            ViewModel.ConciergeAndAssistance = data.Item1 ?? new ConciergeAndAssistance();
            _selectedTabPosition = data.Item2;
        }

        #region Fields & Properties
        SubTabView _subTabView;

        SubTabView SubTabView
        {
            get => _subTabView ?? (_subTabView = FindViewById<SubTabView>(Dorveza.Droid.Resource.Id.mpSubTab));
        }

        protected override int LayoutResource => Resource.Layout.fragment_service_info;
        #endregion

        #region BaseFragmentWithDynamicHeader implement
        #region Life cycle
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
            InitEvents();
        }

        /// <summary>
        /// The tab is selected again after data loads, so the requested tab stays selected.
        /// </summary>
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            SubTabView.SetCurrentItem(_selectedTabPosition);
        }
        #endregion

        #region MVVM Binding
        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.ServiceName)
                .WhenSourceChanges(()=> 
                {
                    HeaderView.ServiceName = ViewModel.ServiceName;
                })
                .AttachTo(_bindings);

            this.SetBinding(() => ViewModel.CompanyName)
                .WhenSourceChanges(() =>
                {
                    HeaderView.CompanyName = ViewModel.CompanyName;
                })
                .AttachTo(_bindings);
        }
        #endregion
        #endregion

        #region Private methods

        void InitEvents()
        {
            HeaderView.OnBackButtonClicked += (sender, e) => { ViewModel.GoBackCommand.Execute(null); };
            HeaderView.OnMessagesButtonClicked += (sender, e) => { ViewModel.CallMeBackCommand.Execute(null); };
            // The phone number is read when the button is tapped, so it is the view model's value
            // at that moment.
            HeaderView.OnCallButtonClicked += (sender, e) => { ViewModel.CallCommand.Execute(ViewModel.PhoneNumber); };
        }

        /// <summary>
        /// Tab order here defines the meaning of _selectedTabPosition. Both pages get the same
        /// ConciergeAndAssistance instance as their only constructor parameter.
        /// </summary>
        void InitControls()
        {
            List<SubTabItem> items = new List<SubTabItem>();
            items.Add(new SubTabItem()
            {
                Title = AppResources.ServiceDetails,
                ContentType = Screens.Content.ServicesInfoScreen,
                Parameters = new object[] { ViewModel.ConciergeAndAssistance }
            });
            items.Add(new SubTabItem()
            {
                Title = AppResources.Comments,
                ContentType = Screens.Content.ServicesCommentScreen,
                Parameters = new object[] { ViewModel.ConciergeAndAssistance }
            });
            var adapter = new SubTabViewAdapter(ChildFragmentManager) { Items = items };
            this.SubTabView.Style = SubTabView.HeaderStyle.NonFullWidth;
            // Set before the adapter is attached, and again in LoadData once data has arrived.
            this.SubTabView.SetCurrentItem(_selectedTabPosition);
            this.SubTabView.Adapter = adapter;
            HeaderView.IsAddNotificationBell = true;
            // Tapping a notification item leaves this screen instead of opening the item.
            HeaderView.OnNotificationItemClicked = () =>
            {
                Navigator.GoBack();
            };
        }
        #endregion
    }
}
