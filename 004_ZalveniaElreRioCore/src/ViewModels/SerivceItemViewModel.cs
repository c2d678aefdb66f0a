/*
 * Backs one concierge and assistance item in a list and opens its detail screen. Tapping fetches
 * the full details from ConciergeAssistanceManager using the item's id. The detail form is opened
 * only when a non-null result comes back. InitCommands must build the fetch command before
 * NavigateToDetailsCommand runs.
 */
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Resources;
using Claim = Zalvenia.ElreRio.Core.Models.Claim;
using Renewal = Zalvenia.ElreRio.Core.Models.Renewal;
using Policy = Zalvenia.ElreRio.Core.Models.Policy;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class SerivceItemViewModel : BaseViewModel
    {
        #region fileds

        private RelayCommand _navigateToDetailsCommand;
        private RelayCommandEx<ConciergeAndAssistance> _getConciergeAssistanceDetailCommand;
        private ConciergeAssistanceManager _ConciergeAssistanceManager;
        private ConciergeAndAssistance _conciergeAssistance;

        #endregion

        #region properities

        public ConciergeAndAssistance ConciergeAndAssistance
        {
            get { return _conciergeAssistance; }
            // Plain setter with no change notification, so bindings do not update when the item is
            // replaced.
            set { _conciergeAssistance = value; }
        }
        public ConciergeAssistanceManager ConciergeAssistanceManager
        {
            get { return _ConciergeAssistanceManager ?? (_ConciergeAssistanceManager = ServiceLocator.Current.GetInstance<ConciergeAssistanceManager>()); }
        }

        #endregion
        #region commands

        public RelayCommand NavigateToDetailsCommand
        {
            get
            {
                return _navigateToDetailsCommand ?? (_navigateToDetailsCommand = new RelayCommand(
                    () =>
                    {
                        _getConciergeAssistanceDetailCommand.ExecuteAsync(this, (conciergeAssistance) =>
                        {
                            // A null result leaves the user on the current screen without any
                            // message.
                            if (conciergeAssistance != null)
                                Navigator.NavigateTo((int)ScreenKey.ServiceDetailsForm, conciergeAssistance);
                        });
                    }));
            }
        }
        #endregion

        #region methods

        protected override void InitCommands()
        {
            _getConciergeAssistanceDetailCommand = new RelayCommandEx<ConciergeAndAssistance>(() =>
            {
                // The null-conditional passes a null id to the manager when no item is set, rather
                // than throwing here.
                return ConciergeAssistanceManager.GetConciergeAssistanceDetails(ConciergeAndAssistance?.ConciergeAndAssistanceId);
            });
        }
        #endregion
    }
}
