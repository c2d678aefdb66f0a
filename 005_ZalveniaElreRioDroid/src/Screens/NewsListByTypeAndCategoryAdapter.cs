/*
 * Binds a list of NewPromotion items to recycler rows, all built from one news-item layout. The
 * rows are wired so that taps and delete requests go to callbacks set by the owning fragment. It
 * also serves an item-touch helper: moves are refused, and a swipe-dismiss reports the item
 * through OnNewPromotionRemoved, removes it from the collection and notifies the recycler.
 * IsLoadMore is read by the fragment's scroll listener to avoid asking for a page while one is
 * loading.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class NewsListByTypeAndCategoryAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
    {
        /// <summary>
        /// Backing field; the owning fragment assigns the view model's collection, so removals here
        /// change that shared collection.
        /// </summary>
        private SmartCollection<NewPromotion> _newPromotions;
        protected const int ItemViewNewType = 3;
        protected const int NewsSection = 101;
        /// <summary>
        /// Rebuilt by UpdateListType, with one entry per item.
        /// </summary>
        private List<int> _listType;

        public bool IsLoadMore
        {
            get;
            set;
        }
        public Action<string> OnItemSelected { get; set; }
        public Action<NewPromotion> OnDeleteItem { get; set; }
        
        public SmartCollection<NewPromotion> NewPromotions { 
            // Creates an empty collection on first read if none was assigned, so callers never get
            // null back from this getter.
            get {
                if (this._newPromotions == null)
                {
                    this._newPromotions = new SmartCollection<NewPromotion>();
                }
                return this._newPromotions;
            } 
            set {
                // Assigning null is allowed; the next read replaces it with a new empty
                // collection.
                _newPromotions = value;
                UpdateListType();
            }
        }

        public INavigator Navigator { get; set; }

        public override int ItemCount
        {
            get
            {
                if (this.NewPromotions != null)
                {
                    return this.NewPromotions.Count;
                }
                return 0;
            }
        }

        public Action<Notification> OnNotificationRemoved { get; set; }
        public Action<NewPromotion> OnNewPromotionRemoved { get; set; }

        public NewsListByTypeAndCategoryAdapter(INavigator Navigator)
        {
            this.Navigator = Navigator;
        }

        public override int GetItemViewType(int position)
        {
            return base.GetItemViewType(position);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Skips binding when the position is past the end, which can happen while the
            // collection shrinks.
            if (position >= this.NewPromotions.Count)
            {
                return;
            }

            NewPromotion item = this.NewPromotions[position];

            // Every holder is created as a HomeNewPromotionViewHolder in OnCreateViewHolder, so
            // this cast matches.
            var holder1 = holder as HomeNewPromotionViewHolder;
            holder1.Update(item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is ignored; every row uses the same layout.
            var holder1layout = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.rc_news_promotion_item, parent, false);
            HomeNewPromotionViewHolder holder = new HomeNewPromotionViewHolder(holder1layout)
            {
                OnItemSelected = (newsId) => {
                    // The adapter's OnItemSelected is read at tap time, so a callback set after
                    // the holders exist still takes effect.
                    OnItemSelected?.Invoke(newsId);
                },
                OnDeleteItem = this.OnDeleteItem,
            };

            return holder;
        }

        #region Gesture
        private void UpdateListType()
        {
            // Each call builds a new list with one ItemViewNewType entry per item; four items give
            // [3, 3, 3, 3].
            _listType = new List<int>();

            int count = this.NewPromotions == null ? 0 : this.NewPromotions.Count;
            for (int i = 1; i <= count; i++)
            {
                _listType.Add(ItemViewNewType);
            }
        }

        /// <summary>
        /// Not allowed to move item
        /// </summary>
        /// <param name="fromPosition"></param>
        /// <param name="toPosition"></param>
        /// <returns></returns>
        public bool OnItemMove(int fromPosition, int toPosition)
        {
            return false;
        }

        public void OnItemDismiss(int position)
        {
            // The swiped position is used directly as the collection index.
            var realIndex = position;

            var newsPromotionData = this.NewPromotions[realIndex];
            // The callback runs before the removal, so it still sees the item in the collection.
            InvokeNewsItemRemoved(newsPromotionData);

            UpdateListType();
            // UpdateListType runs after the removal, so it reflects the new count before the
            // recycler animates the removal.
            NotifyItemRemoved(position);
        }

        private void InvokeNewsItemRemoved(NewPromotion newsPromotion)
        {
            OnNewPromotionRemoved?.Invoke(newsPromotion);
            this.NewPromotions.Remove(newsPromotion);
        }
        #endregion

        #region Ultility

        protected virtual bool ShouldShowHeader(int section)
        {
            // Subclasses can override this to hide the header for a section.
            return true;
        }
        #endregion
    }
}
