using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// Sets the status of one booking; query string.
    /// </summary>
    public class BookingStatusRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "id")]
        public string BookingId { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "status")]
        public BookingStatus Status { get; set; }
    }
}
