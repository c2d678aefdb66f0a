/*
 * Submits an agent referral. SubmitCommand passes the agent to ReferAgentCommand, which calls
 * AgentManager.ReferAgent through ExecuteAsync. A non-empty returned string shows a confirmation
 * that returns to the previous screen when dismissed.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ReferAgentViewModel : BaseViewModel
    {
        #region Managers

        private AgentManager _agentManager;

        public AgentManager AgentManager => _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>());

        #endregion

        #region Commands

        private RelayCommand<Agent, string> _referAgentCommand;
        public RelayCommand<Agent, string> ReferAgentCommand => _referAgentCommand ?? (_referAgentCommand = new RelayCommand<Agent, string>((param) =>
        {
            return AgentManager.ReferAgent(param);
        }));

        private RelayCommand<Agent> _submitCommand;
        public RelayCommand<Agent> SubmitCommand => _submitCommand ?? (_submitCommand = new RelayCommand<Agent>((param) =>
        {
            // ExecuteAsync takes the agent, this view-model and a callback that receives the
            // string ReferAgent returned.
            ReferAgentCommand.ExecuteAsync(param, this, result =>
            {
                // A null or empty result counts as failure: nothing is shown and the screen stays
                // open.
                if (!string.IsNullOrEmpty(result))
                {
                    DialogService.ShowMessage(AppResources.ReferAgent, AppResources.LabelReferAgent,
                    AppResources.ButtonOK, () =>
                    {
                        Navigator.GoBack();
                    });
                }

            });
        }));

        #endregion

    }
}
