/*
 * Fetches a page of comments on one post. postType and postId pick the post, and take, skip and
 * startDateTime set the page, all as query-string values.
 */
using System;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    /// <summary>
    /// get comment list request
    /// </summary>
    public class GetCommentListRequest : BaseRequest
    {
        /// <summary>
        /// Post type
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "postType")]
        public PostType PostType { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "postId")]
        public string PostId { get; set; }

        /// <summary>
        /// Take and Skip are plain ints, so they hold 0 when left unset, just as StartDateTime
        /// holds default(DateTime).
        /// </summary>
        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "take")]
        public int Take { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "skip")]
        public int Skip { get; set; }

        [RequestParam(Type = RequestParamType.QueryString, PropertyName = "startDateTime")]
        public DateTime StartDateTime { get; set; }
    }
}
