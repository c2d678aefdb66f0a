using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Models;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Sub-tabs for quoting and listing quotes, with a buy tab added first when quick-buy agents
    /// exist.
    /// </summary>
    public class BuyPolicyFragment : BaseFragmentWithDynamicHeader<CommonHeader, BuyPolicyViewModel>
    {
        private SubTabView _subTabView;

        protected override int LayoutResource => Resource.Layout.fragment_buy_policy;

        #region Properties

        private SubTabView SubTabView
        {
            get { return _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.sub_tab_view)); }
        }

        #endregion

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            // Tabs are built only when the agents callback runs, so the tab view has no adapter
            // before that.
            ViewModel.GetQuickBuyAgents(quickBuyAgents =>
            {
                UpdateTabs(quickBuyAgents);
            });
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
        }

        protected override void SetBindings()
        {
        }

        private void UpdateTabs(IEnumerable<Agent> quickBuyAgents)
        {
            var items = new List<SubTabItem>
            {
                new SubTabItem
                {
                    Title = AppResources.IQuote,
                    ContentType = (int)ContentType.CreateQuote
                },
                new SubTabItem
                {
                    Title = AppResources.MyQuotes,
                    ContentType = (int)ContentType.MyQuotes
                }
            };
            
            // Null or empty agents leave only the quote tabs.
            if (quickBuyAgents != null && quickBuyAgents.Count() > 0)
            {
                // Inserted at index 0 so buying is the first tab; the agents are handed to that
                // tab as its parameter.
                items.Insert(0, new SubTabItem
                {
                    Title = AppResources.IBuy,
                    ContentType = (int)ContentType.Buy,
                    Parameters = new object[]
                    {
                        quickBuyAgents
                    }
                });
            }

            // A new adapter replaces the old tabs each time data loads.
            SubTabView.Adapter = new SubTabViewAdapter(ChildFragmentManager)
            {
                Items = items
            };
        }
    }
}
