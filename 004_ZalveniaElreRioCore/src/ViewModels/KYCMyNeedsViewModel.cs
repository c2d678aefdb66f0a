/*
 * Shared base for the future-needs questionnaire screens. It holds the FutureNeeds object and lets
 * subclasses react when it is replaced. It saves an updated object through a FutureNeedsManager
 * resolved from the service locator, then confirms and navigates back. It also offers helpers that
 * fill resource templates for currency, years, ages, percent, centimetre and kilogram values.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Resources;
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Helpers;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public abstract class KYCMyNeedsViewModel : BaseViewModel
    {
        private RelayCommand<FutureNeeds> _saveFutureNeedsCommand;

        private FutureNeeds _futureNeeds;
        private FutureNeedsManager _futureNeedsManager;

        public FutureNeeds FutureNeeds
        {
            get => _futureNeeds;

            // Assignment only forwards to OnFutureNeedsUpdated, and the field changes only when
            // the base implementation runs, so an override must call it. No change notification is
            // raised here.
            set => OnFutureNeedsUpdated(value);
        }

        /// <summary>
        /// Resolved from the service locator on first use, then cached.
        /// </summary>
        private FutureNeedsManager FutureNeedsManager => _futureNeedsManager ?? (_futureNeedsManager = ServiceLocator.Current.GetInstance<FutureNeedsManager>());

        protected virtual void OnFutureNeedsUpdated(FutureNeeds futureNeeds)
        {
            _futureNeeds = futureNeeds;
        }

        /// <summary>
        /// SaveFutureNeeds depends on this having run, because it executes the command created
        /// here.
        /// </summary>
        protected override void InitCommands()
        {
            base.InitCommands();

            _saveFutureNeedsCommand = new RelayCommand<FutureNeeds>(futureNeeds =>
            {
                FutureNeedsManager.UpdateFutureNeeds(futureNeeds);
            });
        }

        protected void SaveFutureNeeds(FutureNeeds futureNeeds)
        {
            // The action handed to ExecuteAsync shows a confirmation message, and the OK button's
            // action calls Navigator.GoBack.
            _saveFutureNeedsCommand.ExecuteAsync(futureNeeds, this, () =>
            {
                DialogService.ShowMessage("Your update has been saved", "", AppResources.ButtonOK, () =>
                {
                    Navigator.GoBack();
                });
            });
        }

        //Helpers
        protected string GetCurrencyFormattedText(double value)
        {
            return string.Format(AppResources.PremiumFormat, NumberUtils.GetLocalizedNumber(value));
        }

        protected string GetYearFormattedText(long value)
        {
            return string.Format(AppResources.YearsTemplate, value);
        }

        protected string GetPercentFormattedText(double percent)
        {
            return string.Format(AppResources.PercentTemplate, percent);
        }

        protected string GetYearOldFormattedText(long value)
        {
            return string.Format(AppResources.YearsOldTemplate, value);
        }

        protected string GetCentimetFormattedText(double value)
        {
            return string.Format(AppResources.CmTemplate, value);
        }

        protected string GetKilogramFormattedText(double value)
        {
            return string.Format(AppResources.KilogramTemplate, value);
        }
    }
}
