/*
 * Details screen for a policy that is deleted only after a yes/no confirmation. DeletePolicy shows
 * the dialog, and on yes runs the delete command built in InitCommands. That command asks the
 * lazily resolved PolicyManager to delete by the policy's id.
 */
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class PolicyDetailsViewModel : InsuranceItemDetailsViewModel
	{
		#region Commands

		private RelayCommand<Policy> _deletePolicyCommand;

		#endregion
		
		#region Managers

		private PolicyManager _policyManager;

		public PolicyManager PolicyManager => _policyManager ?? (_policyManager =
			ServiceLocator.Current.GetInstance<PolicyManager>());

		#endregion

		#region Methods

		protected override void InitCommands()
		{
			base.InitCommands();
            // _deletePolicyCommand stays null until this runs, so DeletePolicy needs InitCommands
            // to have been called first.
            _deletePolicyCommand = new RelayCommand<Policy>((policy) =>
            {
                PolicyManager.DeletePolicy(policy.PolicyId);
            });
        }

        public void DeletePolicy(Policy policy)
        {
            DialogService.ShowMessage(AppResources.PolicyDeleteConfirmation, string.Empty, AppResources.Yes,
                AppResources.No, isYes =>
                {
                    if (isYes)
                    {
                        // The completion callback is empty, so this view-model does nothing
                        // further once the delete finishes.
                        _deletePolicyCommand.ExecuteAsync(policy, this, () =>
                        {
                        });
                    }
                });
        }
		#endregion
	}
}
