/*
 * Lets the user pick a merchant agent by incremental search, enter an amount and a note, and hand
 * them to the BNPL screen. It also exposes GrabPay account actions. SearchSuggestionAgents
 * debounces input with a shared CancellationTokenSource so only the latest query can fill
 * SuggestedAgents, while IsSearchClub tracks whether a search is pending. PayWithGrab checks that
 * an agent is selected and a non-zero amount was entered, then navigates with a tuple shaped for
 * BNPLViewModel.LoadData. InitCommands creates the GrabPay commands used by SendEmailGrabPay and
 * the binding flow.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PayLaterViewModel : BaseViewModel
    {
        /// <summary>
        /// Replaced by each accepted search. Cancelling it stops the previous search's delay, or
        /// makes that search discard its result.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private const int MINIMUM_CHARACTER_SEARCHING = 2;
        private const int DELAY_MILISECOND = 200;
        private RelayCommandEx<string> _bindingUrlCommand;
        private GrabPayManager _grabPayManager;
        private AgentManager _agentManager;
        private bool _isSearchingClub;
        private AgentActiveBNPL _agent;
        private ObservableCollectionEx<AgentActiveBNPL> _suggestedAgents;
        private RelayCommand _checkGrabPayBindingStatusCommand;
        private RelayCommand<string, bool> _unbindingGrabPayCommand;
        private RelayCommand _sendEmailGrabPay;
        public GrabPayManager GrabPayManager => _grabPayManager
                                        ?? (_grabPayManager = ServiceLocator.Current.GetInstance<GrabPayManager>());

        public AgentManager AgentManager => _agentManager
                                            ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>());

        /// <summary>
        /// Skips the notification when the value is unchanged, since searches set it repeatedly.
        /// </summary>
        public bool IsSearchClub
        {
            get { return _isSearchingClub; }
            set
            {
                if (value == _isSearchingClub) return;
                _isSearchingClub = value;
                RaisePropertyChanged(() => IsSearchClub);
            }
        }

        public AgentActiveBNPL Agent
        {
            get { return _agent; }
            set
            {
                Set(() => Agent, ref _agent, value);
            }
        }

        public ObservableCollectionEx<AgentActiveBNPL> SuggestedAgents
        {
            // Created on first read so callers never get null.
            get => _suggestedAgents ?? (_suggestedAgents = new ObservableCollectionEx<AgentActiveBNPL>());
            private set { Set(() => SuggestedAgents, ref _suggestedAgents, value); }
        }

        public void PayWithGrab(string amount, string note)
        {
            if (Agent == null)
            {
                DialogService.ShowMessage("Please select a correct merchant", "");
                return;
            }
            NavigateToPayNow(amount, note);
        }

        private void NavigateToPayNow(string amount, string note)
        {
            // Only the exact text "SGD 0.00" counts as zero. Any other non-null string, formatted
            // or not, is forwarded to BNPLViewModel.LoadData for parsing.
            if (amount != null && !amount.Equals("SGD 0.00"))
            {
                Navigator.NavigateTo((int)ScreenKey.BNPL, new Tuple<string, string, AgentActiveBNPL>(amount, note, Agent));
            }
            else
            {
                DialogService.ShowError("Please enter your amount to continue.", "", "OK", null);
            }
        }

        public async void SearchSuggestionAgents(string keySearch)
        {
            // Cancels first, so a pending older search stops even when this query is too short to
            // search.
            _cancellationTokenSource?.Cancel();
            if (!IsAllowSearchAgents(keySearch))
            {
                // Queries shorter than two characters, such as "a", clear the suggestions and hide
                // the searching indicator.
                if (SuggestedAgents != null && SuggestedAgents.Count > 0)
                {
                    SuggestedAgents.Clear();
                }

                IsSearchClub = false;
                return;
            }

            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                IsSearchClub = true;
                var token = _cancellationTokenSource.Token;
                // The 200 ms delay is the debounce. A keystroke within that window cancels this
                // token, and Task.Delay throws OperationCanceledException, which the catch below
                // swallows while leaving IsSearchClub to the newer search.
                await Task.Delay(TimeSpan.FromMilliseconds(DELAY_MILISECOND), _cancellationTokenSource.Token);
                if (token.IsCancellationRequested) return;
                List<AgentActiveBNPL> suggestionAgents = await Task.Run(() => AgentManager.SearchAgentsActiveBNPL(keySearch, 7, 0), token);
                // Checked again after the search so that a result arriving after a newer query has
                // started is dropped instead of overwriting the newer list.
                if (token.IsCancellationRequested) return;
                SuggestedAgents.Reset(suggestionAgents);
                IsSearchClub = false;
            }
            catch (OperationCanceledException)
            {
            }
        }

        private bool IsAllowSearchAgents(string agentName)
        {
            return !(string.IsNullOrEmpty(agentName)
                     || agentName.Length < MINIMUM_CHARACTER_SEARCHING
                );
        }

        /// <summary>
        /// Asks for confirmation, then fetches a binding URL from the user's GrabPay id. A
        /// non-empty URL marks the binding as partner-initiated rather than wallet-initiated and
        /// opens it on the external-page screen. An empty one shows a failure message. Cancel does
        /// nothing.
        /// </summary>
        private void BeginGrabPayBinding()
        {
            DialogService.ShowMessage("You'll be redirected to Grab's website to connect your account", "Connect to GrabPay",
                                      "Proceed", "Cancel", obj =>
                                      {
                                          if (!obj) return;
                                          _bindingUrlCommand.ExecuteAsync(this, bindingUrl =>
                                          {
                                              if (!string.IsNullOrEmpty(bindingUrl))
                                              {
                                                  GrabPayManager.BindingFromPartner = true;
                                                  GrabPayManager.BindingFromWallet = false;
                                                  Navigator.NavigateTo((int)ScreenKey.ExternalPage, bindingUrl);
                                              }
                                              else
                                              {
                                                  DialogService.ShowMessage("GrabPay connecting failed. Please try again!", "");
                                              }
                                          });
                                      }
                                     );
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

            _unbindingGrabPayCommand = new RelayCommand<string, bool>(userId => GrabPayManager.UnbindingGrabPay(userId));

            _checkGrabPayBindingStatusCommand = new RelayCommand(() =>
            {
                GrabPayManager.CheckGrabPayBindingStatus();
            });

            // Gets the GrabPay id and uses it to request the binding URL, both inside one async
            // command, so BeginGrabPayBinding receives only the final URL.
            _bindingUrlCommand = new RelayCommandEx<string>(() =>
            {
                var accessToken = GrabPayManager.GetGrabPayId();
                return GrabPayManager.BindingGrabPay(accessToken);
            });
        }
    }
}
