/*
 * For one product category, shows a policy count, one benefit section per policy, and one count
 * row per product type. The category and its policies arrive through the constructor. OnLoadData
 * pushes those policies into the view model, and pull-to-refresh asks the view model to fetch the
 * category's policies from the server. Both paths set the refresh flag, so the binding on
 * ViewModel.Policies rebuilds both lists once and then clears the flag. Row views are cached in
 * lists and reused by index across rebuilds; a new view is created only when there are more rows
 * than cached views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Benefit;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProductCategoryStatisticFragment : BaseFragment<ProductCategoryStatisticViewModel>, ISubTabPage
    {
        private ProductCategory _productCategory;

        private IEnumerable<Policy> _policies;

        protected override int LayoutResource { get { return Resource.Layout.fragment_productcategory_statistic; } }

        /// <summary>
        /// Index i reuses cached view i, and a new view is appended to the list only when i equals
        /// the current count.
        /// </summary>
        private readonly List<BenefitCollectionSectionView> _benefitSectionViews = new List<BenefitCollectionSectionView>();
        private readonly List<ProductTypeStatisticView> _productTypeViews = new List<ProductTypeStatisticView>();

        /// <summary>
        /// Only a Policies change that happens while this flag is true updates the views; the
        /// binding clears it afterwards.
        /// </summary>
        bool _isNeedsRefreshData = true;

        private SwipeRefreshLayout _refreshLayout;

        protected SwipeRefreshLayout RefreshLayout
        {
            get
            {
                return _refreshLayout ?? (_refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout));
            }
        }

        private LinearLayout _containerLinearLayout;

        protected LinearLayout ContainerLinearLayout
        {
            get
            {
                return _containerLinearLayout ?? (_containerLinearLayout = FindViewById<LinearLayout>(Resource.Id.containerLinearLayout));
            }
        }

        private LinearLayout _productTypeLinearLayout;

        protected LinearLayout ProductTypeLinearLayout
        {
            get
            {
                return _productTypeLinearLayout ?? (_productTypeLinearLayout = FindViewById<LinearLayout>(Resource.Id.productTypeLinearLayout));
            }
        }

        private PoliciesCounterView _policiesCounterView;

        protected PoliciesCounterView PoliciesCounterView
        {
            get
            {
                return _policiesCounterView ?? (_policiesCounterView = FindViewById<PoliciesCounterView>(Resource.Id.policies_counter_view));
            }
        }

        public ProductCategoryStatisticFragment(ProductCategory productCategory, IEnumerable<Policy> policies)
        {
            IsCreatedAsANewInstance = true;
            _productCategory = productCategory;
            _policies = policies;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            PoliciesCounterView.Title = AppResources.Policies;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            RefreshLayout.Refresh += OnRefresh;
        }

        /// <summary>
        /// The flag is set before the server request so that the Policies it produces rebuild the
        /// views.
        /// </summary>
        void OnRefresh(object sender, EventArgs e)
        {
            SetNeedsRefreshData();
            ViewModel.GetPoliciesFromServer(_productCategory.Name, OnRequestPoliciesFailed);
        }

        protected void SetNeedsRefreshData()
        {
            _isNeedsRefreshData = true;
        }

        /// <summary>
        /// Only stops the spinner; the refresh flag stays set, so the next Policies change still
        /// rebuilds the views.
        /// </summary>
        void OnRequestPoliciesFailed(Exception exception)
        {
            RefreshLayout.Refreshing = false;
        }

        protected override void SetBindings()
        {
            _bindings.Add(this.SetBinding(() => ViewModel.Policies).WhenSourceChanges(() =>
            {
                // When Policies is null, the flag is still cleared, so a null result uses up the
                // pending refresh and leaves the current views unchanged.
                if (_isNeedsRefreshData)
                {
                    if (ViewModel.Policies != null)
                    {
                        UpdatePolicyData(ViewModel.Policies);
                        UpdateProductTypeData(ViewModel.Policies);
                    }
                    _isNeedsRefreshData = false;
                }
            }));
        }

        void UpdateProductTypeData(IEnumerable<Policy> policies)
        {
            // Every previously shown row is detached first, so that reused views can be added back
            // to the layout without a parent conflict.
            foreach (var view in _productTypeViews)
            {
                view.RemoveFromParent();
            }

            if (_productCategory != null && _productCategory.ProductTypes != null)
            {                
                // Every type key of the category is seeded with zero, so a type with no policies
                // still gets a row showing 0.
                Dictionary<string, int> expandableProductTypeDictionary = new Dictionary<string, int>();

                foreach (var item in _productCategory.ProductTypes)
                {
                    expandableProductTypeDictionary.Add(item.Key, 0);
                }

                if (policies != null)
                {
                    // For example, with category types A and B and policies of types A, A and C,
                    // the counts become A=2 and B=0.
                    foreach (var policy in policies)
                    {
                        if (!string.IsNullOrEmpty(policy.ProductType) && expandableProductTypeDictionary.ContainsKey(policy.ProductType))
                        {
                            // Types that are null, empty or not listed in the category's
                            // ProductTypes are skipped.
                            expandableProductTypeDictionary[policy.ProductType]++;
                        }
                    }
                }

                // 4 dp converted to pixels becomes the top and bottom padding of each newly
                // created row.
                int verticalMargin = (int)UnitConverter.ConvertDpToPx(ProductTypeLinearLayout.Context, 4);

                for (int i = 0; i < expandableProductTypeDictionary.Count(); i++)
                {
                    KeyValuePair<string, int> item = expandableProductTypeDictionary.ElementAt(i);
                    ProductTypeStatisticView view = null;

                    if (i == _productTypeViews.Count)
                    {
                        // Two shifts of the configured main color, -0.2 and 0.2, become the row's
                        // active and inactive colors, and the unshifted color at full alpha is
                        // used for the type text.
                        var colorResource = App.Instance.Configs.MainColor1;
                        view = new ProductTypeStatisticView(ProductTypeLinearLayout.Context)
                        {
                            ActiveColor = ColorUtils.ColorPalette(colorResource, -0.2f),
                            InactiveColor = ColorUtils.ColorPalette(colorResource, 0.2f),
                            ProductTypeTextColor = ColorUtils.FromHex(colorResource, 255),                         
                        };
                        view.SetPadding(0, verticalMargin, 0, verticalMargin);
                        _productTypeViews.Add(view);
                    }
                    else
                    {
                        view = _productTypeViews[i];
                    }

                    view.ProductType = _productCategory.ProductTypes[item.Key];
                    view.TotalCount = item.Value;

                    // A count above zero is drawn in the active color, and zero in the inactive
                    // color.
                    if (item.Value > 0)
                    {
                        view.TotalCountTextColor = view.ActiveColor;
                    }
                    else
                    {
                        view.TotalCountTextColor = view.InactiveColor;
                    }

                    ProductTypeLinearLayout.AddView(view);
                }
            }
        }

        void UpdatePolicyData(IEnumerable<Policy> policies)
        {
            foreach (var view in _benefitSectionViews)
            {
                view.RemoveFromParent();
            }

            if (policies != null)
            {
                // The counter shows the number of policies, which matches the number of sections
                // added below.
                PoliciesCounterView.Count = policies.Count();

                for (int i = 0; i < policies.Count(); i++)
                {
                    Policy policy = policies.ElementAt(i);

                    // Benefits are sorted by type, grouped by type, and ordered by CreatedAtUTC
                    // within each group. For example, B(t2), A(t3), A(t1) becomes A(t1), A(t3),
                    // B(t2).
                    IEnumerable<Benefit> benefits = policy.Benefits.
                                                    OrderBy(b => b.Type).
                                                    GroupBy(benefit => benefit.Type).
                                                    Select(g => g.OrderBy(b => b.CreatedAtUTC)).
                                                    SelectMany(benefit => benefit);
                    BenefitCollectionSectionView view = null;
                    if (i == _benefitSectionViews.Count)
                    {
                        view = new BenefitCollectionSectionView(ContainerLinearLayout.Context);
                        // The right button of a newly created section is wired to the view model's
                        // policy-detail navigation; reused sections keep that wiring.
                        view.OnRightButtonClick = ViewModel.NavigateToPolicyDetail;
                        _benefitSectionViews.Add(view);
                    }
                    else
                    {
                        view = _benefitSectionViews[i];
                    }

                    // Shows the category's display name for the type, falling back to the raw type
                    // when the category has no ProductTypes map or the type is missing from it.
                    view.ProductType = (_productCategory.ProductTypes != null && _productCategory.ProductTypes.TryGetValue(policy.ProductType, out var productTypeName) ? productTypeName : null) ?? policy.ProductType;
                    view.CompanyPolicyNumber = policy.CompanyPolicyNumber;
                    view.Benefits = benefits;
                    view.PolicyId = policy.PolicyId;
                    // A section is collapsible only if at least one of its benefits is not empty.
                    view.Collapsible = benefits != null && benefits.Count(benefit => !benefit.IsEmpty) > default(int);
                    ContainerLinearLayout.AddView(view);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The cached views and the category and policy references are released only on a
            // managed dispose.
            if (disposing)
            {
                _benefitSectionViews.Clear();
                _productTypeViews.Clear();
                _policies = null;
                _productCategory = null;
            }
            base.Dispose(disposing);
        }

        public void OnVisible()
        {
        }

        public void OnLoadData()
        {
            // The flag is set before the assignment, so the binding's reaction to the new Policies
            // rebuilds the views.
            SetNeedsRefreshData();
            ViewModel.Policies = _policies;
        }
    }
}
