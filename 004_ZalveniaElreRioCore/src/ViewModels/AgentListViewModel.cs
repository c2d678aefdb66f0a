/*
 * Holds the list of agents shown on screen and whether adding an agent is offered.
 * GetAgentsCommand shows any locally stored agents at once, then runs GetAgentsServiceCommand in
 * the background. That command asks the server and falls back to local storage if the server call
 * throws. Every result goes through SetData, which locks and refills the Agents collection.
 * Configs and AgentManager are resolved from the service locator on first use and kept in their
 * fields.
 */
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.Definition;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Microsoft.Practices.ServiceLocation;
using GalaSoft.MvvmLight.Command;
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AgentListViewModel : BaseViewModel
    {
        private AgentManager _agentManager;

        /// <summary>
        /// Configs is read here, so the branding configs must already be registered with the
        /// service locator when this view model is built. AddAvalable is worked out once, and later
        /// changes to the feature flags are not picked up.
        /// </summary>
        public AgentListViewModel()
        {
            AddAvalable = Configs.IsFeatureEnabled(FeatureConstant.ServiceMyPartnerContactsCommunity)
                          || Configs.IsFeatureEnabled(FeatureConstant.MorePartnerMyContactsCommunity);
        }

        #region Fields

        private SmartCollection<Agent> _agents = new SmartCollection<Agent>();

        /// <summary>
        /// Store agents from APIs
        /// </summary>
        private RelayCommandEx<List<Agent>> _getAgentsServiceCommand;

        /// <summary>
        /// Get agents from local storage
        /// </summary>
        private RelayCommand _getAgentsCommand;

        private RelayCommand _navigateToAddAgentCommand;

        private IBrandingConfigs _configs;

        private bool _addAvalable;
        #endregion

        public IBrandingConfigs Configs => _configs ?? (_configs = ServiceLocator.Current.GetInstance<IBrandingConfigs>());

        /// <summary>
        /// Agents
        /// </summary>
        public SmartCollection<Agent> Agents
        {
            get => _agents;
            set => Set(() => Agents, ref _agents, value);
        }

        public bool AddAvalable
        {
            get => _addAvalable;
            set => Set(() => AddAvalable, ref _addAvalable, value);
        }

        public AgentManager AgentManager
        {
            get { return _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>()); }
        }

        public RelayCommandEx<List<Agent>> GetAgentsServiceCommand
        {
            get
            {
                // Built once and cached. Any exception from the server call is swallowed and the
                // locally stored agents are returned instead, so the callback cannot tell a server
                // list from a local one.
                return _getAgentsServiceCommand ?? (_getAgentsServiceCommand =
                    new RelayCommandEx<List<Agent>>(() =>
                    {
                        try
                        {
                            return AgentManager.GetAgentsByUser();
                        }
                        catch (System.Exception)
                        {
                            return AgentManager.GetLocalAgents();
                        }
                    }));
            }
        }

        public RelayCommand NavigateToAddAgentCommand
        {
            get
            {
                return _navigateToAddAgentCommand ?? (_navigateToAddAgentCommand = new RelayCommand(() =>
                {
                    Navigator.NavigateTo((int)ScreenKey.AddAgent);
                }));
            }
        }

        public RelayCommand GetAgentsCommand
        {
            get
            {
                return _getAgentsCommand ?? (
                           _getAgentsCommand = new RelayCommand(() =>
                           {
                               // When local data exists it is shown at once, and the server result
                               // replaces it when the background command completes. When it is
                               // null, the screen waits for the server call alone.
                               var dataLocal = AgentManager.GetLocalAgents();
                               if (dataLocal != null)
                               {
                                   SetData(dataLocal);
                                   GetAgentsServiceCommand.ExecuteAsync(obj =>
                                   {
                                       SetData(obj);
                                   });
                                   return;
                               }

                               // This overload also passes the view model itself, unlike the call
                               // in the local-data branch above.
                               GetAgentsServiceCommand.ExecuteAsync(
                                   this,
                                   obj =>
                                   {
                                       SetData(obj);
                                   });
                           }));
            }
        }

        public void SetData(List<Agent> data)
        {
            // Locks so that the callbacks from the local load and the server refresh cannot change
            // the collection at the same time.
            lock (_locker)
            {
                if (data == null)
                {
                    // A null list swaps in a new empty collection through Set, which raises the
                    // change notification itself.
                    Agents = new SmartCollection<Agent>();
                    return;
                }

                // Reset keeps the same collection reference, so the notification for Agents is
                // raised explicitly for bindings.
                Agents.Reset(data);
                RaisePropertyChanged(nameof(Agents));
            }
        }
    }
}
