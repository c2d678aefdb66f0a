/*
 * ServiceManager.SaveRating fills this from its four arguments and sends it through Call. The
 * reply is never read, so the caller only learns whether the call failed.
 */
using Dorveza.Core.Services.RF;

namespace Zalvenia.ElreRio.Core.Services.Request.CoreRequest
{
    /// <summary>
    /// The user's rating of a clinic visit; url-encoded form.
    /// </summary>
    public class SaveRatingRequest : BaseRequest
    {
        [RequestParam(PropertyName = "BraririoId")]
        public string BraririoId { get; set; }

        /// <summary>
        /// Both scores are passed through exactly as given. Nothing here checks their range.
        /// </summary>
        [RequestParam(PropertyName = "SatisfactionScore")]
        public int SatisfactionScore { get; set; }

        [RequestParam(PropertyName = "TimeScore")]
        public int TimeScore { get; set; }

        [RequestParam(PropertyName = "Comment")]
        public string Comment { get; set; }
    }
}
