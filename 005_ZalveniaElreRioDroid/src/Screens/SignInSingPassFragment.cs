/*
 * Shows the screen that pairs a first SingPass login with an existing username and password. The
 * screen sets its labels and button styling, and its header button navigates back. The partner
 * code it is opened with is stored on the view model, and any earlier error text is cleared at
 * that point. A tap on the sign-in button passes the entered username and password to the view
 * model to bind the accounts. A binding copies the view model's error text into the error label,
 * so failures reported there appear on screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Helpers;
using Dorveza.Droid.Helpers;
using Android.Graphics.Drawables;
using Android.Graphics;
using Newtonsoft.Json;
using Android.Support.V4.App;
using Zalvenia.ElreRio.Core.Models;
using Android.Text;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Android.Provider;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Switch = Android.Support.V7.Widget.SwitchCompat;
using FFImageLoading;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class SignInSingPassFragment : BaseFragmentWithDynamicHeader<QADetailsHeader, SignInViewModel>
    {
        private Android.Support.V7.Widget.AppCompatButton _signInButton;
        private EditText _emailInput;
        private EditText _passwordInput;
        private TextView _errorLabel;
        private TextView _signInWithTextView;
        private TextView _usernameTextView;
        private TextView _passwordTextView;

        protected override int LayoutResource => Resource.Layout.fragment_signin_singpass;
        /// <summary>
        /// Views are found on first access and cached in the fields above, so later reads skip the
        /// lookup.
        /// </summary>
        protected Android.Support.V7.Widget.AppCompatButton SignInButton => _signInButton ?? (_signInButton = FindViewById<Android.Support.V7.Widget.AppCompatButton>(Resource.Id.button_sign_in));
        protected EditText EmailInput => _emailInput ?? (_emailInput = FindViewById<EditText>(Resource.Id.input_username));
        protected EditText PasswordInput => _passwordInput ?? (_passwordInput = FindViewById<EditText>(Resource.Id.input_password));
        protected TextView ErrorLabel => _errorLabel ?? (_errorLabel = FindViewById<TextView>(Resource.Id.label_error));
        protected TextView SignInWithTextView => _signInWithTextView ?? (_signInWithTextView = FindViewById<TextView>(Resource.Id.label_sign_in_with));
        protected TextView UsernameTextView => _usernameTextView ?? (_usernameTextView = FindViewById<TextView>(Resource.Id.label_enter_username));
        protected TextView PasswordTextView => _passwordTextView ?? (_passwordTextView = FindViewById<TextView>(Resource.Id.label_enter_password));

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            SignInWithTextView.Text = "For your first time login with SingPass we must pair SingPass authentication with your valid credentials. Please sign-in with your Jalvarel username and password.";
            PasswordTextView.Text = AppResources.Password;
            UsernameTextView.Text = AppResources.Username;
            SignInButton.Text = AppResources.SignIn;
            // The button is styled from the configured main colour so that it matches the rest of
            // the app's theme.
            SignInButton.FlatOval(this.Context, Color.White, ColorUtils.FromHex(App.Instance.Configs.MainColor1), ColorUtils.FromHex(App.Instance.Configs.MainColor1));

            HeaderView.Title = "SingPass";
            // The lambda is added each time this method runs and is not removed in
            // UnregisterEvents.
            HeaderView.OnItemButtonClicked += (sender, e) =>
            {
                this.Navigator.GoBack();
            };
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Clearing the error first stops a message from an earlier attempt from showing when
            // the screen is opened again.
            ViewModel.ErrorInfo = string.Empty;

            // Only a string argument is taken as the partner code; any other argument leaves the
            // current PartnerCode unchanged.
            if (arg != null && arg is String)
            {
                ViewModel.PartnerCode = (arg as String);
            }
        }

        protected override void SetBindings()
        {
            // The label updates whenever the view model changes ErrorInfo, including the clearing
            // done in LoadData.
            this.SetBinding(() => ViewModel.ErrorInfo).WhenSourceChanges(() =>
            {
                ErrorLabel.Text = ViewModel.ErrorInfo;
            }).AttachTo(_bindings);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // The handler is attached here and detached in UnregisterEvents, so it stays active
            // only while events are registered.
            SignInButton.Click += OnSignInButtonClicked;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SignInButton.Click -= OnSignInButtonClicked;
        }

        private void OnSignInButtonClicked(object sender, System.EventArgs e)
        {
            // The raw field values are passed without any checks here; whatever the view model
            // reports back reaches the user through ErrorInfo.
            ViewModel.BindWithSingPassAccount(EmailInput.Text, PasswordInput.Text);
        }

    }
}
