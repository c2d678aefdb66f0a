using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The customer's renewals, kept locally as the server last listed them; an agent's renewals
    /// are the stored ones with that AgentId.
    /// </summary>
    public class RenewalManager : BaseManager
    {
        #region Lists

        public List<Renewal> GetMyRenewalsFromServer()
        {
            return ReplaceLocal(ServiceManager.GetMyRenewals() ?? new List<Renewal>());
        }

        public List<Renewal> GetMyRenewalsFromLocal()
        {
            return GetLocal<Renewal>();
        }

        public List<Renewal> GetAgentRenewalsFromServer(string agentId)
        {
            var renewals = ServiceManager.GetAgentRenewals(agentId) ?? new List<Renewal>();
            renewals.ForEach(r => r.AgentId = agentId);
            return ReplaceLocal(renewals, r => r.AgentId == agentId);
        }

        public List<Renewal> GetAgentRenewalsFromLocal(string agentId)
        {
            return GetLocal<Renewal>(r => r.AgentId == agentId);
        }

        public Renewal GetRenewalDetail(string renewalId)
        {
            return ServiceManager.GetRenewal(renewalId);
        }

        #endregion

        #region Changes

        public bool AcceptRenewal(string renewalId)
        {
            return ServiceManager.AcceptRenewal(renewalId);
        }

        public bool DeclineRenewal(string renewalId)
        {
            return ServiceManager.DeclineRenewal(renewalId);
        }

        /// <summary>
        /// The stored copy goes only after the server confirms; a failure throws and keeps it.
        /// </summary>
        public void DeleteRenewal(Renewal renewal)
        {
            ServiceManager.DeleteRenewal(renewal.RenewalId);
            Repository.DeleteList(GetLocal<Renewal>(r => r.RenewalId == renewal.RenewalId));
        }

        #endregion
    }
}
