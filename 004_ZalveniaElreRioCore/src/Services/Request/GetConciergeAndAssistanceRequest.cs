using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Get Concierge And Assistance
    /// </summary>
    public class GetConciergeAndAssistanceRequest : BaseRequest
    {
    }
}
