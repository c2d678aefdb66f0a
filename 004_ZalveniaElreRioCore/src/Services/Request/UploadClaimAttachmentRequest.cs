/*
 * Uploads attachments to an existing claim as form data. The bytes go out as PNG file content
 * under the Claim field, and claimCode in the query string names the claim.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class UploadClaimAttachmentRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.File, PropertyName = "Claim", ContentType = "image/png")]
        public List<byte[]> DataFiles { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "claimCode")]
        public string ClaimCode { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.FormData;

    }
}
