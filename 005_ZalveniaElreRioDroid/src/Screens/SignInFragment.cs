/*
 * Drives the sign-in screen. Each view is looked up lazily and cached, and once the view is
 * created the controls are given their text and colours. RegistrationType switches the screen
 * between an email field and a country phone-number field. A click on the sign-in button goes to
 * Handle_GetFirebaseInstanceIdCompleted, which records the previous username, the new username and
 * the chosen provider in a private shared-preferences file, then passes the credentials to
 * SignInViewModel.SignIn. Error text returns through a binding from ViewModel.ErrorInfo to the
 * error label. Handlers are attached in RegisterEvents and detached in UnregisterEvents in
 * matching pairs.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.AppCenter.Analytics;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class SignInFragment : BaseFragment<SignInViewModel>
    {
        /// <summary>
        /// Becomes true only after InitViews has run in OnCreatedView. Until then the
        /// RegistrationType setter just stores the value and leaves the views alone.
        /// </summary>
        private bool _isInitialized;
        private RegistrationType _registrationType;

        private ImageButton _singpassButton;
        /// <summary>
        /// Each view property finds its widget by resource id on first access and keeps it in the
        /// backing field, so later reads reuse that instance.
        /// </summary>
        protected ImageButton SingpassButton => _singpassButton ?? (_singpassButton = FindViewById<ImageButton>(Resource.Id.singpass_button));

        private AppCompatButton _signInButton;
        protected AppCompatButton SignInButton => _signInButton ?? (_signInButton = FindViewById<AppCompatButton>(Resource.Id.button_sign_in));

        private AppCompatButton _phoneNumberButton;
        protected AppCompatButton PhoneNumberButton => _phoneNumberButton ?? (_phoneNumberButton = FindViewById<AppCompatButton>(Resource.Id.button_phone));

        private EditText _emailInput;
        protected EditText EmailInput => _emailInput ?? (_emailInput = FindViewById<EditText>(Resource.Id.input_email));

        private EditText _passwordInput;
        protected EditText PasswordInput => _passwordInput ?? (_passwordInput = FindViewById<EditText>(Resource.Id.input_password));

        private TextView _forgotPasswordLabel;
        protected TextView ForgotPasswordLabel => _forgotPasswordLabel ?? (_forgotPasswordLabel = FindViewById<TextView>(Resource.Id.label_forgot_password));

        private TextView _errorLabel;
        protected TextView ErrorLabel => _errorLabel ?? (_errorLabel = FindViewById<TextView>(Resource.Id.label_error));
        
        private CheckBox _keepLoggedInCheckBox;
        public CheckBox KeepLoggedInCheckBox => _keepLoggedInCheckBox ?? (_keepLoggedInCheckBox = FindViewById<CheckBox>(Resource.Id.checkbox_keep_me_logged_in));

        private TextView _signInWithTextView;
        protected TextView SignInWithTextView => _signInWithTextView ?? (_signInWithTextView = FindViewById<TextView>(Resource.Id.label_sign_in_with));

        private TextView _orTextView;
        protected TextView OrTextView => _orTextView ?? (_orTextView = FindViewById<TextView>(Resource.Id.label_or));
        
        private TextView _usernameTextView;
        protected TextView UsernameTextView => _usernameTextView ?? (_usernameTextView = FindViewById<TextView>(Resource.Id.tv_username));

        private TextView _passwordTextView;
        protected TextView PasswordTextView => _passwordTextView ?? (_passwordTextView = FindViewById<TextView>(Resource.Id.tv_password));

        private CountryPhoneNumberEditText _phoneNumberEditText;
        protected CountryPhoneNumberEditText PhoneNumberEditText => _phoneNumberEditText ?? (_phoneNumberEditText = FindViewById<CountryPhoneNumberEditText>(Resource.Id.phone_input));


        public AccountFragment AccountFragment { get; set; }

        protected override int LayoutResource => Resource.Layout.fragment_sign_in;

        /// <summary>
        /// A value set before the view exists is not lost: InitViews ends with
        /// UpdateUI(RegistrationType), which applies it.
        /// </summary>
        public RegistrationType RegistrationType
        {
            get => _registrationType;
            set
            {
                _registrationType = value;
                if (_isInitialized)
                {
                    UpdateUI(value);
                }
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // InitViews runs before the flag is set, so the first UpdateUI call comes from
            // InitViews itself. After that, each setter call redraws the fields.
            InitViews();
            _isInitialized = true;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Clears any error left by an earlier attempt. Through the binding in SetBindings this
            // also empties ErrorLabel.
            ViewModel.ErrorInfo = string.Empty;
        }

        /// <summary>
        /// This drops the AccountFragment reference and then calls base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            AccountFragment = null;
            base.Dispose(disposing);
        }

        protected override void SetBindings()
        {
            // Whenever ErrorInfo changes on the view model, its text is copied into ErrorLabel.
            // The binding is kept in _bindings.
            this.SetBinding(() => ViewModel.ErrorInfo).WhenSourceChanges(() => ErrorLabel.Text = ViewModel.ErrorInfo).AttachTo(_bindings);
        }

        private void InitViews()
        {
            SignInWithTextView.Text = AppResources.SignInWith;
            OrTextView.Text = AppResources.Or;
            PasswordTextView.Text = AppResources.Password;
            ForgotPasswordLabel.Text = AppResources.ForgotPassword_;
            SignInButton.Text = AppResources.SignIn;
            KeepLoggedInCheckBox.Text = AppResources.KeepMeLoggedIn;

            // These two are forced visible here, whatever the layout declares.
            SingpassButton.Visibility = ViewStates.Visible;
            OrTextView.Visibility = ViewStates.Visible;

            ForgotPasswordLabel.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2));
            SignInButton.FlatOval(Context, Color.White, ColorUtils.FromHex(App.Instance.Configs.MainColor2), ColorUtils.FromHex(App.Instance.Configs.MainColor2));

            // ColorStateList pairs states[i] with colors[i]. Checked and unchecked both map to
            // MainColor2, so the checkbox tint is the same in either state.
            int[][] states = new int[][] {
                new int[] { Android.Resource.Attribute.StateChecked },
                new int[] { -Android.Resource.Attribute.StateChecked },
            };

            int[] colors = new int[] {
                (int)ColorUtils.FromHex(App.Instance.Configs.MainColor2),
                (int)ColorUtils.FromHex(App.Instance.Configs.MainColor2),
            };

            KeepLoggedInCheckBox.ButtonTintList = new ColorStateList(states, colors);

            // Applies the current mode, which may have been set before the view existed.
            UpdateUI(RegistrationType);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            SignInButton.Click += OnSignInButtonClicked;
            PhoneNumberButton.Click += OnPhoneNumberButtonClicked;
            SingpassButton.Click += OnFacebookButtonClicked;
            // Makes sure the plain text label receives clicks.
            ForgotPasswordLabel.Clickable = true;
            ForgotPasswordLabel.Click += OnForgotPasswordLabelClicked;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SignInButton.Click -= OnSignInButtonClicked;
            PhoneNumberButton.Click -= OnPhoneNumberButtonClicked;
            SingpassButton.Click -= OnFacebookButtonClicked;
            ForgotPasswordLabel.Click -= OnForgotPasswordLabelClicked;
        }

        /// <summary>
        /// Any mode other than Email switches to Email, so repeated clicks alternate between the
        /// two. The setter redraws the fields.
        /// </summary>
        private void OnPhoneNumberButtonClicked(object sender, EventArgs e)
        {
            if (RegistrationType == RegistrationType.Email)
            {
                RegistrationType = RegistrationType.PhoneNumber;
            }
            else
            {
                RegistrationType = RegistrationType.Email;
            }
        }

        private void OnForgotPasswordLabelClicked(object sender, EventArgs e)
        {
            ViewModel.NavigatetToForgotPasswordCommmand.Execute(null);
        }

        private void OnFacebookButtonClicked(object sender, EventArgs e)
        {
            ViewModel.LoginWithSingPass();
        }

        private void OnSignInButtonClicked(object sender, EventArgs e)
        {
            // Sign-in goes through the same method that takes an instance id, with an empty string
            // passed as that id.
            Handle_GetFirebaseInstanceIdCompleted("");
        }

        /// <summary>
        /// Invisible keeps the hidden field's space in the layout, so switching modes does not move
        /// the controls around it. Any value other than Email is handled as phone-number mode.
        /// </summary>
        private void UpdateUI(RegistrationType value)
        {
            if (value == RegistrationType.Email)
            {
                PhoneNumberEditText.Visibility = ViewStates.Invisible;
                EmailInput.Visibility = ViewStates.Visible;
                // The toggle button is labelled with the mode it will switch to, not the current
                // one.
                PhoneNumberButton.Text = AppResources.PhoneNumber;
                UsernameTextView.Text = AppResources.Username;

            }
            else
            {
                PhoneNumberEditText.Visibility = ViewStates.Visible;
                EmailInput.Visibility = ViewStates.Invisible;
                PhoneNumberButton.Text = AppResources.Email;
                UsernameTextView.Text = AppResources.PhoneNumber;
            }
        }

        /// <summary>
        /// The stored username is read before the new one is staged. So LastLoggedInUsername holds
        /// the value from the previous attempt: if "user1" was stored and "user2" is typed, the
        /// view model gets "user1" and "user2" is written afterwards. All edits are written only by
        /// Commit, after ViewModel.SignIn returns.
        /// </summary>
        public void Handle_GetFirebaseInstanceIdCompleted(string firebaseInstanceId)
        {
            ViewModel.RegisterDeviceId = firebaseInstanceId;
            var spKey = Resources.GetString(Resource.String.AuthenticationSharedPreferencesKey);
            var sharedPreferencesManager = ServiceLocator.Current.GetInstance<SharedPreferencesManager>();
            var sharedPreferences = sharedPreferencesManager.GetSharedPreferences(spKey, FileCreationMode.Private);
            // The default is null, so on a first sign-in with nothing stored, LastLoggedInUsername
            // is null.
            var lastLoggedInUsername = sharedPreferences.GetString("CurrentUsernameKey", null);
            ViewModel.LastLoggedInUsername = lastLoggedInUsername;
            var sharedPreferencesEditor = sharedPreferences.Edit();
            // The email field's text is staged here in both modes, before the mode is checked.
            sharedPreferencesEditor.PutString("CurrentUsernameKey", EmailInput.Text);
            var isKeepLoggedIn = KeepLoggedInCheckBox.Checked;

            // The provider string saved here matches the SignIn overload called: email with
            // password, or dial info plus phone number with password.
            if (RegistrationType == RegistrationType.Email)
            {
                sharedPreferencesEditor.PutString("SignInProviderKey", "Email");
                ViewModel.SignIn(EmailInput.Text, PasswordInput.Text, isKeepLoggedIn);
            }
            else
            {
                sharedPreferencesEditor.PutString("SignInProviderKey", "PhoneNumber");
                ViewModel.SignIn(PhoneNumberEditText.SelectedDialInfo, PhoneNumberEditText.PhoneNumber, PasswordInput.Text, isKeepLoggedIn);
            }

            // Commit writes the staged username and provider to the preferences file
            // synchronously.
            sharedPreferencesEditor.Commit();
        }
    }
}
