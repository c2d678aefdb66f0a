/*
 * Holds a fixed set of calculator page addresses as public readonly strings and one method that
 * opens whichever address a caller passes in the external-header web screen. A view reads one of
 * the URL fields and hands it to NavigateToPCFWebScreen, which forwards it to the inherited
 * navigator with a false flag.
 */
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Resources;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyCPFViewModelV2 : BaseViewModel
    {
        /// <summary>
        /// The URL fields are set when the instance is created and cannot be reassigned, so every
        /// caller sees the same addresses for the life of the view model.
        /// </summary>
        public readonly string LifeEstimatorUrl =
            "https://www.cpf.gov.sg/eSvc/Web/Schemes/LifeEstimator/LifeEstimator";

        public readonly string RetirementUrl =
            "https://www.cpf.gov.sg/eSvc/Web/Schemes/RetirementSumSchemePayoutCalculator/RetirementSumSchemePayoutCalculator";

        public readonly string DAndVBonusUrl =
            "https://www.cpf.gov.sg/eSvc/Web/Schemes/MinimumSumDAndVBonusCalculator/MinimumSumDAndVBonusCalculate";

        public readonly string WithdrawalUrl =
            "https://www.cpf.gov.sg/eSvc/Web/Schemes/CpfWithdrawalCalculator/CpfWithdrawalCalculator";

        public readonly string OaToSaUrl =
            "https://www.cpf.gov.sg/eSvc/Web/Schemes/OAToSATransfer/OAToSATransfer";

        public readonly string MedisaveUrl =
            "https://www.cpf.gov.sg/eSvc/Web/Schemes/MedisaveCalculator/Step1";

        /// <summary>
        /// The url is forwarded as given, with no check, so a null or empty string reaches the
        /// navigator unchanged.
        /// </summary>
        public void NavigateToPCFWebScreen(string url)
        {
            Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, url, false);
        }
    }
}
