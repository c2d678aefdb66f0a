/*
 * Loads the user's accepted concierge and assistance items, showing any locally stored copy at
 * once and then refreshing it from the server. The server fetch is an async command created in
 * InitCommands, which must run before GetConciergeAssistanceCommand executes. Each result is
 * filtered to status Accept and assigned as a new list, so Set raises the property change.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyServicesViewModel : BaseViewModel
    {
		private IEnumerable<ConciergeAndAssistance> _conciergeAndAssistance;
		private RelayCommandEx<List<ConciergeAndAssistance>> _getConciergeAssistancesServiceCommand;

		private ConciergeAssistanceManager _conciergeAssistanceManager;
		private RelayCommand<string> _callCommand;
		private RelayCommand _getConciergeAssistancesCommand;

		public IEnumerable<ConciergeAndAssistance> ConciergeAndAssistances
		{
			get => _conciergeAndAssistance;
			set => Set(() => ConciergeAndAssistances, ref _conciergeAndAssistance, value);
		}

		public ConciergeAssistanceManager ConciergeAssistanceManager => _conciergeAssistanceManager ?? (_conciergeAssistanceManager = ServiceLocator.Current.GetInstance<ConciergeAssistanceManager>());

		/// <summary>
		/// Null or empty numbers are ignored. Any other value goes to the navigator's external
		/// navigation unchanged.
		/// </summary>
		public RelayCommand<string> CallCommand => _callCommand ?? (_callCommand = new RelayCommand<string>(numnber =>
		{
			if (!string.IsNullOrEmpty(numnber))
			{
				Navigator.NavigateExternal(numnber);
			}
		}));
		public RelayCommand GetConciergeAssistanceCommand => _getConciergeAssistancesCommand ?? (_getConciergeAssistancesCommand = new RelayCommand(() =>
		{
			var conciergeAndAssistances = ConciergeAssistanceManager.GetConciergeAndAssistanceFromLocal();
			// With nothing stored locally, the server call gets this view model as its IBusy
			// argument. With local data, that list is shown first and the server refresh runs
			// without it, replacing the local list when its result arrives.
			if (conciergeAndAssistances == null || conciergeAndAssistances.Count == 0)
			{
				_getConciergeAssistancesServiceCommand.ExecuteAsync((IBusy)this, data =>
				{
					SetAssistances(data);
				});
			}
			else
			{
				SetAssistances(conciergeAndAssistances);
				_getConciergeAssistancesServiceCommand.ExecuteAsync(data =>
				 {
					 SetAssistances(data);
				 });
			}
		}));

		protected override void InitCommands()
		{
			base.InitCommands();

			_getConciergeAssistancesServiceCommand = new RelayCommandEx<List<ConciergeAndAssistance>>(() =>
			{
				return ConciergeAssistanceManager.GetConciergeAndAssistanceFromServer();
			});
		}

		private void SetAssistances(List<ConciergeAndAssistance> conciergeAssistances)
		{
			lock (_locker)
			{
				// The list must not be null, because FindAll is called on it directly.
				var accepted = conciergeAssistances.FindAll(obj => obj.Status == ConciergeAndAssistanceStatus.Accept);
				ConciergeAndAssistances = accepted;
			}
		}
	}
}
