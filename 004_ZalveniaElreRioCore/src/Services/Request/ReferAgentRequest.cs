/*
 * Refers an agent by sending a name, phone number, email and reason for referral. SetRefer copies
 * these from an Agent model under different property names.
 */
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Refer agent
    /// </summary>
    public class ReferAgentRequest : BaseRequest
    {
        [RequestParam(PropertyName = "Name")]
        public string AgentName { get; set; }
        [RequestParam(PropertyName = "PhoneNumber")]
        public string ContactNumber { get; set; }
        [RequestParam(PropertyName = "Email")]
        public string ContactEmail { get; set; }
        [RequestParam(PropertyName = "ReasonForReferral")]
        public string ReasonForReferral { get; set; }

        public void SetRefer(Agent agent)
        {
            // The Name parameter is filled from the agent's LastName alone.
            AgentName = agent.LastName;
            ContactNumber = agent.PhoneNumber;
            ContactEmail = agent.Email;
            ReasonForReferral = agent.ReasonForReferral;
        }
    }
}
