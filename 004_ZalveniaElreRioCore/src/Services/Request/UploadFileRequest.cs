/*
 * Uploads files as form data, with the bytes sent as PNG file content under the file field and
 * fileModule sent in the query string.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Update File User
    /// </summary>
    public class UploadFileRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.File, PropertyName = "file", ContentType = "image/png")]
        public List<byte[]> DataFiles { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "fileModule")]
        public string FileModule { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.FormData;
    }
}
