/*
 * Lists product categories and supports search. Two recycler views share one adapter, and only one
 * of them is visible at a time. LoadData fetches the categories, and the Data binding fills the
 * normal list unless a search is active. Tapping search with non-empty text sets _isSearch and
 * runs the search. The SearchList binding then shows the search list and, when there are no
 * results, the no-data label. Clearing the search box restores the full Data list. The header's
 * back button and notification bell both run GoBackCommand.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Android.Support.V7.Widget;


namespace Zalvenia.ElreRio.Droid.Screens
{
    public class
        ProductCategoriesFragment : BaseFragmentWithDynamicHeader<ProductCategoriesHeader, ProductCategoriesViewModel>
    {
        ProductCategoriesAdapter _adapter;
        /// <summary>
        /// True while search results are shown. It is set before SearchCommand runs, so the
        /// SearchList binding reacts and Data changes are ignored. SetData overwrites it on every
        /// call.
        /// </summary>
        bool _isSearch;
        RecyclerView _rcvProductCategories;
        RecyclerView _rcvProductCategoriesSearch;
        AppCompatTextView _noDataTextView;
        public ProductCategoriesFragment()
        {
            TabBarHidden = true;
        }
        protected override int LayoutResource => Resource.Layout.fragment_product_categories;

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            ViewModel.GetProductCategoriesCommand.Execute(null);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            HeaderView.OnBackButtonClicked += OnBackButtonClicked;
            HeaderView.OnValueChanged += OnValueChanged;
            HeaderView.OnSearchButtonClicked += OnSearchButtonClicked;
            HeaderView.IsAddNotificationBell = true;
            // This is assigned rather than subscribed, so UnregisterEvents leaves it in place.
            HeaderView.OnNotificationItemClicked = () =>
            {
                ViewModel.GoBackCommand.Execute(null);
            };
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            HeaderView.OnBackButtonClicked -= OnBackButtonClicked;
            HeaderView.OnValueChanged -= OnValueChanged;
            HeaderView.OnSearchButtonClicked -= OnSearchButtonClicked;
        }

        void OnSearchButtonClicked(object sender, string e)
        {
            // An empty query is ignored and the current mode stays as it is.
            if (!string.IsNullOrEmpty(e))
            {
                _isSearch = true;
                ViewModel.SearchCommand.Execute(e);
            }
        }

        void OnValueChanged(object sender, EventArgs e)
        {
            // Reacts only when the box becomes empty. SetData with false shows the full list again
            // and resets _isSearch.
            if (string.IsNullOrEmpty((sender as EditText).Text))
            {
                NoDataTextView.Visibility = ViewStates.Gone;
                SetData(ViewModel.Data, false);
            }
        }

        void OnBackButtonClicked(object sender, EventArgs e)
        {
            ViewModel.GoBackCommand.Execute(null);
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.Data).WhenSourceChanges(() =>
            {
                // While searching, Data updates do not replace the results on screen.
                if (ViewModel.Data != null && !_isSearch)
                {
                    NoDataTextView.Visibility = ViewStates.Gone;
                    SetData(ViewModel.Data, false);
                }
            }).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.SearchList).WhenSourceChanges(() =>
            {
                // SetData recalculates the label's visibility, so it ends up visible only when the
                // search returned nothing.
                if (_isSearch)
                {
                    NoDataTextView.Visibility = ViewStates.Visible;
                    SetData(ViewModel.SearchList, true);
                }
            }).AttachTo(_bindings);
        }

        void InitControls()
        {
            // A single adapter serves both lists. Its IsSearch flag, set in SetData, tells it
            // which mode the rows are in.
            _adapter = new ProductCategoriesAdapter(Navigator);
            ProductCategoriesRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            ProductCategoriesRecyclerView.SetAdapter(_adapter);
            ProductCategoriesSearchRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            ProductCategoriesSearchRecyclerView.SetAdapter(_adapter);
        }

        void ShowSearchList(bool isSearch)
        {
            ProductCategoriesSearchRecyclerView.Visibility = isSearch ? ViewStates.Visible : ViewStates.Gone;
            ProductCategoriesRecyclerView.Visibility = !isSearch ? ViewStates.Visible : ViewStates.Gone;
        }

        void SetData(Dorveza.Core.Helpers.SmartCollection<ProductCategory> data, bool isSearch)
        {
            _isSearch = isSearch;
            ShowSearchList(isSearch);
            // With zero results in search mode the label is visible. An empty list in normal mode
            // keeps it hidden.
            NoDataTextView.Visibility = (data == null || data.Count == 0) && isSearch ? ViewStates.Visible : ViewStates.Gone;
            // The collection itself is handed over, and NotifyDataSetChanged then redraws every
            // row.
            _adapter.Items = data;
            _adapter.IsSearch = isSearch;
            _adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// The views are found on first access and cached. InitControls, called from OnCreatedView,
        /// is the first to touch them.
        /// </summary>
        protected RecyclerView ProductCategoriesRecyclerView => _rcvProductCategories ?? (_rcvProductCategories = FindViewById<RecyclerView>(Resource.Id.recyclerView_product_categories));
        protected RecyclerView ProductCategoriesSearchRecyclerView => _rcvProductCategoriesSearch ?? (_rcvProductCategoriesSearch = FindViewById<RecyclerView>(Resource.Id.recyclerView_product_categories_search));
        protected AppCompatTextView NoDataTextView => _noDataTextView ?? (_noDataTextView = FindViewById<AppCompatTextView>(Resource.Id.textView_no_data_view));
    }
}
