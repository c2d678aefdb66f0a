using System;
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// Comments on a policy, quote, claim or renewal, and on a concierge or assistance service.
    /// </summary>
    public class CommentManager : BaseManager
    {
        /// <summary>
        /// A comment carrying image data goes up as a file comment, any other as text.
        /// </summary>
        public string AddComment(Comment comment)
        {
            return comment.ImageData != null ? ServiceManager.AddCommentFiles(comment) : ServiceManager.AddComment(comment);
        }

        /// <summary>
        /// take is the page size and skip the offset, counted back from startDate.
        /// </summary>
        public List<Comment> GetCommentListFromServer(PostType postType, string postId, DateTime startDate, int take, int skip)
        {
            return ServiceManager.GetCommentList(postType, postId, startDate, take, skip);
        }

        public void DeleteComments(string[] commentIds)
        {
            ServiceManager.DeleteComments(commentIds);
        }

        /// <summary>
        /// Text and file comments on a service go through the same call.
        /// </summary>
        public string AddMyServicesCommentFile(Comment comment)
        {
            return ServiceManager.AddMyServicesComment(comment);
        }

        public List<Comment> GetMyServiceCommentListFromServer(string conciergeAndAssistanceId, DateTime startDate, int take, int skip)
        {
            return ServiceManager.GetMyServicesCommentList(conciergeAndAssistanceId, startDate, take, skip);
        }
    }
}
