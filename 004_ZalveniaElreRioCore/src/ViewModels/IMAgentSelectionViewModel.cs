/*
 * Handles the step after an agent is picked. An empty agent id gets an error dialog. Otherwise it
 * asks InsuranceMarketManager for a token for that agent and the selected category's product, then
 * opens the insurance market screen. SelectedProductCategory must be set before
 * GoToInsuranceMarket is called, since both the command and the navigation callback read it.
 */
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.ViewModels;
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class IMAgentSelectionViewModel : BaseViewModel
	{
		RelayCommand<string, string> _goToInsuranceMarket;

		InsuranceMarketManager _insuranceMarketManager;
		public InsuranceMarketManager InsuranceMarketManager => _insuranceMarketManager ??= ServiceLocator.Current.GetInstance<InsuranceMarketManager>();

		public IMProductCategory SelectedProductCategory { get; set; }

		public void GoToInsuranceMarket(string agentId)
		{
			if (string.IsNullOrEmpty(agentId))
			{
				DialogService.ShowMessage(AppResources.PleaseChooseAnAgentToContinue, AppResources.Error);
				return;
			}
			_goToInsuranceMarket.ExecuteAsync(agentId, this, (imToken) =>
			{
				// The screen reads these arguments by position: token, then category URL, then
				// agent id.
				Navigator.NavigateTo((int)ScreenKey.InsuranceMarket, new object[]{ imToken, SelectedProductCategory.IMUrl, agentId });
			});
		}

		protected override void InitCommands()
		{
			base.InitCommands();
			_goToInsuranceMarket = new RelayCommand<string, string>((agentId) =>
			{
				return InsuranceMarketManager.GetInsuranceMarketToken(agentId, SelectedProductCategory.ProductId);
			});
		}
	}
}
