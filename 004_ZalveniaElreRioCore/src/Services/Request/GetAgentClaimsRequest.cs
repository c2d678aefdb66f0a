/*
 * Fetches the claims tied to one agent, passing the agent's id in the query string as agentId.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// claim
    /// </summary>
    public class GetAgentClaimsRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "agentId")]
        public string AgentId { get; set; }
    }
}
