/*
 * Android fragment showing one quote under an insurance-details header, with two sub tabs (details
 * and comments), each given the quote model. The quote arrives through a constructor and is stored
 * on the view model. LoadData then reads the view model to fill the header. RegisterEvents wires
 * the header's back, avatar, notification, accept and decline actions to navigation and view-model
 * commands, and UnregisterEvents clears them again. A binding on the view model's Status redraws
 * the header's status label, renewal button and progress view whenever the status changes.
 */
using Dorveza.Core.Models;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class QuoteInfoFragment : InsuranceItemFragment<InsuranceDetailsHeader, QuoteInfoViewModel>
    {
        #region Variables

        private IEnumerable<SubTabItem> _tabItems;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Built once on first access and then kept. ViewModel.Model is captured at that moment, so
        /// the model must be set before the tabs are first read.
        /// </summary>
        protected override IEnumerable<SubTabItem> TabItems => _tabItems ?? (_tabItems = new List<SubTabItem>()
                    {
                        new SubTabItem() { Title = AppResources.Details, ContentType = (int)ScreenKey.QuoteDetails, Parameters = new object[] { ViewModel.Model } },
                        new SubTabItem() { Title = AppResources.Comments, ContentType = (int)ScreenKey.QuoteComments, Parameters = new object[] { ViewModel.Model } }
                    });
        #endregion Properties

        #region Constructor

        public QuoteInfoFragment() : base()
        {
        }

        public QuoteInfoFragment(Quote quote) : this()
        {
            ViewModel.Model = quote;
        }

        /// <summary>
        /// Passes the tuple's second item to the base constructor and stores its first item, the
        /// quote, on the view model.
        /// </summary>
        public QuoteInfoFragment(Tuple<Quote, int> data) : base(data.Item2)
        {
            ViewModel.Model = data.Item1;
        }
        #endregion Constructor

        #region Methods

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            HeaderView.AgentNameText = ViewModel.AgentName;
            HeaderView.CompanyNameText = ViewModel.AgentCompany;
            HeaderView.AgentAvatarURL = ViewModel.AgentAvatarUrl;
            HeaderView.ProductNameText = ViewModel.Name;
            HeaderView.ProductIconURL = ViewModel.ProductIconUrl;
            HeaderView.IDText = ViewModel.Type;
            HeaderView.BtnRightText = AppResources.Accept;
            // UpdateHeaderStatus only ever sets this to true, so the label stays visible.
            HeaderView.IsShowLabelClaim = true;
            HeaderView.IsAddNotificationBell = true;
        }

        #endregion Methods

        #region Event Handlers

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Added with += and removed in UnregisterEvents; without the removal, each new
            // registration would add another handler. The other actions are plain delegate
            // assignments, so a second assignment replaces the first.
            HeaderView.OnBackButtonClicked += OnBackButtonClicked;
            HeaderView.OnAvatarClicked = () => ViewModel.NavigateToAgentDetailsScreenCommand
                                                        .Execute(null);
            // Goes back to the main screen, not just one step.
            HeaderView.OnNotificationItemClicked = () => Navigator.GoBack((int)ScreenKey.Main);
            HeaderView.OnAccept = () => ViewModel.AcceptQuote();
            HeaderView.OnDecline = () => ViewModel.DeclineQuote();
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

        #endregion Event Handlers

        #region BindingS

        protected override void SetBindings()
        {
            // Calls UpdateHeaderStatus with the current status whenever the view model's Status
            // changes. The binding is kept in _bindings.
            this.SetBinding(() => ViewModel.Status)
                .WhenSourceChanges(() => UpdateHeaderStatus(ViewModel.Status))
                .AttachTo(_bindings);
        }

        /// <summary>
        /// Accepted and Declined show their label text and hide both the renewal button and the
        /// progress view. Pending clears the text and shows the renewal button. Any other status
        /// also shows the progress view. For Pending and other statuses the label visibility is
        /// left as it was.
        /// </summary>
        private void UpdateHeaderStatus(QuoteStatus status)
        {
            switch (status)
            {
                case QuoteStatus.Accepted:
                    {
                        HeaderView.ClaimProgess = AppResources.AcceptedQuote;
                        HeaderView.IsShowLabelClaim = true;
                        HeaderView.IsShowButtonRenewal = false;
                        HeaderView.IsShowProgressView = false;
                        break;
                    }
                case QuoteStatus.Declined:
                    {
                        HeaderView.ClaimProgess = AppResources.DeclinedQuote;
                        HeaderView.IsShowLabelClaim = true;
                        HeaderView.IsShowButtonRenewal = false;
                        HeaderView.IsShowProgressView = false;
                        break;
                    }
                case QuoteStatus.Pending:
                    {
                        HeaderView.ClaimProgess = string.Empty;
                        HeaderView.IsShowButtonRenewal = true;
                        HeaderView.IsShowProgressView = false;
                        break;
                    }
                default:
                    {
                        HeaderView.ClaimProgess = string.Empty;
                        HeaderView.IsShowButtonRenewal = true;
                        HeaderView.IsShowProgressView = true;
                        break;
                    }
            }
        }
        #endregion BindingS
    }
}
