/*
 * MyQuotesFragment shows quotes in two recycler lists, responses and pending requests, each filled
 * from a group of the view model's MyQuotes keyed by a localized section title. It keeps the
 * pull-to-refresh spinner in step with the view model. OnLoadData runs GetMyQuotesCommand, while
 * pull-to-refresh and back navigation run GetMyQuotesFromServiceCommand. MyQuotesContainerFragment
 * wraps the list screen under a back-button header, inserting a private subclass that starts its
 * own load once its view is built. MyServicesV2Fragment turns the view model's concierge and
 * assistance entries into grid items that open their details when tapped.
 */
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    using System;
    using Android.Support.V4.Widget;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Dorveza.Core.ViewModels;
    using Dorveza.Droid.Definition.Attributes;
    using Dorveza.Droid.Helpers;
    using Dorveza.Droid.Views;
    using GalaSoft.MvvmLight.Helpers;
    using Zalvenia.ElreRio.Core;
    using Zalvenia.ElreRio.Core.Models;
    using Zalvenia.ElreRio.Core.Resources;
    using Zalvenia.ElreRio.Core.ViewModels;
    using Zalvenia.ElreRio.Droid.Helper;
    using Zalvenia.ElreRio.Droid.Views;
    using Zalvenia.ElreRio.Droid.Views.GridLayout;
    using System.Linq;

    public class MyQuotesFragment : BaseFragment<MyQuotesViewModel>, ISubTabPage
    {
        /// <summary>
        /// Two instances of the same adapter type, one per list.
        /// </summary>
        MyQuotesAdapter _responseQuoteAdapter;
        MyQuotesAdapter _pendingQuoteAdapter;

        protected override int LayoutResource
        {
            get { return Resource.Layout.fragment_quote; }
        }

        SwipeRefreshLayout _swipeRefreshLayout;
        protected SwipeRefreshLayout SwipeRefreshLayout
        {
            get
            {
                return _swipeRefreshLayout ?? (_swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swrRefreshQuote));

            }
        }

        RecyclerView _myQuotesRecyclerView;
        protected RecyclerView MyQuotesRecyclerView
        {
            get
            {
                return _myQuotesRecyclerView ?? (_myQuotesRecyclerView = FindViewById<RecyclerView>(Resource.Id.lvMyQuotes));
            }
        }

        RecyclerView _myPendingQuotesRecyclerView;
        protected RecyclerView MyPendingQuotesRecyclerView
        {
            get
            {
                return _myPendingQuotesRecyclerView ?? (_myPendingQuotesRecyclerView = FindViewById<RecyclerView>(Resource.Id.lvMyPendingRequests));
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Creates the adapters that the MyQuotes binding writes to, so they must exist before
            // that binding's source changes.
            InitControls();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            SwipeRefreshLayout.Refresh += OnRefresh;
            // Both handlers are removed in UnregisterEvents, so repeated register calls do not
            // stack handlers.
            ViewModel.RequestingEnded += OnRefreshingEnded;
        }

        void OnRefresh(object sender, EventArgs e)
        {
            ViewModel.GetMyQuotesFromServiceCommand.Execute(null);
        }

        void OnRefreshingEnded()
        {
            SwipeRefreshLayout.Refreshing = false;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= OnRefresh;
            ViewModel.RequestingEnded -= OnRefreshingEnded;
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.MyQuotes).WhenSourceChanges(() =>
            {
                // A null or empty MyQuotes leaves both lists and the spinner untouched; the IsBusy
                // binding below still stops the spinner.
                if (ViewModel.MyQuotes != null && ViewModel.MyQuotes.Count > 0)
                {
                    // The group is looked up by its localized section title. A null group leaves
                    // that list's previous items in place.
                    var items = ViewModel.MyQuotes[AppResources.ResponseToMyQuotes];
                    if (items != null)
                    {
                        _responseQuoteAdapter.Items = items;
                        _responseQuoteAdapter.NotifyDataSetChanged();
                    }

                    var pendingItems = ViewModel.MyQuotes[AppResources.MyPendingRequests];
                    if (pendingItems != null)
                    {
                        _pendingQuoteAdapter.Items = pendingItems;
                        _pendingQuoteAdapter.NotifyDataSetChanged();
                    }

                    // The spinner stops as soon as quote data has arrived.
                    SwipeRefreshLayout.Refreshing = false;
                }

            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.IsBusy).WhenSourceChanges(() =>
            {
                // Stops the spinner whenever work ends, including requests that produced no
                // quotes.
                if (!ViewModel.IsBusy)
                {
                    SwipeRefreshLayout.Refreshing = false;
                }
            }).AttachTo(_bindings);
        }

        private void InitControls()
        {
            MyQuotesRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            _responseQuoteAdapter = new MyQuotesAdapter();
            MyQuotesRecyclerView.SetAdapter(_responseQuoteAdapter);
	
            MyPendingQuotesRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
             _pendingQuoteAdapter = new MyQuotesAdapter();
            MyPendingQuotesRecyclerView.SetAdapter(_pendingQuoteAdapter);
            // Two spinner colors come from the app configuration and the third from the Primary
            // color resource.
            SwipeRefreshLayout.SetColorSchemeColors(App.Instance.Configs.MainColor1, App.Instance.Configs.MainColor1, Resource.Color.Primary);
        }

        protected override void OnNavigateBack()
        {
            // Quotes are fetched again from the service each time the user returns to this screen.
            ViewModel.GetMyQuotesFromServiceCommand.Execute(null);
        }

        public void OnVisible()
        {
        }

        public void OnLoadData()
        {
            ViewModel.GetMyQuotesCommand.Execute(null);
        }
    }

    internal class MyQuotesContainerFragment : BaseFragmentWithDynamicHeader<CommonHeader>
    {
        protected override int LayoutResource => Resource.Layout.frag_my_quotes_container;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.AddBackButton(Navigator);
            // The list fragment is placed into container_flyt of this container's own layout
            // through the child fragment manager.
            ChildFragmentManager.BeginTransaction().Replace(Resource.Id.container_flyt, new QuotesFragment()).Commit();
        }

        private class QuotesFragment : MyQuotesFragment
        {
            protected override void OnCreatedView(LayoutInflater inflater)
            {
                base.OnCreatedView(inflater);
                // Starts the initial load right after the lists and adapters are built; this is
                // the subclass's only change from MyQuotesFragment.
                OnLoadData();
            }
        }
    }

    [BackStackIgnore]
    internal class MyServicesV2Fragment : BaseGridLayoutFragment<CommonHeader, MyServicesViewModel>
    {
        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.ConciergeAndAssistances)
                .WhenSourceChanges(() =>
                {
                    // A null ConciergeAndAssistances yields null items. Each entry gets its own
                    // item view model, which is captured by that grid item's click action.
                    var items = ViewModel.ConciergeAndAssistances?.Select(ca =>
                    {
                        var viewModel = new SerivceItemViewModel { ConciergeAndAssistance = ca };
                        return new AsyncGridItem { Title = ca.Title, IconUrl = ca.IconUrl, OnClick = () => viewModel.NavigateToDetailsCommand.Execute(null) };
                    });

                    // A fresh adapter is built on every change and replaces the previous grid
                    // contents through SetItems.
                    var adapter = new AsyncGridLayoutAdapter { Items = items};
                    SetItems(adapter);
                })
                .AttachTo(_bindings);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.IsAddNotificationBell = true;
        }

        protected override void LoadData(object arg)
        {
            // Only starts the fetch; the ConciergeAndAssistances binding rebuilds the grid when
            // the result arrives.
            ViewModel.GetConciergeAssistanceCommand.Execute(null);
        }
    }
}
