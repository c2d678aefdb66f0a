/*
 * Shows the outcome of a GrabPay link attempt and decides where closing the result leads.
 * GetGrabPayStatus refreshes the binding status through the manager, reads the shared AppData
 * user, sets the message and stores the link state in _linkStatus. CloseResultCommand reads that
 * field, so GetGrabPayStatus must run before closing for the success routes to apply. The
 * manager's BindingFromPartner and BindingFromWallet flags pick the return screen and are cleared
 * once used.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class BindingResultViewModel : BaseViewModel
    {
        public bool _linkStatus;
        public BindingResultViewModel()
        {
            // Starts as not linked, so closing before GetGrabPayStatus has run returns to the
            // membership card.
            _linkStatus = false;
            _bindingMessage = string.Empty;
        }

        public GrabPayManager GrabPayManager => _grabPayManager ?? (_grabPayManager = ServiceLocator.Current.GetInstance<GrabPayManager>());

        public RelayCommand CloseResultCommand => _closeResultCommand ?? (_closeResultCommand = new RelayCommand(() =>
        {
            if (_linkStatus)
            {
                // The partner flag is checked first; if both flags are set, only the partner flag
                // is cleared and the wallet flag stays set.
                if (GrabPayManager.BindingFromPartner)
                {
                    GrabPayManager.BindingFromPartner = false;
                    Navigator.GoBack((int)ScreenKey.PayWithGrab);
                }
                else if (GrabPayManager.BindingFromWallet)
                {
                    GrabPayManager.BindingFromWallet = false;
                    Navigator.NavigateTo((int)ScreenKey.Wallet);
                }
                else
                {
                    Navigator.GoBack((int)ScreenKey.MembershipCard);
                }
            }
            else
            {
                Navigator.GoBack((int)ScreenKey.MembershipCard);
            }

        }));
        private RelayCommand _closeResultCommand;

        private GrabPayManager _grabPayManager;

        private string _bindingMessage;
        public string BindingMessage { get => _bindingMessage; set => Set(ref _bindingMessage, value); }

        public bool GetGrabPayStatus()
        {
            GrabPayManager.CheckGrabPayBindingStatus();

            var user = AppData.Instance.User;
            if (user.IsGrabpayLinked)
            {
                BindingMessage = "You have successfully connected\nyour GrabPay account!";
            }
            else 
            {
                // A bound customer id without a confirmed link is unbound on the server; the local
                // id and bound flag are cleared only when that call reports success.
                if (user.IsGrabPayBound && !string.IsNullOrEmpty(user.GrabPayCustomerId))
                {
                    if (GrabPayManager.UnbindingGrabPay(user.GrabPayCustomerId))
                    {
                        user.IsGrabPayBound = false;
                        user.GrabPayCustomerId = string.Empty;
                    }
                }

                BindingMessage = "You have failed to connect\nyour GrabPay account!";
            }

            // The branches above never change IsGrabpayLinked, so this matches the value tested at
            // the start.
            _linkStatus = user.IsGrabpayLinked;

            return _linkStatus;
        }
    }
}
