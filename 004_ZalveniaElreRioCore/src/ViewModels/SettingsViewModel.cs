/*
 * A change-password view model. ChangePassword first validates the three entered fields and writes
 * any problem into ErrorInfo. Only when validation passes does it run CallServiceChangePassCommand
 * asynchronously, which calls UserManager.ChangePassword and then yields true. On true it shows a
 * success dialog, and pressing OK navigates back.
 */
using System;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Managers;
using Dorveza.Core.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        private string _errorInfo = string.Empty;
        private RelayCommandEx<bool> _callServicechangePassCommand;
        RelayCommand _changePassSuccess;

        UserManager _userManager;

        public string OldPass { get; set; }

        public string NewPassword { get; set; }

        public string NewPasswordConfirm { get; set; }

        public string ErrorInfo
        {
            // Set raises a property change so a bound error label updates whenever validation
            // writes a message.
            get => _errorInfo; set => Set(() =>
                                         ErrorInfo,
                                         ref _errorInfo,
                                         value);
        }

        UserManager UserManager => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());


        public RelayCommand ChangePassword
        {
            get => _changePassSuccess ?? (_changePassSuccess = new RelayCommand(() =>
              {
                  if (ValidateChangePass())
                  {
                      CallServiceChangePassCommand.ExecuteAsync(this, (obj) =>
                     {
                         // Nothing is shown when the result is false.
                         if (obj)
                         {
                             DialogService.ShowMessage(AppResources.LabelChangePassSuccess,
                                                       AppResources.LabelChangePass,
                                                       AppResources.ButtonOK,
                                                       () => { Navigator.GoBack(); });
                         }
                     });
                  }
              }));
        }

        public RelayCommandEx<bool> CallServiceChangePassCommand => _callServicechangePassCommand ??
                    (_callServicechangePassCommand = new RelayCommandEx<bool>(() =>
                    {
                        UserManager.ChangePassword(OldPass, NewPassword);
                        // True is a constant returned once ChangePassword has returned.
                        return true;
                    }));

        bool ValidateChangePass()
        {
            bool result = true;
            // The old and new passwords must contain non-whitespace characters, but the
            // confirmation only needs to be non-empty. A whitespace-only confirmation therefore
            // passes this check and is then caught by the match test below.
            if (string.IsNullOrWhiteSpace(OldPass) || string.IsNullOrWhiteSpace(NewPassword) || string.IsNullOrEmpty(NewPasswordConfirm))
            {
                result = false;
                ErrorInfo = AppResources.LabelChangePassError;
            }
            else if (!NewPassword.Equals(NewPasswordConfirm))
            {
                result = false;
                ErrorInfo = AppResources.LabelPasswordNotMatch;
            }
            else if (NewPassword.Equals(OldPass))
            {
                result = false;
                ErrorInfo = AppResources.NewPasswordTheSameAsTheOld;
            }
            else
            {
                // A successful validation clears any message left by an earlier failed attempt.
                ErrorInfo = string.Empty;
            }

            return result;



        }

    }
}
