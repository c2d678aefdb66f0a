/*
 * Lets the user enter an SMS confirmation code, ask for a resend, or go back to update their
 * details, and records phone number as the sign-in provider through the submit callback.
 * UpperText, RegistrationModel and UserId can be set before the view exists. The last two write
 * straight through to the view model, while the heading is stored and then applied in Initialize.
 * Click handlers are attached in RegisterEvents and detached in UnregisterEvents, and a binding
 * keeps the description in step with RegistrationModel.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Definition.Attributes;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.ViewModels.Models.PhoneNumberConfirmation;
using Zalvenia.ElreRio.Core.ViewModels.Models.SignIn;
using Zalvenia.ElreRio.Droid.Implementations;

namespace Zalvenia.ElreRio.Droid.Screens
{
    [BackStackIgnore]
    public class PhoneNumberConfirmationFragment : BaseFragment<PhoneNumberConfirmationViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Kept so that a heading set before the view is inflated can be applied once Initialize
        /// runs.
        /// </summary>
        private string _upperText;
        private AppCompatTextView _upperTextView;
        private AppCompatTextView _titleTextView;
        private AppCompatTextView _descriptionTextView;
        private AppCompatEditText _codeEditText;
        private AppCompatTextView _resendTextView;
        private AppCompatButton _updateInfoButton;
        private AppCompatButton _continueButton;

        #endregion

        #region Properties

        public string UpperText
        {
            get => _upperText;

            set
            {
                _upperText = value;
                // Updates the visible heading at once when the view is already found; otherwise
                // only the stored value changes.
                if (UpperTextView != null)
                    UpperTextView.Text = value;
            }
        }

        protected override int LayoutResource => Resource.Layout.fragment_register_confirmation;

        public ISignInModel RegistrationModel
        {
            // Has no storage of its own: reads and writes go to the view model, so the value the
            // host sets is the one wrapped into the confirmation request.
            get => ViewModel.RegistrationModel;
            set => ViewModel.RegistrationModel = value;
        }

        public string UserId
        {
            get => ViewModel.RegisteredUserId;
            set => ViewModel.RegisteredUserId = value;
        }

        #endregion
        public PhoneNumberConfirmationFragment()
        {
            IsCreatedAsANewInstance = true;
            // The sign-up heading is the default; a host may overwrite it after construction.
            UpperText = AppResources.SignUpWithPhoneNumber;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the default heading is set before the
        /// model and id are stored.
        /// </summary>
        public PhoneNumberConfirmationFragment(ISignInModel model, string userId) : this()
        {
            ViewModel.RegistrationModel = model;
            ViewModel.RegisteredUserId = userId;
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            Initialize(inflater.Context);
        }

        private void Initialize(Context context)
        {
            UpperTextView.Text = UpperText;
            TitleTextView.Text = AppResources.PhoneNumberConfirmation;
            ResendTextView.Text = AppResources.DoNotReceiveSMSAndResend;
            UpdateInfoButton.Text = AppResources.UpdateInfo;
            ContinueButton.Text = AppResources.Continue;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            ResendTextView.Click += OnResendTextViewClick;
            UpdateInfoButton.Click += OnUpdateInfoButtonClick;
            ContinueButton.Click += OnContinueButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            ResendTextView.Click -= OnResendTextViewClick;
            UpdateInfoButton.Click -= OnUpdateInfoButtonClick;
            ContinueButton.Click -= OnContinueButtonClick;
        }

        private void OnContinueButtonClick(object sender, System.EventArgs e)
        {
            var notificationModel = new NotificationTokenRegistrationModel
            {
                DeviceType = Core.Definition.Enums.DeviceType.Android
            };
            // The callback fills in the token on the notification model.
            new FirebaseInstanceIdUtils((string token) =>
            {
                notificationModel.Token = token;
            }).GetFirebaseInstanceId();

            // Wraps the stored registration model, which is submitted together with the typed
            // code.
            var model = new ConfirmPhoneNumberAndSignInModel
            {
                PhoneNumberModel = ViewModel.RegistrationModel
            };
            // The callback, invoked by the view model, records PhoneNumber under SignInProviderKey
            // in the private preferences file named by pref_file_key. Commit writes the change
            // synchronously.
            ViewModel.SubmitConfirmationCode(CodeEditText.Text, model, () =>
            {
                var pref = Resources.GetString(Resource.String.pref_file_key);
                var sharedPref = ServiceLocator.Current.GetInstance<SharedPreferencesManager>().GetSharedPreferences(pref, FileCreationMode.Private);
                using (var editor = sharedPref.Edit())
                {
                    editor.PutString("SignInProviderKey", "PhoneNumber");
                    editor.Commit();
                }
            });
        }

        private void OnUpdateInfoButtonClick(object sender, System.EventArgs e)
        {
            // Hands navigation back to the view model's get-started step so the entered details
            // can be changed.
            ViewModel.BackToGetStartedScreen();
        }

        private void OnResendTextViewClick(object sender, System.EventArgs e)
        {
            ViewModel.ResendConfirmationCode();
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.RegistrationModel)
                .WhenSourceChanges(() =>
                    {
                        // A null RegistrationModel passes null to string.Format, which renders it
                        // as empty text.
                        DescriptionTextView.Text =
                            string.Format(AppResources.PhoneNumberConfirmationTemplate, ViewModel.RegistrationModel?.Username);
                    }).AttachTo(_bindings);
        }

        #region Properties

        /// <summary>
        /// Each view property looks up its view once and caches it.
        /// </summary>
        protected AppCompatTextView UpperTextView
        {
            get { return _upperTextView ?? (_upperTextView = FindViewById<AppCompatTextView>(Resource.Id.upper_text_view)); }
        }

        protected AppCompatTextView TitleTextView
        {
            get { return _titleTextView ?? (_titleTextView = FindViewById<AppCompatTextView>(Resource.Id.title_text_view)); }

        }

        protected AppCompatTextView DescriptionTextView
        {
            get { return _descriptionTextView ?? (_descriptionTextView = FindViewById<AppCompatTextView>(Resource.Id.description_text_view)); }
        }

        protected AppCompatEditText CodeEditText
        {
            get { return _codeEditText ?? (_codeEditText = FindViewById<AppCompatEditText>(Resource.Id.code_edit_text)); }
        }

        protected AppCompatTextView ResendTextView
        {
            get { return _resendTextView ?? (_resendTextView = FindViewById<AppCompatTextView>(Resource.Id.resend_text_view)); }
        }

        protected AppCompatButton UpdateInfoButton
        {
            get { return _updateInfoButton ?? (_updateInfoButton = FindViewById<AppCompatButton>(Resource.Id.update_info_button)); }
        }

        protected AppCompatButton ContinueButton
        {
            get { return _continueButton ?? (_continueButton = FindViewById<AppCompatButton>(Resource.Id.continue_button)); }
        }

        #endregion
    }
}
