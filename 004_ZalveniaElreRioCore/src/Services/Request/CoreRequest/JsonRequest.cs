using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// Sends one model as the JSON body {"Data": model}, with "id" in the query when it is about
    /// an existing item.
    /// </summary>
    public class JsonRequest<TData> : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "id")]
        public string Id { get; set; }

        [RequestParam(PropertyName = "Data")]
        public TData Data { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.Raw;
    }
}
