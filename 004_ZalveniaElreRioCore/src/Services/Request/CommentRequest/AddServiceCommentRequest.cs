using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CommentRequest
{
    /// <summary>
    /// A comment on a concierge service (ServiceId), as a url-encoded form.
    /// </summary>
    public class AddServiceCommentRequest : BaseRequest
    {
        [RequestParam(PropertyName = "ServiceId")]
        public string ServiceId { get; set; }

        [RequestParam(PropertyName = "Content")]
        public string Content { get; set; }
    }
}
