using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// A call that sends nothing but the token.
    /// </summary>
    public class EmptyRequest : BaseRequest
    {
    }
}
