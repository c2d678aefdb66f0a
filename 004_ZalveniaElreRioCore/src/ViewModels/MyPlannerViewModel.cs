/*
 * Drives the planner screen. It fetches the user's future-needs data and the membership card's
 * required-data status, and routes taps on the four needs categories. CheckMyPlanner starts both
 * fetches asynchronously with no ordering between them. The future-needs result is stored quietly
 * in FutureNeeds, while the status map is published through MyPlannerMissingFields with a change
 * notification. NavigateToKYCMyNeedsScreen opens the matching KYC screen when that category's data
 * is present, and otherwise offers to open the external KYC website. All commands are created in
 * InitCommands, so the public methods depend on it having run.
 */
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services.DTOs;
using GalaSoft.MvvmLight.Command;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyPlannerViewModel : BaseViewModel
    {
        /// <summary>
        /// Keys accepted by NavigateToKYCMyNeedsScreen. Any other string falls to the default case
        /// and is ignored.
        /// </summary>
        public const string MySavings = "MySavings";
        public const string MyRetirement = "MyRetirement";
        public const string MyIncomeProtection = "MyIncomeProtection";
        public const string MyBigInvestmentPlan = "MyBigInvestmentPlan";

        public Dictionary<string, bool> MyPlannerMissingFields { get; set; }

        private RelayCommand<string> _navigateToKYCMyNeedsCommand;

        private RelayCommand _navigateToNeedAssessmentCommand;

        private RelayCommandEx<MyPlannerModel> _checkMyPlannerCommand;
        public FutureNeeds FutureNeeds { get; set; }
        RelayCommandEx<FutureNeeds> getFutureNeedsCommand;

        public MyPlannerViewModel()
        {
            // Starts non-null so the switch's category checks can dereference it before the first
            // fetch completes.
            FutureNeeds = new FutureNeeds();
        }

        private MembershipManager membershipManager;
        public MembershipManager MembershipManager
        {
            get
            {
                return membershipManager
                    ?? (membershipManager = ServiceLocator.Current.GetInstance<MembershipManager>());
            }
        }

        private FutureNeedsManager _futureNeedsManager;
        private FutureNeedsManager FutureNeedsManager
        {
            get
            {
                return _futureNeedsManager
                    ?? (_futureNeedsManager = ServiceLocator.Current.GetInstance<FutureNeedsManager>());
            }
        }

        protected override void InitCommands()
        {
            base.InitCommands();

            _navigateToNeedAssessmentCommand = new RelayCommand(() =>
            {
                Navigator.NavigateTo((int)ScreenKey.NeedAssessment);
            });

            _checkMyPlannerCommand = new RelayCommandEx<MyPlannerModel>(() =>
            {
                // Runs inside the command's async execution. A null RequiredData on the card
                // yields a null map, which CheckMyPlanner turns into an empty dictionary.
                MembershipCardData membershipCard = MembershipManager.CheckMyPlanner(AppData.Instance.User.UserId);
                return new MyPlannerModel { MyPlannerMissingFields = GetMissingFields(membershipCard.RequiredData) };
            });

            getFutureNeedsCommand = new RelayCommandEx<FutureNeeds>(() =>
            {
                return FutureNeedsManager.GetFutureNeeds();
            });
            _navigateToKYCMyNeedsCommand = new RelayCommand<string>((key) =>
            {
                // When a category is present, it goes to its own KYC screen with the whole
                // FutureNeeds object as the parameter. For example, MyRetirement with Retirement
                // null shows the website confirmation instead.
                switch (key)
                {
                    case MySavings:
                        if (FutureNeeds.Savings != null)
                        { NavigateToMyNeedsScreen(ScreenKey.KYCMySavings, FutureNeeds); }
                        else
                        { ShowKYCWebsiteConfirmation(); }
                        break;
                    case MyRetirement:
                        if (FutureNeeds.Retirement != null)
                        { NavigateToMyNeedsScreen(ScreenKey.KYCMyRetirement, FutureNeeds); }
                        else
                        { ShowKYCWebsiteConfirmation(); }
                        break;
                    case MyIncomeProtection:
                        if (FutureNeeds.IncomeProtection != null)
                        { NavigateToMyNeedsScreen(ScreenKey.KYCMyIncomeProtection, FutureNeeds); }
                        else
                        { ShowKYCWebsiteConfirmation(); }
                        break;
                    case MyBigInvestmentPlan:
                        if (FutureNeeds.BigInvestmentPlan != null)
                        { NavigateToMyNeedsScreen(ScreenKey.KYCMyBigInvestment, FutureNeeds); }
                        else
                        { ShowKYCWebsiteConfirmation(); }
                        break;
                    default: break;
                }
            });
        }

        public void CheckMyPlanner()
        {
            // Both commands are started without awaiting, so their callbacks may complete in
            // either order.
            getFutureNeedsCommand.ExecuteAsync(this, futureNeeds =>
            {
                FutureNeeds = futureNeeds;
            });
            _checkMyPlannerCommand.ExecuteAsync(this, result =>
            {
                // Guarantees a non-null map for bindings, even when the card had no required data.
                MyPlannerMissingFields = result.MyPlannerMissingFields != null
                    ? result.MyPlannerMissingFields
                    : new Dictionary<string, bool>();

                RaisePropertyChanged(() => MyPlannerMissingFields);
            });
        }

        /// <summary>
        /// Collects the nine modules in fixed order as Module to Status pairs, skipping absent
        /// ones. Two statuses with the same Module name would make Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, bool> GetMissingFields(RequiredData requiredData)
        {
            if (requiredData == null) return null;
            var missingFields = new Dictionary<string, bool>();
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
        /// Adds to and returns the same dictionary instance, so the reassignment in
        /// GetMissingFields only chains the calls.
        /// </summary>
        private static Dictionary<string, bool> AddMissingField(RequiredDataStatus requiredData, Dictionary<string, bool> missingFields)
        {
            if (requiredData != null)
            { missingFields.Add(requiredData.Module, requiredData.Status); }

            return missingFields;
        }

        private void ShowKYCWebsiteConfirmation()
        {
            // Yes opens the external KYC URL from AppData. Later just closes the dialog.
            DialogService.ShowMessage(AppResources.KYCWebsiteNavigateConfirmation, "", AppResources.Yes, AppResources.Later, isYes =>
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
        private void NavigateToMyNeedsScreen(ScreenKey key, object param)
        {
            Navigator.NavigateTo((int)key, param);
        }

        public void NavigateToNeedAssessmentScreen()
        {
            // Runs the command synchronously with a null parameter, which the parameterless
            // command ignores.
            _navigateToNeedAssessmentCommand.Execute(null);
        }

        /// <summary>
        /// Refreshes FutureNeeds alone, without the membership check, and raises no property
        /// change.
        /// </summary>
        public void GetFutureNeeds()
        {
            getFutureNeedsCommand.ExecuteAsync(this, futureNeeds =>
            {
                FutureNeeds = futureNeeds;
            });
        }

        public void NavigateToKYCMyNeedsScreen(string key)
        {
            _navigateToKYCMyNeedsCommand.Execute(key);
        }
    }

    public class MyPlannerModel
    {
        public Dictionary<string, bool> MyPlannerMissingFields { get; set; }
    }
}
