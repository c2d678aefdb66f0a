using Newtonsoft.Json;

namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// A reply whose body, read as JSON, is the Content.
    /// </summary>
    public class BaseResponse<TData> : BaseResponse
    {
        public TData Content { get; set; }

        internal override void ReadContent(string json)
        {
            Content = JsonConvert.DeserializeObject<TData>(json);
        }
    }
}
