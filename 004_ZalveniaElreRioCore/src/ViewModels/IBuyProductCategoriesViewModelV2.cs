/*
 * Supplies the texts and commands for a mobile phone protection offer screen. The constructor
 * formats fixed amounts into resource strings, building each highlighted fragment first and then
 * nesting it in its full sentence. Two lazily created commands open the buy and extend pages
 * outside the app.
 */
using System;
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class IBuyProductCategoriesViewModelV2 : BaseViewModel
	{
		public IBuyProductCategoriesViewModelV2()
		{
			// Each highlight is built before the sentence that embeds it, so the view can show the
			// same upper-cased fragment both alone and inside the full text; ToUpper uses the
			// current culture.
			TitleHighlight = string.Format(Resources.AppResources.SGDPerMonth, ProtectMobilePhoneAmount).ToUpper();
			Title = string.Format(Resources.AppResources.ProtectYourMobilePhoneFor, TitleHighlight).ToUpper();

			// "N0" adds group separators and no decimals under the current culture, so 1000 shows
			// as "1,000" in an English culture.
			UpToHighlight = string.Format(Resources.AppResources.SGDAccidentalDamageLossTheft, UpToAmount.ToString("N0")).ToUpper();
			UpTo = string.Format(Resources.AppResources.UpToInSingapore, UpToHighlight).ToUpper();

			AmountPerYearHighlight = string.Format(Resources.AppResources.CurrencyTextUnit, PerYearAmount).ToUpper();
			AmountPerYearHighlightTotal = string.Format(Resources.AppResources.CurrencyTextUnit, TotalAmount).ToUpper();
			AmountPerYear = string.Format(Resources.AppResources.AmountPerYearAxcessOf, AmountPerYearHighlight, AmountPerYearHighlightTotal).ToUpper();
		}

		#region Constants

		private const int ProtectMobilePhoneAmount = 4;
		private const int UpToAmount = 1000;
		private const int PerYearAmount = 48;
		private const int TotalAmount = 100;
		private const string BuyUrl = "https://buy-mobile-protection.example";
		private const string ExtendUrl = "https://extend-mobile-protection.example";

		#endregion

		#region Relay Commands

		/// <summary>
		/// The command is created on first access and cached in its field, so bindings keep getting
		/// the same instance.
		/// </summary>
		public GalaSoft.MvvmLight.Command.RelayCommand OpenBuyUrlCommand => _openBuyUrlCommand ?? (_openBuyUrlCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => { Navigator.NavigateExternal(BuyUrl); }));
		public GalaSoft.MvvmLight.Command.RelayCommand OpenExtendUrlCommand => _openExtendUrlCommand ?? (_openExtendUrlCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => { Navigator.NavigateExternal(ExtendUrl); }));

		#endregion

		#region Variables

		private GalaSoft.MvvmLight.Command.RelayCommand _openBuyUrlCommand;
		private GalaSoft.MvvmLight.Command.RelayCommand _openExtendUrlCommand;

		#endregion

		#region Public Properties

		public string TapAndBuyTitle { get; } = Resources.AppResources.TapAndBuy;
		public string TapAndExtendTitle { get; } = Resources.AppResources.TapAndExtend;
		public string Title { get; private set; }
		public string TitleHighlight { get; private set; }
		public string UpTo { get; private set; }
		public string UpToHighlight { get; private set; }
		public string AmountPerYear { get; private set; }
		public string AmountPerYearHighlight { get; private set; }
		public string AmountPerYearHighlightTotal { get; private set; }

		#endregion
	}
}
