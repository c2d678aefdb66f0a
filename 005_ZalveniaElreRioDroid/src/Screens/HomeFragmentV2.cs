/*
 * Shows the home screen as a row of sub-tabs. The tab items come from the view model and are
 * handed to a SubTabViewAdapter that uses the child fragment manager. The header is set to show a
 * notification bell.
 */
using Android.OS;
using Android.Views;

using Dorveza.Core.Helpers;

using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.ViewModels;

using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using Dorveza.Core.Models;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class HomeFragmentV2 : BaseFragmentWithDynamicHeader<MembershipHeader, HomeV2ViewModel>
    {      
        #region Overridden properties

        protected override int LayoutResource => Resource.Layout.fragment_home;

        #endregion

        #region Properties


        private SubTabView _subTabView;

        /// <summary>
        /// Finds the tab view on first access and caches it.
        /// </summary>
        private SubTabView SubTabView => _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.subTabView));


        #endregion

        #region Lifecycle

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);


            var items = ViewModel.GetTabItems();
            // With a null or empty list, the tab view gets no adapter, style or swipe setting.
            if(items != null && items.Count>0)
            {
                var adapter = new SubTabViewAdapter(ChildFragmentManager)
                {
                    Items = items
                };

                SubTabView.Style = SubTabView.HeaderStyle.FullWidth;
                SubTabView.Adapter = adapter;
                // Swiping between pages is turned off.
                SubTabView.SetSwipeable(false);
            }


            // This runs whether or not any tabs were set up.
            HeaderView.IsAddNotificationBell = true;

        }

        #endregion

        #region Overridden methods
        protected override void SetBindings()
        {
     
        }

        #endregion
    }
}
