/*
 * Renews one renewal, whose id goes in the query string as renewalId.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Renewal
    /// </summary>
    public class RenewRenewalRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "renewalId")]
        public string RenewalId { get; set; }
    }
}
