/*
 * Fetches the quick-buy agent list off the calling flow: InitCommands wraps
 * AgentManager.GetQuickBuyAgents in an async command, and GetQuickBuyAgents runs it and passes the
 * result to the caller's callback.
 */
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class BuyPolicyViewModel : BaseViewModel
    {
        private RelayCommandEx<IEnumerable<Agent>> _getQuickBuyAgentsCommands;
        private AgentManager _agentManager;
        private AgentManager AgentManager => _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>());

        protected override void InitCommands()
        {
            base.InitCommands();
            _getQuickBuyAgentsCommands =
                new RelayCommandEx<IEnumerable<Agent>>(() => this.AgentManager.GetQuickBuyAgents());
        }

        /// <summary>
        /// InitCommands must have run first, because the command field is assigned only there; the
        /// manager itself is resolved lazily on first execution.
        /// </summary>
        public void GetQuickBuyAgents(System.Action<IEnumerable<Agent>> callback)
        {
            _getQuickBuyAgentsCommands.ExecuteAsync(this, obj => { callback.Invoke(obj); });
        }
    }
}
