/*
 * Shows product categories in a recycler list for the buy-policy flow, and subclasses choose the
 * adapter and how items reach it. LoadData raises a flag and asks the view model to load. The
 * ProductCategories binding acts only while that flag is set: it toggles the empty-state label,
 * creates the adapter once through GetAdapter, hands over the items through SetAdapterData and
 * then calls ApplyData. GetAdapter and SetAdapterData go together, because the default
 * SetAdapterData casts to the adapter type that the default GetAdapter builds.
 */
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using System.Linq;
using GalaSoft.MvvmLight.Helpers;
using Android.Support.V7.Widget;
using System.Collections.Generic;
using Dorveza.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public abstract class BuyPolicyProductCategoriesFragment<TViewModel> : Views.BaseRecyclerFragment<TViewModel>
        where TViewModel : BuyPolicyProductCategoriesViewModel
    {
        /// <summary>
        /// Set just before a load is requested and cleared on the first ProductCategories
        /// notification after it, so notifications that don't follow a load are ignored.
        /// </summary>
        private bool _isNeedsUpdateProductCategories;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            LabelNoData.Text = AppResources.NoAvailableProductCategories;
            // With pull-to-refresh off, a load starts only from LoadData.
            SwipeRefreshLayout.Enabled = false;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            LoadProductCategories();
        }

        private void LoadProductCategories()
        {
            _isNeedsUpdateProductCategories = true;
            ViewModel.LoadProductCategories();
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.ProductCategories, () =>
            {
                if (_isNeedsUpdateProductCategories)
                {
                    // Null and empty both show the label. For example, an empty sequence gives
                    // Count() 0, so the label is Visible, and the adapter still receives the empty
                    // sequence below.
                    LabelNoData.Visibility = ViewModel.ProductCategories != null && ViewModel.ProductCategories.Count() > 0 ? ViewStates.Gone : ViewStates.Visible;
                    _isNeedsUpdateProductCategories = false;

                    // The adapter is built on the first handled change and reused after that, so
                    // later loads only replace its items.
                    if (Adapter == null)
                    {
                        Adapter = GetAdapter();
                    }

                    SetAdapterData(ViewModel.ProductCategories);
                    ApplyData();
                }
            })
            .AttachTo(_bindings);
        }

        protected virtual void SetAdapterData(IEnumerable<ProductCategory> productCategories)
        {
            (Adapter as ProductCategoriesAdapter).Items = productCategories;
        }

        protected virtual RecyclerView.Adapter GetAdapter()
        {
            return new ProductCategoriesAdapter(Navigator);
        }
    }
}
