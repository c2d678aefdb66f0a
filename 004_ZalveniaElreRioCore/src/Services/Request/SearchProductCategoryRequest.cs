/*
 * Searches product categories by product name, with a page size; both values go in the query
 * string.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// Search Product Category
    /// </summary>
    public class SearchProductCategoryRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "productName")]
        public string ProductName { get; set; }

        /// <summary>
        /// An unset PageSize stays 0.
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "pageSize")]
        public int PageSize { get; set; }
    }
}
