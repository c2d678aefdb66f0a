/*
 * Opens one of six fixed external calculator pages, chosen by index, in the in-app header web
 * screen.
 */
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class MyCPFViewModel : BaseViewModel
	{
		/// <summary>
		/// The order matters: the index from the view maps directly onto these positions.
		/// </summary>
		readonly string[] Urls = new string[]
		{
			"https://www.cpf.gov.sg/eSvc/Web/Schemes/LifeEstimator/LifeEstimator",
			"https://www.cpf.gov.sg/eSvc/Web/Schemes/RetirementSumSchemePayoutCalculator/RetirementSumSchemePayoutCalculator",
			"https://www.cpf.gov.sg/eSvc/Web/Schemes/MinimumSumDAndVBonusCalculator/MinimumSumDAndVBonusCalculate",
			"https://www.cpf.gov.sg/eSvc/Web/Schemes/CpfWithdrawalCalculator/CpfWithdrawalCalculator",
			"https://www.cpf.gov.sg/eSvc/Web/Schemes/OAToSATransfer/OAToSATransfer",
			"https://www.cpf.gov.sg/eSvc/Web/Schemes/MedisaveCalculator/Step1"
		};

		/// <summary>
		/// The index must be 0 to 5; any other value throws IndexOutOfRangeException before
		/// navigation happens.
		/// </summary>
		public void NavigateToPCFWebScreen(int index)
		{
			Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Urls[index]);
		}
	}
}
