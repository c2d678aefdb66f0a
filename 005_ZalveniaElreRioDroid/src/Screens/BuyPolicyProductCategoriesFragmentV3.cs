using System.Collections.Generic;
using Android.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.GridLayout;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Grid version of the product-category list, shown inside a container that has the header.
    /// Subclasses turn the categories into grid cells.
    /// </summary>
    internal abstract class BuyPolicyProductCategoriesFragmentV3<TViewModel> : BaseGridLayoutFragment<CommonHeader, TViewModel>
        where TViewModel : BuyPolicyProductCategoriesViewModel
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.Visibility = ViewStates.Gone;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            ViewModel.LoadProductCategories();
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.ProductCategories).WhenSourceChanges(() =>
            {
                if (ViewModel.ProductCategories != null)
                {
                    SetItems(GetAdapter(ViewModel.ProductCategories));
                }
            }).AttachTo(_bindings);
        }

        protected abstract IGridLayoutAdapter GetAdapter(IEnumerable<ProductCategory> productCategories);
    }
}
