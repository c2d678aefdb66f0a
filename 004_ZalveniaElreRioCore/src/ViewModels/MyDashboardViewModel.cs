/*
 * Loads the dashboard's portfolio and beneficiary data, showing locally stored values first when
 * they exist and then refreshing both from the server. Each refresh chains the portfolio fetch
 * into the beneficiary fetch and assigns both properties only after both succeed; an error in
 * either calls OnRequestingEnded and leaves the properties as they were.
 */
using System.Collections.Generic;
using System.Net.Http;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class MyDashboardViewModel : BaseViewModel
	{
		#region Commands


		private RelayCommand _navigateToProductCategories;


		public RelayCommand NavigateToProductCategories
		{

			get
			{
				return _navigateToProductCategories ?? (_navigateToProductCategories = new RelayCommand(
							   () =>
							   {
								   Navigator.NavigateTo((int)ScreenKey.ProductCategories);
							   }));
			}
		}

		private RelayCommand _getDashboardCommand;
		public RelayCommand GetDashboardCommand
		{
			get
			{
				return _getDashboardCommand ?? (_getDashboardCommand = new RelayCommand(
							   () =>
							   {
								   // Both local reads happen up front; beneficiaries are shown
								   // only if the local portfolio has data.
								   var porfolio = DashboardManager.GetPorfolioFromLocal();
								   var beneficiaries = DashboardManager.GetBAPFromLocal();
								   // A missing product summary is taken to mean no usable local
								   // data, so the view waits on the server instead.
								   if (porfolio.ListProductSummary == null)
								   {
									   // This path passes the view model to ExecuteAsync, unlike
									   // the background refresh below that follows cached data.
									   _getDashboardPorfolioCommand.ExecuteAsync(this, porfolios =>
									   {
										   _getDashboardBAPCommand.ExecuteAsync(this, arr =>
										   {
											   // Only the first portfolio returned is shown; an
											   // empty list leaves no portfolio.
											   DashboardPorfolio = porfolios.Count > 0 ? porfolios[0] : null;
											   DashboardBeneficiaries = arr;
										   }, obj =>
										   {
										   OnRequestingEnded();
									   });
									   }, obj =>
									   {
										   OnRequestingEnded();
									   });
									   // Returning here keeps the empty local values from being
									   // assigned.
									   return;
								   }
								   // Local data is shown at once; the server results below
								   // overwrite it when both fetches finish.
								   DashboardPorfolio = porfolio;
								   DashboardBeneficiaries = beneficiaries;
								   _getDashboardPorfolioCommand.ExecuteAsync(porfolios =>
								   {
									   _getDashboardBAPCommand.ExecuteAsync(arr =>
									   {
										   DashboardPorfolio = porfolios.Count > 0 ? porfolios[0] : null;
										   DashboardBeneficiaries = arr;
									   }, obj =>
									   {
									   OnRequestingEnded();
								   });
								   }, obj =>
								   {
									   OnRequestingEnded();
								   });
							   }));
			}
		}

		private RelayCommand _getDashboardFromServiceCommand;
		public RelayCommand GetDashboardFromServiceCommand
		{
			get
			{
				return _getDashboardFromServiceCommand ?? (_getDashboardFromServiceCommand = new RelayCommand(
							   () =>
							   {
								   // Same server chain as the refresh in GetDashboardCommand, with
								   // no local step.
								   _getDashboardPorfolioCommand.ExecuteAsync(porfolios =>
								   {
									   _getDashboardBAPCommand.ExecuteAsync(arr =>
									   {
										   DashboardPorfolio = porfolios.Count > 0 ? porfolios[0] : null;
										   DashboardBeneficiaries = arr;
									   }, obj =>
									   {
									   OnRequestingEnded();
								   });
								   }, obj =>
								   {
									   OnRequestingEnded();
								   });
							   }));
			}
		}
		#endregion

		#region Data

		private RelayCommandEx<List<DashboardBeneficiary>> _getDashboardBeneficiariesCommand;
		private RelayCommandEx<List<DashboardBeneficiary>> _getDashboardBAPCommand;
		private RelayCommandEx<List<DashboardPorfolio>> _getDashboardPorfolioCommand;


		private DashboardManager _dashboardManager;
		public DashboardManager DashboardManager
		{
			get { return _dashboardManager ?? (_dashboardManager = ServiceLocator.Current.GetInstance<DashboardManager>()); }
		}

		private List<DashboardBeneficiary> _dashboardBeneficiaries;
		public List<DashboardBeneficiary> DashboardBeneficiaries
		{
			get { return _dashboardBeneficiaries; }
			set { Set(ref _dashboardBeneficiaries, value); }
		}

		private DashboardPorfolio _dashboardPorfolio;
		public DashboardPorfolio DashboardPorfolio
		{
			get { return _dashboardPorfolio; }
			set { Set(ref _dashboardPorfolio, value); }
		}

		#endregion

		protected override void InitCommands()
		{
			_getDashboardBeneficiariesCommand = new RelayCommandEx<List<DashboardBeneficiary>>(() =>
																							{
																								return DashboardManager.GetBeneficiariesFromServer();
																							});
																							_getDashboardPorfolioCommand = new RelayCommandEx<List<DashboardPorfolio>>(() =>
																																						{
																																							return DashboardManager.GetPorfolioFromServer();
																																						});
																																						_getDashboardBAPCommand = new RelayCommandEx<List<DashboardBeneficiary>>(() =>
																																																									{
																																																										return DashboardManager.GetBAPFromServer();
																																																									});
		}

		public override void Cleanup()
		{
			// Fields are cleared directly, bypassing Set, so no change notifications are raised.
			_dashboardPorfolio = null;
			_dashboardBeneficiaries = null;
			// Dropping the cached manager makes the next access resolve it again from the service
			// locator.
			_dashboardManager = null;
			base.Cleanup();
		}
	}
}
