/*
 * Validates an entered email and asks the user manager for a password reset. ForgotPasswordSubmit
 * first runs ValidateChangePass, which sets ErrorInfo for the view, and only on success runs
 * CallServiceForgotPassCommand with the current Email. A failed request shows an error dialog; a
 * non-empty result opens that string externally and clears Email. ServiceResetPasswordURL
 * separately builds a reset link from branding configuration or from the service content base URL.
 */
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.Services.RF;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Resources;
using System.Text.RegularExpressions;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ForgotPasswordViewModel : BaseViewModel
    {
        /// <summary>
        /// Anchored with \A and \Z, so the whole input must match; it is applied
        /// case-insensitively, so upper-case letters also pass.
        /// </summary>
        private const string EmailValidationFormat = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";

        #region Commands
        private RelayCommandEx<string> _callServiceForgotPassCommand;
        private RelayCommand _forgotPassSubmit;
        #endregion Commands
        #region Properties
        private IServiceConfig _serviceconfig;
        /// <summary>
        /// Resolved lazily from the service locator unless a value was first assigned through the
        /// private setter.
        /// </summary>
        private IServiceConfig ServiceConfig
        { get { return _serviceconfig ?? (_serviceconfig = ServiceLocator.Current.GetInstance<IServiceConfig>()); } set { _serviceconfig = value; } }

        private UserManager _userManager;

        private string _errorInfo = string.Empty;
        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { Set(() => ErrorInfo, ref _errorInfo, value); }
        }

        public string Email { get; set; }

        /// <summary>
        /// Url link to reset UMS account password.
        /// </summary>
        private string _forgotPasswordUrl;
        public string ServiceResetPasswordURL
        {
            get
            {
                // The link is cached after the first build, and rebuilt on a later read only while
                // it is null or empty.
                if (string.IsNullOrEmpty(_forgotPasswordUrl))
                {
                    var brandingConfigs = ServiceLocator.Current.GetInstance<IBrandingConfigs>();
                    // A "ForgotPassword" branding entry takes precedence; otherwise
                    // "/Account/ForgotPassword" is appended to ServiceContentUrl.
                    _forgotPasswordUrl = brandingConfigs.HasConfig("ForgotPassword") ? brandingConfigs.GetExternalWebLink("ForgotPassword")
                                            : ServiceConfig.ServiceContentUrl + @"/Account/ForgotPassword";
                }

                return _forgotPasswordUrl;
            }
        }

        private UserManager UserManager
        { get { return _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>()); } }

        public RelayCommandEx<string> CallServiceForgotPassCommand
        {
            get
            {
                return _callServiceForgotPassCommand ?? (_callServiceForgotPassCommand = new RelayCommandEx<string>(() =>
                {
                    // Sends the Email value current at the moment the command runs; the returned
                    // string becomes the argument of the success callback.
                    return UserManager.ForgotPassword(Email);
                }));
            }
        }

        public RelayCommand ForgotPasswordSubmit
        {
            get
            {
                return _forgotPassSubmit ?? (_forgotPassSubmit = new RelayCommand(() =>
                {
                    if (ValidateChangePass())
                    {
                        CallServiceForgotPassCommand.ExecuteAsync(this, success =>
                        {
                            // A null or empty result opens nothing and keeps the entered Email.
                            if (!string.IsNullOrEmpty(success))
                            {
                                Navigator.NavigateExternal(success);
                                Email = string.Empty;
                            }
                        }, e =>
                        {
                            // Every failure of the request shows the same recheck-email message,
                            // whatever the exception was.
                            DialogService.ShowMessage(AppResources.RecheckYourEmail, AppResources.Error);
                        });
                    }

                }));
            }
        }
        #endregion Properties

        #region Methods
        private bool ValidateChangePass()
        {
            // A blank check runs before the format check, so whitespace-only input gets the
            // missing-value message rather than the format one; a valid address clears any earlier
            // error.
            var isValidate = true;
            //validate username
            if (string.IsNullOrWhiteSpace(Email))
            {
                isValidate = false;
                ErrorInfo = AppResources.LabelChangePassError;
            }
            else if (!Regex.IsMatch(Email, EmailValidationFormat, RegexOptions.IgnoreCase))
            {
                isValidate = false;
                ErrorInfo = AppResources.LabelEmailFormatInvalid;
            }
            else
            {
                ErrorInfo = string.Empty;
            }

            return isValidate;
        }
        #endregion
    }
}
