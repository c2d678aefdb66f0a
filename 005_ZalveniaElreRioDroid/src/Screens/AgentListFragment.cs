/*
 * Shows the agent list with pull-to-refresh, a no-data text, an add button and an optional header
 * with a back button. LoadData runs GetAgentsCommand and sets up the header. A binding on
 * ViewModel.Agents pushes each new list into the adapter, toggles the empty-state text and stops
 * the refresh spinner. Pull-to-refresh runs the service command and hands its result to
 * ViewModel.SetData. Views are looked up on first use and then cached in fields.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using GalaSoft.MvvmLight.Helpers;
using System;
using System.Linq.Expressions;
using static Android.Support.V4.Widget.SwipeRefreshLayout;
using Zalvenia.ElreRio.Core.ViewModels;
using System.Collections.Generic;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Android.Support.V4.App;
using Android.Util;
using Dorveza.Droid.Helpers;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Resources;
using Fragment = Android.Support.V4.App.Fragment;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentListFragment : BaseFragmentWithDynamicHeader<AddButtonHeader, AgentListViewModel>
    {
        private AgentListAdapter _adapter;
        /// <summary>
        /// Starts false and changes only when LoadData receives a bool, so a later null argument
        /// keeps the previous value.
        /// </summary>
        private bool _headerVisible;
        private RecyclerView _agentsRecyclerView;
        private SwipeRefreshLayout _swipeRefreshLayout;
        private AppCompatTextView _noDataTextView;
        private Button _btnAdd;

        protected override int LayoutResource => Resource.Layout.fragment_agent_list;

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // The list shown on screen is updated through the Agents binding, not directly from
            // this call.
            ViewModel.GetAgentsCommand.Execute(null);
            if (arg != null)
            {
                if (arg is bool headerVisible)
                {

                    _headerVisible = headerVisible;
                }
            }
            if (_headerVisible)
            {
                // The visible header gets a single left image button that navigates back.
                HeaderView.Visibility = ViewStates.Visible;
                var headerItem = ZalveniaHeaderItem.CreateImageButton(Context, Resource.Drawable.ic_icon, () => Navigator.GoBack());
                List<ZalveniaHeaderItem> headerItems = new List<ZalveniaHeaderItem>();
                headerItems.Add(headerItem);
                HeaderView.SetLeftItems(headerItems);
            }
            else
            {
                // 40 dp is converted to pixels for the current screen density; at density 2.0 this
                // gives 80 px of bottom padding. Clip-to-padding is off, so rows can still scroll
                // through that space.
                int px = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 40, Context.Resources.DisplayMetrics);
                AgentsRecyclerView.SetPadding(0, 0, 0, px);

                HeaderView.Visibility = ViewStates.Gone;
            }
            
        }

        /// <summary>
        /// Reloads the agents when the user comes back to this screen, for example after the add
        /// screen.
        /// </summary>
        protected override void OnNavigateBack()
        {
            ViewModel.GetAgentsCommand.Execute(null);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls(inflater.Context);
            HeaderView.ShowAddButton();
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            SwipeRefreshLayout.Refresh += OnRefresh;
            HeaderView.OnItemButtonClicked += HeaderView_OnItemButtonClicked;
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            // The spinner is stopped in the Agents binding, not in this callback.
            ViewModel.GetAgentsServiceCommand.ExecuteAsync<List<Agent>>( obj => ViewModel.SetData(obj));
        }

        protected override void UnregisterEvents()
        {
            HeaderView.OnItemButtonClicked -= HeaderView_OnItemButtonClicked;
            SwipeRefreshLayout.Refresh -= OnRefresh;
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.Agents)
                .WhenSourceChanges(() =>
                {
                    // A null or empty list shows the no-data text; for example, Count 0 gives
                    // Visible and Count 3 gives Gone.
                    NoDataTextView.Visibility = ViewModel.Agents != null && ViewModel.Agents.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
                    // Gives AddAgentFragment the current agents list.
                    AddAgentFragment.Agents = ViewModel.Agents;
                    // The adapter shares the view model's collection, and NotifyDataSetChanged
                    // rebinds every row.
                    _adapter.Items = ViewModel.Agents;
                    _adapter.NotifyDataSetChanged();
                    SwipeRefreshLayout.Refreshing = false;
                }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.AddAvalable)
                .WhenSourceChanges(() =>
                {
                    // The add button is shown only when AddAvalable is true.
                    ButtonAdd.Visibility = ViewModel.AddAvalable ?  ViewStates.Visible : ViewStates.Gone;
                }).AttachTo(_bindings);
        }

        private void HeaderView_OnItemButtonClicked(object sender, ScreenKey e)
        {
            // The header's add item and ButtonAdd both run the same navigation command.
            ViewModel.NavigateToAddAgentCommand.Execute(null);
        }

        /// <summary>
        /// Creates _adapter, which the Agents binding dereferences, so this must have run before
        /// that binding fires.
        /// </summary>
        private void InitControls(Context context)
        {
            var layoutManager = new LinearLayoutManager(context);
            
            // Lets rows draw into the bottom padding that LoadData adds when the header is hidden.
            AgentsRecyclerView.SetClipToPadding(false);
            AgentsRecyclerView.SetLayoutManager(layoutManager);
            _adapter = new AgentListAdapter();
            AgentsRecyclerView.SetAdapter(_adapter);

            // The refresh spinner cycles through the configured main color twice and then the
            // accent color.
            SwipeRefreshLayout.SetColorSchemeColors(App.Instance.Configs.MainColor1, App.Instance.Configs.MainColor1, ContextCompat.GetColor(context, Resource.Color.colorAccent));
            ButtonAdd.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2));
            ButtonAdd.Text = AppResources.AddMerchant;
            ButtonAdd.Click += ButtonAdd_Click;
          }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            ViewModel.NavigateToAddAgentCommand.Execute(null);
        }

        /// <summary>
        /// Each view property below calls FindViewById once and returns the cached view on later
        /// calls.
        /// </summary>
        protected RecyclerView AgentsRecyclerView
        {
            get
            {
                return _agentsRecyclerView ?? (_agentsRecyclerView = FindViewById<RecyclerView>(Resource.Id.RecyclerViewAgents));
            }
        }

        protected SwipeRefreshLayout SwipeRefreshLayout
        {
            get
            {
                return _swipeRefreshLayout ?? (_swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.SwipeRefreshLayoutAgents));
            }
        }

        protected AppCompatTextView NoDataTextView
        {
            get
            {
                return _noDataTextView ?? (_noDataTextView = FindViewById<AppCompatTextView>(Resource.Id.TextViewNoDataAgent));
            }
        }

        protected Button ButtonAdd
        {
            get
            {
                return _btnAdd ?? (_btnAdd = FindViewById<Button>(Resource.Id.ButtonAdd));
            }
        }
    }
}
