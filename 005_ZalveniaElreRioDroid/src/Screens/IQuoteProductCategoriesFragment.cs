/*
 * Quote product-category screen using all base behaviour with its view model.
 */
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class IQuoteProductCategoriesFragment : BuyPolicyProductCategoriesFragment<IQuoteProductCategoriesViewModel>
    {
    }
}
