/*
 * Drives the sign-up screen. Each view is looked up lazily and cached, the controls get their text
 * and colours when the view is created, and the options button switches between email and
 * phone-number registration. On sign-up the current field values are copied into an EmailModel or
 * a PhoneNumberModel, chosen by RegistrationType, and passed to SignUpViewModel. Error text comes
 * back through a binding from ViewModel.ErrorInfo to the error label. The terms label opens the
 * terms screen through a view-model command. Handlers are attached in RegisterEvents and removed
 * in UnregisterEvents in matching pairs.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.ViewModels.Models.SignUp;
using Zalvenia.ElreRio.Droid.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace Zalvenia.ElreRio.Droid.Screens
{
    [BackStackIgnore]
    public class SignUpFragment : BaseFragment<SignUpViewModel>
    {
        /// <summary>
        /// Unlike the other views, this field is looked up eagerly in InitViews, so it stays null
        /// until OnCreatedView has run. Both model builders read its Text.
        /// </summary>
        private EditText referralCodeEditText;
        
        private RegistrationType _registrationType;
        
        private AppCompatButton _signUpButton;
        /// <summary>
        /// Each view property finds its widget by resource id on first access and caches it in the
        /// backing field.
        /// </summary>
        protected AppCompatButton SignUpButton => _signUpButton ?? (_signUpButton = FindViewById<AppCompatButton>(Resource.Id.button_sign_up));

        private EditText _emailInput;
        protected EditText EmailInput => _emailInput ?? (_emailInput = FindViewById<EditText>(Resource.Id.input_email));

        private EditText _passwordInput;
        protected EditText PasswordInput => _passwordInput ?? (_passwordInput = FindViewById<EditText>(Resource.Id.input_password));

        private EditText _retypePasswordInput;
        protected EditText RetypePasswordInput => _retypePasswordInput ?? (_retypePasswordInput = FindViewById<EditText>(Resource.Id.input_retype_password));


        private TextView _termAndConditionLabel;
        protected TextView TermAndConditionLabel => _termAndConditionLabel ?? (_termAndConditionLabel = FindViewById<TextView>(Resource.Id.label_term_and_condition));


        private TextView _termAndConditionContentTextView;
        protected TextView TermAndConditionContentTextView => _termAndConditionContentTextView ?? (_termAndConditionContentTextView = FindViewById<TextView>(Resource.Id.label_term_and_condition_content));

        private TextView _errorLabel;
        protected TextView ErrorLabel => _errorLabel ?? (_errorLabel = FindViewById<TextView>(Resource.Id.label_error));

        private TextView _signUpWithTextView;
        protected TextView SignUpWithTextView => _signUpWithTextView ?? (_signUpWithTextView = FindViewById<TextView>(Resource.Id.label_sign_up_with));

        private TextView _orTextView;
        protected TextView OrTextView => _orTextView ?? (_orTextView = FindViewById<TextView>(Resource.Id.label_or));

        private TextView _emailTextView;
        protected TextView EmailTextView => _emailTextView ?? (_emailTextView = FindViewById<TextView>(Resource.Id.tv_email));

        private TextView _passwordTextView;
        protected TextView PasswordTextView => _passwordTextView ?? (_passwordTextView = FindViewById<TextView>(Resource.Id.tv_password));

        private TextView _retypePasswordTextView;
        protected TextView RetypePasswordTextView => _retypePasswordTextView ?? (_retypePasswordTextView = FindViewById<TextView>(Resource.Id.tv_retype_password));

        private Button _optionsButton;
        protected Button OptionsButton => _optionsButton ?? (_optionsButton = FindViewById<Button>(Resource.Id.button_options));

        private CountryPhoneNumberEditText _phoneNumberEditText;
        protected CountryPhoneNumberEditText PhoneNumberEditText => _phoneNumberEditText ?? (_phoneNumberEditText = FindViewById<CountryPhoneNumberEditText>(Resource.Id.phone_input));

        private TextView _usernameTextView;
        protected TextView UsernameTextView => _usernameTextView ?? (_usernameTextView = FindViewById<TextView>(Resource.Id.tv_username));

        private EditText _usernameInput;
        protected EditText UsernameInput => _usernameInput ?? (_usernameInput = FindViewById<EditText>(Resource.Id.input_username));

        protected override int LayoutResource => Resource.Layout.fragment_sign_up;

        /// <summary>
        /// The setter calls UpdateUI at once, with no initialization check, so it touches the views
        /// immediately. Within this class it is set only from OnOptionsButtonClick, which runs
        /// after the view exists.
        /// </summary>
        public RegistrationType RegistrationType
        {
            get => _registrationType;
            set
            {
                _registrationType = value;
                UpdateUI(value);
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // InitViews does not call UpdateUI. The texts it sets match the Email branch of
            // UpdateUI: the options button offers PhoneNumber and the sign-up button reads SignUp.
            // Field visibility comes from the layout until the first toggle.
            InitViews();
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Clears any error left by an earlier attempt. Through the binding in SetBindings this
            // also empties ErrorLabel.
            ViewModel.ErrorInfo = string.Empty;
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.ErrorInfo).WhenSourceChanges(() => ErrorLabel.Text = ViewModel.ErrorInfo).AttachTo(_bindings);
        }

        private void InitViews()
        {
            // Looked up directly rather than through a lazy property, so the model builders can
            // read it after the view is created.
            referralCodeEditText = FindViewById<EditText>(Resource.Id.input_referral_code);

            SignUpButton.Text = AppResources.SignUp;          
            OrTextView.Text = AppResources.Or;
            UsernameTextView.Text = AppResources.Username;
            PasswordTextView.Text = AppResources.Password;
            RetypePasswordTextView.Text = AppResources.RetypePassword;
            OptionsButton.Text = AppResources.PhoneNumber;
            TermAndConditionLabel.Text = AppResources.TermsAndConditions;
            TermAndConditionContentTextView.Text = AppResources.BySignUpYouAgreeToOurT_Cs;
            // Assigning PaintFlags replaces all existing paint flags with UnderlineText alone.
            TermAndConditionLabel.PaintFlags = PaintFlags.UnderlineText;
            TermAndConditionLabel.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2));

            SignUpButton.FlatOval(Context, Color.White, ColorUtils.FromHex(App.Instance.Configs.MainColor2), ColorUtils.FromHex(App.Instance.Configs.MainColor2));
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            SignUpButton.Click += OnSignUpButtonClicked;
            TermAndConditionLabel.Clickable = true;
            TermAndConditionLabel.Click += OnTermAndConditionLabelClick;
            OptionsButton.Click += OnOptionsButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SignUpButton.Click -= OnSignUpButtonClicked;
            TermAndConditionLabel.Click -= OnTermAndConditionLabelClick;
            OptionsButton.Click -= OnOptionsButtonClick;
        }

        /// <summary>
        /// Any mode other than Email switches to Email, so repeated clicks alternate between the
        /// two modes. The setter redraws the fields and labels.
        /// </summary>
        private void OnOptionsButtonClick(object sender, EventArgs e)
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

        private void OnTermAndConditionLabelClick(object sender, EventArgs e)
        {
            ViewModel.NavigateToTermConditionsCommand.Execute(null);
        }

        /// <summary>
        /// The model type follows the current mode. A RegistrationType matching neither case makes
        /// the click do nothing.
        /// </summary>
        private void OnSignUpButtonClicked(object sender, EventArgs e)
        {
            switch (RegistrationType)
            {
                case RegistrationType.Email:
                    var emailSignUpModel = GetSignUpByEmailModel();
                    ViewModel.SignUpByEmail(emailSignUpModel);
                    break;
                case RegistrationType.PhoneNumber:
                    var phoneNumberSignUpModel = GetSignUpByPhoneNumberModel();
                    ViewModel.SignUpByPhoneNumber(phoneNumberSignUpModel);
                    break;
            }
        }

        private ISignUpByUsernameModel GetSignUpByUsernameModel()
        {
            var model = new UsernameModel
            {
                Username = UsernameInput.Text,
                Email = EmailInput.Text,
                Password = PasswordInput.Text,
                ConfirmedPassword = RetypePasswordInput.Text,
                RegistrationType = RegistrationType,
                DialInfo = PhoneNumberEditText.SelectedDialInfo,
                PhoneNumber = PhoneNumberEditText.PhoneNumber
            };
            return model;
        }

        /// <summary>
        /// Email is not set here. The dial info and number come from the country phone input, and
        /// RegistrationType is copied so the view model sees which mode produced the model.
        /// </summary>
        private PhoneNumberModel GetSignUpByPhoneNumberModel()
        {
            var model = new PhoneNumberModel
            {
                Username = UsernameInput.Text,
                DialInfo = PhoneNumberEditText.SelectedDialInfo,
                PhoneNumber = PhoneNumberEditText.PhoneNumber,
                Password = PasswordInput.Text,
                ConfirmedPassword = RetypePasswordInput.Text,
                RegistrationType = RegistrationType,
                ReferralCode= referralCodeEditText.Text,
            };
            return model;
        }

        /// <summary>
        /// Dial info and phone number are not set here. Username, both password fields and the
        /// referral code are shared with the phone-number model.
        /// </summary>
        private EmailModel GetSignUpByEmailModel()
        {
            var model = new EmailModel
            {
                Username = UsernameInput.Text,
                Email = EmailInput.Text,
                Password = PasswordInput.Text,
                ConfirmedPassword = RetypePasswordInput.Text,
                RegistrationType = RegistrationType,
                ReferralCode = referralCodeEditText.Text,

            };
            return model;
        }

        /// <summary>
        /// EmailTextView is reused as the caption for whichever field is visible, and the options
        /// button names the other mode. In phone mode the sign-up button reads GetCode instead of
        /// SignUp. Invisible keeps the hidden field's space in the layout, and any value other than
        /// the two cases leaves the screen unchanged.
        /// </summary>
        private void UpdateUI(RegistrationType registrationType)
        {
            switch (registrationType)
            {
                case RegistrationType.Email:
                    OptionsButton.Text = AppResources.PhoneNumber;
                    EmailTextView.Text = AppResources.Email;
                    PhoneNumberEditText.Visibility = ViewStates.Invisible;
                    EmailInput.Visibility = ViewStates.Visible;
                    SignUpButton.Text = AppResources.SignUp;
                    break;
                case RegistrationType.PhoneNumber:
                    OptionsButton.Text = AppResources.Email;
                    EmailTextView.Text = AppResources.PhoneNumber;
                    PhoneNumberEditText.Visibility = ViewStates.Visible;
                    EmailInput.Visibility = ViewStates.Invisible;
                    SignUpButton.Text = AppResources.GetCode;
                    break;
            }
        }
    }
}
