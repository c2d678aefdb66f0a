/*
 * Loads and presents a member's card: a background command fetches the card data through
 * MembershipManager and maps it to a Membership with priority-sorted dependants capped at three,
 * plus a dictionary of missing fields. The results reach bound properties, the shared
 * IMembershipInfoObservable and a completion message. The same view model also looks up nearby
 * clinics from the device location, loads future-needs data that decides whether KYC sections open
 * in-app or offer the external KYC page, uploads the avatar, and logs out. Logout deletes the push
 * token first, then tears down user state, other cached view models and this instance's
 * registrations. Command fields are only assigned in InitCommands, so the public Get and Navigate
 * methods need it to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ObjectModels;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.Services.DTOs;
using Xamarin.Essentials;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MembershipCardViewModelV2 : BaseViewModel
    {
        /// <summary>
        /// Read when the delete-token command runs, not when it is created, so it must hold the
        /// current push token before logout starts.
        /// </summary>
        public string DeviceToken { get; set; }
        /// <summary>
        /// Invoked first inside the logout success callback, before IsLogout is set and before the
        /// user is logged out.
        /// </summary>
        public Action OnLogOut { get; set; }
        /// <summary>
        /// These four constants are the only keys NavigateToKYCMyNeedsScreen acts on; any other
        /// string matches no case and does nothing.
        /// </summary>
        public const string MySavings = nameof(MySavings);
        public const string MyRetirement = nameof(MyRetirement);
        public const string MyIncomeProtection = nameof(MyIncomeProtection);
        public const string MyBigInvestmentPlan = nameof(MyBigInvestmentPlan);

        private RelayCommand<string> navigateToKYCMyNeedsCommand;
        private RelayCommand<int> navigateToProfileCommand;
        private RelayCommand navigateToMyFinancialCommand;
        private RelayCommand navigateToMyLifeStyleCommand;
        private RelayCommand navigateToMyCPFCommand;
        private RelayCommand navigateToRiskProfileCommand;
        private RelayCommand navigateToNeedAssessmentCommand;
        private RelayCommandEx<FutureNeeds> getFutureNeedsCommand;
        private RelayCommandEx<MembershipModel> getMembershipCardCommand;
        /// <summary>
        /// Its success callback carries the whole logout sequence, so nothing is torn down until
        /// token deletion completes.
        /// </summary>
        private RelayCommandEx<bool> _deleteTokenCommand;

        private RelayCommand _logoutCommand;
        private bool _isLogout;
        public bool IsLogout
        {
            get => _isLogout;
            set => Set(() => IsLogout, ref _isLogout, value);
        }
        /// <summary>
        /// The constructor sets this to true, and the private setter raises no notification, so
        /// Handle_HideConfirmationDialog raises it by hand.
        /// </summary>
        public bool IsHideConfirmationDialog { get; private set; }


        public ClinicInfo CheckedInClinic { get; set; }
        /// <summary>
        /// Goes back first and then broadcasts, using the same string as both message and token, so
        /// only recipients registered under that token receive it.
        /// </summary>
        public void NavigateToMyDoctor()
        {
            Navigator.GoBack();
            Messenger.Default.Send("NAVIGATE_TO_MY_DOCTOR", "NAVIGATE_TO_MY_DOCTOR");
        }
        /// <summary>
        /// Resolved on first use and cached in the backing field; the other manager properties
        /// below follow the same pattern.
        /// </summary>
        FutureNeedsManager FutureNeedsManager => _futureNeedsManager ?? (_futureNeedsManager = ServiceLocator.Current.GetInstance<FutureNeedsManager>());

        public IWhatsAppService WhatsAppService => _whatsAppService ?? (_whatsAppService = ServiceLocator.Current.GetInstance<IWhatsAppService>());
        private FutureNeedsManager _futureNeedsManager;
        private IWhatsAppService _whatsAppService;
        /// <summary>
        /// Static, so every instance registers "log_out" under this one recipient, and the
        /// unregister in LogOut removes that registration for all of them together.
        /// </summary>
        private static readonly object _repicient = new object();


        /// <summary>
        /// MembershipInfoObservable is dereferenced without a null check, so it must be assigned
        /// before this setter runs; MissingFields below has the same requirement.
        /// </summary>
        public Membership Membership
        {
            get { return membership; }
            set
            {
                Set(() => Membership, ref membership, value);
                MembershipInfoObservable.Membership = value;
            }
        }
        /// <summary>
        /// Holds the full dependent-card list, while Membership.Dependants is capped at three.
        /// </summary>
        public List<DependentCard> Cards
        {
            get { return _cards; }
            set
            {
                Set(() => Cards, ref _cards, value);
            }
        }
        public Dictionary<string, bool> MissingFields
        {
            get { return missingFields; }
            set
            {
                Set(() => MissingFields, ref missingFields, value);
                MembershipInfoObservable.MissingFields = value;
            }
        }
        /// <summary>
        /// Starts as an empty instance, so before GetFutureNeeds completes, each section check
        /// finds null and offers the external KYC page instead of an in-app screen.
        /// </summary>
        public FutureNeeds FutureNeeds { get; set; } = new FutureNeeds();

        private Membership membership;
        private List<DependentCard> _cards;
        private Dictionary<string, bool> missingFields;

        /// <summary>
        /// Gives "Spouse" index 0, "Kids" index 1, and any other role index 2 (the array length),
        /// so unknown roles sort last.
        /// </summary>
        private readonly string[] DependantRelationshipPriority = new string[] {"Spouse", "Kids" };

        public MembershipManager MembershipManager => membershipManager ?? (membershipManager = ServiceLocator.Current.GetInstance<MembershipManager>());
        public UserManager UserManager => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());
        public ClinicManager ClinicManager => _clinicManager ?? (_clinicManager = ServiceLocator.Current.GetInstance<ClinicManager>());
        /// <summary>
        /// Unlike the properties above, this one is not cached and resolves the instance on every
        /// access.
        /// </summary>
        PushManager PushManager => ServiceLocator.Current.GetInstance<PushManager>();
        private Zalvenia.ElreRio.Core.Managers.MembershipManager membershipManager;
        private UserManager _userManager;
        private ClinicManager _clinicManager;
        private RelayCommand<Location, List<ClinicInfo>> _getClinicsNearbyCommand;
        private RelayCommand _navigateToPartnerCommand;

        /// <summary>
        /// The "log_out" registration lets a message from elsewhere run LogOut directly, skipping
        /// the confirmation dialog shown by LogoutCommand.
        /// </summary>
        public MembershipCardViewModelV2()
        {
            IsHideConfirmationDialog = true;
            Messenger.Default.Register<object>(_repicient, "log_out", new Action<object>(obj => LogOut()));
        }

        /// <summary>
        /// Returns true when UserManager.ChangeAvatar completes and false when it throws.
        /// </summary>
        public RelayCommand<byte[], bool> UpdateAvatarCommand { get; private set; }
        public IMembershipInfoObservable MembershipInfoObservable { get; set; }

        /// <summary>
        /// The flag is cleared whichever button is pressed, so the prompt appears once per flag,
        /// and only Yes opens Settings. If DialogService is null, nothing is shown and the flag
        /// stays set.
        /// </summary>
        public void RequirePasswordChangedIfNeeded()
        {
            User user = AppData.Instance.User;
            if (user.ChangePasswordRequired)
            {
                DialogService?.ShowMessage(AppResources.ChangePasswordWarningContent, AppResources.LabelChangePass, AppResources.Yes, AppResources.No, obj =>
                {
                    user.ChangePasswordRequired = false;
                    AppData.Instance.User = user; // reset 'ChangePasswordRequired' to false avoid request password change many times
                    if (obj)
                    {
                        Navigator.NavigateTo((int)ScreenKey.Settings, false);
                    }
                });
            }
        }

        public RelayCommand LogoutCommand
        {
            get
            {
                // Created once on first access; the dialog result goes to
                // OnLogOutDialogButtonClicked, which logs out only on OK.
                return _logoutCommand = _logoutCommand ?? new RelayCommand(() =>
                {
                    DialogService.ShowMessage(AppResources.LogoutContent, AppResources.LogoutTitle, AppResources.ButtonOK, AppResources.ButtonCancel, OnLogOutDialogButtonClicked);
                });
            }
        }

        /// <summary>
        /// Runs on the main thread because it awaits the location lookup and then shows dialogs.
        /// onCompleted is called only from the success callback, so a failed lookup never calls it.
        /// </summary>
        public void GetClinicList(Action onCompleted = null)
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                Location location = await GeolocationHelper.GetCurrentLocationAsync();

                // A null location makes the command body throw with a GPS hint. With
                // defaultErrorHandlerEnabled set, that error goes to the command's default
                // handling rather than this callback.
                _getClinicsNearbyCommand.ExecuteAsync(location, this, clinics =>
                {
                    if (clinics?.Count > 0)
                    {
                        // The location and clinic list travel together as one tuple under this
                        // token.
                        Messenger.Default.Send((location, clinics.AsEnumerable()), "ASSIGN_CLINICS_FROM_MEMBERSHIPCARD");
                    }
                    else
                    {
                        DialogService?.ShowMessage("We could not find any Clinics around your current location ready for check in.", "");
                    }

                    onCompleted?.Invoke();
                }, defaultErrorHandlerEnabled: true);
            });
        }

        public void BtnConfirmationDialogNoAction()
        {
            Navigator.GoBack((int)ScreenKey.Account);
        }

        private void OnLogOutDialogButtonClicked(bool obj)
        {
            if (obj)
            {
                LogOut();
            }
        }

        /// <summary>
        /// Order matters: the user is logged out before Cleanup releases other view models. The
        /// navigator is then re-resolved before GoBack, and this instance's registrations are
        /// dropped last. No error callback is passed and the default handler is disabled, so if
        /// token deletion fails none of these steps run.
        /// </summary>
        private void LogOut()
        {
            _deleteTokenCommand.ExecuteAsync(this, () =>
            {
                OnLogOut?.Invoke();
                IsLogout = true;
                UnregisterInstances();
                UserManager.Logout();

                // Cleanup runs after UserManager.Logout. Navigator is invalidated and then
                // re-resolved from the container, because the old instance is no longer used once
                // invalidated. GoBack((int)ScreenKey.Account) then returns to the root screen.
                Cleanup();
                Navigator.Invalidate();
                Navigator = ServiceLocator.Current.GetInstance<INavigator>();
                Navigator.GoBack((int)ScreenKey.Account);

                Messenger.Default.Unregister<object>(_repicient, "log_out");
                // Removing this instance from SimpleIoc means the next resolve of this view model
                // creates a fresh one.
                SimpleIoc.Default.Unregister<MembershipCardViewModelV2>(this);
                NotificationManager.Instance.UnregisterItems();
            }, null, defaultErrorHandlerEnabled: false);
        }

        /// <summary>
        /// Release instances of other view models to release heavy data before navigate to login screen
        /// </summary>
        public override void Cleanup()
        {
            // Each created instance of the listed types gets Cleanup, except MoreViewModel
            // instances. Skipping this class's own type keeps the loop from re-entering itself
            // through another instance. A failure on one type is swallowed, so the remaining types
            // are still processed.
            foreach (Type type in ViewModelLocator.CleanyViewModelTypes)
            {
                try
                {
                    if (type != this.GetType())
                    {
                        foreach (object item in SimpleIoc.Default.GetAllCreatedInstances(type))
                        {
                            if (item is MoreViewModel) continue; // Ignore MoreViewModel cleanup
                            (item as ViewModelBase)?.Cleanup();
                        }
                    }
                }
                catch (Exception ex) { }
            }
            // The base cleanup for this instance runs only after every other view model has been
            // released.
            base.Cleanup();
        }

        private void UnregisterInstances()
        {
            SimpleIoc.Default.Unregister<ISwitchableTab>(); // Reset navigation
            SimpleIoc.Default.Unregister<IReloadableTab>(); // Reset navigation
        }

        protected override void InitCommands()
        {
            base.InitCommands();

            // DeviceToken is read when the command executes, so a token assigned after
            // InitCommands is still the one deleted.
            _deleteTokenCommand = new RelayCommandEx<bool>(() => PushManager.NotificationDeletetoken(DeviceToken));
            
            _getClinicsNearbyCommand = new RelayCommand<Location, List<ClinicInfo>>(location =>
            {
                if (location is null)
                    throw new Exception("Something went wrong. Make sure your GPS is active and connected to a Wi-Fi or mobile network and try again.");

                return ClinicManager.GetClinicsByLocation(location.Latitude, location.Longitude, string.Empty, "all");
            });

            // Maps the raw card data to a Membership. The QR code, member number, join date and
            // redeem code are always copied; name, avatar and dependants need CustomerInfor.
            getMembershipCardCommand = new RelayCommandEx<MembershipModel>(() =>
            {
                MembershipCardData membershipCardData = MembershipManager.GetMembership(AppData.Instance.User.UserId);
                Membership membership = new Membership()
                {
                    MemberCode = membershipCardData.QRCode,
                    MemberNumber = membershipCardData.MemberNumber,
                    MemberSince = membershipCardData.MemberSince,
                    RedeemCode = membershipCardData.Redeem
                };

                // Without CustomerInfor, Membership carries only the code fields, and Cards and
                // DependentsCount keep their previous values.
                if (membershipCardData.CustomerInfor != null)
                {
                    // A null card list becomes an empty list. Cards gets a separate copy from
                    // ToList, so the membership's list and the bound list are distinct objects.
                    List<DependentCard> dependents = membershipCardData.DependentCard?.Cards ?? new List<DependentCard>();
                    membership.DependentCards = dependents;
                    Cards = dependents.ToList();
                    // The Select is deferred; it is enumerated when SortDependants copies it into
                    // a list, and it stays null when DependantInfos is null.
                    membership.Dependants = membershipCardData.CustomerInfor.DependantInfos?.Select(d => new Dependant()
                    {
                        FirstName = d.FirstName,
                        LastName = d.LastName,
                        Gender = d.Gender,
                        RelationshipRole = d.RelationshipRole,
                        OtherRelationshipRole = d.OtherRelationshipRole,
                    });
                    membership.Name = membershipCardData.CustomerInfor.FirstName + " " + membershipCardData.CustomerInfor.LastName;
                    membership.AvatarUrl = ServiceManager.GetImageUrl(membershipCardData.CustomerInfor.AvatarId, true);

                    // Example: roles Kids, Parent, Spouse, Kids give indices 1, 2, 0, 1 and sort
                    // to Spouse, Kids, Kids, Parent; Take(3) keeps the first three. List.Sort is
                    // not stable, so dependants with the same role may change order.
                    membership.Dependants = SortDependants(membership.Dependants)?.Take(3);//Show maximum 3 dependants in MembershipCard

                    // Update 'MembershipInfoObservable.DependentsCount'
                    if (MembershipInfoObservable != null && membershipCardData != null && membershipCardData.CustomerInfor != null && membershipCardData.CustomerInfor.DependantInfos != null)
                    {
                        // Counts only dependants with a non-empty NRIC, so the count can differ
                        // from both the total and the three shown. It is reset to zero first, so
                        // reloads do not accumulate.
                        MembershipInfoObservable.DependentsCount = 0;
                        foreach (DependantInfo dependantInfo in membershipCardData.CustomerInfor.DependantInfos)
                        {
                            if (!string.IsNullOrEmpty(dependantInfo.NRIC))
                                MembershipInfoObservable.DependentsCount += 1;
                        }
                    }
                }

                var model = new MembershipModel()
                {
                    Membership = membership,
                    MissingFields = GetMissingFields(membershipCardData.RequiredData)
                };

                return model;
            });

            // createNewInstance false reuses an existing profile container; the int selects its
            // starting tab.
            navigateToProfileCommand = new RelayCommand<int>(tabIndex => Navigator.NavigateTo((int)ScreenKey.ProfileContainer, tabIndex, createNewInstance: false));

            // Passes whatever FutureNeeds holds at execution, which may still be the empty
            // default.
            navigateToMyFinancialCommand = new RelayCommand(() => Navigator.NavigateTo((int)ScreenKey.KYCMyFinancials, FutureNeeds, createNewInstance: false));

            getFutureNeedsCommand = new RelayCommandEx<FutureNeeds>(() =>
            {
                return FutureNeedsManager.GetFutureNeeds();
            });

            navigateToMyCPFCommand = new RelayCommand(() => Navigator.NavigateTo((int)ScreenKey.MyCPF, false));

            // Opens the in-app health screen only when Health data exists; otherwise it asks
            // before opening the external KYC page, like ShowKYCWebsiteConfirmation.
            navigateToMyLifeStyleCommand = new RelayCommand(() =>
            {
                if (FutureNeeds.Health != null)
                {
                    Navigator.NavigateTo((int)ScreenKey.KYCMyHealth, FutureNeeds, createNewInstance: false);
                }
                else
                {
                    DialogService.ShowMessage(AppResources.KYCWebsiteNavigateConfirmation, "", AppResources.Yes, AppResources.Later,
                        isYes =>
                        {
                            if (isYes)
                            {
                                Navigator.NavigateExternal(AppData.Instance.KYCUrl);
                            }
                        });
                }
            });

            navigateToRiskProfileCommand = new RelayCommand(() => Navigator.NavigateTo((int)ScreenKey.RiskProfile, false));

            navigateToNeedAssessmentCommand = new RelayCommand(() => Navigator.NavigateTo((int)ScreenKey.NeedAssessment, false));

            // Each known key opens its screen when that FutureNeeds section is present, and
            // otherwise falls back to the KYC website prompt.
            navigateToKYCMyNeedsCommand = new RelayCommand<string>(key =>
            {
                switch (key)
                {
                    case MySavings:
                        if (FutureNeeds.Savings != null)
                        {
                            NavigateToMyNeedsScreen(ScreenKey.KYCMySavings, FutureNeeds);
                        }
                        else
                        {
                            // Show webPage of management tool
                            ShowKYCWebsiteConfirmation();
                        }
                        break;
                    case MyRetirement:
                        if (FutureNeeds.Retirement != null)
                        {
                            NavigateToMyNeedsScreen(ScreenKey.KYCMyRetirement, FutureNeeds);
                        }
                        else
                        {
                            // Show webPage of management tool
                            ShowKYCWebsiteConfirmation();
                        }
                        break;
                    case MyIncomeProtection:
                        if (FutureNeeds.IncomeProtection != null)
                        {
                            NavigateToMyNeedsScreen(ScreenKey.KYCMyIncomeProtection, FutureNeeds);
                        }
                        else
                        {
                            // Show webPage of management tool
                            ShowKYCWebsiteConfirmation();
                        }
                        break;
                    case MyBigInvestmentPlan:
                        if (FutureNeeds.BigInvestmentPlan != null)
                        {
                            NavigateToMyNeedsScreen(ScreenKey.KYCMyBigInvestment, FutureNeeds);
                        }
                        else
                        {
                            // Show webPage of management tool
                            ShowKYCWebsiteConfirmation();
                        }
                        break;
                }
            });

            // Any exception from ChangeAvatar is caught and turned into false, so callers see only
            // success or failure.
            UpdateAvatarCommand = new RelayCommand<byte[], bool>(data =>
            {
                try
                {
                    UserManager.ChangeAvatar(data);
                    return true;
                }
                catch (Exception e)
                {
                    return false;
                }
            });

        }

        public override void RegisterMessages()
        {
            base.RegisterMessages();

            // Handled by Handle_ShowDependantCard and removed again in UnregisterMessages with the
            // same token and handler.
            Messenger.Default.Register<ClinicInfo>(this, "SHOW_DEPENDANT_CARD", Handle_ShowDependantCard);
        }

        void Handle_ShowDependantCard(ClinicInfo clinicInfo)
        {
            // The auto-property raises no notification itself, so the handler raises it after
            // assigning.
            CheckedInClinic = clinicInfo;
            RaisePropertyChanged("CheckedInClinic");
        }

        void Handle_HideConfirmationDialog(bool isHidden)
        {
            IsHideConfirmationDialog = isHidden;
            RaisePropertyChanged(nameof(IsHideConfirmationDialog));
        }

        public override void UnregisterMessages()
        {
            base.UnregisterMessages();
            Messenger.Default.Unregister<ClinicInfo>(this, "SHOW_DEPENDANT_CARD", Handle_ShowDependantCard);
        }

        /// <summary>
        /// Adds one entry per non-null section, in this fixed order, keyed by the section's Module
        /// name. Example: if only two sections are non-null, the result has two entries.
        /// Dictionary.Add throws if two sections share a Module name or a Module is null.
        /// </summary>
        private Dictionary<string, bool> GetMissingFields(RequiredData requiredData)
        {
            if (requiredData is null) return null;

            Dictionary<string, bool> missingFields = new Dictionary<string, bool>();

            missingFields = AddMissingField(requiredData.Saving, missingFields);
            missingFields = AddMissingField(requiredData.RetirementPlaning, missingFields);
            missingFields = AddMissingField(requiredData.BigInvestment, missingFields);
            missingFields = AddMissingField(requiredData.IncomeProtection, missingFields);
            missingFields = AddMissingField(requiredData.Lifestyle, missingFields);
            missingFields = AddMissingField(requiredData.Need, missingFields);
            missingFields = AddMissingField(requiredData.PersonalDetail, missingFields);
            missingFields = AddMissingField(requiredData.Property, missingFields);
            missingFields = AddMissingField(requiredData.RiskProfile, missingFields);
            return missingFields;
        }

        /// <summary>
        /// Mutates the dictionary passed in and returns that same instance; the reassignments in
        /// GetMissingFields are therefore to the same object.
        /// </summary>
        private static Dictionary<string, bool> AddMissingField(RequiredDataStatus requiredData, Dictionary<string, bool> missingFields)
        {
            if (requiredData != null)
                missingFields.Add(requiredData.Module, requiredData.Status);
            return missingFields;
        }

        /// <summary>
        /// Sorts a copy, so the incoming sequence is left untouched. Subtracting the indices cannot
        /// overflow because they only range from 0 to 2.
        /// </summary>
        private IEnumerable<Dependant> SortDependants(IEnumerable<Dependant> dependants)
        {
            if (dependants == null) return null;
            List<Dependant> sortedDependants = new List<Dependant>(dependants);
            sortedDependants.Sort((Dependant x, Dependant y) =>
            {
                int xIndex = GetRoleIndex(x.RelationshipRole);
                int yIndex = GetRoleIndex(y.RelationshipRole);
                return xIndex - yIndex;
            });
            return sortedDependants;
        }

        private int GetRoleIndex(string role)
        {
            // An exact, case-sensitive match, so a role such as "spouse" counts as unknown.
            int index = Array.IndexOf(DependantRelationshipPriority, role);
            if (index < 0) index = DependantRelationshipPriority.Length;
            return index;
        }

        public void GetMembershipCard()
        {
            // On success, the bound properties are set, then the activation flag, then the
            // completion message goes out carrying that flag.
            getMembershipCardCommand.ExecuteAsync(this, result =>
            {
                Membership = result.Membership;
                // After a load MissingFields is never null, which keeps bindings and the
                // observable from receiving null.
                MissingFields = result.MissingFields != null ? result.MissingFields : new Dictionary<string, bool>();
                // Only the entry count matters, not the bool values. Example: one entry whose
                // value is true still leaves the card inactive.
                AppData.Instance.MembershipCardActived = result.MissingFields == null || result.MissingFields.Count == 0;

                Messenger.Default.Send(AppData.Instance.MembershipCardActived, "MESSAGE_KEY_GET_MEMBERSHIP_CARD_COMPLETED");
            },  defaultErrorHandlerEnabled: true);
        }

        #region NAVIGATION COMMANDS

        private void ShowKYCWebsiteConfirmation()
        {
            DialogService.ShowMessage(AppResources.KYCWebsiteNavigateConfirmation, "", AppResources.Yes, AppResources.Later,
                isYes =>
                {
                    if (isYes)
                    {
                        NavigateToKYCWebsite();
                    }
                });
        }

        private void NavigateToKYCWebsite()
        {
            Navigator.NavigateExternal(AppData.Instance.KYCUrl);
        }

        /// <summary>
        /// Reuses an existing screen instance and hands it the FutureNeeds object as its parameter.
        /// </summary>
        private void NavigateToMyNeedsScreen(ScreenKey key, object param)
        {
            Navigator.NavigateTo((Int32)key, param, createNewInstance: false);
        }

        public void NavigateToNeedAssessmentScreen()
        {
            // The wrappers below expose the private commands as plain methods; parameterless ones
            // pass null.
            navigateToNeedAssessmentCommand.Execute(null);
        }

        public void GetFutureNeeds()
        {
            // Replaces FutureNeeds without raising a property change, so only the KYC navigation
            // commands, which read it on each run, see the new data.
            getFutureNeedsCommand.ExecuteAsync(this, futureNeeds =>
            {
                FutureNeeds = futureNeeds;
            }, defaultErrorHandlerEnabled: true);
        }

        public void NavigateToProfileScreen()
        {
            // Each profile wrapper opens the same container with a different ProfileTab value cast
            // to int.
            navigateToProfileCommand.Execute((int)ProfileTab.Personal);
        }

        public void NavigateToVehicleScreen()
        {
            navigateToProfileCommand.Execute((int)ProfileTab.Vehicle);
        }

        public void NavigateToPropertyScreen()
        {
            navigateToProfileCommand.Execute((int)ProfileTab.Property);
        }

        public void NavigateToDependentScreen()
        {
            navigateToProfileCommand.Execute((int)ProfileTab.Dependent);
        }

        public void NavigateToRiskProfileScreen()
        {
            navigateToRiskProfileCommand.Execute(null);
        }

        public void NavigateToFinancialScreen()
        {
            navigateToMyFinancialCommand.Execute(null);
        }

        public void NavigateToLifeStyleScreen()
        {
            navigateToMyLifeStyleCommand.Execute(null);
        }

        public void NavigateToMyCPFScreen()
        {
            navigateToMyCPFCommand.Execute(null);
        }

        public void NavigateToKYCMyNeedsScreen(string key)
        {
            navigateToKYCMyNeedsCommand.Execute(key);
        }

        #endregion


        public void OpenWhatsApp()
        {
            // Uses the "ContactConcierge" branding value when configured, and otherwise a fixed
            // fallback number. WhatsAppService is null-checked, so nothing is sent when it cannot
            // be resolved.
            IBrandingConfigs whatsAppConfig = ServiceLocator.Current.GetInstance<IBrandingConfigs>();
            this.WhatsAppService?.Send(new WhatsAppDataModel() { PhoneNumber = whatsAppConfig.HasConfig("ContactConcierge") ? whatsAppConfig.OtherConfigs["ContactConcierge"] : "+65 90000000" });
        }

        public void Call(string phoneNumber)
        {
            // A null or empty number is ignored; any other value goes unchanged to
            // NavigateExternal.
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                Navigator.NavigateExternal(phoneNumber);
            }
        }

        public RelayCommand NavigateToPartnerCommand => _navigateToPartnerCommand = _navigateToPartnerCommand ?? new RelayCommand(() =>
        {
            // Resolved through SimpleIoc.Default directly. The fixed link is passed through
            // GetExternalWebLink, which returns the address actually opened in the header page.
            IBrandingConfigs branding = SimpleIoc.Default.GetInstance<IBrandingConfigs>();
            Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, branding.GetExternalWebLink("https://www.partner-benefits.example/memberbenefits"), createNewInstance: false);
        });
    }

    /// <summary>
    /// Carries the load command's result back to GetMembershipCard, which applies both parts
    /// together.
    /// </summary>
    public class MembershipModel
    {
        public Membership Membership { get; set; }
        public Dictionary<string, bool> MissingFields { get; set; }
    }
}
