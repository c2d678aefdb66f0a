/*
 * Shows a header with a back button above a row of sub-tabs built from the view model's benefits
 * data. The tabs are a policies tab, a sum-assured tab, and then one tab for each product
 * category, holding that category's matching policies. LoadData marks the tabs as stale and asks
 * the view model to load. The binding on ViewModel.Data then rebuilds the tabs once, when non-null
 * data arrives, and clears the flag, so later Data changes leave the tabs as they are. The adapter
 * is created once and reused, and only its item list is replaced.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Models;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyBenefitsFragment : BaseFragmentWithDynamicHeader<CommonHeader, MyBenefitsViewModel>
    {
        SubTabViewAdapter _subTabViewAdapter;
        SubTabView _subTabView;

        /// <summary>
        /// Starts true so the first non-null Data seen by the binding builds the tabs.
        /// </summary>
        bool _isNeedsUpdateTabs = true;

        protected override int LayoutResource { get { return Resource.Layout.fragment_my_benefit; } }

        protected SubTabView SubTabView
        {
            get
            {
                return _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.subtabview));
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            HeaderView.AddBackButton(Navigator);
        }


        public void SetNeedsUpdateTabs()
        {
            _isNeedsUpdateTabs = true;
        }

        /// <summary>
        /// The flag is set before ViewModel.LoadData so that data arriving from this load triggers
        /// a rebuild.
        /// </summary>
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            SetNeedsUpdateTabs();
            ViewModel.LoadData();
        }

        protected override void SetBindings()
        {
            _bindings.Add(this.SetBinding(() => ViewModel.Data).WhenSourceChanges(() =>
            {
                if (ViewModel.Data != null && _isNeedsUpdateTabs)
                {
                    UpdateTabs(ViewModel.Data);
                    _isNeedsUpdateTabs = false;
                }
            }));
        }

        void UpdateTabs(MyBenefitsViewModel.Model data)
        {
            List<SubTabItem> subTabItems = new List<SubTabItem>
            {
                new SubTabItem { Title = AppResources.MyPolicies, ContentType = (int)ScreenKey.MyPolicies }
            };
            subTabItems.Add(new SubTabItem
            {
                Title = AppResources.SumAssured,
                ContentType = (int)ScreenKey.SumAssured,
                Parameters = new object[] { data.ProductCategories, data.Policies }
            });

            // Each category gets its own tab, titled with the category name after removing the
            // AppResources.Insurance text and trimming. For example, if that text were
            // "Insurance", then "Life Insurance" becomes "Life".
            foreach (ProductCategory productCategory in data.ProductCategories)
            {
                var policiesInTab = GetPoliciesByProductCategory(data.Policies, productCategory);
                subTabItems.Add(new SubTabItem
                {
                    Title = productCategory.Name.Replace(AppResources.Insurance, "").Trim(),
                    ContentType = (int)ScreenKey.ProductCategoryStatistic,
                    Parameters = new object[] { productCategory, policiesInTab }
                });
            }

            // Reusing the existing adapter means a rebuild only swaps its Items before the adapter
            // is reattached to the view.
            if (_subTabViewAdapter == null)
            {
                _subTabViewAdapter = new SubTabViewAdapter(ChildFragmentManager);
            }
            _subTabViewAdapter.Items = subTabItems;

            SubTabView.Adapter = _subTabViewAdapter;
        }

        /// <summary>
        /// A policy belongs to a category only when both its category name and its icon id match.
        /// Because Where is lazy, the filter runs each time the tab enumerates the result.
        /// </summary>
        IEnumerable<Policy> GetPoliciesByProductCategory(IEnumerable<Policy> policies, ProductCategory productCategory)
        {
            return policies.Where(arg => arg.ProductCategory == productCategory.Name && arg.ProductIconId == productCategory.IconId);
        }
    }
}
