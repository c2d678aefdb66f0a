using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// A call about one item, named by "id" in the query string.
    /// </summary>
    public class IdRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "id")]
        public string Id { get; set; }
    }
}
