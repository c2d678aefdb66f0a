/*
 * Inflates a layout with a recycler view, a swipe refresh layout and a no-data label, each found
 * by id on first use and cached. OnCreatedView gives the list a vertical linear layout manager.
 * The list has no adapter until a subclass assigns Adapter and calls ApplyData.
 */
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// List page with pull-to-refresh and an empty-list label. Subclasses set Adapter and call
    /// ApplyData to show it.
    /// </summary>
    public abstract class BaseRecyclerFragment<TViewModel> : BaseFragment<TViewModel> where TViewModel : BaseViewModel
    {
        private RecyclerView _recyclerView;
        private SwipeRefreshLayout _swipeRefreshLayout;
        private AppCompatTextView _lblNodata;

        protected override int LayoutResource => Resource.Layout.view_base_recycler_fragment;

        protected RecyclerView RecyclerView => _recyclerView ?? (_recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView));

        protected SwipeRefreshLayout SwipeRefreshLayout => _swipeRefreshLayout ?? (_swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout));

        protected AppCompatTextView LabelNoData => _lblNodata ?? (_lblNodata = FindViewById<AppCompatTextView>(Resource.Id.lblNodata));

        protected RecyclerView.Adapter Adapter { get; set; }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // A subclass that overrides OnCreatedView must call base, or the list has no layout
            // manager and shows nothing.
            RecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
        }

        protected void ApplyData()
        {
            // Assigning Adapter alone does not reach the list; only this call hands it over.
            RecyclerView.SetAdapter(Adapter);
        }
    }
}
