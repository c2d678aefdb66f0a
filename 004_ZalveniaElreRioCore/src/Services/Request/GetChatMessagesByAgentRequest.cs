/*
 * Fetches one page of chat messages with an agent. The agent id goes out as agentIdentityId, and
 * take, skip and startDateTime set the page, all in the query string.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Get Chat Messages By Agent Request
    /// </summary>
    public class GetChatMessagesByAgentRequest : BaseRequest
    {
        /// <summary>
        /// Agent Id
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "agentIdentityId")]
        public string AgentId { get; set; }

        /// <summary>
        /// If these are never set, Take and Skip stay 0 and StartDate stays default(DateTime).
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "take")]
        public int Take { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "skip")]
        public int Skip { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "startDateTime")]
        public DateTime StartDate { get; set; }
    }
}
