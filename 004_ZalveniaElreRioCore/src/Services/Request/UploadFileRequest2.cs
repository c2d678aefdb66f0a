/*
 * Has the same shape as the PNG upload request, but its file content is typed application/pdf;
 * fileModule still goes in the query string.
 */
using Dorveza.Core.Services.RF;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class UploadFileRequest2 : BaseRequest
    {
        [RequestParam(Type = RequestParamType.File, PropertyName = "file", ContentType = "application/pdf")]
        public List<byte[]> DataFiles { get; set; }


        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "fileModule")]
        public string FileModule { get; set; }

        public override RequestBodyType BodyType => RequestBodyType.FormData;
    }
}
