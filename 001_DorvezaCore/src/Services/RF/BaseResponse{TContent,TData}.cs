using Newtonsoft.Json;

namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// A reply whose RepairData turns the received Content into the Data the caller wants.
    /// </summary>
    public class BaseResponse<TContent, TData> : BaseResponse<TContent>
    {
        [JsonIgnore]
        public TData Data { get; set; }
    }
}
