using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Get Dashboard BAP Request
    /// </summary>
    public class GetDashboardBAPRequest : BaseRequest
    {
    }
}
