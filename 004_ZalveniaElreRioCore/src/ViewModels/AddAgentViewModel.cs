/*
 * Backs an agent-picking screen: it loads the user's agents, first from the local store and
 * otherwise from the service, and runs two kinds of agent search, a full search and a typed-ahead
 * suggestion lookup. Both searches share one length rule. Both report their outcome through two
 * caller-supplied callbacks, a warning text and a result list, so a view can show a message and
 * the rows together. The suggestion path is debounced: every call cancels the delay started by the
 * previous call through the shared _cancellationTokenSource, so only the last call within the
 * delay window reaches the manager. The manager and the commands are created lazily on first
 * access and then reused.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AddAgentViewModel : BaseViewModel
    {
        /// <summary>
        /// Shortest search text that IsAllowSearchAgents accepts; for example "ab" (2 characters)
        /// is rejected while "abc" (3 characters) is allowed.
        /// </summary>
        private const int MINIMUM_CHARACTER_SEARCHING = 3;
        /// <summary>
        /// Wait in milliseconds before a suggestion lookup starts; a newer SearchSuggestionAgents
        /// call inside this window cancels the older one.
        /// </summary>
        private const int DELAY_MILISECOND = 400;

        private RelayCommand _gobackCommand;
        private AgentManager _agentManager;
        private RelayCommand<string, List<string>> _searchSuggestionAgentCommand;
        private RelayCommand _loadAgentsCommand;
        private RelayCommand _navigateToReferAgent;
        private RelayCommandEx<List<Agent>> _loadAgentsServiceCommand;
        private RelayCommand<string, List<Agent>> _searchAgentCommand;

        public List<Agent> Agents { get; set; }

        /// <summary>
        /// Replaced on every SearchSuggestionAgents call, so it always holds the token of the most
        /// recent pending delay and cancelling the old source drops only the superseded lookup.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        #region commands

        public AgentManager AgentManager
        {
            // Resolved once from the service locator and cached, so every command in this class
            // talks to the same manager instance.
            get { return _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>()); }
        }

        public RelayCommand GoBackCommnad
        {
            get
            {
                return _gobackCommand ?? (_gobackCommand = new RelayCommand(() =>
               {
                   Navigator.GoBack();
               }));
            }
        }

        public RelayCommand NavigateToReferAgentCommnad
        {
            get
            {
                return _navigateToReferAgent ?? (_navigateToReferAgent = new RelayCommand(() =>
                        {
                            Navigator.NavigateTo((int)ScreenKey.ReferAgent, false);
                        }));
            }
        }

        public RelayCommand<string, List<Agent>> SearchAgentCommand
        {
            get
            {
                // Runs the full search with the fixed arguments 20 and 0, while the suggestion
                // command below passes 5 and 0.
                return _searchAgentCommand ?? (_searchAgentCommand = new RelayCommand<string, List<Agent>>(keySearch =>
                {
                    return AgentManager.SearchAgents(keySearch, 20, 0);
                }));
            }
        }

        public RelayCommand<string, List<string>> SearchSuggestionAgentCommand
        {
            get
            {
                return _searchSuggestionAgentCommand ?? (_searchSuggestionAgentCommand = new RelayCommand<string, List<string>>(keySearch =>
               {
                   return AgentManager.GetAgentSuggestions(keySearch, 5, 0);
               }));
            }
        }

        private RelayCommandEx<List<Agent>> GetAgentsServiceCommand
        {
            get
            {
                return _loadAgentsServiceCommand ?? (_loadAgentsServiceCommand = new RelayCommandEx<List<Agent>>(() =>
               {
                   return AgentManager.GetAgentsByUser();
               }));
            }
        }

        public RelayCommand GetAgentsCommand
        {
            get
            {
                return _loadAgentsCommand ?? (_loadAgentsCommand = new RelayCommand(() =>
                        {
                            // Only a null local result leads to the service call, so an empty
                            // local list is used as it is and no service call is made.
                            var agents = AgentManager.GetLocalAgents();
                            if (agents != null)
                            {
                                Agents = agents;
                            }
                            else
                            {
                                // The service result is assigned inside the callback, so Agents
                                // keeps its old value until the call completes.
                                GetAgentsServiceCommand.ExecuteAsync(obj =>
                                                        {
                                                            Agents = obj;
                                                        }, defaultErrorHandlerEnabled: true);
                            }
                        }));
            }
        }

        #endregion

        #region methods

        public void SearchAgents(string agentName, System.Action<List<Agent>> OnCompleted, System.Action<string> OnTextSearchWarning)
        {
            // Empty, null or too-short input short-circuits: the warning text goes out,
            // OnCompleted gets an empty list rather than null, and the manager is never called.
            if (!IsAllowSearchAgents(agentName))
            {
                var warningMessage = AppResources.WarningSearch;
                OnTextSearchWarning?.Invoke(warningMessage);

                OnCompleted?.Invoke(new List<Agent>());
                return;
            }

            SearchAgentCommand.ExecuteAsync(agentName, this, agents =>
            {
                // An empty string is sent when there are results, so a view can clear a warning
                // shown earlier; a null or zero-length result produces the NoResults text, and
                // that same value, null included, is passed on to OnCompleted.
                var textWarning = (agents == null || agents.Count == 0) ? AppResources.NoResults : "";
                OnTextSearchWarning?.Invoke(textWarning);
                OnCompleted?.Invoke(agents);
            }, defaultErrorHandlerEnabled: true);
        }

        public async System.Threading.Tasks.Task SearchSuggestionAgents(string agentName, System.Action<List<string>> OnCompleted, System.Action<string> OnTextSearchWarning)
        {
            // Cancelling before validation means even rejected input drops a pending lookup;
            // typing "abc" and then deleting back to "ab" within 400 ms cancels the "abc" lookup
            // and returns the warning instead.
            Interlocked.Exchange(ref _cancellationTokenSource, new CancellationTokenSource())?.Cancel();

            if (!IsAllowSearchAgents(agentName))
            {
                var warningMessage = AppResources.WarningSearch;
                OnTextSearchWarning?.Invoke(warningMessage);

                OnCompleted?.Invoke(new List<string>());
                return;
            }

            // The token is read after the exchange, so this delay belongs to the new source and is
            // cancelled by the next call.
            var task = Task.Delay(System.TimeSpan.FromMilliseconds(DELAY_MILISECOND), _cancellationTokenSource.Token);

            // The continuation runs whether the delay finished or was cancelled, which is why the
            // status is checked inside. It is scheduled on the caller's synchronization context,
            // so one must be current when this method is called.
            await task.ContinueWith(antecedent =>
            {
                // Only a delay that ran its full 400 ms starts the lookup; a cancelled delay ends
                // quietly without invoking either callback.
                if (task.Status == TaskStatus.RanToCompletion)
                {
                    SearchSuggestionAgentCommand.ExecuteAsync(agentName, agents =>
                    {
                        var textWarning = (agents == null || agents.Count == 0) ? AppResources.NoResults : "";
                        OnTextSearchWarning?.Invoke(textWarning);
                        OnCompleted?.Invoke(agents);
                    }, defaultErrorHandlerEnabled: true);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private bool IsAllowSearchAgents(string agentName)
        {
            // True only for non-null text of at least MINIMUM_CHARACTER_SEARCHING characters.
            return !string.IsNullOrEmpty(agentName) && !(agentName.Length < MINIMUM_CHARACTER_SEARCHING);
        }

        #endregion
    }
}
