/*
 * Starts a GrabPay payment from the partner screen, first making sure the account is linked.
 * PayWithGrab refreshes the binding status asynchronously. If linked, it opens the pay-now screen
 * with the entered amount and note. If not, it clears a stale binding, first locally and then on
 * the server, and begins linking. Linking asks the user to confirm, fetches a binding address and
 * opens the binding screen, setting the manager's BindingFromPartner flag so the result screen
 * returns here. All commands are created in InitCommands, which must run before the public
 * methods.
 */
using System;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PayWithGrabViewModel : BaseViewModel
    {
        private GrabPayManager _grabPayManager;

        public GrabPayManager GrabPayManager => _grabPayManager ?? (_grabPayManager = ServiceLocator.Current.GetInstance<GrabPayManager>());

        /* commands */
        private RelayCommand _checkGrabPayBindingStatusCommand;
        private RelayCommand _sendEmailGrabPay;
        private RelayCommand<string, bool> _unbindingGrabPayCommand;
        private RelayCommandEx<string> _bindingUrlCommand;

        public void PayWithGrab(string amount, string note)
        {
            _checkGrabPayBindingStatusCommand.ExecuteAsync(this, () =>
            {
                var user = AppData.Instance.User;
                // The shared user is read only after the status command has completed.
                if (user.IsGrabpayLinked)
                {
                    NavigateToPayNow(amount, note);
                }
                else
                {
                    if (user.IsGrabPayBound && !string.IsNullOrEmpty(user.GrabPayCustomerId))
                    {
                        // The id is captured before the local fields are cleared, because the
                        // server unbind still needs it. Local state is cleared and saved before
                        // the server call, so it stays cleared even if unbinding fails.
                        var userId = user.GrabPayCustomerId;
                        user.IsGrabPayBound = false;
                        user.GrabPayCustomerId = string.Empty;
                        AppData.Instance.UpdateUserLocal(user);
                        _unbindingGrabPayCommand.ExecuteAsync(userId, this, (unbindSuccess) =>
                        {
                            if (unbindSuccess)
                            {
                                BeginGrabPayBinding();
                            }
                            else
                            {
                                DialogService.ShowMessage("GrabPay connecting failed. Please try again!", "");
                            }
                        });
                    }
                    else
                    {
                        BeginGrabPayBinding();
                    }
                }
            });
        }

        private void NavigateToPayNow(string amount, string note)
        {
            // Only null and the exact text "SGD 0.00" count as no amount entered.
            if (amount != null && amount != "SGD 0.00")
            {
                // The tuple matches what PayNowViewModel.LoadData parses: Item1 is the amount text
                // and Item2 is the note.
                Navigator.NavigateTo((int)ScreenKey.PayNow, new Tuple<string, string>(amount, note));
            }
            else
            {
				DialogService.ShowError("Please enter your amount to continue.", "", "OK", null);
            }
        }

        private void BeginGrabPayBinding()
        {
            DialogService.ShowMessage("You'll be redirected to Grab's website to connect your account", "Connect to GrabPay", "Proceed", "Cancel", (obj) =>
            {
                // The binding address is requested only from inside the confirmation dialog's
                // callback.
                _bindingUrlCommand.ExecuteAsync(this, bindingUrl =>
                {
                    if(!string.IsNullOrEmpty(bindingUrl))
                    {
                        // The partner flag is set and the wallet flag cleared, so
                        // BindingResultViewModel's close command goes back to the PayWithGrab
                        // screen after linking.
                        GrabPayManager.BindingFromPartner = true;
                        GrabPayManager.BindingFromWallet = false;
                        Navigator.NavigateTo((int)ScreenKey.GrabBinding, bindingUrl);
                    }
                    else
                    {
                        DialogService.ShowMessage("GrabPay connecting failed. Please try again!", "");
                    }
                });
            });
        }

        public void SendEmailGrabPay()
        {
            _sendEmailGrabPay.ExecuteAsync();
        }

        protected override void InitCommands()
        {
            base.InitCommands();

            _sendEmailGrabPay = new RelayCommand(() =>
            {
                GrabPayManager.SendEmailGrapPay();
            });

            _unbindingGrabPayCommand = new RelayCommand<string, bool>((userId) => GrabPayManager.UnbindingGrabPay(userId));

            _checkGrabPayBindingStatusCommand = new RelayCommand(() =>
            {
                GrabPayManager.CheckGrabPayBindingStatus();
            });

            _bindingUrlCommand = new RelayCommandEx<string>(() =>
            {
                // Two manager calls run in one command: get the id, then request a binding address
                // for it. BeginGrabPayBinding reports a null or empty address as a failure.
                var usedSecretUserId = GrabPayManager.GetGrabPayId();
                return GrabPayManager.BindingGrabPay(usedSecretUserId);
            });
        }
    }
}
