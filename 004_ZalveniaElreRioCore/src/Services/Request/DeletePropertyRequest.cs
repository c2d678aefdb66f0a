using Dorveza.Core.Services.RF;
using Newtonsoft.Json;
using System;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class DeletePropertyRequest : BaseRequest
    {
        /// <summary>
        /// The query-string name is houseId, not PropertyId.
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "houseId")]
        public string PropertyId { get; set; }
    }
}
