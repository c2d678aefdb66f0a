/*
 * Fragment for the partners screen. It shows the membership header with a notification bell and a
 * full-width sub-tab strip whose tabs come from PartnersV2ViewModel.GetTabItems. The tab pages are
 * hosted through ChildFragmentManager, so they belong to this fragment rather than to the
 * activity's fragment manager. No data bindings are set.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens.Partners
{
    public class PartnersFragmentV2: BaseFragmentWithDynamicHeader<MembershipHeader, PartnersV2ViewModel>
    {
        private SubTabView _subTabView;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.FragmentPartnersV2;
            }
        }

        /// <summary>
        /// Looked up lazily and cached once found; a null result is not cached, so a later read
        /// looks it up again.
        /// </summary>
        private SubTabView SubTabView
        {
            get
            {
                return _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.subTabView));
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            HeaderView.IsAddNotificationBell = true;

            // The adapter receives the child fragment manager so that tab pages are nested under
            // this fragment and go away with it.
            var subTabViewAdapter = new PartnersFragmentV2SubTabViewAdapter(ChildFragmentManager)
            {
                Items = ViewModel.GetTabItems()
            };


            SubTabView.Style = SubTabView.HeaderStyle.FullWidth;
            SubTabView.Adapter = subTabViewAdapter;
        }

        protected override void SetBindings()
        {    
        }

        private class PartnersFragmentV2SubTabViewAdapter : SubTabViewAdapter
        {
            public PartnersFragmentV2SubTabViewAdapter(FragmentManager fm)
            : base(fm)
            {
            }

            /// <summary>
            /// Only forwards to the base class, so selecting a tab adds no extra behaviour here.
            /// </summary>
            public override void ItemSelected(SubTabView tabView, int position)
            {
                base.ItemSelected(tabView, position);
            }
        }
    }
}
