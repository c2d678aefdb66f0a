/*
 * Hosts a PhoneNumberConfirmationFragment for the sign-in flow inside this screen's content frame,
 * under a header with a back button. The constructor creates the child and passes it the sign-in
 * model, the user id and the sign-in heading. OnCreatedView places the child in the frame,
 * OnDestroy removes it, and Dispose drops the references.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Definition.Attributes;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels.Models.SignIn;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PhoneNumberConfirmationContainerFragment : BaseFragmentWithDynamicHeader<CommonHeader>
    {
        #region Fields
        private ISignInModel _signInModel;
        private string _userId;

        private PhoneNumberConfirmationFragment _phoneNumberConfirmationFragment;

        protected override int LayoutResource => Resource.Layout.fragment_register;

        /// <summary>
        /// Passes nulls, so the hosted fragment gets no sign-in model or user id.
        /// </summary>
        public PhoneNumberConfirmationContainerFragment() : this(null, null)
        {
        }

        public PhoneNumberConfirmationContainerFragment(ISignInModel model, string userId)
        {
            _signInModel = model;
            _userId = userId;
            _phoneNumberConfirmationFragment = new PhoneNumberConfirmationFragment();
            // Replaces the sign-up heading that the child sets in its own constructor.
            _phoneNumberConfirmationFragment.UpperText = AppResources.SignInWithPhoneNumber;
            _phoneNumberConfirmationFragment.RegistrationModel = _signInModel;
            _phoneNumberConfirmationFragment.UserId = _userId;
        }

        #endregion
        public override void OnResume()
        {
            base.OnResume();

        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            var leftItems = new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateImageButton(inflater.Context, Resource.Drawable.ic_navigation_back, () => OnBackButtonClicked())
            };
            HeaderView.SetLeftItems(leftItems);

            // Uses the fragment manager rather than the child fragment manager; the
            // null-conditional skips the transaction when there is none. CommitAllowingStateLoss
            // lets the commit go ahead even after state has been saved.
            FragmentManager?.BeginTransaction()
                .Replace(Resource.Id.register_content_frame, _phoneNumberConfirmationFragment, "PhoneNumberConfirmation")
                .CommitAllowingStateLoss();
        }

        private void OnBackButtonClicked()
        {
            Navigator.GoBack();
        }

        public override void OnDestroy()
        {
            // Detaches the child from the same manager that received it in OnCreatedView, before
            // base teardown runs.
            FragmentManager?.BeginTransaction().Remove(_phoneNumberConfirmationFragment).CommitAllowingStateLoss();

            base.OnDestroy();
        }

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _phoneNumberConfirmationFragment = null;
                _signInModel = null;
                _userId = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
