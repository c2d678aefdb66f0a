/*
 * Fetches a single claim by its id, which goes in the query string as claimId.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// claim
    /// </summary>
    public class GetClaimRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "claimId")]
        public string ClaimId { get; set; }
    }
}
