/*
 * Keeps the paged list of the user's own news posts in NewsPosts. It fetches pages of five through
 * HomeManager and patches the list from messages that other screens send. GetNewsPostsFromServer
 * resets the paging state and loads the first page, and LoadMoreNewsPosts appends the next page.
 * Both go through _getNewsPostsServiceCommand, whose function reads the skip and time fields when
 * it runs. InitCommands builds every command and registers the Messenger handlers, so it must run
 * before any load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class NewsMyPostsViewModel : BaseViewModel 
    {
        private HomeManager _homeManager;
        private RelayCommand _loadMoreNewsPostsCommand;
        private RelayCommand<NewPromotion> _deleteNewsCommand;
        private RelayCommand<string> updateViewOfNews;
        private RelayCommandEx<List<NewPromotion>> _getNewsPostsServiceCommand;
        /// <summary>
        /// Number of posts the next request skips. It is reset to 0 by a refresh and recomputed
        /// from the list size before each load-more.
        /// </summary>
        private int skip;
        /// <summary>
        /// Time argument sent with each page request. A refresh sets it to UtcNow, and it is then
        /// replaced by the ModifiedDate of the first post in a returned page or in the local
        /// fallback list.
        /// </summary>
        private DateTime time;
        private SmartCollection<NewPromotion> _newsPosts = new SmartCollection<NewPromotion>();
        private bool isServiceFail;
        private bool isLoadNewsPostsFinish;

        public NewsCategory NewsCategory { get; set; }

        /// <summary>
        /// Becomes true when an empty page comes back, and nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsAllNewsLoaded { get; private set; }

        public SmartCollection<NewPromotion> NewsPosts
        {
            get { return _newsPosts; }
            set { Set(() => NewsPosts, ref _newsPosts, value); }
        }

        public NewsType? NewsType { get; set; } = Core.Models.NewsType.UserPosts;
        public readonly int NewsMyPostsNumber = 5; 

        public HomeManager HomeManager => _homeManager ?? (_homeManager = ServiceLocator.Current.GetInstance<HomeManager>());

        public bool IsLoadMore { get; private set; } 

        public bool IsServiceFail
        {
            get { return isServiceFail; }
            set { Set(() => IsServiceFail, ref isServiceFail, value); }
        }

        public bool IsLoadNewsPostsFinish
        {
            get { return isLoadNewsPostsFinish; }
            set { Set(() => IsLoadNewsPostsFinish, ref isLoadNewsPostsFinish, value); }
        }

        protected override void InitCommands()
        {
            base.InitCommands();

            _loadMoreNewsPostsCommand = new RelayCommand(() =>
                        {
                            // Set this boolean to define the loading to show on UI
                            IsLoadMore = true;

                            // Bases the next request's skip on the number of posts already listed,
                            // passed through RoundOffTo with the page size.
                            skip = NewsPosts == null ? 0 : NewsPosts.Count.RoundOffTo(NewsMyPostsNumber);

                            // Unlike a refresh, this passes no view model as the first argument,
                            // and it appends the page to the existing list instead of clearing the
                            // list first.
                            _getNewsPostsServiceCommand.ExecuteAsync
                            (
                                    obj =>
                                    {
                                        SetNewsPosts(obj);
                                    },
                                    exception =>
                                    {
                                        skip -= NewsPosts == null ? 0 : NewsMyPostsNumber;
                                        IsServiceFail = true;
                                        RaisePropertyChanged("IsServiceFail");
                                    },
                                    defaultErrorHandlerEnabled: true
                            );
                        });

            // The lambda reads time, skip, NewsType and NewsCategory when the command runs, so
            // callers must set them first. The load-more command above uses this field only at run
            // time, which is why it can be assigned here, after it.
            _getNewsPostsServiceCommand = new RelayCommandEx<List<NewPromotion>>(
                                                                                 () => HomeManager.GetNewPromotionsFromServer(time, NewsMyPostsNumber, skip, NewsType, NewsCategory)
                                                                                );

            updateViewOfNews = new RelayCommand<string>(HomeManager.UpdateViewOfNews);

            _deleteNewsCommand = new RelayCommand<NewPromotion>(newPromotion =>
            {
                HomeManager.DeleteNewPromotion(newPromotion.NewPromotionId);
            });

            // An empty id is ignored.
            Messenger.Default.Register<string>(this, "DELETE_NEWS_POST_CREATED_BY_USER", id =>
             {
                 if (id == string.Empty)
                 {
                     return;
                 }

                 var newsPostToBeRemoved = NewsPosts.FirstOrDefault(n => n.NewPromotionId == id);
                 NewsPosts.Remove(newsPostToBeRemoved);
                 RaisePropertyChanged("NewsPosts");
             });

            // A new post goes to the top with ModifiedDate set to local DateTime.Now, so it shows
            // first without a reload.
            Messenger.Default.Register<NewPromotion>(this, "CREATE_NEWS_POST_CREATED_BY_USER", newsPost =>
            {
                if (newsPost == null)
                {
                    return;
                }

                newsPost.ModifiedDate = DateTime.Now;
                NewsPosts.Insert(0, newsPost);
                RaisePropertyChanged("NewsPosts");
            });

            // An edited post replaces its old entry and moves to index 0. For example, editing the
            // third post removes it there and inserts the returned copy first. If no entry has the
            // same NewPromotionId, the message changes nothing.
            Messenger.Default.Register<NewPromotion>(this, "EDIT_NEWS_POST_CREATED_BY_USER", newsPost =>
            {
                if (newsPost == null)
                {
                    return;
                }

                var newsPostToBeRemoved = NewsPosts.FirstOrDefault(n => n.NewPromotionId == newsPost.NewPromotionId);
                if (newsPostToBeRemoved != null)
                {
                    NewsPosts.Remove(newsPostToBeRemoved);
                    NewsPosts.Insert(0, newsPost);
                    RaisePropertyChanged("NewsPosts");
                }
            });

            // The pin and unpin handlers add or subtract one from NumberOfLikes on the matching
            // post. Null, empty or unknown ids change nothing.
            Messenger.Default.Register<string>(this, "MESSAGE_PIN_NEWS", id =>
             {
                 if (string.IsNullOrEmpty(id))
                 {
                     return;
                 }

                 var newsLikeComment = NewsPosts.FirstOrDefault(n => n.NewPromotionId == id);
                 if (newsLikeComment != null)
                 {
                     newsLikeComment.NumberOfLikes++;
                     RaisePropertyChanged("NewsPosts");
                 }
             });

            Messenger.Default.Register<string>(this, "MESSAGE_UNPIN_NEWS", id =>
            {
                if (string.IsNullOrEmpty(id))
                {
                    return;
                }

                var newsLikeComment = NewsPosts.FirstOrDefault(n => n.NewPromotionId == id);
                if (newsLikeComment != null)
                {
                    newsLikeComment.NumberOfLikes--;
                    RaisePropertyChanged("NewsPosts");
                }
            });

            // A posted comment adds one to NumberOfComments on the post whose NewPromotionId
            // equals the comment's NewsPostId.
            Messenger.Default.Register<NewsPostCommentDetails>(this, "POSTED_NEWS_POST_COMMENT_BY_USER",
                comment =>
                {
                    if (comment == null)
                    {
                        return;
                    }
                    var news = NewsPosts.FirstOrDefault(n => n.NewPromotionId == comment.NewsPostId);
                    if (news != null)
                    {
                        news.NumberOfComments++;
                        RaisePropertyChanged("NewsPosts");
                    }
                });
        }

        public void NavigateToAddPost()
        {
            Navigator.NavigateTo((int)ScreenKey.NewsAddPost);
        }

        /// <summary>
        /// The add and the notification run under _locker, so two completions cannot interleave
        /// their updates to the collection.
        /// </summary>
        private void SetNewsPosts(List<NewPromotion> newsPosts)
        {
            if (newsPosts != null && newsPosts.Count == 0)
            {
                IsAllNewsLoaded = true; 
            }

            lock (_locker)
            {
                NewsPosts.AddRange(newsPosts);
                RaisePropertyChanged("NewsPosts");
            }
        }

        public void LoadMoreNewsPosts()
        {
            _loadMoreNewsPostsCommand.Execute(null);
        }

        public void UpdateViewOfNews(string newsId)
        {
            updateViewOfNews?.ExecuteAsync(newsId, defaultErrorHandlerEnabled: true);
        }

        /// <summary>
        /// Clears the list, sets skip to 0 and time to now in UTC, then fetches the first page.
        /// onCompleted runs only on the success path, after the page is added and saved.
        /// </summary>
        public void GetNewsPostsFromServer(bool willShowLoading, Action onCompleted = null)
        {
            IsLoadMore = false;
            skip = 0;
            time = DateTime.UtcNow;

            HomeManager.GetNewPromotionsFromLocal();
            NewsPosts.Clear();

            // The two branches differ only in whether this view model is passed as an extra first
            // argument to ExecuteAsync.
            if (willShowLoading)
            { 
                _getNewsPostsServiceCommand.ExecuteAsync(this, 

                    obj =>
                    {
                        OnNewsPostsReturned(obj);
                        onCompleted?.Invoke();
                    },
                        
                    OnLoadNewsFromServerGetError,
                    defaultErrorHandlerEnabled: true
                    );
            }
            else
            {
                _getNewsPostsServiceCommand.ExecuteAsync(
                    obj =>
                    {
                        OnNewsPostsReturned(obj);
                        onCompleted?.Invoke();
                    },
                        OnLoadNewsFromServerGetError,
                    defaultErrorHandlerEnabled: true
                    );
            }
        }

        /// <summary>
        /// After a failed refresh, the cached posts from HomeManager are shown, and time takes the
        /// first cached post's ModifiedDate. With no cached posts, the list stays empty because the
        /// refresh already cleared it.
        /// </summary>
        private void OnLoadNewsFromServerGetError(Exception exception)
        {
            IsLoadNewsPostsFinish = false;
            IsServiceFail = true;
            RaisePropertyChanged("IsServiceFail");

            var newsPosts = HomeManager.GetNewPromotionsFromLocal();
            if (newsPosts != null && newsPosts.Count > 0)
            {
                SetNewsPosts(newsPosts);
                time = newsPosts[0].ModifiedDate;
            }
        }

        /// <summary>
        /// Adds the page, then saves it locally so it can serve as the fallback after a later
        /// failed refresh. A null or empty page leaves time unchanged.
        /// </summary>
        private void OnNewsPostsReturned(List<NewPromotion> obj)
        {
            SetNewsPosts(obj);
            HomeManager.SaveNewPromotionsToLocal(obj);

            if (obj != null && obj.Count > 0)
            {
                time = obj[0].ModifiedDate;
            }

            IsLoadNewsPostsFinish = true;
        }

        /// <summary>
        /// The post is removed from the list in the command's completion callback, after
        /// HomeManager.DeleteNewPromotion has run.
        /// </summary>
        public void DeleteNews(NewPromotion newPromotion)
        {
            _deleteNewsCommand.ExecuteAsync(newPromotion, () =>
            {
                NewsPosts.Remove(newPromotion);
                RaisePropertyChanged("NewsPosts");
            }, defaultErrorHandlerEnabled: true);
        }
    }
}
