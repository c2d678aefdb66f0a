/*
 * Shows the user's profile inside a section that has a header title and a red right-hand button.
 * InitSectionDetailsView builds the detail view and wires taps on the whole section, and on its
 * button, to the profile edit screen. The User binding copies each non-null user, and the
 * ShowKeyProfile flag, into that detail view. OnLoadData starts the local profile load, and its
 * result reaches the screen through the binding.
 */
using System;

using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dorveza.Core.ViewModels;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProfileDetailsFragment : BaseFragment<ProfileDetailsViewModel>, Views.ISubTabPage
    {
        #region Define
        /// <summary>
        /// This view is created in code rather than from the layout, and becomes the section's
        /// content. The User binding writes to it, so it must exist before that binding fires.
        /// </summary>
        SectionDetailsView _sectionDetailView;
        #endregion
        #region Fields & Properties
        protected override int LayoutResource => Resource.Layout.fragment_profile_details;

        SectionView _sectionView;
        SectionView SectionView
        {
            get => _sectionView ?? (_sectionView = FindViewById<SectionView>(Resource.Id.sectionView));
        }
        #endregion

        #region BaseFragment implement
        #region Life cycle
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitSectionDetailsView();
        }
        #endregion

        #region MVVM Binding
        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.User)
                .WhenSourceChanges(() => 
                {
                    // A null user leaves the last shown profile in place.
                    if(ViewModel.User != null)
                    {
                        _sectionDetailView.Model = ViewModel.User;
                        // ShowKeyProfile is copied only when User changes; a change to the flag on
                        // its own is not picked up here.
                        _sectionDetailView.ShowKeyProfile = ViewModel.ShowKeyProfile;
                    }
                })
                .AttachTo(_bindings);
        }
        protected override void Dispose(bool disposing)
        {
            if(SectionView != null)
            {
                SectionView.RightButton.Click -= OnSectionRightButtonClick;
                // One handler is attached to two events, so it is removed from both.
                SectionView.Click -= OnSectionRightButtonClick;
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
        #region Private methods
        private void InitSectionDetailsView()
        {
            _sectionDetailView = new SectionDetailsView(Application.Context);

            // Making the section clickable and giving it the same handler means a tap anywhere on
            // it acts like the right button.
            SectionView.Clickable = true;
            SectionView.Click += OnSectionRightButtonClick;

            SectionView.ContentView = _sectionDetailView;
            SectionView.Title = AppResources.ProfileHeader;

            SectionView.RightButton.Text = AppResources.ProfileDetailsSectionRightButtonTitle;
            SectionView.RightButton.SetTextColor(Dorveza.Droid.Helpers.ResourcesUtil.GetColor(this.Context, Dorveza.Droid.Resource.Color.red_highlight));
            SectionView.RightButton.Click += OnSectionRightButtonClick;
        }

        void OnSectionRightButtonClick(object sender, EventArgs e)
        {
            ViewModel.NavigateToProfileEditScreen();
        }
        #endregion

        public void OnVisible()
        {
            
        }

        public void OnLoadData()
        {
            // This loads the stored profile, which then flows into the view through the User
            // binding.
            ViewModel.LoadLocalProfileCommand.Execute(null);
        }
    }
}
