using System.Collections.Generic;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Screens.MyBookings;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// The customer's bookings, with one agent's only when opened with that agent's id. A row
    /// opens the booking's details; pulling down loads the list again.
    /// </summary>
    public class MyBookingsFragment : BaseFragmentWithDynamicHeader<CommonHeader, MyBookingsViewModel>
    {
        private readonly BookingsAdapter _adapter = new BookingsAdapter();
        private RecyclerView _recyclerView;
        private SwipeRefreshLayout _swipeRefreshLayout;
        private AppCompatTextView _lblNodata;
        private string _agentId;

        protected override int LayoutResource => Resource.Layout.view_base_recycler_fragment;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            HeaderView.AddBackButton(Navigator);
            LabelNoData.Text = AppResources.EmptyList;
            RecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            RecyclerView.SetAdapter(_adapter);
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            _agentId = arg as string;
            ViewModel.LoadBookings(_agentId);
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.Bookings).WhenSourceChanges(() =>
            {
                LabelNoData.Visibility = ViewModel.Bookings != null && ViewModel.Bookings.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
                _adapter.Items = ViewModel.Bookings;
                _adapter.NotifyDataSetChanged();
                SwipeRefreshLayout.Refreshing = false;
            }).AttachTo(_bindings);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            SwipeRefreshLayout.Refresh += OnRefresh;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= OnRefresh;
        }

        private void OnRefresh(object sender, System.EventArgs e)
        {
            ViewModel.LoadBookings(_agentId);
        }

        protected RecyclerView RecyclerView => _recyclerView ?? (_recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView));

        protected SwipeRefreshLayout SwipeRefreshLayout => _swipeRefreshLayout ?? (_swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout));

        protected AppCompatTextView LabelNoData => _lblNodata ?? (_lblNodata = FindViewById<AppCompatTextView>(Resource.Id.lblNodata));

        private class BookingsAdapter : RecyclerView.Adapter
        {
            public List<Booking> Items { get; set; }

            public override int ItemCount => Items?.Count ?? 0;

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                ((MyBookingsViewHolder)holder).Update(Items[position]);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                return new MyBookingsViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_my_booking, parent, false));
            }
        }
    }
}
