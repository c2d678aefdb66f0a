namespace Dorveza.Core.Services.RF
{
    /// <summary>
    /// A reply whose payload is under the JSON key "Content".
    /// </summary>
    public class BaseResponse<TData> : BaseResponse
    {
        public TData Content { get; set; }
    }
}
