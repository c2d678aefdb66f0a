/*
 * Forwards membership card lookups to the service layer, either by user alone or by user and
 * agent. It also forwards a planner check that returns the same card data type.
 */
using Zalvenia.ElreRio.Core.Services.Request;
using Zalvenia.ElreRio.Core.Services.DTOs;

namespace Zalvenia.ElreRio.Core.Managers
{
    public class MembershipManager : BaseManager
    {
        internal MembershipCardData GetMembership(string userId)
        {
            return ServiceManager.GetMembership(userId);
        }

        internal MembershipCardData GetMembership(string userId, string agentId)
        {
            return ServiceManager.GetMembership(userId, agentId);
        }

        internal MembershipCardData CheckMyPlanner(string userId)
        {
            return ServiceManager.CheckMyPlanner(userId);
        }
    }
}
