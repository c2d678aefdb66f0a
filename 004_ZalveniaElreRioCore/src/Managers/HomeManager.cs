using System;
using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// News, promotions, publications and notifications. The screens save what they load through
    /// SaveNewPromotionsToLocal and read it back when the server fails.
    /// </summary>
    public class HomeManager : BaseManager
    {
        #region News and promotions

        public List<NewPromotion> GetNewPromotionsFromServer(DateTime startDate, int take, int skip)
        {
            return ServiceManager.GetNewPromotions(startDate, take, skip, null, null);
        }

        /// <summary>
        /// take is the page size and skip the offset, counted back from startDate; a null type or
        /// category does not filter.
        /// </summary>
        public List<NewPromotion> GetNewPromotionsFromServer(DateTime startDate, int take, int skip, NewsType? newsType, NewsCategory? newsCategory)
        {
            return ServiceManager.GetNewPromotions(startDate, take, skip, newsType, newsCategory);
        }

        public List<NewPromotion> GetNewFavoriteListFromServer(DateTime startDate, int take, int skip, NewsType? newsType, NewsCategory? newsCategory)
        {
            return ServiceManager.GetNewFavoriteList(startDate, take, skip, newsType, newsCategory);
        }

        public NewPromotion GetNewsPromotionDetails(string newsId)
        {
            return ServiceManager.GetNewPromotionDetails(newsId);
        }

        public void UpdateViewOfNews(string newsId)
        {
            ServiceManager.UpdateViewOfNews(newsId);
        }

        /// <summary>
        /// The stored copy goes only after the server confirms; a failure throws and keeps it.
        /// </summary>
        public void DeleteNewPromotion(string newPromotionId)
        {
            ServiceManager.DeleteNewPromotion(newPromotionId);
            Repository.DeleteList(GetLocal<NewPromotion>(n => n.NewPromotionId == newPromotionId));
        }

        #endregion

        #region Publications

        /// <summary>
        /// The posts of one agent, a page at a time as for news.
        /// </summary>
        public List<NewPromotion> GetPublicationsFromServer(DateTime startDate, int take, int skip, string agentIdentityId)
        {
            return ServiceManager.GetPostList(startDate, take, skip, agentIdentityId);
        }

        #endregion

        #region Local store

        /// <summary>
        /// Adds new posts and refreshes the ones already stored (matched by NewPromotionId).
        /// </summary>
        public void SaveNewPromotionsToLocal(List<NewPromotion> newPromotions)
        {
            if (newPromotions == null || newPromotions.Count == 0)
            {
                return;
            }
            var stored = GetLocal<NewPromotion>();
            foreach (var item in newPromotions)
            {
                item.Id = stored.FirstOrDefault(s => s.NewPromotionId == item.NewPromotionId)?.Id ?? 0;
            }
            Repository.Save(newPromotions);
        }

        /// <summary>
        /// Newest first, so the first item's ModifiedDate is where paging restarts.
        /// </summary>
        public List<NewPromotion> GetNewPromotionsFromLocal()
        {
            return GetLocal<NewPromotion>().OrderByDescending(n => n.ModifiedDate).ToList();
        }

        /// <summary>
        /// The stored posts the customer pinned to their favourites, newest first.
        /// </summary>
        public List<NewPromotion> GetFavouriteFromLocal()
        {
            return GetNewPromotionsFromLocal().Where(n => n.Pinned).ToList();
        }

        /// <summary>
        /// The stored posts written by agents, newest first.
        /// </summary>
        public List<NewPromotion> GetPublicationsFromLocal()
        {
            return GetNewPromotionsFromLocal().Where(n => n.CreatedByType == NewsCreatedByType.ByAgent).ToList();
        }

        #endregion

        #region Notifications

        /// <summary>
        /// The notifications of the last range days.
        /// </summary>
        public List<Notification> GetNotificationsFromServer(int range)
        {
            return ServiceManager.GetNotifications(range);
        }

        public void DeleteNotifications(string[] notificationIds)
        {
            ServiceManager.DeleteNotifications(notificationIds);
        }

        #endregion
    }
}
