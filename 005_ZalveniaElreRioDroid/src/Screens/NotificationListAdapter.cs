/*
 * Feeds a RecyclerView with one row per notification, capped at a single row while IsShowAll is
 * false. Assigning Notifications rebuilds the per-row type list and the row count through
 * UpdateListType. IsShowAll is read only when that list is rebuilt or a row is bound, so a change
 * to it takes effect after Notifications is reassigned or a row is dismissed. Binding resolves
 * each row to a notification, and in collapsed mode it prefers an unread one. A swipe dismissal
 * reports the notification through OnNotificationRemoved, removes it from the collection, rebuilds
 * the rows and tells the RecyclerView whether a row disappeared or only changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    class NotificationListAdapter : RecyclerView.Adapter, Views.IItemTouchHelperAdapter
    {
        protected const int SubHeaderViewNotificationType = 0;

        protected const int SubHeaderViewNewType = 1;

        protected const int ItemViewNotificationType = 2;

        protected const int ItemViewNewType = 3;

        /// <summary>
        /// Cap on the row count in collapsed mode: 5 notifications give 1 row and 0 give 0.
        /// </summary>
        private const int NotificationRange = 1;

        protected const int NotificationSection = 100;

        protected const int NewsSection = 101;

        /// <summary>
        /// View type for each row index, read by GetItemViewType and OnBindViewHolder. After
        /// UpdateListType its length equals _notificationCount.
        /// </summary>
        private List<int> _listType;

        private SmartCollection<Notification> _notifications;

        /// <summary>
        /// Keeps its last value when Notifications is set to null, but ItemCount then reports 0.
        /// </summary>
        private int _notificationCount;

        public bool IsShowAll { get; set; } = true;

        public bool IsLoadMore { get; set; }

        public Action OnClickRefresh { get; set; }

        public ExpandStatusChangedHandler OnExpandStatusChanged { get; set; }

        public RecyclerView.LayoutManager LayoutManager { get; set; }

        public SmartCollection<Notification> Notifications
        {
            get => _notifications;
            set
            {
                _notifications = value;
                UpdateListType();
            }
        }

        public INavigator Navigator { get; set; }

        public override int ItemCount => Notifications != null ? _notificationCount : 0;

        public Action<Notification> OnNotificationRemoved { get; set; }

        public NotificationListAdapter(INavigator Navigator, global::Android.Content.Context context)
        {
            this.Navigator = Navigator;
        }

        public override int GetItemViewType(int position)
        {
            return _listType[position];
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Header rows get a label plus a toggle text: collapsed shows the ShowAll text and
            // expanded shows the ShowLess text.
            if (_listType[position] == SubHeaderViewNotificationType)
            {
                HomeSubHeaderViewHolder notificationSubHeaderViewHolder = holder as HomeSubHeaderViewHolder;
                if (IsShowAll == false)
                {
                    notificationSubHeaderViewHolder.Update(AppResources.LabelNotification, AppResources.ShowAll);
                }
                else
                {
                    notificationSubHeaderViewHolder.Update(AppResources.LabelNotification, AppResources.ShowLess);
                }
            }
            else if (_listType[position] == ItemViewNotificationType)
            {
                // Because the notification comes from GetFirstUnreadNotificationOrDefault, the
                // single collapsed row can show a notification other than the one at this index.
                Notification notification = GetFirstUnreadNotificationOrDefault(position);
                HomeNotificationViewHolder notificationViewHolder = holder as HomeNotificationViewHolder;
                notificationViewHolder.Update(notification);
            }
        }

        /// <summary>
        /// In collapsed mode this returns the first notification whose Status is not Viewed, and
        /// falls back to the one at the position when all are viewed. Example: collapsed with [A
        /// viewed, B unread] and position 0 gives B; with both viewed it gives A.
        /// </summary>
        private Notification GetFirstUnreadNotificationOrDefault(int position)
        {
            //uu tien notifi chua duoc doc
            if (!IsShowAll)
            {
                Notification notification = Notifications.FirstOrDefault(arg => arg.Status != NotificationStatus.Viewed);
                return notification ?? Notifications[position];
            }
            return Notifications[position];
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view;
            RecyclerView.ViewHolder viewHolder = null;

            // Both header view types use one layout and differ only in their click action. A view
            // type outside these four leaves viewHolder null.
            switch (viewType)
            {
                case SubHeaderViewNotificationType:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HomeSubHeaderViewHolder, parent, false);
                    viewHolder = new HomeSubHeaderViewHolder(view);
                    ((HomeSubHeaderViewHolder)viewHolder).OnClick = () =>
                        {
                            // IsShowAll is not changed here; the new value only takes effect once
                            // it is set and UpdateListType runs again.
                            OnExpandStatusChanged?.Invoke(!IsShowAll);
                        };
                    break;
                case ItemViewNotificationType:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HomeNotificationViewHolder, parent, false);
                    viewHolder = new HomeNotificationViewHolder(view);
                    break;
                case SubHeaderViewNewType:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HomeSubHeaderViewHolder, parent, false);
                    viewHolder = new HomeSubHeaderViewHolder(view);
                    ((HomeSubHeaderViewHolder)viewHolder).OnClick = () =>
                        {
                            OnClickRefresh.Invoke();
                        };
                    break;
                case ItemViewNewType:
                    view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HomeNewPromotionViewHolder, parent, false);
                    viewHolder = new HomeNewPromotionViewHolder(view);
                    break;
            }
            return viewHolder;
        }

        /// <summary>
        /// The row count is the full collection size when IsShowAll is true, otherwise min(size,
        /// NotificationRange). Every row gets ItemViewNotificationType, so header types never come
        /// from this list.
        /// </summary>
        void UpdateListType()
        {
            _listType = new List<int>();

            if (Notifications != null)
            {
                if (!IsShowAll)
                {
                    _notificationCount = Notifications.Count > NotificationRange ? NotificationRange : Notifications.Count;
                }
                else
                {
                    _notificationCount = Notifications.Count;
                }
            }

            for (int i = 1; i <= _notificationCount; i++)
            {
                _listType.Add(ItemViewNotificationType);
            }
        }

        protected override void Dispose(bool disposing)
        {
            LayoutManager = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reordering is declined: every move reports false and leaves the collection unchanged.
        /// </summary>
        public bool OnItemMove(int fromPosition, int toPosition)
        {
            return false;
        }

        public void OnItemDismiss(int position)
        {
            // The count before removal decides whether the RecyclerView is told that a row
            // vanished or that it only changed.
            int previousCount = _notificationCount;
            Notification notification;
            // Expanded mode removes the notification at the swiped index. Collapsed mode removes
            // whichever notification the single row shows, which can be an unread one elsewhere in
            // the collection.
            if (IsShowAll)
            {
                notification = Notifications[position];
                InvokeNotificationRemoved(notification);
            }
            else
            {
                notification = GetFirstUnreadNotificationOrDefault(position);
                InvokeNotificationRemoved(notification);
            }
            UpdateListType();
            // Example: collapsed with 3 notifications still has 1 row after removal, so
            // NotifyItemChanged rebinds it to the next pick. Expanded with 3 drops to 2 rows and
            // uses NotifyItemRemoved.
            if (_notificationCount < previousCount)
            {
                NotifyItemRemoved(position);
            }
            else
            {
                NotifyItemChanged(position);
            }
        }

        /// <summary>
        /// The callback sees the notification before it leaves the adapter's collection.
        /// </summary>
        void InvokeNotificationRemoved(Notification notification)
        {
            OnNotificationRemoved?.Invoke(notification);
            Notifications.Remove(notification);
        }
    }
}
