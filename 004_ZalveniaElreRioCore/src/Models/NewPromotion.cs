using Dorveza.Core.Models;
using System;
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A news item, promotion, offer or user post; the server "Id" binds to NewPromotionId and
    /// ImageUrl is built from ImageId on arrival.
    /// </summary>
    public class NewPromotion : BaseAutoIncrease
    {
        [JsonProperty("Id")]
        public string NewPromotionId { get; set; }

        public NewsType Type { get; set; }

        public NewsCategory Category { get; set; }

        public PublicationType PostType { get; set; }

        public string PostcardRelationId { get; set; }

        public string BookingId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string ImageId { get; set; }

        public string ImageUrl { get; set; }

        public string Link { get; set; }

        public string SharingUrl { get; set; }

        public NewsCreatedByType CreatedByType { get; set; }

        public NewsInterestStatus InterestStatus { get; set; }

        public int InterestedCount { get; set; }

        /// <summary>
        /// No limit when null.
        /// </summary>
        public int? MaximumInterested { get; set; }

        /// <summary>
        /// 0 hides the interest button.
        /// </summary>
        public int ShowInterested { get; set; }

        public bool Pinned { get; set; }

        public bool Commentable { get; set; }

        public int NumberOfLikes { get; set; }

        public int NumberOfComments { get; set; }

        public DateTime ModifiedDate { get; set; }

        public string CreatedByName { get; set; }

        public string AvatarUrl { get; set; }
    }
}
