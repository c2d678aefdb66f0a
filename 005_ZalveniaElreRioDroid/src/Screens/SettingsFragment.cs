/*
 * The settings screen, which holds the change-password form. OnCreatedView applies texts and
 * styling, then wires the events. Every keystroke in one of the three password fields copies that
 * field's full text into the matching view model property. The button runs ChangePassword, and the
 * binding on ErrorInfo shows or hides the error label and sets its text. The header's item button
 * goes back and the tab bar is hidden.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Core.ViewModels;
using System;
using Android.Graphics;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using GalaSoft.MvvmLight.Helpers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class SettingsFragment : BaseFragmentWithDynamicHeader<QADetailsHeader, SettingsViewModel>
    {
        #region    Init Controls 
        private Android.Widget.EditText _oldPasswordEditText;
        /// <summary>
        /// Each form view is looked up on first access and cached in its backing field.
        /// </summary>
        protected Android.Widget.EditText OldPasswordEditText => _oldPasswordEditText ?? (_oldPasswordEditText = FindViewById<Android.Widget.EditText>(Resource.Id.old_password_edittext));

        private Android.Widget.EditText _newPasswordEditText;
        protected Android.Widget.EditText NewPasswordEditText => _newPasswordEditText ?? (_newPasswordEditText = FindViewById<Android.Widget.EditText>(Resource.Id.new_password_edittext));

        private Android.Widget.EditText _retypePasswordEditText;
        protected Android.Widget.EditText RetypePasswordEditText => _retypePasswordEditText ?? (_retypePasswordEditText = FindViewById<Android.Widget.EditText>(Resource.Id.retype_password_edittext));

        private Android.Support.V7.Widget.AppCompatTextView _errorTextView;
        protected Android.Support.V7.Widget.AppCompatTextView ErrorTextView => _errorTextView ?? (_errorTextView = FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.error_view));

        private Android.Support.V7.Widget.AppCompatButton _changePasswordButton;
        protected Android.Support.V7.Widget.AppCompatButton ChangePasswordButton => _changePasswordButton ?? (_changePasswordButton = FindViewById<Android.Support.V7.Widget.AppCompatButton>(Resource.Id.change_password_button));

        private SectionView _changePasswordSectionView;
        protected SectionView ChangePasswordSectionView => _changePasswordSectionView ?? (_changePasswordSectionView = FindViewById<SectionView>(Resource.Id.change_password_section));
        #endregion

        protected override int LayoutResource => Resource.Layout.fragment_settings;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitStyle();
            InitEvent();
        }

        private void InitStyle()
        {
            ErrorTextView.Text = string.Empty;
            // Clears both the label and the view model's ErrorInfo, so an earlier error message
            // does not appear on arrival.
            ViewModel.ErrorInfo = string.Empty;
            // The tab bar is hidden while this screen is shown.
            TabBarHidden = true;
            HeaderView.Title = AppResources.SettingHeader;
            OldPasswordEditText.Hint = AppResources.OldPassword;
            NewPasswordEditText.Hint = AppResources.NewPassword;
            RetypePasswordEditText.Hint = AppResources.RetypeNewPassword;
            ChangePasswordButton.Text = AppResources.ButtonChangedPassword;
            ChangePasswordSectionView.Title = AppResources.LabelChangePass;
        }

        private void InitEvent()
        {
            HeaderView.OnItemButtonClicked += (object sender, EventArgs e) =>
            {
                // The header's item button acts as a back button.
                Navigator.GoBack();
            };

            ChangePasswordButton.Click += (object sender, System.EventArgs e) =>
            {
                // ChangePassword works from the values the TextChanged handlers below have already
                // copied into the view model.
                ViewModel.ChangePassword.Execute(null);
            };

            NewPasswordEditText.TextChanged += (object sender, Android.Text.TextChangedEventArgs e) =>
            {
                // Runs on every change, so the view model always holds the field's current text
                // rather than a snapshot taken at submit time.
                ViewModel.NewPassword = NewPasswordEditText.Text;
            };
            OldPasswordEditText.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                ViewModel.OldPass = OldPasswordEditText.Text;
            };
            RetypePasswordEditText.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                // The retyped value is kept separately as NewPasswordConfirm; comparing it with
                // NewPassword is left to the view model.
                ViewModel.NewPasswordConfirm = RetypePasswordEditText.Text;
            };
        }

        protected override void SetBindings()
        {
            _bindings.Add(this.SetBinding(() =>
                        ViewModel.ErrorInfo).WhenSourceChanges(() =>
                        {
                            // A null or empty ErrorInfo hides the label; any other text shows it.
                            if (string.IsNullOrEmpty(ViewModel.ErrorInfo))
                            {
                                ErrorTextView.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                ErrorTextView.Visibility = ViewStates.Visible;
                            }
                            // The text is assigned in both branches, so hiding the label also
                            // clears its text.
                            ErrorTextView.Text = ViewModel.ErrorInfo;
                        }));
        }
    }
}
