/*
 * Feeds one RecyclerView with two sections, notifications and news/promotions, each headed by a
 * sub-header row with a button. UpdateListType turns both collections and the show-all flag into
 * _listType, a per-position map of view types that GetItemViewType, OnBindViewHolder and
 * OnItemDismiss index into. It must rerun whenever either collection or the flag changes.
 * Collapsed, the notification section holds at most one row, preferring the first unread
 * notification; expanded, it holds every notification. ShowAll and ShowLess switch modes and send
 * the matching insert or remove notifications. A swipe dismissal reports the removed item through
 * a callback before dropping it from its collection.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;
using Android.Widget;
using System.Linq;
using Zalvenia.ElreRio.Droid.Views;
using Android.Gms.Maps.Model;
using Zalvenia.ElreRio.Core.Services;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class HomeAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
    {
        public bool IsLoadMore { get; set; }

        /// <summary>
        /// The news sub-header button invokes this without a null check, so it must be set before
        /// that button can be tapped.
        /// </summary>
        public Action OnClickRefresh { get; set; }

        /// <summary>
        /// Raised by the notification sub-header button with the requested state, the inverse of
        /// the current flag. The adapter does not toggle itself here, so the owner must respond by
        /// calling ShowAll or ShowLess.
        /// </summary>
        public ExpandStatusChangedHandler OnExpandStatusChanged { get; set; }

        public RecyclerView.LayoutManager LayoutManager { get; set; }

        /// <summary>
        /// Maximum number of notification rows shown while collapsed.
        /// </summary>
        private const int NotificationRange = 1;

		private Context _context;

		/// <summary>
		/// Holds one view type per adapter position, rebuilt by UpdateListType: the notification
		/// header, then the notification rows, then the news header, then one row per promotion.
		/// </summary>
		private List<int> _listType;

        /// <summary>
        /// Number of notification rows currently in the list, not the size of Notifications; it
        /// offsets every promotion position.
        /// </summary>
        private int _notificationCount;

		/// <summary>
		/// View-type codes stored in _listType and switched on in OnCreateViewHolder.
		/// </summary>
		protected const int SubHeaderViewNotificationType = 0;
        protected const int SubHeaderViewNewType = 1;
		protected const int ItemViewNotificationType = 2;
        protected const int ItemViewNewType = 3;

        private SmartCollection<Notification> _notifications;

		public SmartCollection<Notification> Notifications
        {
			get { return _notifications; }
			set
			{
				// Assigning a collection rebuilds the position map at once but calls no Notify
				// method.
				_notifications = value;
				UpdateListType();
            }
        }

		private SmartCollection<NewPromotion> _newPromotions;
		public SmartCollection<NewPromotion> NewPromotions 
		{
			get { return _newPromotions; }
			set
			{
				_newPromotions = value;
				UpdateListType();
			}
		}

		/// <summary>
		/// Counts two header rows plus the visible notification rows and all promotions. With 5
		/// notifications and 3 promotions: collapsed gives 1 + 3 + 2 = 6 rows, expanded gives 5 + 3
		/// + 2 = 10.
		/// </summary>
		public override int ItemCount => (Notifications == null ? 0 :
		                                  _notificationCount) + (NewPromotions == null
			                                                                          ? 0
			                                                                          : NewPromotions.Count) + 2;
		
		private bool _isShowAll;

        /// <summary>
        /// Section identifiers passed to ShouldShowHeader.
        /// </summary>
        protected const int NotificationSection = 100;
        protected const int NewsSection = 101;


        public Dorveza.Core.Interfaces.Views.INavigator Navigator { get; set; }

		public System.Action<Notification> OnNotificationRemoved { get; set; }

		public System.Action<NewPromotion> OnNewPromotionRemoved { get; set; }

		/// <summary>
		/// Setting this only stores the flag; the rows change after the next UpdateListType, which
		/// ShowAll, ShowLess and the collection setters run.
		/// </summary>
		public bool IsShowAll
        {
            get => _isShowAll;
            set
            {
                _isShowAll = value;
            }
        }

		public HomeAdapter(Dorveza.Core.Interfaces.Views.INavigator Navigator, Context context)
		{
			_context = context;
			this.Navigator = Navigator;
		}

		public override int GetItemViewType(int position)
		{
			return _listType[position];
		}

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
			if (_listType[position] == SubHeaderViewNotificationType)
            {
				var subHeaderViewHolder = holder as HomeSubHeaderViewHolder;

				if (!_isShowAll)
                {
					subHeaderViewHolder.Update(Core.Resources.AppResources.LabelNotification, Core.Resources.AppResources.ShowAll);
                }
                else
                {
					subHeaderViewHolder.Update(Core.Resources.AppResources.LabelNotification, Core.Resources.AppResources.ShowLess);
                }
			}
            else if (_listType[position] == SubHeaderViewNewType)
            {
                var subHeaderViewHolder = holder as HomeSubHeaderViewHolder;

                subHeaderViewHolder.Update(Core.Resources.AppResources.LabelNewsPromotions , Core.Resources.AppResources.Refresh);

            }
            else if (_listType[position] == ItemViewNotificationType)
            {
				var notification = GetFirstUnreadNotificationOrDefault(position);
				var itemViewHolder = holder as HomeNotificationViewHolder;
				itemViewHolder.Update(notification);
            }
            else if (_listType[position] == ItemViewNewType)
            {
                // Promotions start after the two headers and the visible notification rows.
                // Collapsed with one notification row, position 3 maps to index 3 - 2 - 1 = 0.
                var newsPromotion = NewPromotions[position - 2 - _notificationCount];
                var itemViewHolder = holder as HomeNewPromotionViewHolder;
                itemViewHolder.Update(newsPromotion);
            }
        }

        /// <summary>
        /// Collapsed, returns the first notification whose status is not Read, whatever the
        /// position, and falls back to Notifications[position - 1] when all are read. Expanded,
        /// position 1 maps to index 0, position 2 to index 1, and so on.
        /// </summary>
        private Core.Models.Notification GetFirstUnreadNotificationOrDefault(int position)
        {
            if (!_isShowAll)
            {
                var notification = Notifications.FirstOrDefault(arg => arg.Status != Core.Definition.Enums.NotificationStatus.Read);
                return notification?? Notifications[position - 1];
            }
            else
            {
                return Notifications[position - 1];
            }
        }

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			RecyclerView.ViewHolder holder = null;
			View v;
            // An unrecognised view type matches no case and returns a null holder.
            switch (viewType)
            {
                case SubHeaderViewNotificationType:
				{
					v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemFooterWithButton, parent, false);
					holder = new HomeSubHeaderViewHolder(v);
					(holder as HomeSubHeaderViewHolder).OnClick = () =>
					{
						OnExpandStatusChanged?.Invoke(!_isShowAll);
                    };
					break;
                }

                case ItemViewNotificationType:
                {
                    v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemHomeNotify, parent, false);
                    holder = new HomeNotificationViewHolder(v);
                    break;
                }

                case SubHeaderViewNewType:
                {
                    v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemFooterWithButton, parent, false);
                    holder = new HomeSubHeaderViewHolder(v);
					(holder as HomeSubHeaderViewHolder).OnClick = () =>
					{
						OnClickRefresh.Invoke();
                    };
					break;
                }
                case ItemViewNewType:
                {
                    v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemNewPromotion, parent, false);
                    holder = new HomeNewPromotionViewHolder(v);
                    break;
                }
            }
			return holder;
		}

        private void ShowAllOrLess(RecyclerView.ViewHolder holder)
        {
            if (!_isShowAll)
                ShowAll(holder);
            else
                ShowLess(holder);
        }

        /// <summary>
        /// Rebuilds the position-to-type map and _notificationCount. When Notifications is null,
        /// _notificationCount is 0.
        /// </summary>
        private void UpdateListType()
		{
			// Rebuilt from scratch so that positions always match the current collections and
			// flag. For example, 5 notifications collapsed with 3 promotions give [0, 2, 1, 3, 3,
			// 3].
			_listType = new List<int>();
            // Add sub header section for notification
            if (ShouldShowHeader(NotificationSection))
            {
                _listType.Add(SubHeaderViewNotificationType);
            }

            // Show all or less for notification
			_notificationCount = 0;
			if (Notifications != null)
			{
				if (!_isShowAll)
				{
                    // Collapsed, there are at most NotificationRange rows: 5 notifications give 1,
                    // an empty collection gives 0.
                    _notificationCount = (Notifications.Count) > NotificationRange ? 1 : Notifications.Count;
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

            // Add sub header section for news and promotions
            if (ShouldShowHeader(NewsSection))
            {
                _listType.Add(SubHeaderViewNewType);
            }

            // All news (current running)
            var newCount = NewPromotions == null ? 0 : NewPromotions.Count;
			for (int i = 1; i <= newCount; i++)
			{
				_listType.Add(ItemViewNewType);
			}
		}

        private void ShowAll(RecyclerView.ViewHolder holder)
        {
            if (!_isShowAll)
            {
                _isShowAll = true;

                if (holder != null && holder is HomeSubHeaderViewHolder)
                    (holder as HomeSubHeaderViewHolder).SubHeaderButton.Text = Core.Resources.AppResources.ShowLess;

                UpdateListType();

                // Inserts the rows that follow the single collapsed row at position 1. With 5
                // notifications, 4 rows go in at positions 2 to 5. Row 1 is refreshed because it
                // now shows the first notification rather than the first unread one. With a single
                // notification, nothing is inserted.
                if(_notificationCount > NotificationRange)
                {
                    NotifyItemRangeInserted(2, Notifications.Count - NotificationRange);
                    NotifyItemChanged(1);
                }
            }
        }

        public void ShowAll()
        {
            // Position 0 is the notification sub-header; its button is relabelled only if that row
            // is currently laid out. LayoutManager must be set before calling this.
            var view = LayoutManager.FindViewByPosition(0);
            if(view != null)
            {
                var button = view.FindViewById<Android.Support.V7.Widget.AppCompatButton>(Resource.Id.button);
                if(button != null)
                {
                    button.Text = Core.Resources.AppResources.ShowLess;
                }
            }

			ShowAll(null);
        }

		private void ShowLess(RecyclerView.ViewHolder holder)
        {
            if (_isShowAll)
            {
                _isShowAll = false;

                if(holder != null && holder is HomeSubHeaderViewHolder)
                    (holder as HomeSubHeaderViewHolder).SubHeaderButton.Text = Core.Resources.AppResources.ShowAll;

                UpdateListType();

                // After collapsing, _notificationCount is 0 or 1, so this runs whenever any
                // notification exists. With 5 notifications, rows 2 to 5 are removed and row 1
                // rebinds to the first unread one; with exactly 1, the removed range is empty.
                if (_notificationCount >= NotificationRange)
                {
                    NotifyItemRangeRemoved(2, Notifications.Count - NotificationRange);
                    NotifyItemChanged(1);
                }
            }
        }

        public void ShowLess()
        {
            var view = LayoutManager.FindViewByPosition(0);
            if (view != null)
            {
                var button = view.FindViewById<Android.Support.V7.Widget.AppCompatButton>(Resource.Id.button);
                if (button != null)
                {
                    button.Text = Core.Resources.AppResources.ShowAll;
                }
            }

            ShowLess(null);
        }
		protected override void Dispose(bool disposing)
		{
			// Drops the layout manager reference before base disposal.
			LayoutManager = null;
            base.Dispose(disposing);
		}

        public bool OnItemMove(int fromPosition, int toPosition)
        {
            // Drag-to-reorder is not supported; returning false refuses every move.
            return false;
        }

        public void OnItemDismiss(int position)
        {
            if (_isShowAll)
            {
                // Expanded, promotions start after all notifications and the two headers. With 5
                // notifications, position 7 is promotion index 7 - 5 - 2 = 0.
                if(position >= Notifications.Count + 2)
                {
                    var newPromotion = NewPromotions[position - Notifications.Count - 2];
                    InvokeNewsItemRemoved(newPromotion);
                }
                else
                {
                    var notification = Notifications[position - 1];
                    InvokeNotificationRemoved(notification);
                }               
            }
            else
            {
                // Collapsed, positions below 2 are the notification header and its single row, so
                // a dismiss there removes the notification chosen by
                // GetFirstUnreadNotificationOrDefault.
                var notification = position >= 2 ? null : GetFirstUnreadNotificationOrDefault(position);
                if (position >= 2)
                {
                    int index = position;
                    // Subtracts both headers, plus the single notification row when one is shown.
                    // Position 3 becomes index 0 when a notification row exists; position 2
                    // becomes index 0 when none does.
                    if (_notificationCount > 0)
                        index -= 3;
                    else
                        index -= 2;
                    var newPromotion = NewPromotions[index];
                    InvokeNewsItemRemoved(newPromotion);
                }
                
				else
					InvokeNotificationRemoved(notification);
			}
			// Compares row counts across the rebuild: a shorter list removes the row, otherwise
			// the row is rebound in place. The second case covers a collapsed list where another
			// notification takes the single slot.
			var previousRowCount = _listType.Count;
			UpdateListType();
            if (_listType.Count < previousRowCount)
                NotifyItemRemoved(position);
            else
                NotifyItemChanged(position);
        }

        private void InvokeNotificationRemoved(Notification notification)
        {
            // The callback runs before removal, so it still sees the item in the collection.
            this.OnNotificationRemoved?.Invoke(notification);
            this.Notifications.Remove(notification);
		}

		private void InvokeNewsItemRemoved(NewPromotion newsPromotion)
		{
			this.OnNewPromotionRemoved?.Invoke(newsPromotion);
			this.NewPromotions.Remove(newsPromotion);
		}

        /// <summary>
        /// Every section gets its header here. ItemCount and the position arithmetic in
        /// OnBindViewHolder and OnItemDismiss rely on both headers being present.
        /// </summary>
        protected virtual bool ShouldShowHeader(int section)
        {
            return true;
        }
    }
}
