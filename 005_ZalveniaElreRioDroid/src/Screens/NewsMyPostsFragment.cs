/*
 * Lists the user's own news posts in a vertical RecyclerView, with pull-to-refresh, an add-post
 * button and item touch handling through HomeItemTouchHelperCallback. The adapter holds the view
 * model's NewsPosts list. Whenever that property changes, the binding only notifies the adapter
 * and clears its load-more flag. LoadData and pull-to-refresh both request posts from the server.
 * The nested EndlessScrollListener raises LoadMoreEvent near the end of the list, and the fragment
 * then marks the adapter as loading and asks for more posts unless all are loaded. RegisterEvents
 * and UnregisterEvents rely on the swipe layout that InitControls looks up.
 */
using System;
using System.Linq.Expressions;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Android.Animation;
using Android.Support.V4.View;
using static Android.Views.GestureDetector;
using Zalvenia.ElreRio.Core;

namespace Zalvenia.ElreRio.Droid.Screens
{
	public class NewsMyPostsFragment : BaseFragmentWithDynamicHeader<CommonHeader, NewsMyPostsViewModel>
	{
		private SwipeRefreshLayout _swipeRefreshLayout;
		private NewsListByTypeAndCategoryAdapter _adapter;
		private RecyclerView _recyclerView;
		private AppCompatButton _addButton;
		private AppCompatTextView _addButtonDescTextView;

		/// <summary>
		/// Looks the button up on first access and caches it in _addButton.
		/// </summary>
		public AppCompatButton AddPostButton => _addButton ?? (_addButton = FindViewById<AppCompatButton>(Resource.Id.addButton));

		public NewsMyPostsFragment()
		{

		}

		protected override int LayoutResource => Resource.Layout.fragment_my_news_posts;

		protected override void OnCreatedView(LayoutInflater inflater)
		{
			InitControls();
		}

		private void InitControls()
		{
			// This screen shows no header at all.
			HeaderView.Visibility = ViewStates.Gone;

			var addPostButtonDrawable = Resources.GetDrawable(Resource.Drawable.ic_circle_plus_blue);
			// Multiply tints the plus icon with the configured second main colour, so it matches
			// the button text colour set below.
			addPostButtonDrawable.SetColorFilter(ColorUtils.FromHex(App.Instance.Configs.MainColor2), Android.Graphics.PorterDuff.Mode.Multiply);

			// 16 dp converted to pixels pads the left, top and right sides; the bottom gets no
			// padding.
			var padding = (int)this.Context.ConvertDpToPx(16);
			AddPostButton.SetPadding(padding, padding, padding, 0);

			this.AddPostButton.Text = $"  {AppResources.AddNewPost}";
			this.AddPostButton.Gravity = Android.Views.GravityFlags.CenterVertical | Android.Views.GravityFlags.Left;

			AddPostButton.LeftIcon(addPostButtonDrawable);
			this.AddPostButton.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2));

			// The adapter must exist before SetupRecyclerView, which passes _adapter to the
			// RecyclerView, the scroll listener and the touch helper.
			SetupAdapter();

