/*
 * Base class for screens that show a vertical menu list in a RecyclerView, with optional
 * pull-to-refresh. After the base view is created it sets up the swipe container and a linear
 * layout manager. Subclasses provide rows through SetData and can turn on refresh by overriding
 * RefreshEnabled and OnRefresh.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Definition;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Implementations.MenuItem;
using Zalvenia.ElreRio.Droid.Implementations.MenuItem.SimpleMenuItem;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Color = Android.Graphics.Color;

namespace Zalvenia.ElreRio.Droid.Screens
{
    abstract class MenuFragment<THeader, TViewModel> : BaseFragmentWithDynamicHeader<THeader, TViewModel>
        where THeader : ZalveniaHeader
        where TViewModel : BaseViewModel
    {
        protected override int LayoutResource => Resource.Layout.Menu;

        MenuAdapter _adapter;
        RecyclerView _moreRecylerView;
        SwipeRefreshLayout _swipeRefreshLayout;

        /// <summary>
        /// Found on first access and cached, so SetData can be called at any time after the view
        /// exists.
        /// </summary>
        protected RecyclerView MenuRecyclerView => _moreRecylerView ?? (_moreRecylerView = FindViewById<RecyclerView>(Resource.Id.recyclerView));
        protected virtual bool RefreshEnabled { get { return false; } }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            InitControl();
        }

        private void InitControl()
        {
            _swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
            // RefreshEnabled is read once here during view creation, so an override must already
            // return its final value by then. The handler is attached only when refresh is
            // enabled.
            _swipeRefreshLayout.Enabled = RefreshEnabled;
            if (RefreshEnabled)
            {
                _swipeRefreshLayout.Refresh += OnRefresh;
            }
            RecyclerView.LayoutManager layoutManager = new LinearLayoutManager(Activity);
            MenuRecyclerView.SetLayoutManager(layoutManager);
        }

        private void OnRefresh(object sender, System.EventArgs e)
        {
            // The spinner is stopped at once, before the subclass hook runs, so refresh work in
            // OnRefresh is done without a visible progress indicator.
            _swipeRefreshLayout.Refreshing = false;
            OnRefresh();
        }

        protected virtual void OnRefresh()
        {

        }

        protected void SetData(IEnumerable<IMenuItemsType> items)
        {
            // Each call builds a new adapter, replacing the whole list rather than updating rows
            // in place.
            _adapter = new MenuAdapter(items);
            MenuRecyclerView.SetAdapter(_adapter);
        }

        protected override void SetBindings()
        {
        }
    }
}
