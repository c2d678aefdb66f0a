/*
 * Routes a tap on one of four future-need categories. Each key maps to its own detail screen,
 * which opens with the whole FutureNeeds object as its parameter when that category already has
 * data. Otherwise a Yes/Later dialog offers to open the KYC website held in AppData.
 */
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class KYCFinancialsViewModel : BaseViewModel
    {
        #region Private Fields

        private RelayCommand<string> _navigateToKYCMyNeedsCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Must be set before NavigateToKYCMyNeedsScreen runs, since every branch of the command
        /// reads one of its members.
        /// </summary>
        public FutureNeeds FutureNeeds { get; set; }

        /// <summary>
        /// These keys are the only values the command acts on, and matching is exact and
        /// case-sensitive.
        /// </summary>
        public const string MySavings = "MySavings";
        public const string MyRetirement = "MyRetirement";
        public const string MyIncomeProtection = "MyIncomeProtection";
        public const string MyBigInvestmentPlan = "MyBigInvestmentPlan";

        #endregion

        #region Public Methods

        protected override void InitCommands()
        {
            base.InitCommands();

            _navigateToKYCMyNeedsCommand = new RelayCommand<string>((key) =>
            {
                // A key outside the four constants matches no case, so nothing happens.
                switch (key)
                {
                    case MySavings:
                        if (FutureNeeds.Savings != null)
                        {
                            // The whole FutureNeeds is passed, so the target screen receives every
                            // category, not only savings.
                            NavigateToMyNeedsScreen(ScreenKey.KYCMySavings, FutureNeeds);
                        }
                        else
                        {
                            ShowKYCWebsiteConfirmation();
                        }
                        break;
                    case MyRetirement:
                        if (FutureNeeds.Retirement != null)
                        {
                            NavigateToMyNeedsScreen(ScreenKey.KYCMyRetirement, FutureNeeds);
                        }
                        else
                        {
                            ShowKYCWebsiteConfirmation();
                        }
                        break;
                    case MyIncomeProtection:
                        if (FutureNeeds.IncomeProtection != null)
                        {
                            NavigateToMyNeedsScreen(ScreenKey.KYCMyIncomeProtection, FutureNeeds);
                        }
                        else
                        {
                            ShowKYCWebsiteConfirmation();
                        }
                        break;
                    case MyBigInvestmentPlan:
                        if (FutureNeeds.BigInvestmentPlan != null)
                        {
                            NavigateToMyNeedsScreen(ScreenKey.KYCMyBigInvestment, FutureNeeds);
                        }
                        else
                        {
                            ShowKYCWebsiteConfirmation();
                        }
                        break;
                }
            });
        }

        private void ShowKYCWebsiteConfirmation()
        {
            // The title is empty, and the callback gets true only for the Yes button, so Later
            // just closes the dialog.
            DialogService.ShowMessage(AppResources.KYCWebsiteNavigateConfirmation, "", AppResources.Yes,
                AppResources.Later, (isYes) =>
                {
                    if (isYes)
                    {
                        NavigateToKYCWebsite();
                    }
                });
        }

        private void NavigateToKYCWebsite()
        {
            // The URL is read at call time, so a change to AppData.Instance.KYCUrl after
            // construction is picked up.
            Navigator.NavigateExternal(AppData.Instance.KYCUrl);
        }

        private void NavigateToMyNeedsScreen(ScreenKey key, object param)
        {
            Navigator.NavigateTo((int)key, param);
        }

        public void NavigateToKYCMyNeedsScreen(string key)
        {
            // Needs InitCommands to have run first so the command field is set.
            _navigateToKYCMyNeedsCommand.Execute(key);
        }

        #endregion
    }
}
