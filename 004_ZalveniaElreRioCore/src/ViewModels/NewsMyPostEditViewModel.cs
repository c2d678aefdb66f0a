/*
 * Edits or deletes one of the user's news posts after a confirmation dialog. Editing reuses the
 * base publish path, with PublishPost calling NewsManager.NewsEditPost. On completion it sends the
 * result under "EDIT_NEWS_POST_CREATED_BY_USER", so NewsMyPostsViewModel can swap the old entry
 * for it. Deleting runs NewsManager.NewsDeletePost through SyncDeletePostCommand and, on a true
 * result, sends NewsPostId under "DELETE_NEWS_POST_CREATED_BY_USER". Both success paths call
 * GoBack with ScreenKey.Main as the argument.
 */
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class NewsMyPostEditViewModel : NewsMyPostBaseViewModel
    {
        private RelayCommand<NewsPost> _editPostCommand;
        private RelayCommand<string> _deletePostCommand;
        private RelayCommand<string, bool> _syncDeletePostCommand;

        /// <summary>
        /// The delete broadcast carries this property rather than the id passed to
        /// DeletePostCommand, so it must hold the post's id before a delete completes.
        /// </summary>
        public string NewsPostId { get; set; }

        /// <summary>
        /// Created lazily with NewsManager.NewsDeletePost as its function, so the manager is first
        /// resolved when this property is first read.
        /// </summary>
        RelayCommand<string, bool> SyncDeletePostCommand => _syncDeletePostCommand ?? (_syncDeletePostCommand = new RelayCommand<string, bool>(NewsManager.NewsDeletePost));

        public RelayCommand<NewsPost> EditPostCommand
        {
            get
            {
                return _editPostCommand ?? (_editPostCommand = new RelayCommand<NewsPost>(obj =>
                {
                    DialogService.ShowMessage(AppResources.EditNewsPostContent, AppResources.EditNewsPost, AppResources.ButtonOK, AppResources.ButtonCancel,
                        result =>
                        {
                            if (result)
                            {
                                SyncPublishPostCommand.ExecuteAsync(obj, this, OnPublishNewsPostCompleted, defaultErrorHandlerEnabled: true);
                            }
                        });
                }));
            }
        }

        public RelayCommand<string> DeletePostCommand
        {
            get
            {
                return _deletePostCommand ?? (_deletePostCommand = new RelayCommand<string>((string postId) =>
                {
                    DialogService.ShowMessage(AppResources.DeletedNewsPostContent, AppResources.DeleteNewsPost, AppResources.ButtonOK, AppResources.ButtonCancel,
                        result =>
                        {
                            if (result)
                            {
                                SyncDeletePostCommand.ExecuteAsync(postId, this, OnDeleteNewsPostCompleted,
                                    defaultErrorHandlerEnabled: true);
                            }
                        });
                }));
            }
        }

        public override void OnPublishNewsPostCompleted(NewPromotion news)
        {
            Messenger.Default.Send(news, "EDIT_NEWS_POST_CREATED_BY_USER");

            DialogService.ShowMessage(AppResources.EditedNewsPostContent, AppResources.EditedNewsPost, AppResources.ButtonOK, () =>
            {
                Navigator.GoBack((int)ScreenKey.Main);
            });
        }

        public override NewPromotion PublishPost(NewsPost post)
        {
            return NewsManager.NewsEditPost(post);
        }

        /// <summary>
        /// A false result leaves the screen and the list unchanged: no message is sent and no
        /// navigation happens.
        /// </summary>
        public void OnDeleteNewsPostCompleted(bool isSuccess)
        {
            if (isSuccess)
            {
                Messenger.Default.Send(NewsPostId, "DELETE_NEWS_POST_CREATED_BY_USER");

                Navigator.GoBack((int)ScreenKey.Main);
            }
        }
    }
}
