/*
 * Presents one quote and lets the user accept or decline it. LoadData extends the base loading by
 * copying status, name, icon and agent details into display properties, with fallbacks for missing
 * values. InitCommands builds accept and decline commands that send the model's QuoteId to
 * QuoteManager. AcceptQuote and DeclineQuote run those commands asynchronously. Only after a
 * command completes do they set Status locally and call the caller's optional callback.
 */
using System;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class QuoteInfoViewModel : InsuranceItemViewModel<Quote>
    {
        #region Command

        RelayCommand _acceptQuoteCommand;

        RelayCommand _declineQuoteCommand;

        #endregion

        #region Status

        private QuoteStatus _status;

        public QuoteStatus Status
        {
            get => _status;

            set => Set(() => Status, ref _status, value);
        }

        #endregion

        #region Product Icon

        public string ProductIconUrl { get; private set; }

        #endregion

        private QuoteManager _quoteManager;
        public QuoteManager QuoteManager
            => _quoteManager ?? (_quoteManager = ServiceLocator.Current.GetInstance<QuoteManager>());

        protected override void LoadData(Quote model)
        {
            base.LoadData(model);

            // The model's numeric status is cast to QuoteStatus. A number with no named member
            // still casts without error.
            Status = (QuoteStatus)model.Status;

            // A null or empty category displays as "- -".
            Name = !string.IsNullOrEmpty(model.ProductCategory) ? model.ProductCategory : "- -";
            ProductIconUrl = model.ProductIconURL;
            Type = AppResources.Quotation;
            AgentId = model.AgentId;
            AgentName = GetAgentName(model.AgentFirstname, model.AgentLastname);
            // Only a null company name falls back to Unknown; an empty string is kept as it is.
            AgentCompany = model.AgentCompanyName ?? AppResources.Unknown;
            AgentAvatarUrl = model.AgentAvatarUrl;
        }

        protected override void InitCommands()
        {
            base.InitCommands();

            // Accept quote.
            _acceptQuoteCommand = new RelayCommand(() => { QuoteManager.AcceptQuote(Model?.QuoteId); });

            // Decline quote.
            _declineQuoteCommand = new RelayCommand(() => { QuoteManager.DeclineQuote(Model?.QuoteId); });
        }
 
        public void AcceptQuote(Action onCompleted = null)
        {
            _acceptQuoteCommand.ExecuteAsync(this, () =>
            {
                // The local status changes only after the accept call has finished, and before the
                // caller's callback runs.
                Status = QuoteStatus.Accepted;

                onCompleted?.Invoke();
            });
        }

        public void DeclineQuote(Action onCompleted = null)
        {
            _declineQuoteCommand.ExecuteAsync(this, () =>
            {
                Status = QuoteStatus.Declined;

                onCompleted?.Invoke();
            });
        }
    }
}
