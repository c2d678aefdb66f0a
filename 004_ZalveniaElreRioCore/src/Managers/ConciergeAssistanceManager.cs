using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The customer's concierge and assistance services, kept locally as the server last listed
    /// them.
    /// </summary>
    public class ConciergeAssistanceManager : BaseManager
    {
        public List<ConciergeAndAssistance> GetConciergeAndAssistanceFromServer()
        {
            return ReplaceLocal(ServiceManager.GetConciergeAndAssistanceList() ?? new List<ConciergeAndAssistance>());
        }

        public List<ConciergeAndAssistance> GetConciergeAndAssistanceFromLocal()
        {
            return GetLocal<ConciergeAndAssistance>();
        }

        public ConciergeAndAssistance GetConciergeAssistanceDetails(string conciergeAndAssistanceId)
        {
            return ServiceManager.GetConciergeAssistance(conciergeAndAssistanceId);
        }

        /// <summary>
        /// The service that a comment (as named in a notification) belongs to.
        /// </summary>
        public ConciergeAndAssistance GetConciergeAssistanceDetailsByCommentId(string serviceCommentId)
        {
            return ServiceManager.GetConciergeAssistanceByCommentId(serviceCommentId);
        }

        /// <summary>
        /// Asks for a call back about the service; returns the server's answer.
        /// </summary>
        public string CallMeBack(string conciergeAndAssistanceId)
        {
            return ServiceManager.CallMeBack(conciergeAndAssistanceId);
        }
    }
}
