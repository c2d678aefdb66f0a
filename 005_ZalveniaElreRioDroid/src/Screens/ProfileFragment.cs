/*
 * Shows the user's profile as a header above a sub-tab pager. Header button events are passed to
 * view-model commands, and view-model properties are copied into the header. OnCreatedView
 * attaches the pager adapter and header handlers once. LoadData then selects the starting sub-tab
 * and fetches the profile, and OnNavigateBack fetches it again when the user returns. The int and
 * ScreenKey constructors hide the tab bar, and the agent and insurances buttons set the main tab's
 * TabViewHidden back to false before navigating away.
 */
using Android.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Dorveza.Droid.Helpers;
using Microsoft.Practices.ServiceLocation;
using Android.OS;
using Zalvenia.ElreRio.Core;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProfileFragment : BaseFragmentWithDynamicHeader<MyProfileFormHeader, MyProfileViewModel>
    {
        private int _selectedTabPosition = 0;
        /// <summary>
        /// Sub-tab to select when LoadData runs, unless the ScreenKey constructor passes a
        /// different one. LoadData turns it into a pager index with FindSubTabItemIndex.
        /// </summary>
        private ScreenKey _selectedTabScreenKeyPosition = ScreenKey.QAProfileDetail;

        private SubTabView _subTabView;
        /// <summary>
        /// Looks up the SubTabView once and reuses that reference on every later access.
        /// </summary>
        private SubTabView SubTabView => _subTabView ?? (_subTabView = FindViewById<SubTabView>(Resource.Id.SubTabView));
        private bool _isFirstLoad = true;
        protected override int LayoutResource => Resource.Layout.Fragment_Profile;

        public ProfileFragment()
        {
        }

        public ProfileFragment(int tab)
        {
			_selectedTabPosition = tab;
			TabBarHidden = true;
		}

		/// <summary>
		/// Picks the starting sub-tab by screen key and hides the tab bar for this screen.
		/// </summary>
		public ProfileFragment(ScreenKey tab)
		{
			_selectedTabScreenKeyPosition = tab;
			TabBarHidden = true;
		}

		protected override void LoadData(object arg)
        {
            base.LoadData(arg);
			// The sub-tab is selected before the profile fetch starts, so the pager shows the
			// requested tab even before the data arrives.
			SubTabView.SetCurrentItem(ViewModel.FindSubTabItemIndex(_selectedTabScreenKeyPosition));

			ViewModel.GetProfileCommmand.Execute(null);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // Setup runs only on the first call. Later calls leave the adapter and the header
            // subscriptions as they are, so each handler is subscribed only once.
            if (_isFirstLoad)
            {
                _isFirstLoad = false;
                var adapter = new SubTabViewAdapter(ChildFragmentManager);
                // The view model supplies the sub-tab list. LoadData later searches the same list
                // with FindSubTabItemIndex.
                adapter.Items = ViewModel.GetSubTabItems(); 

                SubTabView.Style = SubTabView.HeaderStyle.NonFullWidth;
                SubTabView.Adapter = adapter;

                HeaderView.OnBackButtonClicked += (sender, e) => { ViewModel.DismissCommand.Execute(null); };
                // Resolves the main tab controller from the service locator so its tab bar is
                // shown again before moving to the agents screen.
                HeaderView.OnAgentButtonClicked += (sender, e) => { 
                    var mainTabController = ServiceLocator.Current.GetInstance<IMainTab>();
                    (mainTabController as IHideableTab).TabViewHidden = false;
                    ViewModel.NavigatetToMyAgentsCommmand.Execute(null);
                };
                HeaderView.OnInsurancesButtonClicked += (sender, e) => {
                    var mainTabController = ServiceLocator.Current.GetInstance<IMainTab>();               
                    (mainTabController as IHideableTab).TabViewHidden = false;
                    ViewModel.NavigatetToMyPoliciesCommmand.Execute(null);
                };
                HeaderView.OnAvatarChanged += (sender, e) => { ViewModel.ChangeAvatar(e); };
                HeaderView.OnDownloadReportClicked += (sender, e) => { ViewModel.NavigatetToFFFReportCommmand.Execute(null); };
                HeaderView.IsAddNotificationBell = true;
                // Whether the header buttons are hidden comes from the view model's
                // IsHidingButtons at setup time.
                HeaderView.HideButtons(ViewModel.IsHidingButtons);

			} 
        }

        #region Bindings
        /// <summary>
        /// Each binding copies one view-model property into the header whenever that property
        /// changes. The bindings are kept in _bindings.
        /// </summary>
        protected override void SetBindings()
        {
            _bindings.Add(this.SetBinding( () => ViewModel.FullName).WhenSourceChanges(()=>
                HeaderView.UserNameText = ViewModel.FullName));

            _bindings.Add(this.SetBinding( () => ViewModel.NumberOfAgent).WhenSourceChanges(
                () => HeaderView.BtnAgentTitle = ViewModel.NumberOfAgent));

            _bindings.Add(this.SetBinding( () => ViewModel.NumberOfInsurances).WhenSourceChanges(
                () => HeaderView.BtnInsuranceTitle = ViewModel.NumberOfInsurances));

            _bindings.Add(this.SetBinding( () => ViewModel.AvatarUrl).WhenSourceChanges(
                () => HeaderView.AvatarURL = ViewModel.AvatarUrl));

            _bindings.Add(this.SetBinding(() => ViewModel.IsLoadAvatar).WhenSourceChanges(
                () => HeaderView.LoadAvatar(ViewModel.IsLoadAvatar)));
        }
		#endregion

		/// <summary>
		/// Fetches the profile again on return, so the header counts and avatar reflect any changes
		/// made on other screens.
		/// </summary>
		protected override void OnNavigateBack()
		{
			base.OnNavigateBack();
		    ViewModel.GetProfileCommmand.Execute(null);
		}
	}
}
