/*
 * Create-claim screen built on the shared claim form. The policy passed to its constructor goes
 * into the view model, the header is titled after the base setup, and the policy's company number
 * is shown once data loads.
 */
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ClaimCreateFragment : ClaimBaseFragment<ClaimCreateViewModel>
    {
        public ClaimCreateFragment()
        {
        }

        public ClaimCreateFragment(Policy policy)
        {
            ViewModel.Policy = policy;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.Title = AppResources.LabelRaiseClaim;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);

            // The parameterless constructor leaves Policy unset, so the number row stays empty
            // unless a policy was passed in.
            if (ViewModel.Policy != null)
            {
                CompanyPolicyNumberDetailItemView.SetItem(ViewModel.Policy.CompanyPolicyNumber);
            }
        }
    }
}
