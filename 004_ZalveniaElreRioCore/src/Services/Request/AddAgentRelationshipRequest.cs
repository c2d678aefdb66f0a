using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Request to add agent
    /// </summary>
    public class AddAgentRelationshipRequest : BaseRequest
    {
        /// <summary>
        /// Reference number of agent to be added
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "agentRefNumber")]
        public string agentRefNumber { get; set; }

        /// <summary>
        /// Reference number of partner to be added
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "partnerRefNumber")]
        public string partnerRefNumber { get; set; }

        /// <summary>
        /// An integer flag sent in the query string next to the agent and partner reference
        /// numbers.
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "addType")]
        public int addType { get; set; }
    }
}
