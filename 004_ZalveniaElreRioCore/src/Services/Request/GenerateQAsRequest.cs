using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Requests the question-and-answer set for a single product, chosen by productId in the query
    /// string.
    /// </summary>
    public class GenerateQAsRequest : BaseRequest
    {
        /// <summary>
        /// identifier to product that you want the FAQs of
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "productId")]
        public string ProductId { get; set; }
    }
}
