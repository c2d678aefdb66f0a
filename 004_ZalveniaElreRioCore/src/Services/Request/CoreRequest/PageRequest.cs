using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// A page of a list: take items after skipping skip, optionally from startDate, matching
    /// searchText or belonging to id. Unset values are left out of the query.
    /// </summary>
    public class PageRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "id")]
        public string Id { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "searchText")]
        public string SearchText { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "startDate")]
        public DateTime? StartDate { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "take")]
        public int Take { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "skip")]
        public int Skip { get; set; }
    }
}
