namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// A new comment on a news post.
    /// </summary>
    public class NewsPostComment
    {
        public string NewsId { get; set; }

        public string Content { get; set; }
    }
}
