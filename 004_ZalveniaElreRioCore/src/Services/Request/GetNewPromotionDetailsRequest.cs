/*
 * Fetches one news or promotion item by id, sent as the newsId query parameter.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class GetNewPromotionDetailsRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "newsId")]
        public string NewsId { get; set; }
    }
}
