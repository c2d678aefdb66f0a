/*
 * Uploads a new avatar as form data. The image bytes go out as PNG file content under the Avatar
 * field.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class EditAvatarProfileRequest : BaseRequest
    {
        public override RequestBodyType BodyType => RequestBodyType.FormData;

        [RequestParam(Type = RequestParamType.File, PropertyName = "Avatar", ContentType = "image/png")]
        public List<byte[]> DataFiles { get; set; }
    }
}
