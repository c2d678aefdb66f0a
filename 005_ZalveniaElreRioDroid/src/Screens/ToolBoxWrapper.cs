/*
 * Hosts the toolbox screen under a membership header and has no bindings of its own. The sub-tab
 * view is looked up once on first use and then cached. A nested sub-tab adapter reports each
 * selected tab item through a callback. OnSubtabItemSelected passes the item's Feature to the view
 * model's tracking, then clears it.
 */
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Views;
using Dorveza.Core.Models;
using Microsoft.AppCenter.Analytics;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class ToolboxWrapper: BaseFragmentWithDynamicHeader<MembershipHeader, ToolBoxViewModel>
    {
        protected override int LayoutResource => Resource.Layout.tolbox_wrapper_layout;

        protected override void SetBindings()
        {
        }

        SubTabView _subTabView;
        /// <summary>
        /// Lazily finds the sub-tab view and caches it after the first access.
        /// </summary>
        SubTabView SubTabView => _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.toolboxWrapperSubTab));

        /// <summary>
        /// Skips null items and items without a feature. Clearing Feature afterwards means each
        /// item is tracked once until something sets its Feature again.
        /// </summary>
        private void OnSubtabItemSelected(SubTabItem item)
        {
            if (item == null || string.IsNullOrEmpty(item.Feature)) return;
            ViewModel.TrackByFeature(item.Feature);
            item.Feature = string.Empty;
        }

        private class ToolboxWrapperSubTabViewAdapter: SubTabViewAdapter
        {
            public Action<SubTabItem> OnSubtabItemSelected;
            public ToolboxWrapperSubTabViewAdapter(FragmentManager fm) : base(fm)
            {
            }
            public override void ItemSelected(SubTabView tabView, int position)
            {
                base.ItemSelected(tabView, position);

                // The base selection runs first. ElementAtOrDefault gives null for an out-of-range
                // position, and the handler above then ignores it.
                OnSubtabItemSelected?.Invoke(Items.ElementAtOrDefault(position));
            }
        }
    }
}
