/*
 * Turns each category into a grid tile with its name and icon, whose tap asks a view model made
 * for that tile to open agent selection.
 */
using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.GridLayout;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// The insurance market categories as a grid; a tile leads to the agents who offer it.
    /// </summary>
    internal class IBuyProductCategoriesFragmentV3 : BuyPolicyProductCategoriesFragmentV3<IBuyProductCategoriesViewModel>
    {
        protected override IGridLayoutAdapter GetAdapter(IEnumerable<ProductCategory> productCategories)
        {
            // ToList builds the items, and their view models, once, so the adapter holds a fixed
            // list.
            var items = productCategories.Select(product =>
            {
                // Each tile gets its own view model holding that category, captured by the tile's
                // click handler.
                var viewModel = new IMProductCategoriesViewModel { ProductCategory = product };
                return new AsyncGridItem
                {
                    Title = product.Name,
                    IconUrl = product.IconURL,
                    OnClick = () => viewModel.NavigateToAgentSelectionScreenIfPossible(product)
                };
            }).ToList();

            // Handed to SetItems in the base class.
            return new AsyncGridLayoutAdapter { Items = items };
        }
    }
}
