using System;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A comment on a news post as listed; AvatarUrl is built from AvatarId on arrival.
    /// </summary>
    public class NewsPostCommentDetails
    {
        public string NewsPostId { get; set; }

        public string Content { get; set; }

        public string CreatedByFullName { get; set; }

        public string AvatarId { get; set; }

        public string AvatarUrl { get; set; }

        public DateTime CreatedUtc { get; set; }
    }
}
