/*
 * A list-item view model for one quote in an agent's quote list. Assigning Quote copies its
 * insurer name, a formatted premium and its comment into plain display properties.
 * NavigateToQuoteDetailsCommand fetches the full quote through QuoteManager using a command built
 * in InitCommands. It then navigates to the quote detail screen with the fetched object.
 */
using System.Net.Http;
using Dorveza.Core.Helpers;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Dorveza.Core.Interfaces.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Managers;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AgentQuotesItemViewModel : BaseViewModel
    {
        #region PrivateFields

        RelayCommand _navigateToQuoteDetailsCommand;
        RelayCommandEx<Quote> _getQuoteDetailCommand;
        Quote _quote;
        QuoteManager _quoteManager;

        #endregion PrivateFields

        #region PublicFields

        public QuoteManager QuoteManager => _quoteManager ?? (_quoteManager = ServiceLocator.Current.GetInstance<QuoteManager>());

        public string InsuserName { get; set; }

        public string QuoteComment { get; set; }

        public string QuotePremium { get; set; }

        public Quote Quote
        {
            get => _quote;
            set
            {
                _quote = value;

                // Assigning null stores null but leaves the previous display strings in place.
                if (_quote != null)
                {
                    InsuserName = _quote.InsurerName;
                    // "C0" formats as currency with no decimal places in the current culture, so
                    // 1500 under en-US becomes "$1,500", placed after AppResources.Premium and a
                    // space.
                    QuotePremium = AppResources.Premium + " " + _quote.Premium.ToString("C0");
                    QuoteComment = _quote.Comment;
                }
            }
        }

        #endregion PublicFields

        #region Methods

        protected override void InitCommands()
        {
            // This command exists only after InitCommands has run, and it reads _quote when it
            // executes, not when it is built.
            _getQuoteDetailCommand = new RelayCommandEx<Quote>((() => QuoteManager.GetQuoteDetail(_quote.QuoteId)));
        }

        #endregion Methods

        #region Commands

        public RelayCommand NavigateToQuoteDetailsCommand
        {
            get => _navigateToQuoteDetailsCommand ?? (_navigateToQuoteDetailsCommand =
                new RelayCommand(() =>
            {
                _quote = Quote;

                _getQuoteDetailCommand.ExecuteAsync(this, (obj) =>
                {
                    // The fetched detail gets QuoteId and AgentId copied from the list quote
                    // before it is handed to the detail screen.
                    obj.QuoteId = _quote.QuoteId;
                    obj.AgentId = _quote.AgentId;
                    Navigator.NavigateTo((int)ScreenKey.AgentQuoteDetail, obj);
                });
            }));
        }

        #endregion Commands
    }
}
