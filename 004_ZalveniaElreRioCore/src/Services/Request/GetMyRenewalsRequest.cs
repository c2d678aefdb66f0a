using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Get My Renewals
    /// </summary>
    public class GetMyRenewalsRequest : BaseRequest
    {
    }
}
