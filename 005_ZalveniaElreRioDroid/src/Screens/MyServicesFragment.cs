using Android.Support.V7.App;
using Android.Views;

using Dorveza.Core.Models;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Headers;
using System;
using System.Collections.Generic;
using static Zalvenia.ElreRio.Droid.Views.SubTabView;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Hosts the concierge services and assistance tabs, both backed by the same content type and
    /// told apart by a parameter.
    /// </summary>
    [BackStackIgnore]
    public class MyServicesFragment : BaseFragmentWithDynamicHeader<MyServicesHeader, MyServicesViewModel>
    {
        private int _selectedTabPosition = 0;
        /// <summary>
        /// The tab index is applied only on the first view creation.
        /// </summary>
        public MyServicesFragment(int tab)
        {
            _selectedTabPosition = tab;
        }
        public MyServicesFragment()
        {

        }
        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.fmt_my_services;
            }
        }

        SubTabView SubTabView => _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.fmt_my_services_tabs_subtab));

        private bool _isFirstLoad = true;
        private SubTabView _subTabView;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Tabs and adapter are built only once, so re-creating the view keeps the same adapter
            // and child fragments.
            if (_isFirstLoad)
            {
                _isFirstLoad = false;
                var items = new List<SubTabItem>()
                {
                    new SubTabItem()
                    {
                        Title = AppResources.ConciergeServices,
                        ContentType = FragmentNavigationType.ConciergeServices,
                        Parameters = new object[] { MyServicesType.Services }
                    },
                    new SubTabItem()
                    {
                        Title = AppResources.Assistance,
                        ContentType = FragmentNavigationType.ConciergeServices,
                        Parameters = new object[] { MyServicesType.Assistance }
                    },
                };
                var collection = new MyServicesSubTabViewAdapter(ChildFragmentManager) { Items = items };

                SubTabView.Style = HeaderStyle.FullWidth;
                // The current item is set before the adapter is assigned.
                SubTabView.SetCurrentItem(_selectedTabPosition);
                SubTabView.Adapter = collection;
            }
            // Runs on every view creation, so each re-creation adds one more handler to
            // HeaderView.
            HeaderView.OnCallButtonClicked += (object sender, EventArgs e) => { ViewModel.CallCommand.Execute("911"); };
        }

        protected override void SetBindings()
        {
            // When the shared list changes, every tab reloads its data.
            this.SetBinding(() => ViewModel.ConciergeAndAssistances).WhenSourceChanges(() =>
            {
                if (ViewModel.ConciergeAndAssistances != null && SubTabView.Adapter != null)
                {
                    for (int i = 0; i < SubTabView.Adapter.Count; i++)
                    {
                        SubTabView.Adapter.LoadItemData(i);
                    }
                }
            }).AttachTo(_bindings);
        }
        protected override void LoadData(object arg)
        {
            ViewModel.GetConciergeAssistanceCommand.Execute(null);
        }
    }
}
