/*
 * Hosts a policy in a header with tabs. Each constructor except the parameterless one puts the
 * policy into ViewModel.Model, and the tuple form also passes the first tab's index to the base.
 * LoadData copies agent, product and progress values from the view model into the header, showing
 * the progress view and edit button and hiding the claim label and renewal button. Header handlers
 * are wired in RegisterEvents and cleared in UnregisterEvents; the avatar runs the agent details
 * command.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Models;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Policy overview: a header with agent, product and the time left to expiry, plus tabs for
    /// details, benefits and comments. The header's edit button opens the policy edit screen.
    /// </summary>
    public class PolicyInfoFragment : InsuranceItemFragment<InsuranceDetailsHeader, PolicyInfoViewModel>
    {
        /// <summary>
        /// Cache for TabItems; stays null until the property is first read.
        /// </summary>
        private IEnumerable<SubTabItem> _tabItems;

        /// <summary>
        /// Built on first access, so each tab holds the policy as it was at that moment.
        /// </summary>
        protected override IEnumerable<SubTabItem> TabItems => _tabItems ?? (_tabItems = new List<SubTabItem>
        {
            new SubTabItem
            {
                // Every tab gets ViewModel.Model as its only parameter, and ContentType names the
                // screen the tab shows.
                Title = AppResources.Details,
                ContentType = (int)ScreenKey.PolicyDetails,
                Parameters = new object[] { ViewModel.Model }
            },
            new SubTabItem
            {
                Title = AppResources.Benefits,
                ContentType = (int)ScreenKey.PolicyBenefits,
                Parameters = new object[] { ViewModel.Model }
            },
            new SubTabItem
            {
                Title = AppResources.Comments,
                ContentType = (int)ScreenKey.PolicyComments,
                Parameters = new object[] { ViewModel.Model }
            }
        });

        /// <summary>
        /// Sets no policy, so ViewModel.Model keeps whatever the view model starts with.
        /// </summary>
        public PolicyInfoFragment()
        {
        }

        public PolicyInfoFragment(Policy policy)
        {
            ViewModel.Model = policy;
        }

        /// <summary>
        /// Item2 is the tab shown first, Item1 the policy.
        /// </summary>
        public PolicyInfoFragment(Tuple<Policy, int> data) : base(data.Item2)
        {
            ViewModel.Model = data.Item1;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            HeaderView.AgentNameText = ViewModel.AgentName;
            HeaderView.CompanyNameText = ViewModel.AgentCompany;
            HeaderView.AgentAvatarURL = ViewModel.AgentAvatarUrl;
            HeaderView.ProductNameText = ViewModel.Name;
            // Model can be null, for example after the parameterless constructor, and the `?.`
            // then gives a null icon URL.
            HeaderView.ProductIconURL = ViewModel.Model?.ProductIconURL;
            HeaderView.IDText = ViewModel.Type;
            HeaderView.ExpriedText = ViewModel.ExpiredText;
            HeaderView.ProgressRatio = ViewModel.ProgressRatio;
            HeaderView.ProgressText = ViewModel.ProgressText;
            HeaderView.IsShowLabelClaim = false;
            HeaderView.IsShowButtonRenewal = false;
            HeaderView.IsShowProgressView = true;
            HeaderView.ShowEditButton(true);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            HeaderView.OnBackButtonClicked += OnBackButtonClicked;
            HeaderView.OnEditButtonTouch += OnEditButtonTouch;
            // Assigned rather than subscribed, so it replaces any earlier action; UnregisterEvents
            // sets it back to null.
            HeaderView.OnAvatarClicked = () => { ViewModel.NavigateToAgentDetailsScreenCommand.Execute(null); };
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            HeaderView.OnBackButtonClicked -= OnBackButtonClicked;
            HeaderView.OnEditButtonTouch -= OnEditButtonTouch;
            HeaderView.OnAvatarClicked = null;
        }

        /// <summary>
        /// Virtual so a subclass can change where back leads.
        /// </summary>
        protected virtual void OnBackButtonClicked(object sender, EventArgs e)
        {
            Navigator.GoBack();
        }

        private void OnEditButtonTouch(object sender, EventArgs e)
        {
            Navigator.NavigateTo((int)ScreenKey.PolicyEdit, ViewModel.Model);
        }

        /// <summary>
        /// No bindings: the header is filled once in LoadData, so later changes in the view model
        /// do not show.
        /// </summary>
        protected override void SetBindings()
        {
        }
    }
}
