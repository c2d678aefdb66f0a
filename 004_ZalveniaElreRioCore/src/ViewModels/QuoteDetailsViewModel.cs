using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;

using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class QuoteDetailsViewModel : InsuranceItemDetailsViewModel
	{
		#region Command
		private RelayCommand<Quote> _deleteQuoteCommand;

		private QuoteManager _quoteManager;
		public QuoteManager QuoteManager
			=> _quoteManager ?? (_quoteManager = ServiceLocator.Current.GetInstance<QuoteManager>());
		#endregion

		protected override void InitCommands()
		{
			base.InitCommands();
			_deleteQuoteCommand = new RelayCommand<Quote>(
				(quote) =>
				{
					QuoteManager.DeleteRemoteQuote(quote);
				});
		}
		public void DeleteQuote(Quote quote)
		{
			DialogService.ShowMessage("Do you really want to delete this quotation?", string.Empty, AppResources.Yes, AppResources.No, (yes) =>
			{
				if(yes)
				{
					// The delete runs off the UI thread; once it succeeds the page of the deleted
					// quote is left, and a failure goes to the error handler.
					_deleteQuoteCommand.ExecuteAsync(quote, this, () => Navigator.GoBack());
                }
			});
		}
        /// <summary>
        /// Day without a leading zero, an abbreviated month and a four-digit year, e.g. 5 Mar 2021.
        /// </summary>
        public string DateFormat { get; } = "d MMM yyyy";
    }
}
