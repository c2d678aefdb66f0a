using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// A call about one item and a second one it relates to ("id" and "relatedId" in the query).
    /// </summary>
    public class IdPairRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "id")]
        public string Id { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "relatedId")]
        public string RelatedId { get; set; }
    }
}
