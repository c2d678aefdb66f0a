/*
 * Backs one entry in a list of quotes and offers navigation to the quote request list screen.
 * Navigation carries the whole Quotes list and happens only for quote requests.
 */
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyQuotesItemViewModel : BaseViewModel
    {
        #region fileds

        private RelayCommand _navigateToQuoteListCommand;

        #endregion

        #region Properities

        public List<Quote> Quotes { get; set; }

        public RelayCommand NavigateToQuoteListCommand
        {
            get
            {
                return _navigateToQuoteListCommand ?? (_navigateToQuoteListCommand = new RelayCommand(
                    () =>
                    {
                        // Navigates only when the list has items and its first quote is a quote
                        // request; in any other case the command does nothing.
                        if (Quotes != null && Quotes.Count > 0 && Quotes[0].IsQuoteRequest)
                            Navigator.NavigateTo((int)ScreenKey.QuoteRequestList, Quotes);
                    }));
            }
        }

        #endregion
    }

}
