using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Response
{
    /// <summary>
    /// Documents with each file's Url built from its id.
    /// </summary>
    public class GetDocumentsResponse : BaseResponse<List<Document>>
    {
        public override void RepairData()
        {
            Content?.ForEach(document => document.Files?.ForEach(file => file.Url = ServiceManager.GetImageUrl(file.Id)));
        }
    }
}
