/*
 * Buy-product screen that swaps in the IM adapter, so the loaded categories must be
 * IMProductCategory items. The optional agents list goes straight to the view model.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class IBuyProductCategoriesFragment : BuyPolicyProductCategoriesFragment<IBuyProductCategoriesViewModel>
    {
        public IBuyProductCategoriesFragment()
        {

        }

        public IBuyProductCategoriesFragment(IEnumerable<Agent> agents)
        {
            ViewModel.Agents = agents;
        }

        protected override RecyclerView.Adapter GetAdapter()
        {
            return new IMProductCategoriesAdapter(ViewModel.Navigator);
        }

        /// <summary>
        /// The cast needs the sequence object itself to be an IEnumerable&lt;IMProductCategory&gt;,
        /// such as a List&lt;IMProductCategory&gt;. A List&lt;ProductCategory&gt; throws
        /// InvalidCastException even if every element is an IMProductCategory.
        /// </summary>
        protected override void SetAdapterData(IEnumerable<ProductCategory> productCategories)
        {
            (Adapter as IMProductCategoriesAdapter).Items = (IEnumerable<IMProductCategory>)productCategories;
        }
    }
}
