/*
 * Declines one renewal. Its id is the only parameter and goes in the query string as renewalId.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// DeclineRenewal
    /// </summary>
    public class DeclineRenewalRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "renewalId")]
        public string RenewalId { get; set; }
    }
}
