/*
 * Drives the user's profile screen. It shows the cached current user at once, then refreshes from
 * the service through UserManager.SyncUserProfile and renders again. It also uploads a new avatar
 * and then refreshes once more. Every render goes through SetData, which broadcasts the user on
 * the "profile_detail_update" messenger token before formatting the name, counts and avatar under
 * the base class lock. Managers and branding configuration are resolved lazily on first access.
 * Feature flags decide which sub-tabs GetSubTabItems builds and whether the top buttons are
 * hidden; the remaining commands only navigate.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.Models;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyProfileViewModel : BaseViewModel
    {
        private string _fullName = string.Empty;
        private string _numberOfInsurances = string.Empty;
        private string _numberOfAgent = string.Empty;
        private string _avatarUrl = string.Empty;
        private Dorveza.Core.Definition.IBrandingConfigs _configs;
        /// <summary>
        /// Resolved from SimpleIoc, whereas the managers below come from ServiceLocator; the
        /// instance is cached after the first lookup.
        /// </summary>
        public Dorveza.Core.Definition.IBrandingConfigs Configs
        {
            get
            {
                if (_configs == null)
                {
                    _configs = SimpleIoc.Default.GetInstance<Dorveza.Core.Definition.IBrandingConfigs>();
                }

                return _configs;
            }
        }

        public string FullName
        {
            get { return _fullName; }
            set
            {
                Set(() => FullName, ref _fullName, value);
            }
        }
        public string NumberOfInsurances
        {
            get { return _numberOfInsurances; }
            set
            {
                Set(() => NumberOfInsurances, ref _numberOfInsurances, value);
            }
        }
        public string NumberOfAgent
        {
            get { return _numberOfAgent; }
            set
            {
                Set(() => NumberOfAgent, ref _numberOfAgent, value);
            }
        }
        public string AvatarUrl
        {
            get { return _avatarUrl; }
            set
            {
                Set(() => AvatarUrl, ref _avatarUrl, value);
            }
        }
        public bool _isLoadAvatar;
        /// <summary>
        /// ChangeAvatar sets this to true before the upload and back to false when the upload
        /// command reports its result.
        /// </summary>
        public bool IsLoadAvatar
        {
            get { return _isLoadAvatar; }
            set
            {
                Set(() => IsLoadAvatar, ref _isLoadAvatar, value);
            }
        }

        /// <summary>
        /// Evaluated on every read, so it follows the current feature flag rather than a value
        /// captured at construction.
        /// </summary>
        public bool IsHidingButtons => !Configs.IsFeatureEnabled(FeatureConstant.MyProfileDisplayTopButtons);

        RelayCommandEx<User> _updateProfileCommand;
        RelayCommand<byte[], bool> _callServiceChangeAvatarCommand;
        RelayCommandEx<User> _loadLocalProfileCommand;
        RelayCommand _getProfileCommmand;
        RelayCommand _dismissCommand;
        RelayCommand _navigatetToMyAgentsCommmand;
        RelayCommand _navigatetToMyPoliciesCommmand;
        RelayCommand _navigatetToFFFReportCommmand;

        UserManager _userManager;
        AgentManager _agentManager;
        ISwitchableTab _switchableTab;

        public UserManager UserManager
        {
            get
            {
                if (_userManager == null)
                {
                    _userManager = ServiceLocator.Current.GetInstance<UserManager>();
                }
                return _userManager;
            }
        }

        public AgentManager AgentManager
        {
            get
            {
                if (_agentManager == null)
                {
                    _agentManager = ServiceLocator.Current.GetInstance<AgentManager>();
                }
                return _agentManager;
            }
        }

        public ISwitchableTab SwitchableTab
        {
            get
            {
                if (_switchableTab == null)
                {
                    _switchableTab = ServiceLocator.Current.GetInstance<ISwitchableTab>();
                }
                return _switchableTab;
            }
        }

        /// <summary>
        /// Yields the cached UserManager.CurrentUser through the command wrapper, without a service
        /// call.
        /// </summary>
        public RelayCommandEx<User> LoadLocalPoliciesCommand
        {
            get
            {
                return _loadLocalProfileCommand ?? (_loadLocalProfileCommand = new RelayCommandEx<User>(() =>
                {
                    return UserManager.CurrentUser;
                }));
            }
        }

        public RelayCommandEx<User> UpdateProfileCommand
        {
            get
            {
                return _updateProfileCommand ?? (_updateProfileCommand = new RelayCommandEx<User>(() =>
                {
                    // SyncUserProfile's result becomes the value handed to each caller's callback.
                    // GetProfileCommmand and ChangeAvatar both render it with SetData only when it
                    // is non-null.
                    return UserManager.SyncUserProfile();
                }));
            }
        }

        public RelayCommand GetProfileCommmand
        {
            get
            {
                return _getProfileCommmand ?? (_getProfileCommmand = new RelayCommand(() =>
                {
                    var data = UserManager.CurrentUser;
                    // With a cached user the screen is filled at once and the sync only refines
                    // it. Without one nothing is shown until the sync returns, and that call
                    // passes this view model as its first argument, which the cached path omits.
                    if (data != null)
                    {
                        SetData(data);
                        UpdateProfileCommand.ExecuteAsync(updatedData =>
                        {
                            if (updatedData != null)
                            {
                                SetData(updatedData);
                            }
                        });
                    }
                    else
                    {
                        UpdateProfileCommand.ExecuteAsync(this, updatedData =>
                        {
                            if (updatedData != null)
                            {
                                SetData(updatedData);
                            }
                        });
                    }
                }));
            }
        }

        public void ChangeAvatar(byte[] data)
        {
            // The flag is reset before the result is checked, so a failed upload clears it as
            // well.
            IsLoadAvatar = true;
            CallServiceChangeAvatarCommand.ExecuteAsync(data, obj =>
            {
                IsLoadAvatar = false;
                // On false no message is shown and the profile is not refreshed. On true a
                // confirmation dialog appears and the profile is synced again, so the new avatar
                // reaches AvatarUrl through SetData.
                if (obj)
                {
                    DialogService.ShowMessage("Change avatar success!", "Update avatar");
                    UpdateProfileCommand.ExecuteAsync(updatedData =>
                    {
                        if (updatedData != null)
                        {
                            SetData(updatedData);
                        }
                    });
                }
            });

        }

        public RelayCommand<byte[], bool> CallServiceChangeAvatarCommand
        {
            get
            {
                return _callServiceChangeAvatarCommand ?? (_callServiceChangeAvatarCommand = new RelayCommand<byte[], bool>(data =>
                {
                    // Any exception from UserManager.ChangeAvatar becomes false, so callers see
                    // only success or failure and never the exception itself.
                    try
                    {
                        UserManager.ChangeAvatar(data);
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }));
            }
        }

        public RelayCommand NavigatetToMyAgentsCommmand
        {
            get
            {
                return _navigatetToMyAgentsCommmand ?? (_navigatetToMyAgentsCommmand = new RelayCommand(() =>
                {
                    // Passes true as the navigation parameter, whereas the policies and report
                    // navigations pass false.
                    Navigator.NavigateTo((int)ScreenKey.AgentList, true);
                }));
            }
        }

        public RelayCommand DismissCommand
        {
            get
            {
                return _dismissCommand ?? (_dismissCommand = new RelayCommand(() =>
                {
                    Navigator.GoBack();
                }));
            }
        }

        public RelayCommand NavigatetToMyPoliciesCommmand
        {
            get
            {
                return _navigatetToMyPoliciesCommmand ?? (_navigatetToMyPoliciesCommmand = new RelayCommand(() =>
                {
                    Navigator.NavigateTo((int)ScreenKey.MyPolicies, false);
                }));
            }
        }

        public RelayCommand NavigatetToFFFReportCommmand
        {
            get
            {
                return _navigatetToFFFReportCommmand ?? (_navigatetToFFFReportCommmand = new RelayCommand(() =>
                {
                    Navigator.NavigateTo((int)ScreenKey.FFFReport, false);
                }));
            }
        }

        /// <summary>
        /// The broadcast comes first, so listeners on "profile_detail_update" receive the User
        /// before this view model's own properties change. A null argument would fail when its
        /// counts are read; every caller here checks for null first. Example: NumberOfInsurances 3
        /// becomes "3 " followed by AppResources.LabelInsurances.
        /// </summary>
        private void SetData(User data)
        {
            Messenger.Default.Send<User>(data, "profile_detail_update");
            // _locker comes from the base class. Locking it serializes these four assignments with
            // any other code that locks the same object, such as a second SetData arriving from
            // another callback.
            lock (_locker)
            {

                int numberOfInsurances = data.NumberOfInsurances;
                int numberOfAgent = data.NumberOfAgents;
                FullName = data.FullName;
                NumberOfInsurances = $"{numberOfInsurances} {AppResources.LabelInsurances}";
                NumberOfAgent = $"{numberOfAgent} {AppResources.LabelAgents}";
                AvatarUrl = data.Avatar;
            }
        }

        public override void Cleanup()
        {
            // Drops only the cached tab reference; the managers and configs stay cached on this
            // instance.
            _switchableTab = null;
            base.Cleanup();
        }

        /// <summary>
        /// Builds a new list on each call. The first four tabs appear only when their feature flag
        /// is on and keep this fixed order, and the accompaniment tab is always appended last.
        /// Example: with only MyDetails and MyProperty enabled, the result is Profile, Property,
        /// Accompaniment at indexes 0, 1 and 2.
        /// </summary>
        public List<SubTabItem> GetSubTabItems()
        {
            var target = new List<SubTabItem>();
            if (Configs.IsFeatureEnabled(FeatureConstant.MyDetails))
            {
                target.Add(new SubTabItem
                {
                    Title = AppResources.Profile,
                    ContentType = (int)ScreenKey.QAProfileDetail
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.MyVehicle))
            {
                target.Add(new SubTabItem
                {
                    Title = AppResources.Vehicles,
                    ContentType = (int)ScreenKey.ProfileVehicle
                });
            }
            if (Configs.IsFeatureEnabled(FeatureConstant.MyProperty))
            {
                target.Add(new SubTabItem
                {
                    Title = AppResources.Property,
                    ContentType = (int)ScreenKey.ProfileProperty
                });
            }
           if (Configs.IsFeatureEnabled(FeatureConstant.MyProfileDependant))
            {
                target.Add(new SubTabItem
                {
                    Title = AppResources.Dependants,
                    ContentType = (int)ScreenKey.ProfileDependants
                });
            }
            target.Add(new SubTabItem
            {
                Title = AppResources.AccompanimentTab,
                ContentType = (int)ScreenKey.AccompanimentTab,
            });
            return target;
        }

        /// <summary>
        /// Rebuilds the list from the current flags and returns the position of the tab with that
        /// screen key. List.FindIndex returns -1 when no tab matches, for example when the tab is
        /// disabled. In the example above, ScreenKey.ProfileProperty gives 1 and
        /// ScreenKey.ProfileVehicle gives -1.
        /// </summary>
        public int FindSubTabItemIndex(ScreenKey key)
        {
            return GetSubTabItems().FindIndex(x => x.ContentType == (int)key);
        }
    }
}
