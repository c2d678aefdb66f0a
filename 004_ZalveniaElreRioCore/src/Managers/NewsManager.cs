/*
 * Forwards news actions to ServiceManager and returns its results unchanged: marking interest,
 * pinning, checking whether interest is allowed, publishing, editing and deleting posts, and
 * adding and listing comments. The class is public, but every member is internal, so only code in
 * the same assembly can call them.
 */
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    public class NewsManager : BaseManager
    {
        internal void InterestNews(string newsId)
        {
            ServiceManager.InterestNews(newsId);
        }

        internal void PinNews(PinNews pinNews)
        {
            ServiceManager.PinNews(pinNews);
        }

        internal bool CanInterest(string customerId)
        {
            return ServiceManager.CanInterest(customerId);
        }

        /// <summary>
        /// Publishing returns a NewPromotion rather than the post itself; editing below does the
        /// same.
        /// </summary>
        internal NewPromotion NewsPublishPost(NewsPost post)
        {
            return ServiceManager.NewsPublishPost(post);
        }
        
        internal NewPromotion NewsEditPost(NewsPost post)
        {
            return ServiceManager.NewsEditPost(post);
        }
        
        internal bool NewsDeletePost(string postId)
        {
            return ServiceManager.NewsDeletePost(postId);
        }

        internal string AddNewsPostComment(NewsPostComment comment)
        {
            return ServiceManager.AddNewsPostComment(comment);
        }

        /// <summary>
        /// take and skip are passed on unchecked, so take 10 with skip 20 asks for the 21st to 30th
        /// comments, and any range limits rest with ServiceManager.
        /// </summary>
        internal List<NewsPostCommentDetails> GetNewsPostComments(string newsId, int take, int skip)
        {
            return ServiceManager.GetNewsPostComments(newsId, take, skip);
        }
    }
}
