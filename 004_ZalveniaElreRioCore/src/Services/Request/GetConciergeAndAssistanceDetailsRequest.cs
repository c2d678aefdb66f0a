/*
 * Fetches the details of one concierge and assistance service. Its id goes in the query string as
 * serviceId.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class GetConciergeAndAssistanceDetailsRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "serviceId")]
        public string ConciergeAndAssistanceId { get; set; }
    }
}
