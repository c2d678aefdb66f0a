/*
 * Holds the user shown on the profile details screen and whether the key-profile option is
 * visible. The user comes from UserManager's current user when LoadLocalProfileCommand runs.
 * Between RegisterMessages and UnregisterMessages, it is replaced by any User sent through the
 * messenger with the profile_detail_update token.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;

using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ProfileDetailsViewModel : Dorveza.Core.ViewModels.BaseViewModel
    {
        private UserManager _userManager;
        private User _user;
        private RelayCommand _loadLocalProfileCommand;
        private Dorveza.Core.Definition.IBrandingConfigs _configs;
        public UserManager UserManager
        {
            get => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());
        }

        public User User
        {
            get => _user;
            set => Set(() => User, ref _user, value);
        }

        public RelayCommand LoadLocalProfileCommand
        {
            get => _loadLocalProfileCommand ?? (_loadLocalProfileCommand = new RelayCommand(() =>
                    {
                        User = UserManager.CurrentUser;
                    }));
        }


        public Dorveza.Core.Definition.IBrandingConfigs Configs
        {
            // Branding configuration is resolved from the service locator once and cached.
            // ShowKeyProfile reads its EditKeyProfile feature flag on every access.
            get => _configs ?? (_configs = ServiceLocator.Current.GetInstance<Dorveza.Core.Definition.IBrandingConfigs>());
        }

        public bool ShowKeyProfile
        {
            get => Configs.IsFeatureEnabled(FeatureConstant.EditKeyProfile);
        }

        public override void RegisterMessages()
        {
            base.RegisterMessages();
            // Any User published with this token replaces the displayed user outright, with no
            // comparison to the current one.
            Messenger.Default.Register<User>(this, "profile_detail_update", obj =>
            {
                User = obj;
            });
        }

        public override void UnregisterMessages()
        {
            // Removes only the profile_detail_update registration made in RegisterMessages.
            Messenger.Default.Unregister<User>(this, "profile_detail_update");
        }
        public void NavigateToProfileEditScreen()
        {
            Navigator.NavigateTo((int)ScreenKey.ProfileEdit, false);
        }
    }
}
