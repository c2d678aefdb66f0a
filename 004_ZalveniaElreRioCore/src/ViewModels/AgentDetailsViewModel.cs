/*
 * Shows one agent's details and lets the user remove that agent. Loading first shows any locally
 * stored copy of the agent, then asks the service for a fresh one and replaces the displayed Agent
 * when it arrives. Removal asks for confirmation, calls the service through AgentManager, and on
 * success returns to the main screen and selects the first tab. Agent must be assigned before
 * either command runs, since both read its ids.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AgentDetailsViewModel : BaseViewModel
    {
        private RelayCommand _loadDataCommand;

        private RelayCommandEx<Agent> _getAgentDetailServiceCommand;

        private RelayCommandEx<bool> _removeAgentServiceComment;

        private RelayCommand _removeAgentCommand;

        private Agent _agent;

        private AgentManager _agentManager;

        public Agent Agent
        {
            get
            {
                return _agent;
            }
            set
            {
                Set(() => Agent, ref _agent, value);
            }
        }

        public AgentManager AgentManager
        {
            get
            {
                // Resolved from the service locator on first access and cached in _agentManager,
                // so every later call reuses the same instance.
                return _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>());
            }
        }

        private RelayCommandEx<Agent> GetAgentDetailServiceCommand
        {
            get
            {
                // Created once and cached; the id sent is UserId when it is non-null, otherwise
                // AgentId.
                return _getAgentDetailServiceCommand ?? (_getAgentDetailServiceCommand = new RelayCommandEx<Agent>(() =>
                {
                    return AgentManager.GetAgentDetailFromService(Agent.UserId ?? Agent.AgentId);
                }));
            }
        }

        public RelayCommand LoadDataCommand
        {
            get
            {
                return _loadDataCommand ?? (_loadDataCommand = new RelayCommand(() =>
                {

                    //Get local agent detail
                    var localAgent = AgentManager.GetLocalAgentDetailById(Agent.UserId ?? Agent.AgentId);
                    // A missing local record is skipped, which leaves the current Agent shown
                    // until the service answers.
                    if (localAgent != null)
                    {
                        SetData(localAgent);
                    }

                    // Started after the local step, so the service result overwrites the local
                    // copy through SetData.
                    GetAgentDetailServiceCommand.ExecuteAsync(agent =>
                    {
                        SetData(agent);
                    });
                }));
            }
        }

        public RelayCommand RemoveAgentCommand
        {
            get
            {
                return _removeAgentCommand ?? (_removeAgentCommand = new RelayCommand(() =>
                {
                    // The callback's flag is true only when the user picks the OK button; choosing
                    // cancel does nothing.
                    DialogService.ShowMessage(AppResources.RemoveAgentContent, AppResources.DeleteAgent, AppResources.ButtonOK, AppResources.ButtonCancel, obj =>
                    {
                        if (obj)
                        {
                            RemoveAgentServiceCommand.ExecuteAsync(this, isSuccess =>
                            {
                                // A failed removal shows nothing here and leaves the screen open.
                                if (isSuccess)
                                {
                                    DialogService.ShowMessage(AppResources.RemoveAgent, AppResources.LabelRemoveAgent, AppResources.ButtonOK, () =>
                                    {
                                        // Both steps sit inside the acknowledgement callback, so
                                        // they run only after the user dismisses the success
                                        // message, and going back to Main comes before the tab
                                        // switch.
                                        Navigator.GoBack((int)ScreenKey.Main);
                                        ServiceLocator.Current.GetInstance<ISwitchableTab>().SetCurrentTab(0);
                                    });
                                }
                            });
                        }

                    });
                }));
            }
        }

        private RelayCommandEx<bool> RemoveAgentServiceCommand
        {
            get
            {
                return _removeAgentServiceComment ?? (_removeAgentServiceComment = new RelayCommandEx<bool>(() =>
                {
                    return AgentManager.RemoveAgent(Agent);
                }));
            }

        }

        private void SetData(Agent data)
        {
            // Assignments go through the base class's _locker, so concurrent callers set Agent one
            // at a time.
            lock (_locker)
            {
                Agent = data;
            }
        }

        public string GetLocalizedNationalityValue(string nationality, string defaultValue = null)
        {
            // The resource key is the prefix plus the raw value, e.g. nationality "FR" looks up
            // "NationalityFR"; defaultValue is handed on as the fallback.
            return AppResourcesUtils.GetPropertyValue("Nationality" + nationality, defaultValue);
        }

        public string GetLocalizedIntermediaryTypeValue(string intermediaryType, string defaultValue = null)
        {
            return AppResourcesUtils.GetPropertyValue("IntermediaryType" + intermediaryType, defaultValue);
        }
    }
}
