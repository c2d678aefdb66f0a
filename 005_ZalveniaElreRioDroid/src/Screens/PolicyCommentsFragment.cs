using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Comments screen for one policy; the policy is handed to the view model before the screen
    /// loads.
    /// </summary>
    public class PolicyCommentsFragment : InsurerCommentsFragment<PolicyCommentsViewModel>
    {
        public PolicyCommentsFragment(Policy policy)
        {
            ViewModel.Policy = policy;
        }
    }
}
