/*
 * Drives a screen that lists notifications and news-and-promotions. Both are fetched through
 * HomeManager by RelayCommandEx commands built in InitCommands, and the results go into two
 * SmartCollections under the base class's lock. Notifications come in one request covering a fixed
 * day range; the number of New items among them sets NotificationManager's count and the Badge,
 * whose setter tells the view through OnBadgeChanged. Promotions are paged by the _skip offset and
 * a _time anchor; the local cache is shown first, then replaced by the server result, which is
 * cached again. GetAllDataFromServer runs notifications, then promotions, then a password-change
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Definition.Enums;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Dorveza.Core.ViewModels;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class NotificationListViewModel : BaseViewModel
    {
        /// <summary>
        /// Page size for promotions: passed as the take count to the server and used by load-more
        /// to compute and roll back _skip.
        /// </summary>
        private const int NEW_PROMOTIONS_NUMBER = 5;
        /// <summary>
        /// Number of days of notifications requested from the server in one call; notifications are
        /// not paged.
        /// </summary>
        private const int NOITIFICATIONS_DAY_RANGE = 90;

        /// <summary>
        /// Offset of the next promotions page: reset to 0 on refresh, derived from the current
        /// count on load-more, and lowered by one page if that request fails.
        /// </summary>
        private int _skip;
        private HomeManager _homeManager;
        /// <summary>
        /// Time anchor sent with every promotions request: UtcNow on refresh, then the ModifiedDate
        /// of the first item from the local cache or from the latest server result.
        /// </summary>
        private DateTime _time = DateTime.UtcNow;

        private RelayCommand _loadMoreNewPromotionsCommand;
        private RelayCommandEx<List<Notification>> _getNotificationsServiceCommand;
        private RelayCommandEx<List<NewPromotion>> _getNewPromotionsServiceCommand;
        private RelayCommand _markNotificationsAsViewedCommand;

        private bool _isServiceFail;

        private bool _isLoadNotificationFinish;

        private bool _isLoadNewsFinish;

        private int _badge;
        private SmartCollection<Notification> _notifications = new SmartCollection<Notification>();
        private SmartCollection<NewPromotion> _newPromotions = new SmartCollection<NewPromotion>();

        public NotificationListViewModel()
        {
        }

        public int NewsAndPromotionNumber
        {
            get { return NEW_PROMOTIONS_NUMBER; }
        }

        public bool IsLoadMore { get; set; }

        public NotificationData NotificationData { get; set; }

        public SmartCollection<NewPromotion> NewPromotions
        {
            get { return _newPromotions; }
            set { Set(() => NewPromotions, ref _newPromotions, value); }
        }

        public SmartCollection<Notification> Notifications
        {
            get { return _notifications; }
            set { Set(() => Notifications, ref _notifications, value); }
        }

        public bool IsLoadNotificationFinish
        {
            get { return _isLoadNotificationFinish; }
            set { Set(() => IsLoadNotificationFinish, ref _isLoadNotificationFinish, value); }
        }

        public bool IsLoadNewsFinish
        {
            get { return _isLoadNewsFinish; }
            set { Set(() => IsLoadNewsFinish, ref _isLoadNewsFinish, value); }
        }

        public bool IsServiceFail
        {
            get { return _isServiceFail; }
            set { Set(() => IsServiceFail, ref _isServiceFail, value); }
        }

        public int Badge
        {
            get
            {
                // The getter rereads NotificationManager's count on every access, so the private
                // setter matters only for firing OnBadgeChanged; callers set the manager's number
                // first to keep the two in step.
                _badge = NotificationManager.Instance.NotificationsCount;
                return _badge;
            }
            private set
            {
                _badge = value;
                OnBadgeChanged?.Invoke(value);
            }
        }

        public Action<int> OnBadgeChanged { get; set; }

        public HomeManager HomeManager
        {
            // Resolved from the ServiceLocator on first use and cached for the view model's
            // lifetime.
            get { return _homeManager ?? (_homeManager = ServiceLocator.Current.GetInstance<HomeManager>()); }
        }
        public RelayCommand LoadMoreNewPromotionsCommand
        {
            get
            {
                return _loadMoreNewPromotionsCommand ?? (_loadMoreNewPromotionsCommand = new RelayCommand(() =>
                {
                    // Flags the request as paging; GetNewsAndPromotionsFromServer sets it back to
                    // false on refresh.
                    IsLoadMore = true;
                    // The offset comes from the number of items already shown, passed through
                    // RoundOffTo with the page size; the command's lambda reads _skip when it
                    // runs, not when it was built.
                    _skip = NewPromotions == null ? 0 : NewPromotions.Count.RoundOffTo(NEW_PROMOTIONS_NUMBER);
                    _getNewPromotionsServiceCommand
                        .ExecuteAsync((s) =>
                        {
                            // A page is appended: the current items and the new ones are
                            // concatenated and reset into the collection in one step.
                            SetNewPromotions(NewPromotions.Concat(s).ToList());

                        }, (e) =>
                        {
                            // On failure _skip moves back by one page size and the error is
                            // reported through IsServiceFail.
                            _skip -= NewPromotions == null ? 0 : NEW_PROMOTIONS_NUMBER;
                            IsServiceFail = true;
                            RaisePropertyChanged("IsServiceFail");
                        });
                }));
            }
        }

        private RelayCommand<Notification> _deleteNotificationCommand;
        private RelayCommand<NewPromotion> _deleteNewPromotionCommand;
        /// <summary>
        /// Private, so it is reached only through DeleteNotification, which removes the item
        /// locally before this command sends its id to HomeManager.
        /// </summary>
        private RelayCommand<Notification> DeleteNotificationCommand
        {
            get
            {
                return _deleteNotificationCommand ?? (_deleteNotificationCommand = new RelayCommand<Notification>((notification) =>
                {
                    HomeManager.DeleteNotifications(new[] { notification.NotificationId });
                }));
            }
        }

        private RelayCommand<NewPromotion> DeleteNewPromotionCommand
        {
            get
            {
                return _deleteNewPromotionCommand ?? (_deleteNewPromotionCommand = new RelayCommand<NewPromotion>((newPromotion) =>
                {
                    HomeManager.DeleteNewPromotion(newPromotion.NewPromotionId);
                }));
            }
        }

        public void DeleteNotification(Notification notification)
        {
            Notifications.Remove(notification);
            DeleteNotificationCommand.ExecuteAsync(notification);
        }

        public void DeleteNewsPromotion(NewPromotion newPromotion)
        {
            // Same local-first removal as DeleteNotification, but for promotions.
            NewPromotions.Remove(newPromotion);
            DeleteNewPromotionCommand.ExecuteAsync(newPromotion);
        }

        public void GetNotificationsFromServer(System.Action onCompleted = null)
        {
            _getNotificationsServiceCommand.ExecuteAsync((obj) =>
            {
                // Only notifications with Status New count toward the badge; for example, 3 New
                // among 10 returned sets the badge to 3 while all 10 are listed.
                var count = obj.Count(IsNewNotification);
                NotificationManager.Instance.SetNotificationNumber(count);
                Badge = count;
                SetNotifications(obj);
                IsLoadNotificationFinish = true;
                onCompleted?.Invoke();
            }, exception =>
            {
                // On failure onCompleted is not called, so a chain started by GetAllDataFromServer
                // ends here; this handler hides the loading indicator itself and shows any cached
                // promotions.
                DialogService?.HideLoading();
                List<NewPromotion> result = HomeManager.GetNewPromotionsFromLocal();
                if (result != null && result.Count > 0)
                {
                    SetNewPromotions(result);
                }
            });
        }

        public void GetNewsAndPromotionsFromServer(bool willShowLoading, System.Action onCompleted = null)
        {
            // A refresh restarts paging from the first page with a fresh time anchor.
            IsLoadMore = false;
            _skip = 0;
            _time = DateTime.UtcNow;
            // Cached promotions are shown before the request is made, and their first item's
            // ModifiedDate then becomes the anchor.
            List<NewPromotion> localData = HomeManager.GetNewPromotionsFromLocal();
            if (localData != null && localData.Count > 0)
            {
                SetNewPromotions(localData);
                _time = localData[0].ModifiedDate;
            }
            // Both branches run the same handlers; they differ only in the ExecuteAsync overload,
            // the first passing this view model.
            if (willShowLoading)
            {
                _getNewPromotionsServiceCommand.ExecuteAsync(this,
                    (obj) =>
                    {
                        OnNewsAndPromotionsReturned(obj);
                        onCompleted?.Invoke();
                    },
                    OnNewsAndPromotionsGetError
                );
            }
            else
            {
                _getNewPromotionsServiceCommand.ExecuteAsync((obj) =>
                    {
                        OnNewsAndPromotionsReturned(obj);
                        onCompleted?.Invoke();
                    },
                    OnNewsAndPromotionsGetError);
            }
        }

        private void OnNewsAndPromotionsGetError(Exception exception)
        {
            // Failure clears the finished flag, and onCompleted is never invoked for this request.
            IsLoadNewsFinish = false;
            IsServiceFail = true;
            RaisePropertyChanged("IsServiceFail");
        }

        private void OnNewsAndPromotionsReturned(List<NewPromotion> obj)
        {
            // The server result replaces the list, is saved to the local cache for the next
            // refresh, and its first item's ModifiedDate becomes the new anchor.
            SetNewPromotions(obj);
            HomeManager.SaveNewPromotionsToLocal(obj);
            if (obj != null && obj.Count > 0)
            {
                _time = obj[0].ModifiedDate;
            }
            IsLoadNewsFinish = true;
        }

        public void GetAllDataFromServer()
        {
            // One loading indicator spans both requests: the promotions request starts only after
            // the notifications request succeeds, and the indicator is hidden once both have
            // finished.
            DialogService?.ShowLoading();
            GetNotificationsFromServer(() =>
            {
                GetNewsAndPromotionsFromServer(false, () =>
                {
                    DialogService?.HideLoading();
                    RequirePasswordChangedIfNeeded();
                });
            });
        }

        private void RequirePasswordChangedIfNeeded()
        {
            var user = AppData.Instance.User;
            // The flag is cleared and the user is assigned back to AppData.Instance.User whatever
            // the answer; only a confirmation navigates to Settings.
            if (user.ChangePasswordRequired)
            {
                DialogService.ShowMessage(AppResources.ChangePasswordWarningContent,
                    AppResources.LabelChangePass,
                    AppResources.Yes,
                    AppResources.No, (isConfirmed) =>
                    {
                        user.ChangePasswordRequired = false;
                        AppData.Instance.User = user;
                        if (isConfirmed)
                        {
                            Navigator.NavigateTo((int)ScreenKey.Settings);
                        }
                    });
            }

        }

        /// <summary>
        /// Builds the commands that the load and mark methods use; those methods dereference these
        /// fields, so InitCommands must have run before them. Each service lambda reads _time and
        /// _skip when it executes.
        /// </summary>
        protected override void InitCommands()
        {

            _getNewPromotionsServiceCommand = new RelayCommandEx<List<NewPromotion>>(() =>
            {
                return HomeManager.GetNewPromotionsFromServer(_time, NEW_PROMOTIONS_NUMBER, _skip);
            });

            _getNotificationsServiceCommand = new RelayCommandEx<List<Notification>>(() =>
            {
                return HomeManager.GetNotificationsFromServer(NOITIFICATIONS_DAY_RANGE);
            });

            _markNotificationsAsViewedCommand = new RelayCommand(() =>
            {
                NotificationManager.Instance.MarkAsViewed();
            });
        }

        private void SetNotifications(List<Notification> notifications)
        {
            // Both setters lock on the base class's _locker, so results from concurrent callbacks
            // are not written into a collection at the same time.
            lock (_locker)
            {
                // Sorted newest first by CreatedOnUtc; an empty result swaps in a new collection,
                // otherwise the existing one is reset in place.
                var notis =
                    notifications.OrderByDescending(n => n.CreatedOnUtc).ToList();

                if (notis == null || notis.Count == 0)
                {
                    Notifications = new SmartCollection<Notification>();
                }
                else
                {
                    Notifications.Reset(notis);
                }

                RaisePropertyChanged("Notifications");
            }

        }

        private void SetNewPromotions(List<NewPromotion> newPromotions)
        {
            lock (_locker)
            {
                NewPromotions.Reset(newPromotions);
                RaisePropertyChanged("NewPromotions");
            }
        }

        public void MarkNewNotificationsAsViewed(System.Action onCompleted = null)
        {
            // onCompleted runs right after the local update; it does not wait for the server call.
            MarkNewNotificationsAsViewed(Notifications);
            onCompleted?.Invoke();
        }

        private void MarkNewNotificationsAsViewed(IEnumerable<Notification> notifications)
        {
            // Local state is zeroed before the server is told: the manager count, the badge
            // (firing OnBadgeChanged with 0) and the list, which is set again from the given
            // items.
            NotificationManager.Instance.SetNotificationNumber(0);
            SetNotifications(notifications.ToList());
            Badge = 0;
            IsLoadNotificationFinish = true;
            // If marking fails it is tried once more with no error handler, so a second failure is
            // not reported.
            _markNotificationsAsViewedCommand.ExecuteAsync(null, (exception) =>
          {
              _markNotificationsAsViewedCommand.ExecuteAsync(null, null, false);
          }, false);
        }


        private bool IsNewNotification(Notification notification)
        {
            return notification.Status == NotificationStatus.New;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // Drops the view's badge callback so this view model no longer invokes it after
            // cleanup.
            OnBadgeChanged = null;
        }
    }
}
