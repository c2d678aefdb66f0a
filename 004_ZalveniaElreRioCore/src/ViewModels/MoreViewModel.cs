/*
 * Drives the "More" screen. It builds a grid of menu entries from feature flags and handles logout
 * and account deletion. Logout starts either from a confirmation dialog or from any "log_out"
 * message sent through the default messenger. It first deletes the push token using DeviceToken,
 * then tears down state. That step relies on InitCommands having created the delete-token command.
 * Teardown cleans up other live view models, resets the navigator back to the Account screen and
 * removes this instance from the container.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MoreViewModel : BaseViewModel
    {
        private RelayCommand _logoutCommand;

        private RelayCommand _navigateToMyDocumentsCommand;

        /// <summary>
        /// Static, so every instance registers and unregisters its "log_out" handler under the same
        /// recipient token.
        /// </summary>
        private static readonly object _repicient = new object();

        private RelayCommandEx<bool> _deleteTokenCommand;

        private RelayCommand _openGrabPayWalletCommand;

        /// <summary>
        /// Passed to the push-token deletion at logout, so it should be set before LogOut runs.
        /// </summary>
        public string DeviceToken { get; set; }

        /// <summary>
        /// Invoked first in the logout teardown, before any state is cleared.
        /// </summary>
        public Action OnLogOut { get; set; }

        private bool _isLogout;

        /// <summary>
        /// Set raises PropertyChanged only when the value actually changes.
        /// </summary>
        public bool IsLogout
        {
            get
            {
                return _isLogout;
            }
            set
            {
                Set(() => IsLogout, ref _isLogout, value);
            }
        }

        private IBrandingConfigs _configs;

        /// <summary>
        /// Unlike Configs, these three services are fetched from the locator on every access rather
        /// than cached.
        /// </summary>
        private UserManager UserManager => ServiceLocator.Current.GetInstance<UserManager>();

        private PushManager PushManager => ServiceLocator.Current.GetInstance<PushManager>();

        private IWhatsAppService WhatsAppService => ServiceLocator.Current.GetInstance<IWhatsAppService>();

        public IBrandingConfigs Configs => _configs ?? (_configs = ServiceLocator.Current.GetInstance<IBrandingConfigs>());

        /// <summary>
        /// The dialog callback receives true for the OK button, and only then does
        /// OnLogOutDialogButtonClicked log out.
        /// </summary>
        public RelayCommand LogoutCommand => _logoutCommand ?? (_logoutCommand = new RelayCommand(delegate
        {
            base.DialogService.ShowMessage(AppResources.LogoutContent, AppResources.LogoutTitle, AppResources.ButtonOK, AppResources.ButtonCancel, OnLogOutDialogButtonClicked);
        }));

        public RelayCommand NavigateToMyDocumentsCommand => _navigateToMyDocumentsCommand ?? (_navigateToMyDocumentsCommand = new RelayCommand(delegate
        {
            Navigator.NavigateTo((int)ScreenKey.MyDocumentList);
        }));

        public FutureNeeds FutureNeeds { get; set; } = new FutureNeeds();

        public MoreViewModel()
        {
            // Any "log_out" message sent to this token logs out directly, without the confirmation
            // dialog.
            Messenger.Default.Register<object>(_repicient, "log_out", delegate
            {
                LogOut();
            });
        }

        private GrabPayManager _grabPayManager;

        public GrabPayManager GrabPayManager => _grabPayManager ?? (_grabPayManager = ServiceLocator.Current.GetInstance<GrabPayManager>());

        private void OnLogOutDialogButtonClicked(bool obj)
        {
            if (obj)
            {
                LogOut();
            }
        }

        /// <summary>
        /// Deletes the push token through the command created in InitCommands. The delegate holds
        /// the teardown.
        /// </summary>
        private void LogOut()
        {
            ((RelayCommand)_deleteTokenCommand).ExecuteAsync(this, delegate
            {
                // Order matters. Tab interfaces are unregistered and the user is logged out before
                // other view models are cleaned. The navigator is invalidated and then resolved
                // fresh, so GoBack runs on the new instance.
                OnLogOut?.Invoke();
                IsLogout = true;
                UnregisterInstances();
                UserManager.Logout();
                Cleanup();
                Navigator.Invalidate();
                Navigator = ServiceLocator.Current.GetInstance<INavigator>();
                Navigator.GoBack((int)ScreenKey.Account);
                Messenger.Default.Unregister<object>(_repicient, "log_out");
                // Removes this instance from the container, so a later resolution does not return
                // the logged-out view model.
                SimpleIoc.Default.Unregister(this);
                NotificationManager.Instance.UnregisterItems();
            }, null, false);
        }

        /// <summary>
        /// Calls Cleanup on every created instance of each type in CleanyViewModelTypes, then
        /// cleans itself through the base call.
        /// </summary>
        public override void Cleanup()
        {
            foreach (Type cleanyViewModelType in ViewModelLocator.CleanyViewModelTypes)
            {
                try
                {
                    // Skips its own type. Otherwise this override would call Cleanup on itself and
                    // loop back into the same iteration.
                    if (cleanyViewModelType == GetType())
                    {
                        continue;
                    }
                    foreach (object allCreatedInstance in SimpleIoc.Default.GetAllCreatedInstances(cleanyViewModelType))
                    {
                        // MembershipCardViewModelV2 instances are left uncleaned and keep their
                        // state across logout.
                        if (!(allCreatedInstance is MembershipCardViewModelV2))
                        {
                            (allCreatedInstance as ViewModelBase)?.Cleanup();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // An exception while cleaning one type is swallowed, so the remaining types are still
            // processed before this line runs.
            base.Cleanup();
        }

        private void UnregisterInstances()
        {
            SimpleIoc.Default.Unregister<ISwitchableTab>();
            SimpleIoc.Default.Unregister<IReloadableTab>();
        }

        protected override void InitCommands()
        {
            base.InitCommands();
            // LogOut casts and executes this field, so it must exist before any logout happens.
            _deleteTokenCommand = new RelayCommandEx<bool>(() => PushManager.NotificationDeletetoken(DeviceToken));
        }

        /// <summary>
        /// Builds a new list on every call. Entries keep this fixed order and each appears only
        /// when its feature flag is enabled. Titles and icon URLs come from each feature's own
        /// config entry.
        /// </summary>
        public IEnumerable<GridItem> GetItems()
        {
            List<GridItem> list = new List<GridItem>();
            if (Configs.IsFeatureEnabled(FeatureConstant.TermsAndConditions))
            {
                list.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.TermsAndConditions].Name,
                    Icon = "ic_checked_document",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.TermsAndConditions),
                    OnClick = delegate
                    {
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink(FeatureConstant.TermsAndConditions));
                    }
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.ChangePassword))
            {
                list.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.ChangePassword].Name,
                    Icon = "ic_lock",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.ChangePassword),
                    OnClick = delegate
                    {
                        Navigator.NavigateTo((int)ScreenKey.Settings);
                    }
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.LogOut))
            {
                list.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.LogOut].Name,
                    Icon = "ic_log_out",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.LogOut),
                    OnClick = delegate
                    {
                        LogoutCommand.Execute(null);
                    }
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.BNPL))
            {
                list.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.BNPL].Name,
                    Icon = "ic_grab_pay_square",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.BNPL),
                    HasColor = true,
                    OnClick = delegate
                    {
                        Navigator.NavigateTo((int)ScreenKey.PayLater);
                    }
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.FAQ))
            {
                list.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.FAQ].Name,
                    Icon = "ic_faq",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.FAQ),
                    OnClick = delegate
                    {
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Configs.GetExternalWebLink(FeatureConstant.FAQ));
                    }
                });
            }
            // Shown when either profile flag is on. Title and icon always come from the
            // EditMyProfile entry, even when only EditKeyProfile is enabled.
            if (Configs.IsFeatureEnabled(FeatureConstant.EditMyProfile) || Configs.IsFeatureEnabled(FeatureConstant.EditKeyProfile))
            {
                list.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.EditMyProfile].Name,
                    Icon = "ic_edit_my_profile",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.EditMyProfile),
                    OnClick = delegate
                    {
                        Navigator.NavigateTo((int)ScreenKey.QAProfileEdit);
                    }
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.MorePartnerMyContacts))
            {
                list.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MorePartnerMyContacts].Name,
                    Icon = "icon_mypartnercontacts",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MorePartnerMyContacts),
                    OnClick = delegate
                    {
                        // Passes true as the navigation parameter to the agent list screen.
                        Navigator.NavigateTo((int)ScreenKey.AgentList, (object)true);
                    }
                });
            }
            // Always appended last, whatever the flags say. It has a fixed title and a local icon
            // only.
            list.Add(new GridItem
            {
                Title = "Delete my account",
                Icon = "ic_delete_account",
                OnClick = DeleteAccount
            });
            return list;
        }

        /// <summary>
        /// Uses the configured "ContactConcierge" number when present and a built-in default number
        /// otherwise.
        /// </summary>
        public void OpenWhatsApp()
        {
            WhatsAppService?.Send(new WhatsAppDataModel
            {
                PhoneNumber = ((!Configs.HasConfig("ContactConcierge")) ? "+65 90000000" : Configs.OtherConfigs["ContactConcierge"])
            });
        }

        /// <summary>
        /// On "Yes" it deletes the account and resets navigation the way logout does. It does not
        /// delete the push token, run Cleanup or unregister the "log_out" handler.
        /// </summary>
        private void DeleteAccount()
        {
            base.DialogService.ShowMessage("Deleting your account will permenantly removing access to our system. Are you sure you want to delete this account?", "", "Yes, Delete", "Cancel", delegate (bool isYes)
            {
                if (isYes)
                {
                    UserManager.DeleteAccount();
                    Navigator.Invalidate();
                    Navigator = ServiceLocator.Current.GetInstance<INavigator>();
                    Navigator.GoBack((int)ScreenKey.Account);
                    SimpleIoc.Default.Unregister(this);
                    NotificationManager.Instance.UnregisterItems();
                }
            });
        }
    }
}
