/*
 * Asks for a call back about one concierge and assistance service, named by its id.
 */
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class CallMeBackRequest : BaseRequest
    {
        [RequestParam(PropertyName = "ConciergeAndAssistanceId")]
        public string ConciergeAndAssistanceId { get; set; }
    }
}
