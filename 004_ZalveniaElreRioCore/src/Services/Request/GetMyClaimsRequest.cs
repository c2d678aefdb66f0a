using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Get My Claims
    /// </summary>
    public class GetMyClaimsRequest : BaseRequest
    {
    }
}
