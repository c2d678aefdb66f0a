/*
 * Loads the current user's membership card and, when profile modules are incomplete, reports which
 * ones are missing. GetMembershipCard runs the card command asynchronously. The command fetches
 * data through MembershipManager and builds the set of incomplete modules. It then either returns
 * a Membership with up to three dependants ordered by relationship, or stores the missing set and
 * throws. The failure callback then raises the change for MissingFields. InitCommands must run
 * before GetMembershipCard, and the two navigation methods open the profile container at fixed tab
 * indexes.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.Services.DTOs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MembershipCardViewModel : BaseViewModel
    {
        private RelayCommandEx<Membership> getMembershipCardCommand;
        private RelayCommand<int> navigateToProfileCommand;

        private Membership membership;
        public Membership Membership
        {
            get => membership;
            set => Set(ref membership, value);
        }

        private Dictionary<string, bool> missingFields;
        public Dictionary<string, bool> MissingFields
        {
            get => missingFields;
            set => Set(ref missingFields, value);
        }

        /// <summary>
        /// Position gives the sort rank: Spouse 0, Kids 1; any other role ranks after both.
        /// </summary>
        private readonly string[] DependantRelationshipPriority = new string[] { "Spouse", "Kids" };

        private MembershipManager membershipManager;
        public MembershipManager MembershipManager => membershipManager ?? (membershipManager = ServiceLocator.Current.GetInstance<MembershipManager>());

        protected override void InitCommands()
        {
            base.InitCommands();

            getMembershipCardCommand = new RelayCommandEx<Membership>(() =>
            {
                var data = MembershipManager.GetMembership(AppData.Instance.User.UserId);

                // A null RequiredData yields null here, which the check below treats the same as
                // no missing modules.
                var missingFields = GetMissingFields(data.RequiredData);
                // Null or an empty result means "nothing to report"; any entry blocks the card.
                if (missingFields == null || missingFields.Count == 0)
                {
                    var membership = new Membership
                    {
                        MemberCode = data.QRCode,
                        MemberNumber = data.MemberNumber,
                        MemberSince = data.MemberSince,
                        RedeemCode = data.Redeem,
                    };

                    if (data.CustomerInfor != null)
                    {
                        // A null DependantInfos leaves Dependants null; SortDependants passes null
                        // through and the null-conditional Take is then skipped.
                        membership.Dependants = data.CustomerInfor.DependantInfos?.Select(d => new Dependant
                        {
                            FirstName = d.FirstName,
                            LastName = d.LastName,
                            Gender = d.Gender,
                            RelationshipRole = d.RelationshipRole,
                            OtherRelationshipRole = d.OtherRelationshipRole,
                        });
                        membership.Name = $"{data.CustomerInfor.FirstName} {data.CustomerInfor.LastName}";
                        membership.AvatarUrl = ServiceManager.GetImageUrl(data.CustomerInfor.AvatarId, true);

                        var dependants = SortDependants(membership.Dependants);
                        // Example: roles Kids, Other, Spouse, Spouse sort to Spouse, Spouse, Kids,
                        // Other, and the first three kept are Spouse, Spouse, Kids.
                        membership.Dependants = dependants?.Take(3);
                    }

                    return membership;
                }
                else
                {
                    // The local variable shadows the field, hence this. Writing the field rather
                    // than the property raises no change here; the failure callback in
                    // GetMembershipCard raises it after the exception.
                    this.missingFields = missingFields;
                    throw new GetMembershipCardException(missingFields);
                }
            });

            navigateToProfileCommand = new RelayCommand<int>((tabIndex) =>
            {
                Navigator.NavigateTo((int)ScreenKey.ProfileContainer, tabIndex);
            });
        }

        /// <summary>
        /// Returns null when RequiredData is absent. Otherwise it returns a dictionary that maps
        /// each module whose status is false to false. An empty dictionary means every present
        /// module is complete.
        /// </summary>
        private Dictionary<string, bool> GetMissingFields(RequiredData requiredData)
        {
            if (requiredData == null)
            {
                return null;
            }

            var missingFields = new Dictionary<string, bool>();
            missingFields = AddMissingFieldIfNeeded(requiredData.Saving, missingFields);
            missingFields = AddMissingFieldIfNeeded(requiredData.RetirementPlaning, missingFields);
            missingFields = AddMissingFieldIfNeeded(requiredData.BigInvestment, missingFields);
            missingFields = AddMissingFieldIfNeeded(requiredData.IncomeProtection, missingFields);
            missingFields = AddMissingFieldIfNeeded(requiredData.Lifestyle, missingFields);
            missingFields = AddMissingFieldIfNeeded(requiredData.Need, missingFields);
            missingFields = AddMissingFieldIfNeeded(requiredData.PersonalDetail, missingFields);
            missingFields = AddMissingFieldIfNeeded(requiredData.Property, missingFields);
            missingFields = AddMissingFieldIfNeeded(requiredData.RiskProfile, missingFields);
            return missingFields;
        }

        private static Dictionary<string, bool> AddMissingFieldIfNeeded(RequiredDataStatus requiredData, Dictionary<string, bool> missingFields)
        {
            // Null entries are skipped. Dictionary.Add throws ArgumentException if two incomplete
            // statuses share a Module name, and ArgumentNullException if Module is null.
            if (requiredData != null && requiredData.Status == false) missingFields.Add(requiredData.Module, false);

            return missingFields;
        }

        private IEnumerable<Dependant> SortDependants(IEnumerable<Dependant> dependants)
        {
            if (dependants == null)
            {
                return null;
            }

            var sortedDependants = new List<Dependant>(dependants);

            sortedDependants.Sort((x, y) =>
            {
                var indexX = GetRoleIndex(x.RelationshipRole);
                var indexY = GetRoleIndex(y.RelationshipRole);

                // Ranks lie between 0 and 2, so the difference cannot overflow.
                return indexX - indexY;
            });

            return sortedDependants;
        }

        private int GetRoleIndex(string role)
        {
            var index = Array.IndexOf(DependantRelationshipPriority, role);
            if(index < 0)
            {
                // Unknown roles, including null, get Length (2) and sort last.
                index = DependantRelationshipPriority.Length;
            }

            return index;
        }

        public void GetMembershipCard()
        {
            // Success replaces Membership and raises its change. Failure only re-announces
            // MissingFields, whose field the command has already set.
            getMembershipCardCommand.ExecuteAsync(this, membership =>
            {
                Membership = membership;
            }, ex =>
            {
                RaisePropertyChanged(() => MissingFields);
            }, false);
        }

        public void NavigateToPersonalDetailsScreen()
        {
            // Opens profile tab 0; NavigateToPropertiesScreen uses tab 2.
            navigateToProfileCommand.Execute(0);
        }

        public void NavigateToPropertiesScreen()
        {
            navigateToProfileCommand.Execute(2);
        }
    }
}
