/*
 * Comments fragment for a quote. The constructor hands the quote to the view model, and all other
 * behaviour comes from InsurerCommentsFragment.
 */
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    using Zalvenia.ElreRio.Core.Models;

    public class QuoteCommentsFragment : InsurerCommentsFragment<QuoteCommentsViewModel>
    {
        public QuoteCommentsFragment(Quote quote)
        {
            ViewModel.Quote = quote;
        }
    }
}
