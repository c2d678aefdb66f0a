/*
 * Drives the phone-number confirmation step after sign-up. A confirmation code and the time it was
 * sent are kept in app settings under two keys: ResendConfirmationCode writes both after a
 * successful resend, and SubmitConfirmationCode reads both to check the user's entry locally. A
 * matching, unexpired code runs one command that confirms registration, signs in, syncs the
 * profile and loads nationalities in that order, then updates the membership flag and moves to the
 * main screen. RegisteredUserId must be set before either method runs, since the commands read it
 * when they execute.
 */
using System;
using Acr.Settings;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels.Models.PhoneNumberConfirmation;
using Zalvenia.ElreRio.Core.ViewModels.Models.SignIn;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PhoneNumberConfirmationViewModel : BaseViewModel
    {
        /// <summary>
        /// A shared window in minutes: a resend is allowed only after it has passed, and a code is
        /// accepted only before it has passed.
        /// </summary>
        private const double MinutesToConfirmationCodeExpired = 5;

        private RelayCommandEx<string> _resendConfirmationCodeCommand;
        private RelayCommand _confirmUserRegistrationSuccessCommand;
        private RelayCommand<ISignInModel> _signInCommand;
        private RelayCommand<NotificationTokenRegistrationModel> _registerNotificationCommand;
        private RelayCommandEx<User> _updateProfileCommand;
        private RelayCommand _getNationalityCommand;
        private RelayCommand<ConfirmPhoneNumberAndSignInModel> _confirmPhoneNumberAndSignInCommand;

        private ISignInModel _registrationModel;

        public ISignInModel RegistrationModel
        {
            get { return _registrationModel; }
            set { Set(() => RegistrationModel, ref _registrationModel, value); }
        }

        public string RegisteredUserId { get; set; }
        private UserManager _userManager;

        /// <summary>
        /// Resolved from the service locator on first use and cached for the life of the view
        /// model.
        /// </summary>
        private UserManager UserManager =>
            _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());

        private PushManager _pushManager;

        private PushManager PushManager => _pushManager ??
                                           (_pushManager =
                                               ServiceLocator.Current.GetInstance<PushManager>());

        protected override void InitCommands()
        {
            base.InitCommands();

            _resendConfirmationCodeCommand =
                new RelayCommandEx<string>(() => UserManager.ResendConfirmationCode(RegisteredUserId));
            _confirmUserRegistrationSuccessCommand =
                new RelayCommand(() => UserManager.ConfirmUserRegistrationSuccess(RegisteredUserId));
            _signInCommand = new RelayCommand<ISignInModel>((model) =>
            {
                UserManager.Login(model.Username, model.Password, true);
            });
            _updateProfileCommand = new RelayCommandEx<User>(() => UserManager.SyncUserProfile());
            _getNationalityCommand = new RelayCommand(() => UserManager.GetNationalityListFromServer());
            _registerNotificationCommand =
            new RelayCommand<NotificationTokenRegistrationModel>((model) =>
                    {
                        if (!string.IsNullOrEmpty(model.Token))
                        {
                            PushManager.RegisterService(string.Empty, model.Token,
                                model.DeviceType);
                        }
                    });
            // Runs the four steps synchronously, in this order, inside one command, so sign-in
            // follows registration confirmation and the profile sync and nationality fetch happen
            // after sign-in.
            _confirmPhoneNumberAndSignInCommand = new RelayCommand<ConfirmPhoneNumberAndSignInModel>((model) =>
            {
                _confirmUserRegistrationSuccessCommand.Execute(null);
                _signInCommand.Execute(model.PhoneNumberModel);
                _updateProfileCommand.Execute(null);
                _getNationalityCommand.Execute(null);
            });
        }

        /// <summary>
        /// Returns to the sign-up screen through the navigator taken from the service locator.
        /// </summary>
        public void BackToGetStartedScreen()
        {
            ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>().GoBack(
                (int)ScreenKey.SignUp);
        }

        public void ResendConfirmationCode()
        {
            // If no start time is stored, this is DateTime.MinValue, so the difference is huge and
            // a first resend always goes through.
            var startTime = Settings.Current.Get("RegisteredCustomerConfirmationCodeStartTimeKey",
                default(DateTime));
            var diff = DateTime.Now - startTime;
            if (diff.TotalMinutes > MinutesToConfirmationCodeExpired)
            {
                _resendConfirmationCodeCommand.ExecuteAsync(this, (code) =>
                {
                    Settings.Current.Set("RegisteredCustomerConfirmationCodeKey", code);
                    Settings.Current.Set("RegisteredCustomerConfirmationCodeStartTimeKey", DateTime.Now);
                    DialogService.ShowMessage(AppResources.ConfirmationCodeHasBeenSent, null);
                });
            }
            else
            {
                // Shows the remaining wait rounded up to whole minutes: a code sent 2.3 minutes
                // ago gives 5 - 2.3 = 2.7, shown as 3.
                var msg = string.Format(AppResources.PleaseTryToResendAfterVariousMinutes,
                    (int)Math.Ceiling(MinutesToConfirmationCodeExpired - diff.TotalMinutes));
                DialogService.ShowMessage(msg, null);
            }
        }

        public void SubmitConfirmationCode(string code, ConfirmPhoneNumberAndSignInModel model,
            Action onCompleted)
        {
            var confirmationCode = Settings.Current.Get<string>("RegisteredCustomerConfirmationCodeKey",
                null);
            var startTime = Settings.Current.Get("RegisteredCustomerConfirmationCodeStartTimeKey",
                default(DateTime));
            var diff = DateTime.Now - startTime;
            // Needs a stored code, a non-empty entry, an exact ordinal match and an age under five
            // minutes. At exactly five minutes, neither this check nor the resend check passes.
            if (!string.IsNullOrEmpty(confirmationCode) && !string.IsNullOrEmpty(code) && confirmationCode == code &&
                diff.TotalMinutes < MinutesToConfirmationCodeExpired)
            {
                _confirmPhoneNumberAndSignInCommand.ExecuteAsync(model, this, () =>
                {
                    // Runs only when sign-in produced a user; the card counts as active when the
                    // membership has a non-empty member number.
                    if (AppData.Instance.User != null)
                    {
                        var membershipData =
                            ServiceLocator.Current.GetInstance<MembershipManager>()
                                .GetMembership(AppData.Instance.User.UserId);
                        AppData.Instance.MembershipCardActived = !string.IsNullOrEmpty(membershipData.MemberNumber);
                    }

                    // The caller's onCompleted runs after the membership update and before
                    // navigation to the main screen.
                    onCompleted?.Invoke();
                    ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>().NavigateTo(
                        (int)ScreenKey.Main, false);
                });
            }
            else
            {
                // Any failed condition, including an expired or never-sent code, shows the same
                // invalid-code message.
                DialogService.ShowMessage(AppResources.InvalidConfirmationCodeContent,
                    AppResources.InvalidConfirmationCode);
            }
        }
    }
}
