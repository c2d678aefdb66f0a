using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Response
{
    /// <summary>
    /// Concierge and assistance services with IconUrl built from IconId.
    /// </summary>
    public class GetConciergeAndAssistanceResponse : BaseResponse<List<ConciergeAndAssistance>>
    {
        public override void RepairData()
        {
            Content?.ForEach(service => service.IconUrl = ServiceManager.GetImageUrl(service.IconId, true));
        }
    }
}
