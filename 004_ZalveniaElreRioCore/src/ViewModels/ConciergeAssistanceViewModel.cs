/*
 * Shows the accepted concierge and assistance requests in one observable collection that a view
 * binds to. The data comes either from local storage, read synchronously, or from the server
 * through an async command built in InitCommands, so InitCommands must run before
 * GetMyServiceCommand executes. Both paths end in SetAssistances, which keeps only the items whose
 * status is Accept and refills the existing collection in place. The manager is resolved from the
 * service locator on first use and then cached.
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
	public class ConciergeAssistanceViewModel : BaseViewModel 
	{
		private SmartCollection<ConciergeAndAssistance> _conciergeAndAssistance = new SmartCollection<ConciergeAndAssistance>();
		private RelayCommandEx<List<ConciergeAndAssistance>> _getConciergeAssistancesServiceCommand;

		private RelayCommandEx<List<ConciergeAndAssistance>> _loadLocaConciergeAssistancesCommand;
		private ConciergeAssistanceManager _conciergeAssistanceManager;
		private RelayCommand _goBackCommand;
		private RelayCommand _getLocalServicesCommand;
		private RelayCommand _getMyServicesCommand;

		public SmartCollection<ConciergeAndAssistance> ConciergeAndAssistances
		{
			get => _conciergeAndAssistance;
			set => Set(() => ConciergeAndAssistances, ref _conciergeAndAssistance, value);
		}

		public ConciergeAssistanceManager ConciergeAssistanceManager => _conciergeAssistanceManager ?? (_conciergeAssistanceManager = ServiceLocator.Current.GetInstance<ConciergeAssistanceManager>());

		public RelayCommandEx<List<ConciergeAndAssistance>> LoadLocalConciergeAssistanceCommand => _loadLocaConciergeAssistancesCommand ?? (_loadLocaConciergeAssistancesCommand = new RelayCommandEx<List<ConciergeAndAssistance>>(() =>
		{
			return ConciergeAssistanceManager.GetConciergeAndAssistanceFromLocal();
		}));

		public RelayCommand GoBackCommand => _goBackCommand ?? (_goBackCommand = new RelayCommand(() =>
		{
			Navigator.GoBack();
		}));

		protected override void InitCommands()
		{
			_getConciergeAssistancesServiceCommand = new RelayCommandEx<List<ConciergeAndAssistance>>(() =>
			{
				return ConciergeAssistanceManager.GetConciergeAndAssistanceFromServer();
			});
		}

		public RelayCommand GetMyServiceCommand => _getMyServicesCommand ?? (_getMyServicesCommand = new RelayCommand(() =>
		{
			// Runs the server fetch in the background. The first callback receives the fetched
			// list and the second calls OnRequestingEnded.
			_getConciergeAssistancesServiceCommand.ExecuteAsync(data =>
			{
				SetAssistances(data);
			}, obj =>
			{
				OnRequestingEnded();
			} );
		}));

		public RelayCommand GetLocalServicesCommand => _getLocalServicesCommand ?? (_getLocalServicesCommand = new RelayCommand(() =>
		{
			// Reads local storage on the calling thread and applies the result straight away, with
			// no busy handling.
			List<ConciergeAndAssistance> data = ConciergeAssistanceManager.GetConciergeAndAssistanceFromLocal();
			SetAssistances(data);
		}));

		private void SetAssistances(List<ConciergeAndAssistance> conciergeAssistances)
		{
			// Filtering and reset happen under the shared lock, so a server result and a local
			// read cannot reset the collection at the same time. For example, three items with
			// statuses Accept, other and Accept leave two in the collection.
			lock (_locker)
			{
				var newConciergeAndAssistances = conciergeAssistances.FindAll(obj => obj.Status == ConciergeAndAssistanceStatus.Accept);

				// Reset refills the same collection instance, so the property setter is not used
				// and the change is raised explicitly below.
				ConciergeAndAssistances.Reset(newConciergeAndAssistances);
				RaisePropertyChanged(nameof(ConciergeAndAssistances));
			}
		}
	}
}
