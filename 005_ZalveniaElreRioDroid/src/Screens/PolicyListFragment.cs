/*
 * Shows the user's policies, grouped, in a pull-to-refresh list. Loading the screen runs
 * GetMyPoliciesCommand, and a swipe runs GetMyPoliciesFromServerCommand. A binding on
 * ViewModel.Data pushes each new value into the adapter, toggles the empty-list label and stops
 * the refresh spinner. The header adds a back action and a notification bell that returns to the
 * main screen.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Support.V4.Widget;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Core.Resources;
using System;
using Zalvenia.ElreRio.Core.Models;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PolicyListFragment : BaseFragmentWithDynamicHeader<QADetailsHeader, PolicyListViewModel>
    {
		PolicyListAdapter _adapter;
        RecyclerView _recyclerView;

		AppCompatTextView _lblNodata;
		SwipeRefreshLayout _swipeRefreshLayout;
		RecyclerView.LayoutManager _layoutManager;

		protected override int LayoutResource
		{
            get
            {
                return Resource.Layout.activity_policy_list;
            }
		}

		protected override void LoadData(object arg)
		{
            base.LoadData(arg);

		    ViewModel.GetMyPoliciesCommand.Execute(null);
		}

		protected override void OnCreatedView(LayoutInflater inflater)
		{
			InitControls();
		}

		protected override void RegisterEvents()
		{
			base.RegisterEvents();
			// Attached in RegisterEvents and detached in UnregisterEvents, so swipes only reach
			// the view model while events are registered.
			SwipeRefreshLayout.Refresh += OnRefresh;
		}

        protected override void UnregisterEvents()
		{
			base.UnregisterEvents();
			SwipeRefreshLayout.Refresh -= OnRefresh;
		}

		void OnRefresh(object sender, EventArgs e)
		{
            ViewModel.GetMyPoliciesFromServerCommand.Execute(null);
		}

        protected override void SetBindings()
		{
			_bindings.Add(this.SetBinding(() => ViewModel.Data)
				.WhenSourceChanges(() => {

					// The label shows for a null or empty list, and is hidden only when Data has
					// at least one group.
					LabelNoData.Visibility = (ViewModel.Data != null && ViewModel.Data.Count > 0) ? ViewStates.Gone : ViewStates.Visible;

					// A null Data leaves the adapter's previous rows in place while the empty
					// label shows.
					if (ViewModel.Data != null)
					{
                        // The handler uses _adapter, which InitControls creates in OnCreatedView.
                        _adapter.Data = ViewModel.Data;
						_adapter.NotifyDataSetChanged();
					}

					// The spinner is cleared on every change to Data, including null, which ends a
					// swipe refresh started in OnRefresh.
					SwipeRefreshLayout.Refreshing = false;
				}));
        }

		private void InitControls()
		{
			LabelNoData.Text = AppResources.EmptyList;
			_adapter = new PolicyListAdapter(Navigator, Activity);
			RecyclerView.SetLayoutManager(LayoutManager);
			RecyclerView.SetAdapter(_adapter);

			HeaderView.Title = AppResources.LabelRaiseClaim;
			HeaderView.OnItemButtonClicked += (sender, e) =>
			{
				Navigator.GoBack();
			};

			HeaderView.IsAddNotificationBell = true;
			HeaderView.OnNotificationItemClicked = () =>
			{
				// The bell goes back to the main screen's key, not just one step back.
				this.Navigator.GoBack((int)ScreenKey.Main);
			};
		}

		protected SwipeRefreshLayout SwipeRefreshLayout => _swipeRefreshLayout ?? (_swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout));

		/// <summary>
		/// Unlike the other lookups, this one searches from RootView directly.
		/// </summary>
		protected AppCompatTextView LabelNoData => _lblNodata ?? (_lblNodata = RootView.FindViewById<AppCompatTextView>(Resource.Id.lblNodata));

        protected RecyclerView RecyclerView => _recyclerView ?? (_recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView));

		/// <summary>
		/// Created lazily with the application context. Because it is virtual, a subclass can
		/// supply another manager. A value set after InitControls has attached the manager does not
		/// reach the RecyclerView.
		/// </summary>
		protected virtual RecyclerView.LayoutManager LayoutManager {
			get
			{
				return _layoutManager ?? (_layoutManager = new LinearLayoutManager(Android.App.Application.Context));
			}
			set
			{
				_layoutManager = value;
			}
		}
	}
}
