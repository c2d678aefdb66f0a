/*
 * Builds the tiles for the add-policy category grid: each product category becomes an async grid
 * tile that, when tapped, opens the AddPolicy screen for that category.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Views;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.GridLayout;
using Zalvenia.ElreRio.Droid.Views.Headers;

namespace Zalvenia.ElreRio.Droid.Screens.AddPolicy
{
     /// <summary>
     /// Only GetAdapter is overridden; everything else comes from
     /// BuyPolicyProductCategoriesFragmentV3.
     /// </summary>
     class AddPolicyProductCategoriesFragment : BuyPolicyProductCategoriesFragmentV3<IQuoteProductCategoriesViewModel>
    {
        protected override IGridLayoutAdapter GetAdapter(IEnumerable<ProductCategory> productCategories)
        {
            // Each category is wrapped in an IMProductCategoriesViewModel and then mapped to a
            // tile with its name and icon URL. The click lambda captures that category and passes
            // it to NavigateTo with the AddPolicy key and false. Select is deferred, so no tiles
            // exist until Items is enumerated, and each enumeration builds new tile objects.
            var gridItems = productCategories.Select(product => new IMProductCategoriesViewModel { ProductCategory = product}).Select(o => new AsyncGridItem
            {
                Title = o.ProductCategory.Name,
                IconUrl = o.ProductCategory.IconURL,
                OnClick = () => ViewModel.Navigator.NavigateTo((int)ScreenKey.AddPolicy, o.ProductCategory, false),
            });

            return new AsyncGridLayoutAdapter { Items = gridItems };
        }
    }
}
