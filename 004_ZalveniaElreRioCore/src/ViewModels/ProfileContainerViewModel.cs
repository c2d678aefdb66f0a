/*
 * Backs the profile screen. GetItems builds one grid tile per enabled branding feature, each wired
 * to a navigation method and flagged from the missing-fields map. GetMissingFields loads the
 * user's membership card in the background, turns its required-data block into a module-to-status
 * map, stores that map and a dependants count on MembershipInfoObservable, and sets and broadcasts
 * the card-active flag. GetFutureNeeds replaces FutureNeeds, whose sections decide whether a KYC
 * needs or lifestyle screen opens in the app or the user is offered the external KYC website. Most
 * public methods just execute commands created in InitCommands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.Models;
using Dorveza.Core.Services.RF;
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
using Zalvenia.ElreRio.Core.Services.DTOs;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ProfileContainerViewModel : BaseViewModel
    {
        /// <summary>
        /// Keys accepted by NavigateToKYCMyNeedsScreen. Each one selects a FutureNeeds section and
        /// its KYC screen, and any other string makes the command do nothing.
        /// </summary>
        public const string MySavings = "MySavings";
        public const string MyRetirement = "MyRetirement";
        public const string MyIncomeProtection = "MyIncomeProtection";
        public const string MyBigInvestmentPlan = "MyBigInvestmentPlan";

        #region Commands

        private RelayCommand<string> navigateToKYCMyNeedsCommand;
        private RelayCommand<int> navigateToProfileCommand;
        private RelayCommand<ScreenKey> navigateToProfileByScreenKeyCommand;
        private RelayCommand navigateToMyFinancialCommand;
        private RelayCommand navigateToMyLifeStyleCommand;
        private RelayCommand navigateToMyCPFCommand;
        private RelayCommand navigateToRiskProfileCommand;
        private RelayCommand navigateToNeedAssessmentCommand;
        private RelayCommandEx<FutureNeeds> getFutureNeedsCommand;
        public RelayCommandEx<MembershipCardData> getMissingFieldsCommand;
        private RelayCommand _getNationalityCommand;

        #endregion

        #region Managers

        private FutureNeedsManager _futureNeedsManager;
        /// <summary>
        /// Each manager is looked up from the service locator on first use and cached in its
        /// backing field, so later calls reuse that same instance.
        /// </summary>
        private FutureNeedsManager FutureNeedsManager => _futureNeedsManager ?? (_futureNeedsManager = ServiceLocator.Current.GetInstance<FutureNeedsManager>());
        private UserManager _userManager;
        private UserManager UserManager => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());
        private MembershipManager membershipManager;
        public MembershipManager MembershipManager => membershipManager ?? (membershipManager = ServiceLocator.Current.GetInstance<MembershipManager>());

        #endregion

        #region Models

        /// <summary>
        /// Starts as an empty instance, so the section null checks in the navigation commands work
        /// before GetFutureNeeds has replaced it. Sections that are still empty lead to the KYC
        /// website prompt.
        /// </summary>
        public FutureNeeds FutureNeeds { get; set; } = new FutureNeeds();

        public IMembershipInfoObservable MembershipInfoObservable
        {
            get; set;
        }

        /// <summary>
        /// Has no storage of its own: it reads and writes the map held by MembershipInfoObservable,
        /// so that observable must be assigned before GetItems or GetMissingFields use this
        /// property.
        /// </summary>
        public Dictionary<string, bool> MissingFields
        {
            get { return MembershipInfoObservable.MissingFields; }
            set { MembershipInfoObservable.MissingFields = value; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Resolved from the IoC container when the view model is constructed. GetItems reads
        /// feature switches, names and logo URLs from it.
        /// </summary>
        public IBrandingConfigs Configs = SimpleIoc.Default.GetInstance<IBrandingConfigs>();

        protected override void InitCommands()
        {
            base.InitCommands();
            // Looks up the membership for the current user's id. GetMissingFields executes this
            // command and handles the returned card in its callback.
            getMissingFieldsCommand = new RelayCommandEx<MembershipCardData>(() =>
            {
                return MembershipManager.GetMembership(AppData.Instance.User.UserId);
            });


            _getNationalityCommand = new RelayCommand(() =>
            {
                UserManager.GetNationalityListFromServer();
            });

            // Opens the profile screen with a tab index. The screen-key variant below opens the
            // same screen with a ScreenKey instead, and the NavigateTo...Screen helpers use that
            // variant to pick a section.
            navigateToProfileCommand = new RelayCommand<int>((tabIndex) =>
            {
                Navigator.NavigateTo((int)ScreenKey.MyProfile, tabIndex);
            });

            navigateToProfileByScreenKeyCommand = new RelayCommand<ScreenKey>((key) =>
            {
                Navigator.NavigateTo((int)ScreenKey.MyProfile, key);
            });

            navigateToMyFinancialCommand = new RelayCommand(() =>
            {
                Navigator.NavigateTo((int)ScreenKey.KYCMyFinancials, FutureNeeds);
            });

            getFutureNeedsCommand = new RelayCommandEx<FutureNeeds>(() =>
            {
                return FutureNeedsManager.GetFutureNeeds();
            });

            navigateToMyCPFCommand = new RelayCommand(() =>
            {
                Navigator.NavigateTo((int)ScreenKey.MyCPF);
            });

            navigateToMyLifeStyleCommand = new RelayCommand(() =>
            {
                // When health data is present, the in-app lifestyle screen opens with the whole
                // FutureNeeds. Otherwise the user is asked whether to open the KYC website, and
                // choosing Later does nothing.
                if (FutureNeeds.Health != null)
                {
                    Navigator.NavigateTo((int)ScreenKey.KYCMyHealth, FutureNeeds);
                }
                else
                {
                    DialogService.ShowMessage(AppResources.KYCWebsiteNavigateConfirmation, "",
                    AppResources.Yes, AppResources.Later, (isYes) =>
                    {
                        if (isYes)
                        {
                            Navigator.NavigateExternal(AppData.Instance.KYCUrl);
                        }
                    });
                }
            });

            navigateToRiskProfileCommand = new RelayCommand(() =>
            {
                Navigator.NavigateTo((int)ScreenKey.RiskProfile);
            });
           
            navigateToNeedAssessmentCommand = new RelayCommand(() =>
            {
                Navigator.NavigateTo((int)ScreenKey.NeedAssessment);
            });
            
            navigateToKYCMyNeedsCommand = new RelayCommand<string>((key) =>
            {
                // Every case follows one rule: a non-null section opens its screen with the whole
                // FutureNeeds, and a null section shows the website prompt. For example,
                // MyRetirement with Retirement null shows the prompt, and an unknown key matches
                // no case.
                switch (key)
                {
                    case MySavings:
                        if (FutureNeeds.Savings != null)
                        {
                            NavigateToMyNeedsScreen(ScreenKey.KYCMySavings, FutureNeeds);
                        }
                        else
                        {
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
                            ShowKYCWebsiteConfirmation();
                        }
                        break;
                }
            });
        }

        public void GetNationalityIfNeed()
        {
            // The server fetch happens only when the local nationality list is null or empty, so
            // calls made after a non-empty list is stored locally do not refetch.
            var nationalities = UserManager.GetNationalityListFromLocal();
            if (nationalities == null || nationalities.Count <= 0)
            {
                _getNationalityCommand.ExecuteAsync(this, () => { }, null, true);
            }
        }

        public void GetMissingFields()
        {
            getMissingFieldsCommand.ExecuteAsync(this, (membershipCard) =>
            {
                // A null card is treated here as a card with no required data.
                MissingFields = GetMissingFields(membershipCard?.RequiredData);
                // The card counts as active only when a card came back with no required-data
                // block; an empty map still counts as inactive.
                AppData.Instance.MembershipCardActived = membershipCard != null && MissingFields == null;
                // Subscribers on this message key receive the active flag after it has been stored
                // in AppData.
                Messenger.Default.Send(AppData.Instance.MembershipCardActived, "MESSAGE_KEY_GET_MEMBERSHIP_CARD_COMPLETED");
                if (MembershipInfoObservable != null)
                {
                    if (membershipCard != null && membershipCard.CustomerInfor != null && membershipCard.CustomerInfor.DependantInfos != null)
                    {
                        // The count is reset before counting so that a reload does not add to an
                        // old value. Only dependants with a non-empty NRIC are counted; for
                        // example, three dependants where one has an empty NRIC give 2.
                        MembershipInfoObservable.DependentsCount = 0;
                        foreach (var d in membershipCard.CustomerInfor.DependantInfos)
                        {
                            if (!string.IsNullOrEmpty(d.NRIC))
                                MembershipInfoObservable.DependentsCount += 1;
                        }
                    }
                    else
                    {
                        // A missing card, missing customer info or missing dependant list all give
                        // a count of zero.
                        MembershipInfoObservable.DependentsCount = 0;
                    }

                }
            });
        }

        /// <summary>
        /// Shared fallback for the KYC needs cases. Yes opens the external KYC URL, and Later
        /// closes the dialog without navigating.
        /// </summary>
        void ShowKYCWebsiteConfirmation()
        {
            DialogService.ShowMessage(AppResources.KYCWebsiteNavigateConfirmation, "",
            AppResources.Yes, AppResources.Later, (isYes) =>
            {
                if (isYes)
                {
                    NavigateToKYCWebsite();
                }
            });
        }

        void NavigateToKYCWebsite()
        {
            Navigator.NavigateExternal(AppData.Instance.KYCUrl);
        }

        void NavigateToMyNeedsScreen(ScreenKey key, object param)
        {
            Navigator.NavigateTo((int)key, param);
        }

        /// <summary>
        /// A null block gives a null map rather than an empty one, and GetMissingFields reads that
        /// as the active-card case. Otherwise each of the nine sections that is present adds its
        /// Module name and Status. Null sections are skipped, so the map can be empty.
        /// </summary>
        private Dictionary<string, bool> GetMissingFields(RequiredData requiredData)
        {
            if (requiredData == null)
            {
                return null;
            }
            var rs = new Dictionary<string, bool>();
            rs = AddMissingField(requiredData.Saving, rs);
            rs = AddMissingField(requiredData.RetirementPlaning, rs);
            rs = AddMissingField(requiredData.BigInvestment, rs);
            rs = AddMissingField(requiredData.IncomeProtection, rs);
            rs = AddMissingField(requiredData.Lifestyle, rs);
            rs = AddMissingField(requiredData.Need, rs);
            rs = AddMissingField(requiredData.PersonalDetail, rs);
            rs = AddMissingField(requiredData.Property, rs);
            rs = AddMissingField(requiredData.RiskProfile, rs);
            return rs;
        }

        /// <summary>
        /// Adds to the dictionary in place and returns that same dictionary. Dictionary.Add throws
        /// if two sections report the same Module name.
        /// </summary>
        private static Dictionary<string, bool> AddMissingField(RequiredDataStatus requiredData, Dictionary<string, bool> missingFields)
        {
            if (requiredData != null)
            {
                missingFields.Add(requiredData.Module, requiredData.Status);
            }
            return missingFields;
        }

        public void NavigateToNeedAssessmentScreen()
        {
            navigateToNeedAssessmentCommand.Execute(null);
        }

        /// <summary>
        /// The fetched object replaces FutureNeeds wholesale. Any navigation issued before this
        /// callback runs still sees the earlier instance.
        /// </summary>
        public void GetFutureNeeds()
        {
            getFutureNeedsCommand.ExecuteAsync(this, (futureNeeds) =>
            {
                FutureNeeds = futureNeeds;
            });
        }

        public void NavigateToProfileScreen()
        {
            navigateToProfileByScreenKeyCommand.Execute(ScreenKey.QAProfileDetail);
        }
        public void NavigateToVehicleScreen()
        {
            navigateToProfileByScreenKeyCommand.Execute(ScreenKey.ProfileVehicle);

        }

        /// <summary>
        /// Navigates directly rather than through a command. NavigateToDocumentListScreen below
        /// opens the same screen the same way.
        /// </summary>
        public void NavigateToMyDocumentsScreen()
        {
            Navigator.NavigateTo((int)ScreenKey.MyDocumentList);
        }

        public void NavigateToPropertyScreen()
        {
            navigateToProfileByScreenKeyCommand.Execute(ScreenKey.ProfileProperty);
        }
        public void NavigateToDependentScreen()
        {
            navigateToProfileByScreenKeyCommand.Execute(ScreenKey.ProfileDependants);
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
        
        public void NavigateToDocumentListScreen()
        {
            Navigator.NavigateTo((int)ScreenKey.MyDocumentList);
        }

        public void NavigateToDownloadReportScreen()
        {
            Navigator.NavigateTo((int)ScreenKey.FFFReport);
        }
        #endregion

        /// <summary>
        /// True only when the key is present with status false. For example, a map with Lifestyle
        /// set to false gives a warning, while Lifestyle set to true, a missing key or a null map
        /// give none.
        /// </summary>
        private bool GetFieldMissingStatus(Dictionary<string, bool> missingFields, string key)
        {
            return missingFields != null &&
                missingFields.ContainsKey(key) &&
                !missingFields[key];
        }
        /// <summary>
        /// Tiles are added in a fixed order (details, lifestyle, property, dependants, vehicle,
        /// documents), each only when its feature is enabled in the branding configs, so the list
        /// can be empty. The dependants tile never warns, and the vehicle and documents tiles set
        /// neither Warning nor DependentsWarning.
        /// </summary>
        public List<GridItem> GetItems()
        {
            var items = new List<GridItem>();

            if (Configs.IsFeatureEnabled(FeatureConstant.MyDetails))
            {
                items.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MyDetails].Name,
                    Icon = "ic_profile",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyDetails),
                    OnClick = NavigateToProfileScreen,
                    Warning = GetFieldMissingStatus(MissingFields, "PersonalDetail"),
                    DependentsWarning = false,
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.MyLifestyle))
            {
                items.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MyLifestyle].Name,
                    Icon = "ic_sunset",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyLifestyle),
                    OnClick = NavigateToLifeStyleScreen,
                    Warning = GetFieldMissingStatus(MissingFields, "Lifestyle"),
                    DependentsWarning = false,
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.MyProperty))
            {
                items.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MyProperty].Name,
                    Icon = "ic_property",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyProperty),
                    OnClick = NavigateToPropertyScreen,
                    Warning = GetFieldMissingStatus(MissingFields, "Property"),
                    DependentsWarning = false,
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.MyDependents))
            {
                items.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MyDependents].Name,
                    Icon = "ic_baby",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyDependents),
                    OnClick = NavigateToDependentScreen,
                    Warning = false,
                    DependentsWarning = false,
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.MyVehicle))
            {
                items.Add(new GridItem
                {
                    Title = Configs.Features[FeatureConstant.MyVehicle].Name,
                    Icon = "ic_vehicle",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyVehicle),
                    OnClick = NavigateToVehicleScreen,
                });
            }

            if (Configs.IsFeatureEnabled(FeatureConstant.MyDocuments))
            {
                items.Add(new GridItem
                {
                    Title =Configs.Features[FeatureConstant.MyDocuments].Name,
                    Icon = "ic_my_doc",
                    IconUrl = Configs.GetLogoUrl(FeatureConstant.MyDocuments),
                    OnClick = NavigateToMyDocumentsScreen,
                });
            }

            return items;
        }
    }
}
