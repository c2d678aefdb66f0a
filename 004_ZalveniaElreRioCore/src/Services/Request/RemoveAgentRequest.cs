/*
 * Removes an agent by reference number. RefNumber goes in the query string under the name
 * agentRefNumber.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// The remove agent request
    /// </summary>
    public class RemoveAgentRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "agentRefNumber")]
        public string RefNumber { get; set; }
    }
}
