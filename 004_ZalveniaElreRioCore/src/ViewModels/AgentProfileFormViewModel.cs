/*
 * Shows the customer's membership card with one agent and lets the customer add the agents of the
 * benefit's partner communities. GetMembershipCard runs the card command built in InitCommands
 * through ExecuteAsync. That command takes the agent already set, or looks it up by AgentId, then
 * fetches the membership for the signed-in user and that agent and maps it into a Membership. The
 * callback sets Agent and Membership, and setting Agent refreshes the four header properties
 * derived from it. The managers are fetched from the service locator on first use and then reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.Services.DTOs;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    /// <summary>
    /// The customer's membership card with one agent: the agent in the header, the card and its
    /// benefit below, and the benefit's partner communities, whose agents the customer can add.
    /// </summary>
    public class AgentProfileFormViewModel : BaseViewModel
    {
        private Agent _agent;
        private Membership _membership;
        private AgentManager _agentManager;
        private MembershipManager _membershipManager;
        private RelayCommandEx<Tuple<Agent, Membership>> _getMembershipCardCommand;
        private RelayCommand<string, bool> _addAgentServiceCommand;
        private RelayCommand _navigateToProfileFormCommand;
        private RelayCommand _goBackCommand;
        private RelayCommand _navigateToPartnerCommand;

        /// <summary>
        /// Resolved on the first read and cached in the field, so later reads return the same
        /// instance without another locator lookup.
        /// </summary>
        public AgentManager AgentManager => _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>());

        public MembershipManager MembershipManager => _membershipManager ?? (_membershipManager = ServiceLocator.Current.GetInstance<MembershipManager>());

        /// <summary>
        /// Read when only the agent's id is known; the card load then looks the agent up.
        /// </summary>
        public string AgentId { get; set; }

        public Agent Agent
        {
            get { return _agent; }
            set
            {
                Set(() => Agent, ref _agent, value);
                // The derived header properties have no setters of their own, so their change
                // notifications are raised here. Without these, bound labels would keep showing
                // the previous agent's name, role, product and avatar.
                RaisePropertyChanged(() => AgentName);
                RaisePropertyChanged(() => AgentRule);
                RaisePropertyChanged(() => ProductName);
                RaisePropertyChanged(() => AvatarUrl);
            }
        }

        public string AgentName => Agent?.FullName;

        public string AgentRule => Agent?.IntermediaryTypeText;

        /// <summary>
        /// Falls back to the localized insurance label when no agent is set or the agent has no
        /// company name. For example, a null Agent gives AppResources.Insurance.
        /// </summary>
        public string ProductName => Agent?.CompanyName ?? AppResources.Insurance;

        public string AvatarUrl => Agent?.AvatarUrl;

        public Membership Membership
        {
            get { return _membership; }
            set { Set(() => Membership, ref _membership, value); }
        }

        /// <summary>
        /// Opens the agent's details.
        /// </summary>
        public RelayCommand NavigateToProfileFormCommand => _navigateToProfileFormCommand ?? (_navigateToProfileFormCommand = new RelayCommand(() =>
        {
            Navigator.NavigateTo((int)ScreenKey.AgentDetails, Agent);
        }));

        public RelayCommand GoBackCommand => _goBackCommand ?? (_goBackCommand = new RelayCommand(() => Navigator.GoBack()));

        public RelayCommand NavigateToPartnerCommand => _navigateToPartnerCommand ?? (_navigateToPartnerCommand = new RelayCommand(() =>
        {
            // Branding is resolved from the default container on each tap. It turns the fixed
            // partner url into the link that the external header page opens.
            IBrandingConfigs branding = SimpleIoc.Default.GetInstance<IBrandingConfigs>();
            Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, branding.GetExternalWebLink("https://www.partner-benefits.example/memberbenefits"), createNewInstance: false);
        }));

        protected override void InitCommands()
        {
            base.InitCommands();

            _getMembershipCardCommand = new RelayCommandEx<Tuple<Agent, Membership>>(() =>
            {
                // An Agent that is already set takes precedence, so AgentId is only read when the
                // screen received just the id.
                var agent = Agent ?? AgentManager.GetAgentById(AgentId);
                // The membership is keyed by the signed-in user and the agent's UserId. When
                // UserId is null, AgentId is used instead.
                var data = MembershipManager.GetMembership(AppData.Instance.User.UserId, agent.UserId ?? agent.AgentId);
                // The customer avatar url is only built when the response carries customer info;
                // otherwise the card's AvatarUrl stays null.
                return Tuple.Create(agent, new Membership
                {
                    MemberCode = data.QRCode,
                    MemberNumber = data.MemberNumber,
                    MemberSince = data.MemberSince,
                    RedeemCode = data.Redeem,
                    AvatarUrl = data.CustomerInfor == null ? null : ServiceManager.GetImageUrl(data.CustomerInfor.AvatarId, true),
                    BenefitInfo = data.BenefitInfo
                });
            });

            // The command's bool result goes straight to AddAgent's callback, which chooses
            // between onSuccess and the failure message.
            _addAgentServiceCommand = new RelayCommand<string, bool>(refNumber => AgentManager.AddAgentRelationship(refNumber));
        }

        public void GetMembershipCard()
        {
            // Set here, on the calling thread, as the screen's bindings expect.
            _getMembershipCardCommand.ExecuteAsync(this, card =>
            {
                // Agent is assigned before Membership, so the header refreshes before the card
                // itself changes.
                Agent = card.Item1;
                Membership = card.Item2;
            });
        }

        /// <summary>
        /// The communities whose agent the customer does not have yet.
        /// </summary>
        public List<JointCommunity> FilterCommunitied(List<JointCommunity> communities)
        {
            // Keeps a community only when no local agent detail matches its AgentRefNumber. Each
            // community costs one lookup, and an empty input gives an empty list.
            return communities.Where(c => AgentManager.GetLocalAgentDetailByRefNumber(c.AgentRefNumber) == null).ToList();
        }

        public void OpenUrl(string url)
        {
            // A null or empty url is ignored, so no blank external page is opened.
            if (!string.IsNullOrEmpty(url))
            {
                Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, url);
            }
        }

        /// <summary>
        /// Adds a community's agent to the customer's agents; onSuccess runs only when the server
        /// accepts.
        /// </summary>
        public void AddAgent(string agentRefNumber, Action onSuccess)
        {
            _addAgentServiceCommand.ExecuteAsync(agentRefNumber, this, added =>
            {
                if (added)
                {
                    onSuccess?.Invoke();
                }
                else
                {
                    DialogService.ShowMessageBox(AppResources.AgentAddFailed, AppResources.LabelAddAgent);
                }
            });
        }

        /// <summary>
        /// Sends the agent's referral link to a contact the customer picks, as the agent list does.
        /// </summary>
        public void ReferToSelectAndShareContact()
        {
            // A temporary list item view model is created only to reuse its contact-sharing flow
            // for the current Agent.
            new AgentListItemViewModel { Agent = Agent }.SelectAndShareContact();
        }
    }
}
