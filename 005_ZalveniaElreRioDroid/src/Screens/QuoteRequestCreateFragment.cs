/*
 * Create-mode quote request screen: given a ProductCategory, it shows the category name in the
 * header, stores the category on the view model and loads data for its product id.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class QuoteRequestCreateFragment : QuoteRequestBaseFragment<QuoteRequestCreateViewModel, List<QA>>
    {
        protected override void LoadData(object arg)
        {
            // A null argument leaves the header and view model unchanged.
            if (arg != null)
            {
                var category = arg as ProductCategory;
                HeaderView.ProductName = category.Name;
                ViewModel.ProductCategory = category;
                ViewModel.GetData(category.ProductId);

            }
        }
    }
}
