/*
 * Hosts a renewal screen: a header with agent details, the renewal status and accept or decline
 * actions, above three sub tabs for details, benefits and comments. The constructors place the
 * renewal on ViewModel.Model, and the tab list gives that same model to each tab as its parameter.
 * LoadData fills the header from the view model. A binding on ViewModel.Status redraws the
 * header's status label and renew button whenever the status changes. RegisterEvents wires the
 * header's back, avatar, notification, accept and decline actions, and UnregisterEvents removes
 * them.
 */
using Android.Runtime;
using Android.Views;
using Dorveza.Core.Models;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class RenewalInfoFragment : InsuranceItemFragment<InsuranceDetailsHeader, RenewalInfoViewModel>
    {
        private IEnumerable<SubTabItem> _tabItems;

        /// <summary>
        /// The tab list is built on first read and then cached, so every tab keeps the
        /// ViewModel.Model that was set at that moment. The model must therefore be set before
        /// TabItems is first read. ContentType is a ScreenKey value cast to int.
        /// </summary>
        protected override IEnumerable<SubTabItem> TabItems => _tabItems ?? (_tabItems = new List<SubTabItem>
        {
            new SubTabItem
            {
                Title = AppResources.Details,
                ContentType = (int)ScreenKey.RenewalDetails,
                Parameters = new object[] { ViewModel.Model }
            },
            new SubTabItem
            {
                Title = AppResources.Benefits,
                ContentType = (int)ScreenKey.RenewalBenefits,
                Parameters = new object[] { ViewModel.Model }
            },
            new SubTabItem
            {
                Title = AppResources.Comments,
                ContentType = (int)ScreenKey.RenewalComments,
                Parameters = new object[] { ViewModel.Model }
            }
        });

        /// <summary>
        /// Leaves ViewModel.Model unset, so the tabs get whatever Model holds when TabItems is
        /// first read.
        /// </summary>
        public RenewalInfoFragment()
        {
        }

        public RenewalInfoFragment(Renewal renewal)
        {
            ViewModel.Model = renewal;
        }

        /// <summary>
        /// Item1 is the renewal, and Item2 is passed unchanged to the base constructor.
        /// </summary>
        public RenewalInfoFragment(Tuple<Renewal, int> data) : base(data.Item2)
        {
            ViewModel.Model = data.Item1;
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Header text is copied from the view model once. After this, only the status part of
            // the header changes, through the binding in SetBindings.
            HeaderView.AgentNameText = ViewModel.AgentName;
            HeaderView.CompanyNameText = ViewModel.AgentCompany;
            HeaderView.AgentAvatarURL = ViewModel.AgentAvatarUrl;
            HeaderView.ProductNameText = ViewModel.Name;
            HeaderView.IDText = ViewModel.Type;
            HeaderView.BtnRightText = AppResources.Renew;
            // No case in UpdateHeaderStatus sets this back to false; it can only change the
            // label's text.
            HeaderView.IsShowLabelClaim = true;
            HeaderView.IsAddNotificationBell = true;
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // The back action is an event, so it is removed with -=. The other actions are single
            // delegate properties: assigning one replaces any earlier handler, and
            // UnregisterEvents clears it by setting null.
            HeaderView.OnBackButtonClicked += OnBackButtonClicked;
            HeaderView.OnAvatarClicked = () => { ViewModel.NavigateToAgentDetailsScreenCommand.Execute(null); };
            // The notification item goes back to the main screen in one call.
            HeaderView.OnNotificationItemClicked = () => { Navigator.GoBack((int)ScreenKey.Main); };
            HeaderView.OnAccept = () => { ViewModel.AcceptRenewal(null); };
            HeaderView.OnDecline = () => { ViewModel.DeclineRenewal(null); };
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            HeaderView.OnBackButtonClicked -= OnBackButtonClicked;
            HeaderView.OnAvatarClicked = null;
            HeaderView.OnNotificationItemClicked = null;
            HeaderView.OnAccept = null;
            HeaderView.OnDecline = null;
        }

        protected virtual void OnBackButtonClicked(object sender, EventArgs e)
        {
            Navigator.GoBack();
        }

        /// <summary>
        /// The binding is stored in _bindings, and WhenSourceChanges calls UpdateHeaderStatus each
        /// time ViewModel.Status changes.
        /// </summary>
        protected override void SetBindings()
        {
            _bindings.Add(this.SetBinding(() => ViewModel.Status).WhenSourceChanges(() =>
            {
                UpdateHeaderStatus(ViewModel.Status);
            }));
        }

        /// <summary>
        /// Accepted and Declined show the label with a result text and hide both the progress view
        /// and the renew button. AcceptedAndCreated does the same but does not touch the label's
        /// visibility, which LoadData set to shown. Any other status shows the progress view and
        /// the renew button and clears the label text.
        /// </summary>
        private void UpdateHeaderStatus(RenewalStatus status)
        {
            switch (status)
            {
                case RenewalStatus.Accepted:
                    HeaderView.IsShowLabelClaim = true;
                    HeaderView.IsShowProgressView = false;
                    HeaderView.ClaimProgess = AppResources.LabelRenewalAccepted;
                    HeaderView.IsShowButtonRenewal = false;
                    break;
                case RenewalStatus.Declined:
                    HeaderView.IsShowLabelClaim = true;
                    HeaderView.IsShowProgressView = false;
                    HeaderView.ClaimProgess = AppResources.LabelRenewalDeclined;
                    HeaderView.IsShowButtonRenewal = false;
                    break;
                case RenewalStatus.AcceptedAndCreated:
                    HeaderView.IsShowProgressView = false;
                    HeaderView.ClaimProgess = AppResources.LabelRenewalRenewed;
                    HeaderView.IsShowButtonRenewal = false;
                    break;
                default:
                    HeaderView.IsShowProgressView = true;
                    HeaderView.ClaimProgess = string.Empty;
                    HeaderView.IsShowButtonRenewal = true;
                    break;
            }
        }
    }
}
