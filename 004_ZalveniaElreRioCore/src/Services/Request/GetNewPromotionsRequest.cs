/*
 * Fetches a page of news and promotions from a start date, filtered by type and category, where -1
 * stands for no filter.
 */
using System;
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class GetNewPromotionsRequest : BaseRequest
    {
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "startDate")]
        public DateTime StartDate { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "take")]
        public int Take { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "skip")]
        public int Skip { get; set; }

        /// <summary>
        /// Backing field; null means no type was chosen.
        /// </summary>
        private int? newsType;
        /// <summary>
        /// -1 for all news type
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "type")]
        public int? NewsType
        {
            // Null reads back as -1, so the getter never returns null. If NewsType is never set,
            // or is set to null, it reads -1; if it is set to 2, it reads 2.
            get => newsType ?? (-1);
            set => newsType = value;
        }

        private int? newsCategory;
        /// <summary>
        /// -1 for all category
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "category")]
        public int? NewsCategory
        {
            // Uses the same fallback as NewsType: an unset or null category reads as -1.
            get => newsCategory ?? (-1);
            set => newsCategory = value;
        }
    }
}
