using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Response
{
    /// <summary>
    /// Renewals with the agent's avatar and the documents' URLs built from their ids.
    /// </summary>
    public class GetRenewalsResponse : BaseResponse<List<Renewal>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var renewal in Content)
                {
                    renewal.AgentAvatarUrl = ServiceManager.GetImageUrl(renewal.AgentAvatarId, true);
                    renewal.Documents?.ForEach(doc => doc.FileUrl = ServiceManager.GetImageUrl(doc.FileId));
                }
            }
        }
    }
}
