/*
 * Hosts the notification list screen plus three smaller fragments for offers, policies and the
 * profile menu. NotificationListFragment wires NotificationListAdapter to a RecyclerView and
 * copies ViewModel.Notifications into the adapter each time the binding fires. Swipe-dismissed
 * notifications go to ViewModel.DeleteNotification, and pull-to-refresh reloads from the server. A
 * NotificationSelected message marks the matching notification viewed and may open a check-in
 * dialog; if no notifications are loaded yet, the id is kept and applied when the binding next
 * fires. Scrolling to the end runs the view model's load-more command through a private scroll
 * listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Support.V7.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Dorveza.Droid.Definition.Attributes;
using Zalvenia.ElreRio.Droid.Helper;
using Android.Support.V7.Widget.Helper;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Android.App;
using ME.Leolin.Shortcutbadger;
using Zalvenia.ElreRio.Droid.Views.CustomDialog;
using Android.Content;
using Notification = Zalvenia.ElreRio.Core.Models.Notification;

namespace Zalvenia.ElreRio.Droid.Screens
{
	class NotificationListFragment : BaseFragmentWithDynamicHeader<CommonHeader, NotificationListViewModel>
    {
        /// <summary>
        /// Holds an id from a NotificationSelected message that arrived while the adapter had no
        /// notifications. The Notifications binding uses it and then clears it.
        /// </summary>
        private string _selectedNotificationId;

        private NotificationListAdapter _adapter;

        RecyclerView _recyclerView;

        SwipeRefreshLayout _swipeRefreshLayout;

        protected override int LayoutResource
        {
            get => Resource.Layout.NotificationListLayout;
        }

        /// <summary>
        /// The load-more handler only acts while this is false, and LoadDataForHome resets it
        /// before each fetch.
        /// </summary>
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Sets the launcher badge count sent by the view model, showing negative values as 0.
        /// </summary>
        void UpdateBadge(int badge)
        {
            if(badge >= 0)
               ShortcutBadger.ApplyCount(Activity, badge);
            else
               ShortcutBadger.ApplyCount(Activity, 0);
        }

        void LoadDataForHome()
        {
            IsLoaded = false;
            GetNotifications();
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            LoadDataForHome();
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // InitControls must run before the message registration, because
            // HandleNotificationSelected reads the adapter it creates.
            InitControls();
            Messenger.Default.Register<string>(this, "NotificationSelected", HandleNotificationSelected);
            ViewModel.OnBadgeChanged = UpdateBadge;
        }

        void HandleNotificationSelected(string notificationId)
        {
            // When notifications are present the selection is applied at once; otherwise the id is
            // parked for the Notifications binding.
            if(_adapter.Notifications!=null && _adapter.Notifications.Count > 0)
            {
                // SingleOrDefault throws if more than one notification carries the same id.
                var notification = _adapter.Notifications.SingleOrDefault(arg => arg.NotificationId == notificationId);
                if(notification!=null)
                {
                    notification.Status = NotificationStatus.Viewed;
                    var position = _adapter.Notifications.IndexOf(notification);
                    // The index is the position within the adapter's collection, which matches the
                    // row position in expanded mode.
                    _adapter.NotifyItemChanged(position);

                    //checkin
                    PartnerCheckInNotificationData result = JsonConvert.DeserializeObject<PartnerCheckInNotificationData>(notification.NotificationData);
                    // Only a CheckInCompleted payload opens a dialog. Its Parameter string is
                    // itself JSON for a CheckIn, so it is deserialised a second time.
                    if (result != null && result.NotificationType == "CheckInCompleted")
                    {
                        result.CheckInData = JsonConvert.DeserializeObject<CheckIn>(result.Parameter);
                        if (result.CheckInData != null)
                        {
                            var dialog = new CheckInClinicDialog();
                            dialog.LoadContent(result.CheckInData.RegistrationId, result.CheckInData.ClinicName, result.CheckInData.ClinicAddress, result.CheckInData.CheckInTime);
                            DialogCreator.ShowOnView(this, dialog, "CHECKIN_DIALOG");
                        }
                    }
                }
            }
            else
            {
                _selectedNotificationId = notificationId;
            }
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            _swipeRefreshLayout.Refresh += RefreshLayout;
        }

        private void OnNotificationItemClicked(object sender, EventArgs e)
        {
            ViewModel.MarkNewNotificationsAsViewed(() =>
            {
            });
        }

        private void GetNotifications()
        {
            ViewModel.GetNotificationsFromServer(null);
        }

        private void RefreshLayout(object sender, EventArgs e)
        {
            // The spinner stops at once rather than when the reload finishes.
            _swipeRefreshLayout.Refreshing = false;
            LoadDataForHome();
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            // The null check and the swallowed exception let teardown go on even when the refresh
            // layout was never created.
            try
            {
                if(_swipeRefreshLayout!=null)
                    _swipeRefreshLayout.Refresh -= RefreshLayout;
            }
            catch (System.Exception)
            {

            }
        }

        private void InitControls()
        {
            _adapter = new NotificationListAdapter(this.Navigator, Application.Context)
            {
                OnNotificationRemoved = notification =>
               {
                   ViewModel.DeleteNotification(notification);
               }
            };

            _swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.layout_swipe_refresh);
            _swipeRefreshLayout.SetColorSchemeColors(
                App.Instance.Configs.MainColor1,
                App.Instance.Configs.MainColor1,
                Resource.Color.colorAccent);
            _recyclerView = FindViewById<RecyclerView>(Resource.Id.recycler_view);
            _recyclerView.HasFixedSize = true;

            //fix remove recyclerview bug
            _recyclerView.SetItemAnimator(null);
            _recyclerView.SetAdapter(_adapter);
            // One layout manager instance is shared by the RecyclerView, the adapter and the
            // scroll listener, which reads the first visible position from it.
            LinearLayoutManager layoutManager = new LinearLayoutManager(Application.Context, LinearLayoutManager.Vertical, false);
            _adapter.LayoutManager = layoutManager;
            _recyclerView.SetLayoutManager(layoutManager);

            EndlessScrollListener scrollListener = new EndlessScrollListener(layoutManager,_adapter);

            // Replaces the listener's default threshold of 9 with the view model's page size.
            scrollListener.PagingNumber = ViewModel.NewsAndPromotionNumber;
            scrollListener.LoadMoreEvent += ( sender,  e) =>
            {
                if (!IsLoaded)
                {
                    // While IsLoadMore is true, the scroll listener raises no further load-more
                    // events.
                    _adapter.IsLoadMore = true;
                    ViewModel.LoadMoreNewPromotionsCommand.Execute(null);
                }
            };

            _recyclerView.AddOnScrollListener(scrollListener);

            // xu ly su kien swipe delete va move item trong card
            HomeItemTouchHelperCallback callback = new HomeItemTouchHelperCallback(_adapter);

            ItemTouchHelper itemTouchHelper = new ItemTouchHelper(callback);

            itemTouchHelper.AttachToRecyclerView(_recyclerView);

            var backButton = ZalveniaHeaderItem.CreateImageButton(global::Android.App.Application.Context, Resource.Drawable.icon_back, () =>
            {
                // The message handler is dropped before navigating back, so later selections no
                // longer reach this fragment.
                Messenger.Default.Unregister<string>(this, "NotificationSelected");
                this.Navigator.GoBack();
            });

            var item = new List<ZalveniaHeaderItem>()
            {
                backButton
            };

            this.HeaderView.SetLeftItems (item);
        }

        protected override void SetBindings()
        {
            // On each change to ViewModel.Notifications, a parked selection is first applied by
            // marking that notification Viewed. The adapter then gets a new SmartCollection, whose
            // setter recomputes the row count, and every row is redrawn.
            _bindings.Add(this.SetBinding(() => ViewModel.Notifications)
                               .WhenSourceChanges(() =>
                               {
                                    //Neu co notificationId, tuc la push notification va vao man nay truc tiep
                                    if(!string.IsNullOrEmpty(_selectedNotificationId))
                                    {
                                        Notification notification = ViewModel.Notifications?.SingleOrDefault(arg => arg.NotificationId == _selectedNotificationId);
                                        if(notification!=null)
                                        {
                                            notification.Status = NotificationStatus.Viewed;
                                        }
                                        // Cleared whether or not a match was found, so a parked id
                                        // is applied at most once.
                                        _selectedNotificationId = null;
                                    }
                                   _adapter.Notifications = new SmartCollection<Notification>(ViewModel.Notifications);
                                   _adapter.NotifyDataSetChanged();
                                  
                               }));
        }

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();

            // A string parameter is taken as the name of an instance method on this fragment,
            // public or not, and called with no arguments; for example, "LoadDataForHome" reloads
            // the list. The parameter is cleared only when such a method exists.
            if (NavigationParameter is string)
            {
                string methodName = NavigationParameter as string;
                MethodInfo method = this.GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (method != null)
                {
                    method.Invoke(this, new object[] { });
                    NavigationParameter = null;
                }
            }
        }

        public override void OnDestroyView()
        {
            // New notifications are marked viewed each time the view is torn down, with no
            // completion callback.
            ViewModel.MarkNewNotificationsAsViewed(null);
            base.OnDestroyView();
        }

        /// <summary>
        /// Raises LoadMoreEvent when the last row comes into view, the adapter is not already
        /// loading more, and the list holds at least PagingNumber rows.
        /// </summary>
        private class EndlessScrollListener : RecyclerView.OnScrollListener
        {
            public event EventHandler LoadMoreEvent;
            private readonly LinearLayoutManager LayoutManager;
            private readonly NotificationListAdapter _adapter;
            public int PagingNumber { get; set; } = 9;

            public EndlessScrollListener(LinearLayoutManager layoutManager, NotificationListAdapter adapter)
            {
                this.LayoutManager = layoutManager;
                this._adapter = adapter ;
            }

            public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
                base.OnScrolled(recyclerView, dx, dy);
                int visibleItemCount = recyclerView.ChildCount;
                int totalItemCount = recyclerView.GetAdapter().ItemCount;
                int firstVisibleItemPosition = LayoutManager.FindFirstVisibleItemPosition();

                if (_adapter.IsLoadMore == false)
                {
                    // totalItemCount comes from the same adapter, so the test reduces to total >=
                    // PagingNumber with the last row visible. Example: PagingNumber 9 and 10 rows,
                    // with first visible 4 and 6 children, gives 10 >= 10 on both sides, so it
                    // fires; with 5 rows it never fires.
                    if (totalItemCount >= (_adapter.ItemCount>=PagingNumber?_adapter.ItemCount:PagingNumber) && (visibleItemCount + firstVisibleItemPosition) >= totalItemCount)
                    {
                        LoadMoreEvent?.Invoke(this, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the view model's tab items as full-width sub-tabs paged through the child fragment
    /// manager, with a notification bell in the header.
    /// </summary>
    class OffersFragment : BaseFragmentWithDynamicHeader<MembershipHeader, OffersViewModel>
    {
        List<Dorveza.Core.Models.SubTabItem> _tabItems;

        SubTabView offersSubTabView;

        protected override int LayoutResource
        {
            get => Resource.Layout.OffersFragment;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            InitViews(inflater.Context);
        }

        private void InitViews(Context context)
        {
            offersSubTabView = FindViewById<SubTabView>(Resource.Id.offersSubView);
            _tabItems = ViewModel.GetTabItems();

            var adapter = new SubTabViewAdapter(ChildFragmentManager)
            {
                Items = _tabItems
            };

            offersSubTabView.Adapter = adapter;

            offersSubTabView.Style = SubTabView.HeaderStyle.FullWidth;

            HeaderView.IsAddNotificationBell = true;
        }

        protected override void SetBindings()
        {
        }
    }

    /// <summary>
    /// Embeds a PoliciesFragment in frame_container_policy and adds a back button and notification
    /// bell to the header.
    /// </summary>
    class PoliciesContainerFragment : BaseFragmentWithDynamicHeader<CommonHeader>
    {
        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.PoliciesContainerFragment;
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            PoliciesFragment policiesFragment = new PoliciesFragment();
            this.ChildFragmentManager.BeginTransaction().Replace(Resource.Id.frame_container_policy, policiesFragment).Commit();
            HeaderView.AddBackButton(Navigator);
            HeaderView.IsAddNotificationBell = true;
        }

        /// <summary>
        /// Reuses MyPoliciesFragment but also fetches policies from the server after the base load
        /// runs.
        /// </summary>
        class PoliciesFragment : MyPoliciesFragment
        {
            protected override void LoadData(object arg)
            {
                base.LoadData(arg);
                ViewModel.GetMyPoliciesFromServerCommand.Execute(null);
            }
        }
    }

    /// <summary>
    /// Gom profile va insurance lai thanh 1 Fragment.
    /// Profile nay khong co header.
    /// </summary>
    [BackStackIgnore]
    class ProfileContainerFragment : BaseFragmentWithDynamicHeader<CommonHeader, ProfileContainerViewModel>
    {
        protected override int LayoutResource
        {
            get => Resource.Layout.ProfileContainerFragment;
        }

        RecyclerView _recyclerView;

        public ProfileContainerFragment()
        {
        }

        /// <summary>
        /// SetBindings creates its binding only when this observable is set on the view model.
        /// </summary>
        public ProfileContainerFragment(IMembershipInfoObservable membershipInfoObservable)
        {
            ViewModel.MembershipInfoObservable = membershipInfoObservable;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.Visibility = ViewStates.Gone;

            _recyclerView = RootView.FindViewById<RecyclerView>(Resource.Id.recycler_view);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(this.Context, LinearLayoutManager.Vertical, false));
        }

        protected override void SetBindings()
        {
            if (ViewModel.MembershipInfoObservable != null)
            {
                // Each change to MissingFields builds a new menu adapter from ViewModel.GetItems
                // and swaps it in.
                _bindings.Add(this.SetBinding(() => ViewModel.MembershipInfoObservable.MissingFields)
                                  .WhenSourceChanges(() =>
                                  {
                                      var insuranceMenuAdapter = new InsuranceMenuAdapter(ViewModel.GetItems());
                                      _recyclerView?.SetAdapter(insuranceMenuAdapter);
                                  }));
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // The navigator is fetched from the service locator on every resume, before the
            // refresh calls use the view model.
            ViewModel.Navigator = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<INavigator>();
            ViewModel.GetFutureNeeds();
            ViewModel.GetNationalityIfNeed();
        }

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            // Coming back to this screen refreshes future needs again, as OnResume does.
            ViewModel.GetFutureNeeds();
        }

        private void SetAdapter()
        {
            InsuranceMenuAdapter insuranceMenuAdapter = new InsuranceMenuAdapter(ViewModel.GetItems());
            _recyclerView?.SetAdapter(insuranceMenuAdapter);
        }
    }
}
