using System.Collections.Generic;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CommentRequest
{
    /// <summary>
    /// A comment on a concierge service (ServiceId), as multipart form data so that an image can
    /// go along with the text.
    /// </summary>
    public class AddServiceCommentRequest : BaseRequest
    {
        [RequestParam(PropertyName = "ServiceId")]
        public string ServiceId { get; set; }

        [RequestParam(PropertyName = "Content")]
        public string Content { get; set; }

        [RequestParam(Type = RequestParamType.File, PropertyName = "file", ContentType = "image/png")]
        public List<byte[]> DataFiles { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.FormData;
    }
}
