/*
 * Asks the user to confirm, then publishes a new news post and announces it. On OK,
 * PublishPostCommand runs the base class's SyncPublishPostCommand, which wraps PublishPost (here
 * NewsManager.NewsPublishPost) and is given OnPublishNewsPostCompleted as its completion callback.
 * That callback sends the new NewPromotion under "CREATE_NEWS_POST_CREATED_BY_USER", which
 * NewsMyPostsViewModel uses to put it at the top of its list. It then shows a success dialog whose
 * button navigates back one step.
 */
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class NewsMyPostAddViewModel : NewsMyPostBaseViewModel
    {
        private RelayCommand<NewsPost> _publishPostCommand;

        public RelayCommand<NewsPost> PublishPostCommand
        {
            get
            {
                return _publishPostCommand ?? (_publishPostCommand = new RelayCommand<NewsPost>(obj =>
                {
                    DialogService.ShowMessage(AppResources.PublishNewsPostContent, AppResources.PublishNewsPost, AppResources.ButtonOK, AppResources.ButtonCancel,
                        result =>
                        {
                            // Choosing Cancel sends no request and leaves the screen as it is.
                            if (result)
                            {
                                SyncPublishPostCommand.ExecuteAsync(obj, this, OnPublishNewsPostCompleted,
                                    defaultErrorHandlerEnabled: true);
                            }
                        });
                }));
            }
        }

        public override void OnPublishNewsPostCompleted(NewPromotion news)
        {
            Messenger.Default.Send(news, "CREATE_NEWS_POST_CREATED_BY_USER");

            // Navigation happens only after the user dismisses the success dialog.
            DialogService.ShowMessage(AppResources.PublishedNewsPostContent, AppResources.PublishedNewsPost, AppResources.ButtonOK, () =>
            {
                Navigator.GoBack();
            });
        }

        public override NewPromotion PublishPost(NewsPost post)
        {
            return NewsManager.NewsPublishPost(post);
        }
    }
}
