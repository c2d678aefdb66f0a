/*
 * Handles a single publication item shown in a list and opens its detail screen.
 * NavigateToDetailsCommand branches on the item's PostType: news first records a view through
 * HomeManager when it has an id and then navigates with the publication, while a postcard
 * navigates only when it has a relation id, passing both ids in PostcardNotificationData. Other
 * post types do nothing. InitCommands also builds a detail-fetch command that returns null when
 * the lookup throws.
 */
using System;
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PublicationsItemViewModel : Dorveza.Core.ViewModels.BaseViewModel
    {
        private RelayCommand _navigateToNewsDetailsCommand;
        private RelayCommandEx<NewPromotion> _getNewsDetailCommand;
        private HomeManager _homeManager;

        public NewPromotion Publication { get; set; }

        public HomeManager HomeManager => _homeManager ?? (_homeManager = ServiceLocator.Current.GetInstance<HomeManager>());

        /// <summary>
        /// The command is created on first access and cached, so repeated bindings share one
        /// instance.
        /// </summary>
        public RelayCommand NavigateToDetailsCommand => _navigateToNewsDetailsCommand ?? (_navigateToNewsDetailsCommand = new RelayCommand(() =>
        {
            if (Publication.PostType == PublicationType.News)
            {
                if (!string.IsNullOrEmpty(Publication.NewPromotionId))
                {
                    // The view update is started without waiting for it, so navigation below
                    // happens whether or not it succeeds.
                    UpdateViewOfNews(Publication.NewPromotionId);
                }

                Navigator.NavigateTo((int)ScreenKey.NewsPromotionDetails, Publication);
            }
            else if (Publication.PostType == PublicationType.Postcard && !string.IsNullOrEmpty(Publication.PostcardRelationId))
            {
                Navigator.NavigateTo((int)ScreenKey.PostCardDetails, new PostcardNotificationData
                {
                    PostcardId = Publication.NewPromotionId,
                    PostcardRelationId = Publication.PostcardRelationId
                });
            }
        }));

        /// <summary>
        /// Builds a fresh command on each call and runs HomeManager.UpdateViewOfNews with the given
        /// id asynchronously.
        /// </summary>
        public void UpdateViewOfNews(string newsId)
        {
            new RelayCommand<string>((id) =>
            {
                HomeManager.UpdateViewOfNews(id);
            }).ExecuteAsync(newsId);
        }

        protected override void InitCommands()
        {
            _getNewsDetailCommand = new RelayCommandEx<NewPromotion>(
                () =>
                {
                    try
                    {
                        // When Publication is null, the null-conditional passes a null id to
                        // GetNewsPromotionDetails.
                        return HomeManager.GetNewsPromotionDetails(Publication?.NewPromotionId);
                    }
                    catch(Exception ex)
                    {
                        // Any exception from the lookup is swallowed and the command yields null
                        // instead of a NewPromotion.
                        return null;
                    }
                });
        }
    }
}
