/*
 * Keeps two paged lists of news posts for an optional type and category, the general feed and the
 * favourites, and keeps them in step with changes made elsewhere through messenger notifications.
 * A refresh resets the offset, stamps a request time and asks HomeManager for the first page. A
 * load-more request reuses that time with a larger offset. Returned pages are appended under
 * _locker, saved through HomeManager, and the first item's ModifiedDate becomes the time sent with
 * later pages. When a server call fails, the locally stored posts from HomeManager are shown
 * instead and a failure flag is set.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    /// <summary>
    /// View model behind a news list filtered by NewsType and NewsCategory, with separate paging
    /// state for the feed and for favourites; the server, local storage and delete calls all go
    /// through HomeManager.
    /// </summary>
    public class NewsListByTypeAndCategoryViewModel : BaseViewModel
    {
        #region fields
        /// <summary>
        /// Backing field for HomeManager, filled on first access and reused afterwards.
        /// </summary>
        private HomeManager _homeManager;

        private RelayCommand _loadMoreNewPromotionsCommand;
        private RelayCommand _loadMoreFavouritesCommand;
        private RelayCommand<NewPromotion> _deleteNewPromotionCommand;
        private RelayCommandEx<List<NewPromotion>> _getNewPromotionsServiceCommand;
        private RelayCommandEx<List<NewPromotion>> _getFavouriteNewsServiceCommand;

        /// <summary>
        /// Offset of the next feed page: zero after a refresh, derived from the current feed count
        /// on load-more.
        /// </summary>
        private int skip;
        /// <summary>
        /// Reference time sent with every feed and favourites request; a refresh sets it to the
        /// current UTC time, and each non-empty result replaces it with its first item's
        /// ModifiedDate, so later pages are requested against the same anchor.
        /// </summary>
        private DateTime time;
        private bool isServiceFail;
        private bool isLoadNewsFinish;
        /// <summary>
        /// Offset of the next favourites page: zero after a refresh, the current favourites count
        /// on load-more.
        /// </summary>
        private int skipFavourite;
        private RelayCommand<string> updateViewOfNews;
        private bool isFavoritesServiceFail;
        #endregion

        #region properties

        public SmartCollection<NewPromotion> NewsPromotions
        {
            get { return _newPromotions; }
            set { Set(() => NewsPromotions, ref _newPromotions, value); }
        }
        /// <summary>
        /// Resolves HomeManager from the service locator only on first use; later reads return the
        /// cached instance.
        /// </summary>
        public HomeManager HomeManager
        {
            get
            {
                return _homeManager ?? (_homeManager = ServiceLocator.Current.GetInstance<HomeManager>());
            }
        }

        /// <summary>
        /// True after a load-more request starts, false after a refresh starts.
        /// </summary>
        public bool IsLoadMore { get; private set; }

        public bool IsServiceFail
        {
            get { return isServiceFail; }
            set { Set(() => IsServiceFail, ref isServiceFail, value); }
        }


        public bool IsFavoritesServiceFail
        {
            get { return isFavoritesServiceFail; }
            set { Set(() => IsFavoritesServiceFail, ref isFavoritesServiceFail, value); }
        }
        public bool IsLoadNewsFinish
        {
            get { return isLoadNewsFinish; }
            set { Set(() => IsLoadNewsFinish, ref isLoadNewsFinish, value); }
        }

        private bool isRegistered;

        /// <summary>
        /// Both filters are read by the service commands when a request runs, so changing them
        /// affects the next request, not one already sent.
        /// </summary>
        public NewsType? NewsType { get; set; }

        public NewsCategory? NewsCategory { get; set; }
        private SmartCollection<NewPromotion> _newPromotions = new SmartCollection<NewPromotion>();
        public SmartCollection<NewPromotion> NewsFavourites
        {
            get { return newsFavourite; }
            set { Set(() => NewsFavourites, ref newsFavourite, value); }
        }

        /// <summary>
        /// Define if there are currently no more Favourites to load.
        /// </summary>
        public bool IsAllFavouritesLoaded { get; private set; } = false;

        /// <summary>
        /// Define if there are currently no more News to load.
        /// </summary>
        public bool IsAllNewsLoaded { get; private set; } = false;

        private SmartCollection<NewPromotion> newsFavourite = new SmartCollection<NewPromotion>();
        #endregion


        /// <summary>
        /// Page size of feed requests; it is also the step used to derive and roll back the feed
        /// offset. Favourites requests use a page size of 99 instead.
        /// </summary>
        public readonly int NewsAndPromotionNumber = 5;
        public NewsListByTypeAndCategoryViewModel()
        {
            // A pin both marks the post as pinned and counts as a like. The like count is raised
            // once on each distinct copy of the post, independently of which list the pinned post
            // was found in.
            Messenger.Default.Register<string>(this, "MESSAGE_PIN_NEWS", (string id) => {
                // Pinning a feed post marks it and adds that same object to the favourites list,
                // so one object can then sit in both lists.
                NewPromotion news = NewsPromotions.FirstOrDefault(n => n.NewPromotionId == id);
                if (news != null)
                {
                    news.Pinned = true;
                    NewsFavourites.Add(news);
                    this.RaisePropertyChanged(nameof(NewsFavourites));
                }
                else
                {
                    // Reached only when the post is not in the feed; the favourites copy is marked
                    // pinned.
                    NewPromotion news2 = NewsFavourites.FirstOrDefault(n => n.NewPromotionId == id);
                    if (news2 != null)
                    {
                        news2.Pinned = true;
                        NewsFavourites.Add(news2);
                        this.RaisePropertyChanged(nameof(NewsFavourites));
                    }
                }
                // Likes are counted separately from the pinned marking above; the ReferenceEquals
                // check below keeps an object held by both lists from being counted twice.
                NewPromotion newsPost = NewsPromotions.FirstOrDefault(n => n.NewPromotionId == id);
                if (newsPost != null)
                {
                    newsPost.NumberOfLikes++;
                    this.RaisePropertyChanged(nameof(NewsPromotions));
                }
                NewPromotion newsPost2 = NewsFavourites.FirstOrDefault(n => n.NewPromotionId == id);
                if (newsPost2 != null && !ReferenceEquals(newsPost2, newsPost))
                {
                    newsPost2.NumberOfLikes++;
                    this.RaisePropertyChanged(nameof(NewsFavourites));
                }
            });
            // Unpinning reverses the pin: the feed copy loses its pinned mark and one like, and
            // the favourites copy is removed from favourites.
            Messenger.Default.Register<string>(this, "MESSAGE_UNPIN_NEWS", (string id) => {
                NewPromotion news = NewsPromotions.FirstOrDefault(n => n.NewPromotionId == id);
                if (news != null)
                {
                    news.Pinned = false;
                    news.NumberOfLikes--;
                    this.RaisePropertyChanged(nameof(NewsPromotions));
                }   
                NewPromotion news2 = NewsFavourites.FirstOrDefault(n => n.NewPromotionId == id);
                if (news2 != null)
                {
                    news2.Pinned = false;
                    // Skips the second decrement when the favourites entry is the very object
                    // already decremented in the feed.
                    if (!ReferenceEquals(news2, news)) news2.NumberOfLikes--;
                    NewsFavourites.Remove(news2);
                    this.RaisePropertyChanged(nameof(NewsFavourites));
                }
            });
            // A post deleted elsewhere is removed from whichever of the two lists holds it.
            Messenger.Default.Register<string>(this, "DELETE_NEWS_POST_CREATED_BY_USER", (string id) =>
            {
                // An empty id ends the handler before either list is searched.
                if(id == string.Empty)
                {
                    return;
                }

                NewPromotion newsPost = NewsPromotions.FirstOrDefault(n => n.NewPromotionId == id);
                if (newsPost != null)
                {
                    NewsPromotions.Remove(newsPost);
                    this.RaisePropertyChanged(nameof(NewsPromotions));
                }

                NewPromotion newsPostFavourite = NewsFavourites.FirstOrDefault(n => n.NewPromotionId == id);
                if (newsPostFavourite != null)
                {
                    NewsFavourites.Remove(newsPostFavourite);
                    this.RaisePropertyChanged(nameof(NewsFavourites));
                }
            });

            // An edited post replaces the old entry with the same id and moves to the top of each
            // list. A list that does not already hold that id is left unchanged, so edits never
            // add posts.
            Messenger.Default.Register<NewPromotion>(this, "EDIT_NEWS_POST_CREATED_BY_USER", (NewPromotion newsPost) =>
            {
                if (newsPost == null)
                {
                    return;
                }

                NewPromotion oldNewsPostInList = NewsPromotions.FirstOrDefault(n => n.NewPromotionId == newsPost.NewPromotionId);
                if (oldNewsPostInList != null)
                {
					NewsPromotions.Remove(oldNewsPostInList);
					NewsPromotions.Insert(0, newsPost);
					this.RaisePropertyChanged(nameof(NewsPromotions));
                }

                NewPromotion newsPostFavourite = NewsFavourites.FirstOrDefault(n => n.NewPromotionId == newsPost.NewPromotionId);
                if (newsPostFavourite != null)
                {
                    NewsFavourites.Remove(newsPostFavourite);
                    NewsFavourites.Insert(0, newsPost);
                    this.RaisePropertyChanged(nameof(NewsFavourites));
                }
            });

            // A new comment raises NumberOfComments on the matching post found in each list; a
            // null message is ignored.
            Messenger.Default.Register<NewsPostCommentDetails>(this, "POSTED_NEWS_POST_COMMENT_BY_USER", (NewsPostCommentDetails comment) =>
            {
                if (comment == null)
                {
                    return;
                }

                NewPromotion newsPost = NewsPromotions.FirstOrDefault(n => n.NewPromotionId == comment.NewsPostId);
                if (newsPost != null)
                {
                    newsPost.NumberOfComments++;
                    this.RaisePropertyChanged(nameof(NewsPromotions));
                }

                NewPromotion newsPostFavourite = NewsFavourites.FirstOrDefault(n => n.NewPromotionId == comment.NewsPostId);
                if (newsPostFavourite != null)
                {
                    newsPostFavourite.NumberOfComments++;
                    this.RaisePropertyChanged(nameof(NewsFavourites));
                }
            });
        }
        #region Bind Delegate
        /// <summary>
        /// The lambdas below read the command fields and paging fields only when they run. That
        /// lets the load-more commands refer to the service commands created further down, provided
        /// InitCommands has finished before any of them executes.
        /// </summary>
        protected override void InitCommands()
        {
            base.InitCommands();

            _loadMoreNewPromotionsCommand = new RelayCommand(() =>
            {
                IsLoadMore = true;
                // The offset comes from the current feed count passed through
                // NumberUtils.RoundOffTo with the page size of 5; with no list it starts at 0.
                skip = NewsPromotions == null ? 0 : NumberUtils.RoundOffTo(NewsPromotions.Count, NewsAndPromotionNumber);
                _getNewPromotionsServiceCommand.ExecuteAsync((obj) =>
                {
                    SetNewPromotions(obj);
                }, (ex) =>
                {
                    // Steps the offset back by one page after a failed request, for example from
                    // 10 to 5, so a retry asks for the same page again.
                    skip -= NewsPromotions == null ? 0 : NewsAndPromotionNumber;
                    IsServiceFail = true;
                    RaisePropertyChanged(nameof(IsServiceFail));
                },true);
            });
            _loadMoreFavouritesCommand = new RelayCommand(() =>
            {
                IsLoadMore = true;
                // The favourites offset is set to the number of favourites currently held. For
                // example, with 0 already skipped and 12 shown, the next request skips 12.
                skipFavourite = NewsFavourites?.Count ?? 0;
                _getFavouriteNewsServiceCommand.ExecuteAsync((obj) =>
                {
                    // Favourites pages are appended under the same lock that SetNewsFavourites and
                    // SetNewPromotions use.
                    lock (_locker)
                    {
                        NewsFavourites.AddRange(obj);
                        RaisePropertyChanged(nameof(NewsFavourites));
                    }
                }, (ex) =>
                {
                    // This subtracts the current favourites count, which matches what was set at
                    // the start as long as the list has not changed in between.
                    skipFavourite -= NewsFavourites?.Count ?? 0;
                    IsServiceFail = true;
                    RaisePropertyChanged(nameof(IsServiceFail));
                }, true);
            });

            // Only asks the server to delete the post; DeleteNewsPromotion removes it from the
            // local list once this succeeds.
            _deleteNewPromotionCommand = new RelayCommand<NewPromotion>((newPromotion) =>
            {
                HomeManager.DeleteNewPromotion(newPromotion.NewPromotionId);
            });

            // The arguments time, skip, NewsType and NewsCategory are read when the command runs,
            // so callers set skip and time before calling ExecuteAsync.
            _getNewPromotionsServiceCommand = new RelayCommandEx<List<NewPromotion>>(() => HomeManager.GetNewPromotionsFromServer(time, NewsAndPromotionNumber, skip, NewsType, NewsCategory));
            // Favourites are fetched 99 at a time, starting from skipFavourite.
            _getFavouriteNewsServiceCommand = new RelayCommandEx<List<NewPromotion>>(() => HomeManager.GetNewFavoriteListFromServer(time, 99, skipFavourite, NewsType, NewsCategory));

            // Sends a view of one post to the server; no local list is changed.
            updateViewOfNews = new RelayCommand<string>((newsId) =>
            {
                HomeManager.UpdateViewOfNews(newsId);
            });
        }
        #endregion

        public override void RegisterMessages()
        {
        }

        public override void UnregisterMessages()
        {
        }

        /// <summary>
        /// Deletes on the server first and removes the post from the feed only in the success
        /// callback. The favourites list is not touched here.
        /// </summary>
        public void DeleteNewsPromotion(NewPromotion newPromotion)
        {
            _deleteNewPromotionCommand.ExecuteAsync(newPromotion, () => {
                NewsPromotions.Remove(newPromotion);
                RaisePropertyChanged(nameof(NewsPromotions));
            }, null, true);
        }

        public void LoadMoreNewPromotions()
        {
            _loadMoreNewPromotionsCommand.Execute(null);
        }
        public void LoadMoreFavourites()
        {
            _loadMoreFavouritesCommand.Execute(null);
        }
        /// <summary>
        /// Starts a fresh feed load: the offset returns to 0, the time anchor is renewed and the
        /// visible feed is emptied before the first page is requested. The onCompleted callback
        /// runs only on success.
        /// </summary>
        public void GetNewsAndPromotionsFromServer(bool willShowLoading, Action onCompleted = null)
        {
            IsLoadMore = false;
            skip = 0;
            time = DateTime.UtcNow;
            HomeManager.GetNewPromotionsFromLocal();
            NewsPromotions.Clear();
            if (willShowLoading)
            {
                // With willShowLoading the overload that also receives this view model is used;
                // both branches share the same success and error handlers.
                _getNewPromotionsServiceCommand.ExecuteAsync(this, (obj) =>
                {
                    OnNewsAndPromotionsReturned(obj);
                    onCompleted?.Invoke();
                }, OnLoadNewsFromServerGetError, true);
            }
            else
            {
                _getNewPromotionsServiceCommand.ExecuteAsync((obj) =>
                {
                    OnNewsAndPromotionsReturned(obj);
                    onCompleted?.Invoke();
                }, OnLoadNewsFromServerGetError, true);
            }
        }

        /// <summary>
        /// Starts a fresh favourites load with the same offset and time reset as the feed refresh.
        /// The onCompleted callback runs only after a successful response.
        /// </summary>
        public void GetFavouriteNewsFromServer(bool willShowLoading, Action onCompleted = null, bool keepData = false)
        {
            IsLoadMore = false;
            skipFavourite = 0;
            time = DateTime.UtcNow;
            // With keepData the current favourites stay visible until the first page arrives
            // and takes their place, as paging restarts at zero.
            if (!keepData)
            {
                NewsFavourites.Clear();
            }
            
            if (willShowLoading)
            {
                _getFavouriteNewsServiceCommand.ExecuteAsync(this, (obj) =>
                {
                    if (keepData) NewsFavourites.Clear();
                    OnFavouriteNewsReturned(obj);
                    onCompleted?.Invoke();
                }, OnLoadFavouritedFromServerGetError, true);
            }
            else
            {
                _getFavouriteNewsServiceCommand.ExecuteAsync((obj) =>
                {
                    if (keepData) NewsFavourites.Clear();
                    OnFavouriteNewsReturned(obj);
                    onCompleted?.Invoke();
                }, OnLoadFavouritedFromServerGetError, true);
            }
        }

        public void UpdateViewOfNews(string newsId)
        {
            // The null check means nothing is sent if InitCommands has not yet created the
            // command.
            updateViewOfNews?.ExecuteAsync(newsId, null, null, true);
        }

        /// <summary>
        /// On a failed feed refresh, the flags show failure, and any locally stored feed posts are
        /// appended and anchor later paging to the first one's ModifiedDate.
        /// </summary>
        private void OnLoadNewsFromServerGetError(Exception exception)
        {
            IsLoadNewsFinish = false;
            IsServiceFail = true;
            RaisePropertyChanged(nameof(IsServiceFail));

            List<NewPromotion> newPromotions = HomeManager.GetNewPromotionsFromLocal();

            if (newPromotions != null && newPromotions.Count > 0)
            {
                SetNewPromotions(newPromotions);
                // Later load-more requests are anchored to the local data's newest time rather
                // than to the refresh time.
                time = newPromotions[0].ModifiedDate;
            }
        }

        /// <summary>
        /// Favourites counterpart of the feed error handler, using the local favourites from
        /// HomeManager.
        /// </summary>
        private void OnLoadFavouritedFromServerGetError(Exception exception)
        {
            IsLoadNewsFinish = false;
            IsFavoritesServiceFail = true;
            RaisePropertyChanged(nameof(IsServiceFail));

            List<NewPromotion> newPromotions = HomeManager.GetFavouriteFromLocal();

            if (newPromotions != null && newPromotions.Count > 0)
            {
                SetNewsFavourites(newPromotions);
                time = newPromotions[0].ModifiedDate;
            }
        }

        /// <summary>
        /// Handles a successful first feed page: it shows the page, stores it locally, moves the
        /// time anchor to the first post when there is one and marks loading as finished.
        /// </summary>
        private void OnNewsAndPromotionsReturned(List<NewPromotion> obj)
        {
            SetNewPromotions(obj);
            HomeManager.SaveNewPromotionsToLocal(obj);
            if (obj != null && obj.Count > 0)
            {
                // An empty page keeps the previous time anchor.
                time = obj[0].ModifiedDate;
            }
            IsLoadNewsFinish = true;
        }
        /// <summary>
        /// Same steps as the feed handler, applied to the favourites list.
        /// </summary>
        private void OnFavouriteNewsReturned(List<NewPromotion> newPromotions)
        {
            SetNewsFavourites(newPromotions);
            HomeManager.SaveNewPromotionsToLocal(newPromotions);
            if (newPromotions != null && newPromotions.Count > 0)
            {
                time = newPromotions[0].ModifiedDate;
            }
            IsLoadNewsFinish = true;
        }

        /// <summary>
        /// An empty, non-null page means the server has nothing more, so IsAllFavouritesLoaded
        /// becomes true. A null page does not set that flag.
        /// </summary>
        private void SetNewsFavourites(List<NewPromotion> newPromotions)
        {
            if (newPromotions != null && newPromotions.Count == 0)
            {
                IsAllFavouritesLoaded = true;
            }
            lock (_locker)
            {
                NewsFavourites.AddRange(newPromotions);
                RaisePropertyChanged(nameof(NewsFavourites));
            }
        }

        /// <summary>
        /// Feed counterpart of SetNewsFavourites: an empty non-null page sets IsAllNewsLoaded, and
        /// every page is appended to the feed under _locker.
        /// </summary>
        private void SetNewPromotions(List<NewPromotion> newPromotions)
        {
            if (newPromotions != null && newPromotions.Count == 0)
            {
                IsAllNewsLoaded = true;
            }
            lock (_locker)
            {
                NewsPromotions.AddRange(newPromotions);
                RaisePropertyChanged(nameof(NewsPromotions));
            }
        }
    }
}
