/*
 * Turns product categories into grid items that load their icons from URLs and open the matching
 * product when tapped, reusing the grid screen of its base class.
 */
using Zalvenia.ElreRio.Core.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Screens
{
    internal class IQuoteProductCategoriesFragmentV3: BuyPolicyProductCategoriesFragmentV3<IQuoteProductCategoriesViewModel>
    {
        protected override Views.GridLayout.IGridLayoutAdapter GetAdapter(IEnumerable<ProductCategory> productCategories)
        {
            // Select is deferred, so the grid items and their view models are created again on
            // each enumeration of Items.
            var items = productCategories.Select(product =>
            {
                // Each item gets its own view model holding its category, and the click closure
                // captures it so that tapping navigates to that product.
                var viewModel = new IMProductCategoriesViewModel { ProductCategory = product };

                return new Views.GridLayout.AsyncGridItem
                {
                    Title = product.Name,
                    IconUrl = product.IconURL,
                    OnClick = () => viewModel.NavigateToProductCommand.Execute(null)
                };
            });

            return new Views.GridLayout.AsyncGridLayoutAdapter { Items = items };
        }
    }
}
