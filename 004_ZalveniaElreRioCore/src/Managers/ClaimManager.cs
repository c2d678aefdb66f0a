using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The customer's claims, kept locally as the server last listed them; an agent's claims are
    /// the stored ones with that AgentId.
    /// </summary>
    public class ClaimManager : BaseManager
    {
        #region Lists

        public List<Claim> GetMyClaimsFromServer()
        {
            return ReplaceLocal(ServiceManager.GetMyClaims() ?? new List<Claim>());
        }

        public List<Claim> GetMyClaimsFromLocal()
        {
            return GetLocal<Claim>();
        }

        public List<Claim> GetAgentClaimsFromServer(string agentId)
        {
            var claims = ServiceManager.GetAgentClaims(agentId) ?? new List<Claim>();
            claims.ForEach(c => c.AgentId = agentId);
            return ReplaceLocal(claims, c => c.AgentId == agentId);
        }

        public List<Claim> GetAgentClaimsFromLocal(string agentId)
        {
            return GetLocal<Claim>(c => c.AgentId == agentId);
        }

        public Claim GetClaimDetail(string claimId)
        {
            return ServiceManager.GetClaim(claimId);
        }

        #endregion

        #region Changes

        /// <summary>
        /// Sends the claim with its attachments; returns what the server answers.
        /// </summary>
        public string AddClaim(Claim claim)
        {
            return ServiceManager.AddClaim(claim);
        }

        public string EditClaim(Claim claim)
        {
            return ServiceManager.EditClaim(claim);
        }

        /// <summary>
        /// The stored claim goes only when the server reports it removed.
        /// </summary>
        public bool RemoveClaim(string claimCode)
        {
            var removed = ServiceManager.RemoveClaim(claimCode);
            if (removed)
            {
                Repository.DeleteList(GetLocal<Claim>(c => c.Code == claimCode));
            }
            return removed;
        }

        #endregion
    }
}
