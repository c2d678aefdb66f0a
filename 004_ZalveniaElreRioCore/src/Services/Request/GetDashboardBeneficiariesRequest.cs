using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Get Dashboard Beneficiaries
    /// </summary>
    public class GetDashboardBeneficiariesRequest : BaseRequest
    {
    }
}
