using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Get Request List
    /// </summary>
    public class GetQuoteRequestListRequest : BaseRequest
    {
    }
}
