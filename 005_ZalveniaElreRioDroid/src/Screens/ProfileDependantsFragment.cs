/*
 * A sub-tab page that lists the user's dependants. InitControl creates the adapter and wires the
 * add button. The binding on ViewModel.Dependants pushes each new collection into the adapter and
 * toggles the empty-list label. Loading runs GetDependantsCommand when the page loads or the user
 * navigates back, guarded by DependantManager. Pull-to-refresh runs
 * GetDependantsFromServiceCommand instead, and its handler is attached and detached with the
 * fragment's event registration.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using System;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Helpers;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Resources;
using Dorveza.Droid.Definition.Attributes;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProfileDependantsFragment : BaseFragment<MyDependantViewModel>, ISubTabPage
    {
        private ProfileDependantsAdapter _adapter;

        #region Initial properties
        /// <summary>
        /// Each of these views is looked up on first access and cached in its backing field.
        /// </summary>
        private RecyclerView _profileDependantsRecyclerView;
        public RecyclerView ProfileDependantsRecyclerView => _profileDependantsRecyclerView ?? (_profileDependantsRecyclerView = FindViewById<RecyclerView>(Resource.Id.profile_dependants_recyclerview));

        private AppCompatTextView _noDataTextView;
        public AppCompatTextView NoDataTextView => _noDataTextView ?? (_noDataTextView = FindViewById<AppCompatTextView>(Resource.Id.no_data_textview));

        private SwipeRefreshLayout _swipeRefreshLayout;
        public SwipeRefreshLayout SwipeRefreshLayout => _swipeRefreshLayout ?? (_swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.profile_dependants_refresh));

        private AppCompatButton _addDependantButton;
        public AppCompatButton AddDependantButton => _addDependantButton ?? (_addDependantButton = FindViewById<AppCompatButton>(Resource.Id.add_dependant_button));
        #endregion

        protected override int LayoutResource => Resource.Layout.fragment_me_dependants;

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            // Reloads the dependants after returning to this page, so changes made on the add or
            // edit screens show up.
            ViewModel.GetDependantsCommand.Execute(null);
        }

        public void RefreshLayout(object sender, EventArgs e)
        {
            // Stops the spinner at once; the binding below also clears it when new data arrives.
            SwipeRefreshLayout.Refreshing = false;
            ViewModel.GetDependantsFromServiceCommand.Execute(null);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Paired with the removal in UnregisterEvents, so repeated registration cycles do not
            // stack handlers.
            SwipeRefreshLayout.Refresh += RefreshLayout;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= RefreshLayout;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Creates _adapter, which the Dependants binding callback writes into.
            InitControl();
        }

        protected override void SetBindings()
        {
            _bindings.Add(
                  this.SetBinding(() => ViewModel.Dependants).WhenSourceChanges(() =>
                  {
                      // The label is hidden when there is at least one dependant; otherwise it
                      // takes the fragment root view's visibility. A null or empty list therefore
                      // shows the label whenever the page is visible.
                      NoDataTextView.Visibility = ViewModel.Dependants != null && ViewModel.Dependants.Count > 0 ? ViewStates.Gone : this.View.Visibility;
                      if (ViewModel.Dependants != null)
                      {
                          // The adapter receives the view model's collection itself, and the full
                          // refresh redraws every row.
                          _adapter.Items = ViewModel.Dependants;
                          _adapter.NotifyDataSetChanged();
                      }
                      SwipeRefreshLayout.Refreshing = false;
                  }));
        }

        private void InitControl()
        {
            NoDataTextView.Text = AppResources.EmptyList;
            // Application context is used for the layout manager and the font lookup.
            var layoutManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);

            ProfileDependantsRecyclerView.SetLayoutManager(layoutManager);

             _adapter = new ProfileDependantsAdapter();

            ProfileDependantsRecyclerView.SetAdapter(_adapter);

            Typeface typeface = TypefaceManager.Instance.GetFont(Android.App.Application.Context, "Fonts/OpenSans-Light.ttf");
            AddDependantButton.Typeface = typeface;

            AddDependantButton.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));
            AddDependantButton.Click += (object sender, EventArgs e) =>
            {
                // Adding a dependant is left to the view model's navigation command.
                ViewModel.NavigateToDependantAdd.Execute(null);
            };

            // Sets the colours the refresh spinner cycles through.
            SwipeRefreshLayout.SetColorSchemeColors(App.Instance.Configs.MainColor1, App.Instance.Configs.MainColor1, Resource.Color.pigment_green);
        }

        public void OnVisible()
        {

        }

        /// <summary>
        /// The sub-tab hook for loading data. It runs the command only when the view model has a
        /// DependantManager.
        /// </summary>
        public void OnLoadData()
        {
            if (ViewModel.DependantManager != null)
            {
                ViewModel.GetDependantsCommand.Execute(null);
            }
        }

        /// <summary>
        /// Applies the same DependantManager guard when the base fragment asks for data.
        /// </summary>
        protected override void LoadData(object arg)
        {
            if (ViewModel.DependantManager != null)
            {
                ViewModel.GetDependantsCommand.Execute(null);
            }
        }
    }
}
