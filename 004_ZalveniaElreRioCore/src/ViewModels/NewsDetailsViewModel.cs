/*
 * Drives a news or promotion details screen. It derives the interest button's visibility,
 * enablement and labels from the assigned NewPromotion, sends pin and interest requests through
 * NewsManager, and pages post comments into a bindable collection. NewPromotion must be set before
 * other members are used, because its setter computes the interest state and the comment, pin and
 * interest requests all read its id. The _skip offset is shared by two paths: a full reload resets
 * it to zero and clears the list, and load-more sets it from the current count. Results are
 * applied in completion callbacks, and other screens learn of pins and new comments through the
 * default Messenger.
 */
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.Services.RF;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Zalvenia.ElreRio.Core.Resources;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class NewsDetailsViewModel : BaseViewModel
    {
        private bool interested;
        private bool interestedHidden;
        private bool interestedDisable;
        private bool isPinned;
        private NewPromotion newPromotion;
        private NewsCreatedByType createdByType;
        private string interestedString;
        private string iamInterestedString;

        private NewsManager newsManager;
        /// <summary>
        /// Resolved from the service locator on first access and then cached, like MainTab below.
        /// </summary>
        private NewsManager NewsManager => newsManager ?? (newsManager = ServiceLocator.Current.GetInstance<NewsManager>());

        private ISwitchableTab mainTab;
        private ISwitchableTab MainTab => mainTab ?? (mainTab = ServiceLocator.Current.GetInstance<ISwitchableTab>());

        private SmartCollection<NewsPostCommentDetails> _newsPostComments = new SmartCollection<NewsPostCommentDetails>();
        /// <summary>
        /// Page size for comment requests; load-more asks for this many comments after the ones
        /// already shown.
        /// </summary>
        public readonly int NewsPostCommentsPagingNumber = 5;
        private const int DELAY_MILISECOND = 300;
        /// <summary>
        /// Offset sent with the comment request. The request lambda reads it when it runs, so it
        /// has to be set before each ExecuteAsync call.
        /// </summary>
        private int _skip;
        private bool isServiceFailed;
        private bool isLoadCommentsCompleted;
        /// <summary>
        /// Replaced on every PinNews call, so only the newest call in a burst survives its delay.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        public IBrandingConfigs Configs = SimpleIoc.Default.GetInstance<IBrandingConfigs>();

        #region Properties

        public bool Interested
        {
            get => interested;
            set => Set(() => Interested, ref interested, value);
        }

        public bool InterestedHidden
        {
            get => interestedHidden;
            set => Set(() => InterestedHidden, ref interestedHidden, value);
        }

        /// <summary>
        /// True enables the interest action; the value is stored in interestedDisable.
        /// </summary>
        public bool InterestedEnable
        {
            get => interestedDisable;
            set => Set(() => InterestedEnable, ref interestedDisable, value);
        }

        public bool IsPinned
        {
            get => isPinned;
            set => Set(() => IsPinned, ref isPinned, value);
        }

        public NewPromotion NewPromotion
        {
            get { return newPromotion; }
            // Setting this raises no change notification for NewPromotion itself; it recomputes
            // every interest-related property instead. A null value throws, because
            // UpdateInterested dereferences it.
            set
            {
                newPromotion = value;
                UpdateInterested();
            }
        }

        public SmartCollection<NewsPostCommentDetails> NewsPostComments
        {
            get => _newsPostComments;
            set => Set(() => NewsPostComments, ref _newsPostComments, value);
        }

        /// <summary>
        /// Set without change notification. It is true after a load-more request starts and false
        /// after a full reload starts.
        /// </summary>
        public bool IsLoadMore { get; private set; }
        public bool IsServiceFailed
        {
            get => isServiceFailed;
            set => Set(() => IsServiceFailed, ref isServiceFailed, value);
        }

        public bool IsLoadCommentsCompleted
        {
            get => isLoadCommentsCompleted;
            set => Set(() => IsLoadCommentsCompleted, ref isLoadCommentsCompleted, value);
        }

        private void UpdateInterested()
        {
            CreatedByType = newPromotion.CreatedByType;
            Interested = newPromotion.InterestStatus == NewsInterestStatus.Interested;

            // The button is hidden when ShowInterested is 0, when CreatedByType is zero and no
            // maximum is set, or when the FavoriteNews feature is disabled in the branding
            // configs.
            InterestedHidden = newPromotion.ShowInterested == 0 || (newPromotion.CreatedByType == 0 && !newPromotion.MaximumInterested.HasValue) || !Configs.IsFeatureEnabled(FeatureConstant.FavoriteNews);

            IamInterestedString = Interested ? "I am interested!" : "Tap to show interest";

            // Vendor posts get a fixed label and are always enabled; other posts show their count
            // against the limit.
            if (CreatedByType == NewsCreatedByType.ByVendor)
            {
                InterestedString = "Interested";
                InterestedEnable = true;
            }
            else
            {
                // With 3 interested out of a maximum of 20 this yields "3/20" once the leading
                // space is trimmed. With no maximum it is empty, so InterestedString is empty too.
                InterestedStringCount = newPromotion.MaximumInterested.HasValue ? $" {newPromotion.InterestedCount}/{newPromotion.MaximumInterested}".Trim() : "";
                InterestedString = InterestedStringCount ?? "";

                // && binds tighter than ||, so a user who is already interested always keeps the
                // action enabled. Otherwise the button must be visible and below the maximum: 19
                // of 20 enables it, while 20 of 20 disables it.
                InterestedEnable = Interested 
                    || !InterestedHidden 
                    && ((newPromotion.MaximumInterested.HasValue && newPromotion.InterestedCount < newPromotion.MaximumInterested.GetValueOrDefault()) 
                    || newPromotion.CreatedByType == NewsCreatedByType.ByVendor && !newPromotion.MaximumInterested.HasValue);
            }
        }

        public NewsCreatedByType CreatedByType
        {
            get => createdByType;
            set => Set(() => CreatedByType, ref createdByType, value);
        }

        public string InterestedStringCount { get; private set; }

        public string InterestedString
        {
            get => interestedString;
            set => Set(() => InterestedString, ref interestedString, value);
        }

        public string IamInterestedString
        {
            get => iamInterestedString;
            set => Set(() => IamInterestedString, ref iamInterestedString, value);
        }

        RelayCommand<string> _navigateToExternalCommand;
        public RelayCommand<string> NavigateToExternalCommand => _navigateToExternalCommand ??
            (_navigateToExternalCommand = new RelayCommand<string>((link) =>
            {
                // Opens the external header page with the current promotion's Link.
                Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, NewPromotion.Link);
            }));

        RelayCommand _shareCommand;
        public RelayCommand ShareCommand => _shareCommand ??
            (_shareCommand = new RelayCommand(async () =>
            {
                // The share sheet opens only when the promotion has both a title and a sharing
                // URL. The title fills both the subject and the title of the request.
                if (newPromotion != null && !string.IsNullOrEmpty(newPromotion.Title) && !string.IsNullOrEmpty(newPromotion.SharingUrl))
                {
                    var request = new ShareTextRequest
                    {
                        Subject = newPromotion.Title,
                        Title = newPromotion.Title,
                        Uri = newPromotion.SharingUrl

                    };
                    await Xamarin.Essentials.Share.RequestAsync(request);
                }
            }));

        RelayCommand _goBackCommand;
        public RelayCommand GoBackCommand => _goBackCommand ??
            (_goBackCommand = new RelayCommand(() =>
            {
                Navigator.GoBack();
            }));

        RelayCommand _pinCommand;
        public RelayCommand PinCommand => _pinCommand ??
            (_pinCommand = new RelayCommand(() =>
            {
                // Flips only the local flag; the server-side pin is sent by PinNews.
                IsPinned = !IsPinned;
            }));

        RelayCommand _goEditPostCommand;
        public RelayCommand GoEditPostCommand => _goEditPostCommand ??
            (_goEditPostCommand = new RelayCommand(() =>
            {
                Navigator.NavigateTo((int)ScreenKey.NewsEditPost, NewPromotion);
            }));

        RelayCommand<string> interestNewsCommand;
        RelayCommand<PinNews> pinNewsCommand;
        RelayCommand<string> _goToBookingDetails;
        public RelayCommand<string> GoToBookingDetails => _goToBookingDetails ??
        (_goToBookingDetails = new RelayCommand<string>((bookingId) =>
        {
            Navigator.NavigateTo((int)ScreenKey.MyBookingDetails, bookingId);
        }));

        RelayCommand<NewsPostComment, string> _addCommentCommand;
        public RelayCommand<NewsPostComment, string> AddCommentCommand => _addCommentCommand ??
            (_addCommentCommand = new RelayCommand<NewsPostComment, string>((comment) =>
            {

                // The manager's result string is the success signal. A null or empty result leaves
                // the list unchanged, and the string is returned to the caller either way.
                var result = NewsManager.AddNewsPostComment(comment);

                if (!string.IsNullOrEmpty(result))
                {
                    // Built locally from the signed-in user's avatar and name, so the new comment
                    // shows at the top without a reload. The insert also raises the Count that
                    // load-more uses as its offset.
                    NewsPostCommentDetails model = new NewsPostCommentDetails
                    {
                        AvatarUrl = ServiceManager.GetImageUrl(AppData.Instance.User.AvatarId, true),
                        CreatedByFullName = AppData.Instance.User.FullName,
                        CreatedUtc = DateTime.Now,
                        Content = comment.Content,
                        NewsPostId = comment.NewsId
                    };

                    NewsPostComments.Insert(0, model);

                    RaisePropertyChanged(nameof(NewsPostComments));     // fix binding list after insert new comment by user
                    // Subscribers registered for this token receive the new comment model.
                    Messenger.Default.Send(model, "POSTED_NEWS_POST_COMMENT_BY_USER");
                }

                return result;
            }));

        public bool IsAllNewsPostCommentsLoaded { get; private set; }
        private RelayCommandEx<List<NewsPostCommentDetails>> _getNewsPostCommentsCommand;

        RelayCommand _loadMoreNewsPostCommentsCommand;

        protected override void InitCommands()
        {
            base.InitCommands();
            interestNewsCommand = new RelayCommand<string>((newsId) =>
            {
                // The request is refused before reaching the server when CanInterest rejects the
                // current user id. This exception is not a ServiceException, so if it reaches
                // InterestNews's error callback, that callback shows the membership prompt.
                if (!NewsManager.CanInterest(AppData.Instance.User.UserId))
                {
                    throw new Exception();
                }

                NewsManager.InterestNews(newsId);
            });

            pinNewsCommand = new RelayCommand<PinNews>((pinNews) =>
            {
                NewsManager.PinNews(pinNews);
            });

            // The lambda reads NewPromotion and _skip when the request runs, not when the command
            // is built.
            _getNewsPostCommentsCommand = new RelayCommandEx<List<NewsPostCommentDetails>>(() => NewsManager.GetNewsPostComments(NewPromotion.NewPromotionId, NewsPostCommentsPagingNumber, _skip));

            _loadMoreNewsPostCommentsCommand = new RelayCommand(() =>
            {
                IsLoadMore = true;
                // With 10 comments loaded, the offset becomes 10 and the next 5 are requested.
                _skip = NewsPostComments == null ? 0 : NewsPostComments.Count;
                _getNewsPostCommentsCommand.ExecuteAsync(obj =>
                {
                    SetNewsPostComments(obj);
                }, exception =>
                {
                    // On failure the offset drops by one page, for example from 10 to 5. The next
                    // load-more recomputes it from the count anyway.
                    _skip -= NewsPostComments == null ? 0 : NewsPostCommentsPagingNumber;
                    IsServiceFailed = true;
                    RaisePropertyChanged(nameof(IsServiceFailed));
                });
            });
        }

        private void SetNewsPostComments(List<NewsPostCommentDetails> comments)
        {
            // An empty page marks the list complete. A null page would throw at comments.Count.
            if (_newsPostComments != null && comments.Count == 0)
            {
                IsAllNewsPostCommentsLoaded = true;
            }

            // Because appends take _locker, two completion callbacks that arrive together add
            // their pages one after the other.
            lock (_locker)
            {
                NewsPostComments.AddRange(comments);
                RaisePropertyChanged(nameof(NewsPostComments));
            }
        }

        #endregion

        #region Action Methods

        /// <summary>
        /// Calls are debounced. Each call cancels the previous call's token and waits 300 ms, so of
        /// several calls made within that window only the last one sends a request. The cancelled
        /// delays throw OperationCanceledException, which the catch swallows.
        /// </summary>
        public async void PinNews(bool sendNotify = false, bool addFavorite = false)
        {
            try
            {
                _cancellationTokenSource?.Cancel();
                _cancellationTokenSource = new CancellationTokenSource();
                var appCancellationToken = _cancellationTokenSource.Token;
                await Task.Delay(TimeSpan.FromMilliseconds(DELAY_MILISECOND), _cancellationTokenSource.Token);

                if (appCancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // Status requests the opposite of the current Pinned value, so each accepted call
                // toggles the pin.
                var pinNews = new PinNews
                {
                    NewsId = NewPromotion.NewPromotionId,
                    Status = !NewPromotion.Pinned,
                    SendNotify = sendNotify,
                    AddFavorite = addFavorite,
                    NewsType = newPromotion.Type
                };

                pinNewsCommand.ExecuteAsync(pinNews, () =>
                {
                    // Local pin state and the pin or unpin message change only when sendNotify is
                    // true. With false, NewPromotion.Pinned keeps its old value.
                    if (sendNotify)
                    {
                        NewPromotion.Pinned = !NewPromotion.Pinned;
                        IsPinned = NewPromotion.Pinned;
                        if (IsPinned)
                        {
                            Messenger.Default.Send(NewPromotion.NewPromotionId, "MESSAGE_PIN_NEWS");
                        }
                        else
                        {
                            Messenger.Default.Send(NewPromotion.NewPromotionId, "MESSAGE_UNPIN_NEWS");
                        }
                    }

                    // The favourites dialog appears only when pinning, not unpinning, and only for
                    // posts whose type is not UserPosts.
                    if (addFavorite && pinNews.Status && pinNews.NewsType != NewsType.UserPosts)
                    {
                        DialogService.ShowMessage($"The post has been added to My favourites!", "News/Offers", AppResources.ButtonClose, null);
                        Messenger.Default.Send(NewPromotion.NewPromotionId, "MESSAGE_PIN_NEWS");
                    }
                }, (ex) =>
                {

                }, false
                );
            }
            catch (System.OperationCanceledException)
            {

            }
        }

        public void InterestNews()
        {
            // Once interest is registered, another tap does nothing for vendor posts and shows an
            // error for all other posts.
            if (Interested)
            {
                if (CreatedByType == NewsCreatedByType.ByVendor)
                {
                    return;
                }

                DialogService.ShowError("You cannot cancel a Coupon already retrieved.", "Coupon", AppResources.ButtonClose, null);

                return;
            }

            // This comparison is lifted over the nullable maximum. With no maximum it is false and
            // the request goes ahead; with a maximum of 20 and 20 interested it stops here.
            if (newPromotion.MaximumInterested <= newPromotion.InterestedCount)
            {
                DialogService.ShowError("Maximum is reached! You cannot retrieve this Coupon", "Coupon", AppResources.ButtonClose, null);

                return;
            }

            interestNewsCommand.ExecuteAsync(NewPromotion.NewPromotionId, () =>
            {
                DialogService.ShowMessage("WhatsApp Your Account Manager if you want more information now!", "Thank you for your interest!", AppResources.ButtonClose, null);
                IamInterestedString = "I am interested!";

                // Vendor posts only record the interest. Other posts also increase the local
                // count, refresh the label and open the membership card.
                if (CreatedByType == NewsCreatedByType.ByVendor)
                {
                    NewPromotion.InterestStatus = NewsInterestStatus.Interested;

                    Interested = true;

                    return;
                }
                // Update interested
                NewPromotion.InterestStatus = NewsInterestStatus.Interested;
                Interested = true;
                NewPromotion.InterestedCount++;
                // Unlike UpdateInterested, this keeps the leading spaces, giving "   4/20" when
                // the count goes from 3 to 4.
                InterestedString = NewPromotion.MaximumInterested.HasValue ? $"   {NewPromotion.InterestedCount}/{NewPromotion.MaximumInterested}" : "";

                Navigator.NavigateTo((int)ScreenKey.MembershipCard, true);
            }, (ex) =>
            {
                if (ex is ServiceException exception)
                {
                    // Only this code shows a message. Any other ServiceException ends silently,
                    // while a non-service exception offers the membership sign-up prompt.
                    if (exception.ErrorCode == "-180003") // Redeem limit exceed
                    {
                        DialogService.ShowError("Maximum is reached! You cannot retrieve this Coupon", "Coupon", AppResources.ButtonClose, null);
                    }
                }
                else
                {
                    DialogService.ShowMessage("You must be a member of Vitalis to redeem such benefit. Please fill up the necessary details to join now!", "", AppResources.ButtonOK, AppResources.ButtonCancel, (okClicked) =>
                    {
                        if (okClicked)
                        {
                            // OK opens the membership card with false, whereas a successful
                            // interest opens it with true.
                            Navigator.NavigateTo((int)ScreenKey.MembershipCard, false);
                        }
                    });
                }
            }, false);
        }

        public void AddComment(string content, Action<string> onCompleted = null)
        {
            // Null, empty and whitespace-only content is dropped without any message.
            if(string.IsNullOrEmpty(content) || string.IsNullOrWhiteSpace(content))
            {
                return;
            }

            // Up to 500 characters are accepted. At 501 or more, a dialog is shown and nothing is
            // sent.
            if(content.Length > 500)
            {
                DialogService.ShowMessage("You have reached your maximum limit of characters allowed - 500 characters", "Error");
                return;
            }

            var comment = new NewsPostComment
            {
                NewsId = NewPromotion.NewPromotionId,
                Content = content
            };

            AddCommentCommand.ExecuteAsync(comment, this, onCompleted);
        }

        public void GetNewsPostCommentsFromServer(bool willShowLoading, Action onCompleted = null)
        {
            // A full reload resets the paging and completion flags and empties the list, so the
            // first page lands in an empty collection at offset 0.
            IsLoadMore = false;
            IsAllNewsPostCommentsLoaded = false;
            _skip = 0;
            NewsPostComments.Clear();
            // Both branches deliver results to the same handlers; the loading branch also passes
            // the view model itself to ExecuteAsync.
            if (willShowLoading)
            {
                _getNewsPostCommentsCommand.ExecuteAsync(this, obj =>
                {
                    OnNewsPostCommentsReturned(obj);
                    onCompleted?.Invoke();
                }, OnLoadNewsPostCommentsFromServerGetError);
            }
            else
            {
                _getNewsPostCommentsCommand.ExecuteAsync(obj =>
                {
                    OnNewsPostCommentsReturned(obj);
                    onCompleted?.Invoke();
                }, OnLoadNewsPostCommentsFromServerGetError);
            }
        }

        private void OnNewsPostCommentsReturned(List<NewsPostCommentDetails> obj)
        {
            SetNewsPostComments(obj);
            IsLoadCommentsCompleted = true;
        }

        private void OnLoadNewsPostCommentsFromServerGetError(Exception exception)
        {
            // IsServiceFailed is raised again after Set, because Set does not notify when the flag
            // is already true. Repeated failures therefore still reach the view.
            IsLoadCommentsCompleted = false;
            IsServiceFailed = true;
            RaisePropertyChanged(nameof(IsServiceFailed));
        }

        public void LoadMoreComments()
        {
            // The load-more command derives its offset from the comments already shown.
            _loadMoreNewsPostCommentsCommand.Execute(null);
        }
        #endregion
    }
}
