/*
 * Shows the insurer comments screen for a single claim by handing that claim to the comments view
 * model.
 */
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ClaimCommentsFragment : InsurerCommentsFragment<ClaimCommentsViewModel>
    {
        public ClaimCommentsFragment(Claim claim)
        {
            ViewModel.Claim = claim;
        }
    }
}
