/*
 * Submits an edited policy record and then returns. InitCommands creates both commands, so it must
 * have run before UpdatePolicy or NavigateBack is called. UpdatePolicy runs the update
 * asynchronously, and on success shows a confirmation whose OK goes back.
 */
using System;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class PolicyEditViewModel: BaseViewModel
	{
		private RelayCommand<PolicyEditationRecord> _updatePolicyCommand;

		private RelayCommand _navigateBackCommand;

		#region Manager
		private PolicyManager _policyManager;

		private PolicyManager PolicyManager
			=> _policyManager ?? (_policyManager = ServiceLocator.Current.GetInstance<PolicyManager>());
		#endregion

		protected override void InitCommands()
		{
			base.InitCommands();

			// Update policy
			_updatePolicyCommand = new RelayCommand<PolicyEditationRecord>((
				(obj) =>
				{
					// A null record, or one with a null or empty PolicyId, throws before
					// PolicyManager.UpdatePolicy is reached.
					if(obj == null || string.IsNullOrEmpty(obj.PolicyId))
					{
						throw new Exception();
					}

					PolicyManager.UpdatePolicy(obj);
				}));

            _navigateBackCommand = new RelayCommand(() => Navigator.GoBack());

		}

		public void UpdatePolicy(PolicyEditationRecord record)
		{
			_updatePolicyCommand.ExecuteAsync(record, this,OnUpdatePolicySuccess);
		}

		private void OnUpdatePolicySuccess()
		{
			DialogService.ShowMessage(AppResources.RemarkPolicySuccessfully, AppResources.RemarkPolicy, AppResources.ButtonOK, () => { NavigateBack(); });
		}
            

		public void NavigateBack()
		{
			// Runs synchronously, unlike the update command.
			_navigateBackCommand.Execute(null);
		}
	}
}
