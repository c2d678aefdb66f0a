/*
 * Shows the details of one concierge and assistance service: its name, provider, phone number and
 * icon, plus call, call-back and back actions. Assigning ConciergeAndAssistance copies its fields
 * into bindable properties through SetData. The call-back request goes through a command that
 * InitCommands creates, and it uses the assigned item's id. The string fields start empty rather
 * than null, so bindings show blank text before any item is set.
 */
using System;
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
    public class ServiceInfoViewModel : BaseViewModel
    {
        #region fileds

        private string _serviceName = string.Empty;
        private string _companyName = string.Empty;
        private string _phoenNumber = string.Empty;
        private string _iconUrl = string.Empty;
        private ConciergeAndAssistance _conciergeAndAssistance;
        private ConciergeAssistanceManager _conciergeAssistanceManager;
        private RelayCommand _goBackCommand;
        public ConciergeAssistanceManager ConciergeAssistanceManager
        {
            // Resolved from the service locator on first access and cached for later calls.
            get { return _conciergeAssistanceManager ?? (_conciergeAssistanceManager = ServiceLocator.Current.GetInstance<ConciergeAssistanceManager>()); }
        }

        #endregion

        #region Properities

        public ConciergeAndAssistance ConciergeAndAssistance
        {
            get
            {
                return _conciergeAndAssistance;
            }
            set
            {
                _conciergeAndAssistance = value;
                // Every assignment refreshes the displayed fields right away, so no separate call
                // to SetData is needed.
                SetData();
            }
        }

        public string ServiceName
        {
            get
            {
                return _serviceName;
            }
            set
            {
                Set(() => ServiceName, ref _serviceName, value);
            }
        }

        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                Set(() => CompanyName, ref _companyName, value);
            }
        }

        public string PhoneNumber
        {
            get
            {
                return _phoenNumber;
            }
            set
            {
                Set(() => PhoneNumber, ref _phoenNumber, value);
            }
        }

        public string IconURL
        {
            get
            {
                return _iconUrl;
            }
            set
            {
                Set(() => IconURL, ref _iconUrl, value);
            }
        }

        #endregion

        #region events

        public RelayCommand GoBackCommand
        {
            get
            {
                return _goBackCommand ?? (_goBackCommand = new RelayCommand(
                    () =>
                    {
                        Navigator.GoBack();
                    }));
            }
        }

        private RelayCommand<string> _callCommand;
        public RelayCommand<string> CallCommand
        {
            get
            {
                return _callCommand ?? (_callCommand = new RelayCommand<string>(
                    (numnber) =>
                    {
                        // Null or empty numbers are ignored; otherwise the number is handed to the
                        // navigator's external navigation as is.
                        if (!string.IsNullOrEmpty(numnber))
                            Navigator.NavigateExternal(numnber);
                    }));
            }
        }

        private RelayCommand _callMeBackCommand;
        private RelayCommandEx<string> _callMeBackServiceCommand;
        public RelayCommand CallMeBackCommand
        {
            get
            {
                return _callMeBackCommand ?? (_callMeBackCommand = new RelayCommand(
                    () =>
                    {
                        // The confirmation dialog appears only when the service returns a
                        // non-empty string; an empty or null reply shows nothing.
                        _callMeBackServiceCommand.ExecuteAsync(this, (obj) =>
                        {
                            if (!string.IsNullOrEmpty(obj))
                                DialogService.ShowMessage("Your request has been sent.", "Call Me Back");
                        });
                    }));
            }
        }

        #endregion

        #region method

        protected override void InitCommands()
        {
            _callMeBackServiceCommand = new RelayCommandEx<string>(() =>
            {
                // Reads ConciergeAndAssistance without a null check, so an item must be assigned
                // before CallMeBackCommand executes.
                return ConciergeAssistanceManager.CallMeBack(ConciergeAndAssistance.ConciergeAndAssistanceId);
            });
        }

        public void SetData()
        {
            // A null item leaves the previously shown values in place instead of clearing them.
            if (ConciergeAndAssistance != null)
            {
                ServiceName = ConciergeAndAssistance.Title;
                // The item's Type is what appears as the company name.
                CompanyName = ConciergeAndAssistance.Type;
                PhoneNumber = ConciergeAndAssistance.PhoneNumber;
                IconURL = ConciergeAndAssistance.IconUrl;
            }
        }

        #endregion
    }
}