			_swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipe_refresh);
			// Set the color scheme of the refreshLayout.
			_swipeRefreshLayout.SetColorSchemeColors(new[]{
											App.Instance.Configs.MainColor1,
											App.Instance.Configs.MainColor1,
											(int)Resources.GetColor(Resource.Color.text_hint)});

			_addButtonDescTextView = FindViewById<AppCompatTextView>(Resource.Id.shareButtonDescTextView);
			this._addButtonDescTextView.Text = AppResources.SharePostDescription;
			this._addButtonDescTextView.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2, 100));

			SetupRecyclerView();
		}

		protected override void RegisterEvents()
		{
			base.RegisterEvents();
			this._swipeRefreshLayout.Refresh += RefreshLayout;
			this.AddPostButton.Click += OnPressAddPostButton;
		}

		private void OnPressAddPostButton(object sender, EventArgs e)
		{
			ViewModel.NavigateToAddPost();
		}

		protected virtual void RefreshLayout(object sender, System.EventArgs e)
		{
			// The spinner is hidden at once rather than when the server reply arrives.
			this._swipeRefreshLayout.Refreshing = false;
			LoadDataForNewsPostsList();
		}

		protected override void UnregisterEvents()
		{
			base.UnregisterEvents();

			// Any exception while unsubscribing from the swipe layout is swallowed so the button
			// handler below is still removed.
			try
			{
				if (this._swipeRefreshLayout != null)
				{
					this._swipeRefreshLayout.Refresh -= RefreshLayout;
				}
			}
			catch (Exception)
			{

			}
			this.AddPostButton.Click -= OnPressAddPostButton;      
		}

		protected override void LoadData(object arg)
		{
			base.LoadData(arg);
			LoadDataForNewsPostsList();
		}

		private void LoadDataForNewsPostsList()
		{
			ViewModel.GetNewsPostsFromServer(true);
		}

		private void SetupRecyclerView()
		{
			_recyclerView = FindViewById<RecyclerView>(Resource.Id.recycler_view);
			_recyclerView.HasFixedSize = true;
			// With no item animator, NotifyDataSetChanged redraws the list without change
			// animations.
			_recyclerView.SetItemAnimator(null);
			_recyclerView.SetAdapter(_adapter);
			
			var linearManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
			_recyclerView.SetLayoutManager(linearManager);
			SetupRecyclerViewScrollListener(linearManager);

			var callback = new HomeItemTouchHelperCallback(_adapter);
			var itemTouchHelper = new ItemTouchHelper(callback);
			itemTouchHelper.AttachToRecyclerView(_recyclerView);
		}

		protected virtual void SetupRecyclerViewScrollListener(LinearLayoutManager _linearManager)
		{
			// The view model's page size replaces the listener's default of 9.
			var _recyclerScrollListener = new EndlessScrollListener(_linearManager, _adapter)
			{
				PagingNumber = ViewModel.NewsMyPostsNumber
			};

			_recyclerScrollListener.LoadMoreEvent += (object sender, EventArgs e) =>
			{
				// Setting IsLoadMore blocks further LoadMoreEvent calls until the NewsPosts
				// binding resets it.
				if (!this.ViewModel.IsAllNewsLoaded)
				{
					this._adapter.IsLoadMore = true;
					ViewModel.LoadMoreNewsPosts();
				}
			};

			_recyclerView.AddOnScrollListener(_recyclerScrollListener);
		}

		protected virtual void SetupAdapter()
		{
			_adapter = new NewsListByTypeAndCategoryAdapter(Navigator)
			{
				OnNewPromotionRemoved = (NewPromotion newPromotion) =>
				{
					this.ViewModel.DeleteNews(newPromotion);
				},
				OnItemSelected = ViewModel.UpdateViewOfNews,
				OnDeleteItem = ViewModel.DeleteNews
			};
			// The adapter shares the list object the view model holds at this moment.
			_adapter.NewPromotions = ViewModel.NewsPosts;
		}

		protected override void SetBindings()
		{
			this.SetBinding(() => ViewModel.NewsPosts).WhenSourceChanges(() =>
			{
				if (ViewModel.NewsPosts != null)
				{
					// IsLoadMore is cleared after the refresh so that scrolling can request the
					// next page again.
					_adapter.NotifyDataSetChanged();
					_adapter.IsLoadMore = false;
				}
			}).AttachTo(_bindings);
		}

		/// <summary>
		/// Detects that the list is scrolled to its last item and raises LoadMoreEvent, but only
		/// when no load is pending and at least one page of items is present.
		/// </summary>
		protected class EndlessScrollListener : RecyclerView.OnScrollListener
		{
			private readonly LinearLayoutManager LayoutManager;
			private readonly NewsListByTypeAndCategoryAdapter _adapter;

			public event EventHandler LoadMoreEvent;

			public int PagingNumber { get; set; } = 9;

			public EndlessScrollListener(LinearLayoutManager layoutManager, NewsListByTypeAndCategoryAdapter adapter)
			{
				LayoutManager = layoutManager;
				_adapter = adapter;
			}

			public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
			{
				base.OnScrolled(recyclerView, dx, dy);
				var visibleItemCount = recyclerView.ChildCount;
				var totalItemCount = recyclerView.GetAdapter().ItemCount;
				var firstVisibleItemPosition = LayoutManager.FindFirstVisibleItemPosition();

				if (!_adapter.IsLoadMore)
				{
					// Both counts come from the same adapter, so this reduces to "at least
					// PagingNumber items". For example, with PagingNumber 9, a list of 5 items
					// never pages, while a list of 12 items does.
					if (totalItemCount >= (_adapter.ItemCount >= PagingNumber ? _adapter.ItemCount : PagingNumber))
					{
						// Example: 12 items, first visible at 8 and 4 children on screen gives 8 +
						// 4 = 12 ≥ 12, so loading fires. ChildCount includes items that are only
						// partly visible.
						if ((visibleItemCount + firstVisibleItemPosition) >= totalItemCount)
						{
							LoadMoreEvent?.Invoke(this, null);
						}
					}
				}
			}
		}		
	}
}
