/*
 * Shows the insurer comments screen for a single renewal by handing that renewal to the comments
 * view model before display.
 */
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class RenewalCommentsFragment : InsurerCommentsFragment<RenewalCommentsViewModel>
    {
        public RenewalCommentsFragment(Renewal renewal)
        {
            ViewModel.Renewal = renewal;
        }
    }
}
