/*
 * Drives account creation by email or by phone number and what follows it. SignUpByEmail validates
 * and registers, then signs in with the same credentials, loads membership state, registers the
 * device for push, fetches nationalities and opens the main screen. SignUpByPhoneNumber instead
 * stores the returned confirmation code and its start time in settings and opens the confirmation
 * screen. Both send failures to OnSignUpFailed, which either shows the message through ErrorInfo
 * or, for a trust failure, asks the user and reruns the same sign-up on acceptance. Commands are
 * built in InitCommands; managers are resolved lazily.
 */
using Acr.Settings;
using Dorveza.Core;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Services.RF;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels.Models;
using Zalvenia.ElreRio.Core.ViewModels.Models.SignUp;
using System;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class SignUpViewModel : BaseViewModel
    {
        private UserManager _userManager;
        private PushManager _pushManager;
        private RelayCommand<EmailModel> _registerCommand;
        private RelayCommand<Tuple<string, string>, bool> _signInCommand;
        private RelayCommand _navigateToTermCondtionsCommand;
        private RelayCommandEx<bool> _registerNotificationCommand;
        private RelayCommand<PhoneNumberModel, Definition.Classes.PhoneNumberConfirmationInfo> _signUpByPhoneNumberCommand;
        private RelayCommand _getNationalityCommand;
        private INavigator _globalNavigator;

        public DeviceType DeviceType { get; set; }
        public string RegisterDeviceId { get; set; }

        public User User { get; set; }

        private string _errorInfo = string.Empty;
        public string ErrorInfo
        {
            get => _errorInfo;
            set => Set(() => ErrorInfo, ref _errorInfo, value);
        }

        public PushManager PushManager
        {
            get
            {
                if (_pushManager == null)
                    _pushManager = ServiceLocator.Current.GetInstance<PushManager>();

                return _pushManager;
            }
        }

        public UserManager UserManager
        {
            get
            {
                if (_userManager == null)
                    _userManager = ServiceLocator.Current.GetInstance<UserManager>();

                return _userManager;
            }
        }

        private INavigator GlobalNavigator
        {
            get
            {
                if (_globalNavigator == null)
                    _globalNavigator = ServiceLocator.Current.GetInstance<INavigator>();

                return _globalNavigator;
            }
        }

        public RelayCommand NavigateToTermConditionsCommand
        {
            get
            {
                return _navigateToTermCondtionsCommand
                    ?? (_navigateToTermCondtionsCommand = new RelayCommand(() =>
                    {
                        var templateConfig = ServiceLocator.Current.GetInstance<IBrandingConfigs>();
                        GlobalNavigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, templateConfig.GetExternalWebLink(FeatureConstant.TermsAndConditions), false);
                    }));
            }
        }

        /// <summary>
        /// Passed to the model's Validate as its failure callback, so a validation message becomes
        /// an exception thrown inside the command body and the registration call is skipped.
        /// </summary>
        private void ThrowErrorMessageException(string message)
        {
            throw new Exception(message);
        }

        /// <summary>
        /// Only a ServiceException whose ErrorType is TrustFailure gets the dialog; every other
        /// exception, including other ServiceExceptions, just sets ErrorInfo to its message.
        /// </summary>
        private void OnSignUpFailed(Exception exception, Action handler)
        {
            if (exception is ServiceException)
            {
                if ((exception as ServiceException).ErrorType == ErrorTypes.TrustFailure)
                {
                    DialogService.ShowMessage(AppResources.InsecureConnection, AppResources.Warning, AppResources.ButtonOK,
                        AppResources.ButtonCancel, obj =>
                        {
                            // obj is the dialog result. Declining does nothing further, so
                            // ErrorInfo stays unchanged. Accepting reruns the same sign-up with
                            // the same model, so another trust failure shows the dialog again.
                            if (obj)
                            {
                                ICertificateValidation certificateValidation = ServiceLocator.Current.GetInstance<ICertificateValidation>();
                                if (certificateValidation != null)
                                {
                                    certificateValidation.SkipUntrustedCertificate = true;
                                    certificateValidation.Validate();
                                }

                                handler?.Invoke();
                            }
                        });
                }
                else
                {
                    ErrorInfo = exception.Message;
                }
            }
            else
            {
                ErrorInfo = exception.Message;
            }
        }

        protected override void InitCommands()
        {
            // DeviceType is reset to iOS each time InitCommands runs, overriding any earlier
            // value.
            DeviceType = DeviceType.iOS;
            _registerNotificationCommand = new RelayCommandEx<bool>(() =>
            {
                // Short-circuits to false without calling the push service when no device id has
                // been set.
                return !string.IsNullOrEmpty(RegisterDeviceId) && PushManager.RegisterService(string.Empty, RegisterDeviceId, DeviceType);
            });

            _registerCommand = new RelayCommand<EmailModel>(model =>
            {
                if (model.Validate(ThrowErrorMessageException))
                {
                    UserManager.RegisterUser(model.Username, model.Email, model.Password, model.ConfirmedPassword, model.ReferralCode);
                }
            });

            // Item1 is the username and Item2 the password, as built in SignUpSuccess; the
            // command's result is the login outcome.
            _signInCommand = new RelayCommand<Tuple<string, string>, bool>((arg) => UserManager.Login(arg.Item1, arg.Item2, false));

            _signUpByPhoneNumberCommand = new RelayCommand<PhoneNumberModel, Definition.Classes.PhoneNumberConfirmationInfo>(model =>
            {
                if (model.Validate(ThrowErrorMessageException))
                {
                    // The dial code is joined directly to the number with no separator: "+33" and
                    // "612345678" give "+33612345678".
                    var phoneNumber = model.DialInfo.DialCode + model.PhoneNumber;
                    return UserManager.RegisterUserByPhone(model.Username, phoneNumber, model.Password, model.ConfirmedPassword, model.ReferralCode);
                }
                // Reached only when Validate returns false without throwing.
                return null;
            });

            _getNationalityCommand = new RelayCommand(() =>
            {
                UserManager.GetNationalityListFromServer();
            });
        }

        /// <summary>
        /// Runs only after email registration succeeds; if sign-in reports false, nothing further
        /// happens and no error is shown here.
        /// </summary>
        private void SignUpSuccess(ISignUpModel model)
        {
            _signInCommand.ExecuteAsync(new Tuple<string, string>(model.Username, model.Password), isSuccess =>
            {
                if (isSuccess)
                {
                    // Membership is looked up only when sign-in left a user in AppData;
                    // MembershipCardActived becomes true when a non-empty member number comes
                    // back.
                    if (AppData.Instance.User != null)
                    {
                        var membershipManager = ServiceLocator.Current.GetInstance<MembershipManager>();
                        var membershipResult = membershipManager.GetMembership(AppData.Instance.User.UserId);
                        AppData.Instance.MembershipCardActived = !string.IsNullOrEmpty(membershipResult.MemberNumber);
                    }
                    // Push registration and the nationality fetch are started without waiting for
                    // their results before navigating to Main.
                    _registerNotificationCommand.ExecuteAsync(isRegistered => { }, defaultErrorHandlerEnabled: true);
                    _getNationalityCommand.ExecuteAsync(() => { }, null, true);
                    GlobalNavigator.NavigateTo((int)ScreenKey.Main, false);
                }
            }, null, true);
        }

        public void SignUpByEmail(EmailModel model)
        {
            // The failure handler passes a retry that calls this method again with the same model.
            _registerCommand.ExecuteAsync(model, this, () =>
            {
                SignUpSuccess(model);
            }, ex =>
            {
                OnSignUpFailed(ex, () =>
                {
                    SignUpByEmail(model);
                });
            }, false);
        }

        public void SignUpByPhoneNumber(PhoneNumberModel model)
        {
            _signUpByPhoneNumberCommand.ExecuteAsync(model, this, (obj) =>
            {
                // Stores the confirmation code together with the local time it was received, under
                // fixed setting keys.
                Settings.Current.Set("RegisteredCustomerConfirmationCodeKey", obj.Code);
                Settings.Current.Set("RegisteredCustomerConfirmationCodeStartTimeKey", DateTime.Now);
                // The confirmation screen gets two parameters: a sign-in phone model built from
                // the sign-up fields with IsKeepLogin set, and the new user's id.
                Navigator.NavigateTo((int)ScreenKey.PhoneNumberConfirmation, new object[]
                {
                    new Models.SignIn.PhoneNumberModel
                    {
                        DialInfo = model.DialInfo,
                        IsKeepLogin = true,
                        Password = model.Password,
                        PhoneNumber = model.PhoneNumber,
                        Username = model.Username
                    },
                     obj.UserId
                }, false);
            }, ex =>
            {
                OnSignUpFailed(ex, () =>
                {
                    SignUpByPhoneNumber(model);
                });
            }, false);
        }
    }
}
