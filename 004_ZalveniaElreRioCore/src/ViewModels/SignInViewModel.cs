/*
 * Signs the user in by phone number, by username, or with a SingPass code, and binds a SingPass
 * account to a partner code. Each path shows a loading dialog and runs its login command on a
 * background task. On success, that task also registers push notifications, syncs the profile and
 * fetches nationalities, in that order. Continuations on the caller's synchronization context then
 * take one of two routes. If the task did not fault, they load membership and navigate when
 * AppData.Instance.User is set. If it faulted, they hide loading and report the error.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Dorveza.Core.Services.RF;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json.Linq;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Zalvenia.ElreRio.Core.ViewModels.Models.SignIn;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class SignInViewModel : BaseViewModel
    {
        private UserManager _userManager;
        private PushManager _pushManager;

        private RelayCommand _navigatetToForgotPasswordCommmand;

        /// <summary>
        /// Update user profile
        /// </summary>
        private RelayCommandEx<User> _updateProfileCommand;

        /// <summary>
        /// Sign in with username and password
        /// </summary>
        private RelayCommand<ISignInModel, bool> _signInCommand;

        /// <summary>
        /// Register Notification
        /// </summary>
        private RelayCommandEx<bool> _registerNotificationCommand;

        /// <summary>
        /// Get nationality list
        /// </summary>
        private RelayCommand _getNationalityCommand;

        /// <summary>
        /// Arguments are the SingPass code and state. A non-null User returned counts as a
        /// successful login.
        /// </summary>
        private RelayCommand<Tuple<string, string>, User> _signInSingPassCommand;
        /// <summary>
        /// Arguments are username, password and PartnerCode. It returns false without calling
        /// UserManager when PartnerCode is empty.
        /// </summary>
        private RelayCommand<Tuple<string, string, string>, bool> _bindSingPassCommand;
        private string _errorInfo = string.Empty;

        public DeviceType DeviceType { get; set; }

        public string RegisterDeviceId { get; set; }

        private UserManager UserManager => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());

        public PushManager PushManager => _pushManager ?? (_pushManager = ServiceLocator.Current.GetInstance<PushManager>());

        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { Set(() => ErrorInfo, ref _errorInfo, value); }
        }

        /// <summary>
        /// Compared with the username at each ExecuteSigningIn. While it stays empty, every
        /// non-empty username clears the local database first. Nothing in this class assigns it, so
        /// the caller has to set it.
        /// </summary>
        public string LastLoggedInUsername { get; set; } = string.Empty;

        public SignInViewModel()
        {

            // Created in the constructor rather than in InitCommands. Without a RegisterDeviceId
            // it returns false and skips registration, so DeviceType and RegisterDeviceId must be
            // set before sign-in for push to be registered.
            _registerNotificationCommand = new RelayCommandEx<bool>(() =>
            {
                if (string.IsNullOrEmpty(RegisterDeviceId))
                {
                    return false;
                }
                // The first argument is always passed as an empty string.
                return PushManager.RegisterService(string.Empty, RegisterDeviceId, DeviceType);
            });
        }

        public string PartnerCode { get; set; }

        protected override void InitCommands()
        {
            // These commands are null until InitCommands runs. The sign-in methods call Execute on
            // them synchronously inside background tasks.
            _signInCommand = new RelayCommand<ISignInModel, bool>(arg =>
            {
                return UserManager.Login(arg.Username, arg.Password, arg.IsKeepLogin);
            });

            _updateProfileCommand = new RelayCommandEx<User>(() =>
                UserManager.SyncUserProfile());

            _signInSingPassCommand = new RelayCommand<Tuple<string, string>, User>(arg =>
                UserManager.SingPassLogin(arg.Item1, arg.Item2));

            _bindSingPassCommand = new RelayCommand<Tuple<string, string, string>, bool>(arg =>
            {
                if (string.IsNullOrEmpty(PartnerCode))
                    return false;
                return UserManager.SingPassLogin(arg.Item1, arg.Item2, arg.Item3);
            });

            _getNationalityCommand = new RelayCommand(() =>
            {
                UserManager.GetNationalityListFromServer();
            });
        }

        public RelayCommand NavigatetToForgotPasswordCommmand
        {
            get
            {
                return _navigatetToForgotPasswordCommmand ?? (
                           _navigatetToForgotPasswordCommmand = new RelayCommand(() => Navigator.NavigateTo((int)ScreenKey.ForgotPassword)));
            }
        }

        public void SignIn(DialInfo dialInfo, string phoneNumber, string password, bool isKeepLogin)
        {
            // The login username joins a plus sign, the dial code and the number. For example,
            // dial code 65 and number 91234567 give +6591234567.
            var model = new PhoneNumberModel
            {
                DialInfo = dialInfo,
                Username = "+" + dialInfo.DialCode + phoneNumber,
                Password = password,
                IsKeepLogin = isKeepLogin
            };

            // Validate reports problems through SetErrorMessage into ErrorInfo, and sign-in only
            // starts when it returns true.
            if (model.Validate(SetErrorMessage))
            {
                ExecuteSigningIn(model);
            }
        }

        public void SignIn(string email, string password, bool isKeepLogin)
        {
            var model = new UsernameModel
            {
                Username = email,
                Password = password,
                IsKeepLogin = isKeepLogin
            };

            if (model.Validate(SetErrorMessage))
            {
                ExecuteSigningIn(model);
            }
        }

        public void SignInWithSingPass(string code, string state)
        {
            // Unlike ExecuteSigningIn, this path does not compare usernames or clear the database.
            DialogService?.ShowLoading();
            var loginTask = Task.Run(() =>
            {
                if (_signInSingPassCommand.Execute(new Tuple<string, string>(code, state)) != null)
                {
                    _registerNotificationCommand.Execute(null);

                    _updateProfileCommand.Execute(null);

                    _getNationalityCommand.Execute(null);
                }
            });

            // Runs on the captured UI context whether the login returned a user or null. With a
            // user set, MembershipCardActived becomes true only when a member number exists.
            // Navigation then goes to the instruction screen until instructions have been shown,
            // and to Main after that. With no user, the SingPass sign-in screen is opened with the
            // same code.
            loginTask.ContinueWith(arg =>
            {
                DialogService?.HideLoading();
                if (AppData.Instance.User != null)
                {
                    var membershipService = ServiceLocator.Current.GetInstance<MembershipManager>();
                    // Membership is fetched synchronously on the UI context, right after the
                    // loading dialog is hidden.
                    var membershipData = membershipService.GetMembership(AppData.Instance.User.UserId);
                    AppData.Instance.MembershipCardActived = !string.IsNullOrEmpty(membershipData.MemberNumber);
                    if (!AppData.Instance.HasShowedInstructions)
                    {
                        Navigator.NavigateTo((int)ScreenKey.LoginInstruction);
                        return;
                    }

                    Navigator.NavigateTo((int)ScreenKey.Main);
                }
                else
                {
                    Navigator.NavigateTo((int)ScreenKey.SignInSingPass, code);
                }
            }, CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            // Any exception from the task ends here with a fixed message, and closing returns to
            // the previous screen.
            loginTask.ContinueWith(arg =>
            {
                DialogService?.HideLoading();
                DialogService?.ShowError("SingPass login failed", "", "Close", () => Navigator.GoBack());
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void BindWithSingPassAccount(string username, string password)
        {
            DialogService?.ShowLoading();
            var loginTask = Task.Run(() =>
            {
                // When binding returns false, the three follow-up commands are skipped. The
                // continuation below navigates only if AppData.Instance.User is set.
                if (_bindSingPassCommand.Execute(new Tuple<string, string, string>(username, password, PartnerCode)))
                {
                    _registerNotificationCommand.Execute(null);

                    _updateProfileCommand.Execute(null);

                    _getNationalityCommand.Execute(null);
                }
            });

            loginTask.ContinueWith(arg =>
            {
                DialogService?.HideLoading();
                if (AppData.Instance.User != null)
                {
                    var membershipService = ServiceLocator.Current.GetInstance<MembershipManager>();
                    var membershipData = membershipService.GetMembership(AppData.Instance.User.UserId);
                    AppData.Instance.MembershipCardActived = !string.IsNullOrEmpty(membershipData.MemberNumber);
                    if (!AppData.Instance.HasShowedInstructions)
                    {
                        Navigator.NavigateTo((int)ScreenKey.LoginInstruction);
                        return;
                    }

                    Navigator.NavigateTo((int)ScreenKey.Main);
                }
            }, CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            loginTask.ContinueWith(arg =>
            {
                DialogService?.HideLoading();
                // GoBack((int)ScreenKey.Account) here, while the SingPass login failure uses GoBack() with no argument.
                DialogService?.ShowError("SingPass binding failed", "", "Close", () => Navigator.GoBack((int)ScreenKey.Account));
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void SetErrorMessage(string message)
        {
            ErrorInfo = message;
        }

        private void ExecuteSigningIn(ISignInModel model)
        {
            // A username that differs from LastLoggedInUsername clears local data on the calling
            // thread before the new login starts.
            if (model.Username != LastLoggedInUsername)
            {
                UserManager.ClearDatabase();
            }
            DialogService?.ShowLoading();
            // An exception escaping any of these four calls faults the task and routes to the
            // failure continuation, not only one thrown by Login.
            var loginTask = Task.Run(() =>
            {
                if (_signInCommand.Execute(model))
                {
                    _registerNotificationCommand.Execute(null);

                    _updateProfileCommand.Execute(null);

                    _getNationalityCommand.Execute(null);
                }
            });

            // Both continuations use FromCurrentSynchronizationContext, so this method must be
            // called on a thread that has a synchronization context, normally the UI thread. If
            // Login returns false without throwing, this branch runs, hides loading and navigates
            // nowhere.
            loginTask.ContinueWith(arg =>
            {
                DialogService?.HideLoading();
                if (AppData.Instance.User != null)
                {
                    var membershipService = ServiceLocator.Current.GetInstance<MembershipManager>();
                    var membershipData = membershipService.GetMembership(AppData.Instance.User.UserId);
                    AppData.Instance.MembershipCardActived = !string.IsNullOrEmpty(membershipData.MemberNumber);

                    if (!AppData.Instance.HasShowedInstructions)
                    {
                        Navigator.NavigateTo((int)ScreenKey.LoginInstruction);
                        return;
                    }

                    Navigator.NavigateTo((int)ScreenKey.Main);
                }
            }, CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

            // The task's AggregateException is unwrapped to the first non-wrapper exception before
            // it is classified.
            loginTask.ContinueWith(arg =>
            {
                DialogService?.HideLoading();
                var exception = GetInnerException(arg.Exception);
                OnSignInFailed(exception, () => ExecuteSigningIn(model), model);
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void LoginWithSingPass()
        {
            Navigator.NavigateTo((int)ScreenKey.SingPassPage);
        }

        /// <summary>
        /// Recursively strips AggregateException and TargetInvocationException layers, following
        /// InnerException only. For example, an AggregateException holding a
        /// TargetInvocationException holding a ServiceException yields the ServiceException. A
        /// wrapper with no inner exception yields null.
        /// </summary>
        private static Exception GetInnerException(Exception ex)
        {
            if (ex is AggregateException || ex is TargetInvocationException)
            {
                return GetInnerException(ex.InnerException);
            }
            return ex;
        }

        /// <summary>
        /// Only ServiceException is handled, and anything else, including null, returns without
        /// showing a message. ConnectFailure text is checked before ErrorType, so it wins over any
        /// error type. Error types other than the three listed leave the screen unchanged.
        /// </summary>
        private void OnSignInFailed(Exception exception, Action signIn, ISignInModel model)
        {
            var serviceException = exception as ServiceException;
            if (serviceException == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(serviceException.Message) && serviceException.Message.Contains("ConnectFailure"))
            {
                ErrorInfo = AppResources.ErrorInternetConnection;
                return;
            }

            switch (serviceException.ErrorType)
            {
                case ErrorTypes.TrustFailure:
                    DialogService.ShowError(AppResources.InsecureConnection, AppResources.Warning,
                        AppResources.ButtonOK, null);
                    break;

                case ErrorTypes.NotAuthorized:
                    UserManager.SetUser(null, true);
                    ErrorInfo = AppResources.LoginWithWrongRole;
                    break;
                case ErrorTypes.UnknownError:
                    HandleUnknownError(serviceException, model);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ErrorData is parsed as JSON, and its error field picks the response. An empty ErrorData
        /// or an unlisted error value leaves the screen unchanged.
        /// </summary>
        private void HandleUnknownError(ServiceException serviceException, ISignInModel model)
        {
            if (!string.IsNullOrEmpty(serviceException.ErrorData))
            {
                var errorDataContent = JToken.Parse(serviceException.ErrorData);
                var errog = errorDataContent["error"].Value<string>();
                switch (errog)
                {
                    case "invalid_grant":
                        ErrorInfo = AppResources.LabelUsernamePasswordNotCorrect;
                        break;
                    case "phone_number_not_confirm":
                        DialogService.ShowMessage(AppResources.PhoneNumberIsNotConfirmedContent,
                            AppResources.PhoneNumberIsNotConfirmed, AppResources.ButtonOK,
                            AppResources.ButtonCancel,
                            obj =>
                            {
                                if (obj)
                                {
                                    // error_uri is read only after the user confirms. It is passed
                                    // with the sign-in model to the confirmation screen.
                                    var url = errorDataContent["error_uri"].Value<string>();
                                    Navigator.NavigateTo((int)ScreenKey.PhoneNumberConfirmation, new object[] { model, url });
                                }
                            });
                        break;
                    case "inactive_user":
                        var message = errorDataContent["error_description"].Value<string>();
                        var appName = AppInfo.Name;
                        // The literal placeholder in the description is replaced with the app name
                        // from Xamarin.Essentials AppInfo before display.
                        var des = message.Replace("<name of app>", appName);
                        DialogService.ShowError(des, "Access Pending", AppResources.ButtonClose, null);
                        break;
                    default:

                        break;
                }
            }
        }
    }
}
