using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Get Dashboard Portfolio
    /// </summary>
    public class GetDashboardPorfolioRequest : BaseRequest
    {
    }
}
