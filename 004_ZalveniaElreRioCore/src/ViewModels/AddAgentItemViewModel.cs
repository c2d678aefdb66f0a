/*
 * A list-item view model that adds an agent relationship through AgentManager and reports the
 * result to the user. AddAgentCommand runs AddAgentServiceCommand asynchronously and gets a bool
 * back. On true it shows a confirmation dialog, and pressing OK navigates back; on false it shows
 * a failure message box. NavigateToAgentDetailsCommand opens the agent details screen. The manager
 * and every command are created on first access and then cached, and Agent must be set before any
 * command runs.
 */
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Command;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AddAgentItemViewModel : BaseViewModel
    {
        #region Private Fields
        AgentManager _agentManager;
        RelayCommandEx<bool> _addAgentServiceCommand;
        RelayCommand _addAagentCommand;
        RelayCommand _navigateToAgentDetailCommand;
        #endregion Private Fields

        public Agent Agent { get; set; }

        /// <summary>
        /// Read only when RefType is not 2; with the default RefType of 2, this empty default is
        /// never used.
        /// </summary>
        public string RefVal { get; set; } = "";

        public int RefType { get; set; } = 2;

        /// <summary>
        /// Resolved from the service locator on first use, then reused from the field.
        /// </summary>
        public AgentManager AgentManager => _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>());

        public RelayCommandEx<bool> AddAgentServiceCommand
        {
            get =>
                _addAgentServiceCommand ?? (_addAgentServiceCommand = new RelayCommandEx<bool>(() =>
                {
                    // With RefType 2, the agent's own ReferenceNumber is passed as both the first
                    // and the third argument, so RefVal has no effect.
                    if (RefType == 2)
                    {
                        return AgentManager.AddAgentRelationship(Agent.ReferenceNumber, RefType, Agent.ReferenceNumber, Agent);
                    }
                    else
                    {
                        return AgentManager.AddAgentRelationship(Agent.ReferenceNumber, RefType, RefVal, Agent);
                    }
                }));
        }

        public RelayCommand AddAgentCommand
        {
            get =>
                _addAagentCommand ?? (_addAagentCommand = new RelayCommand(() =>
                {
                    // The callback receives the bool that AddAgentRelationship returned.
                    AddAgentServiceCommand.ExecuteAsync(this, (isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            DialogService.ShowMessage(AppResources.AgentAdded, AppResources.LabelAddAgent, AppResources.ButtonOK, () =>
                            {
                                // Back navigation waits until the user presses OK on the
                                // confirmation.
                                Navigator.GoBack();
                            });
                        }
                        else
                        {
                            DialogService.ShowMessageBox(AppResources.AgentAddFailed, AppResources.LabelAddAgent);
                        }
                    });
                }));
        }

        public RelayCommand NavigateToAgentDetailsCommand
        {
            get =>
                _navigateToAgentDetailCommand ?? (_navigateToAgentDetailCommand = new RelayCommand(() =>
                {
                    // The navigator is resolved here through the service locator, and the Agent
                    // instance is passed as the navigation parameter.
                    ServiceLocator.Current.GetInstance<INavigator>()
                                  .NavigateTo((int)ScreenKey.AgentDetails, Agent);
                }));
        }
    }
}
