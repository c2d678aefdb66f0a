/*
 * Fetches one renewal by its id, which goes in the query string as renewalId.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// renewal
    /// </summary>
    public class GetRenewalRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "renewalId")]
        public string RenewalId { get; set; }
    }
}
