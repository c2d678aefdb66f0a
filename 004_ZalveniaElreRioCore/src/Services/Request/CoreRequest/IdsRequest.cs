using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// A call about several items: JSON body {"Ids": [...]}, with "id" in the query when the
    /// items belong to one owner.
    /// </summary>
    public class IdsRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "id")]
        public string Id { get; set; }

        [RequestParam(PropertyName = "Ids")]
        public string[] Ids { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.Raw;
    }
}
