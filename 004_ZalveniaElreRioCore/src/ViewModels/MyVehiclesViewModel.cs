/*
 * Keeps an observable collection of the user's vehicles filled from VehicleManager, from the local
 * store first and then from the server, and navigates to the add-vehicle screen.
 * GetVehiclesCommand shows stored vehicles at once and then syncs, while GetVehiclesServiceCommand
 * only syncs, with the default error handler enabled. Every result passes through SetData, which
 * refills the single Data collection in place under the base class's lock and then raises a change
 * notification for Data.
 */
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;
using Dorveza.Core.ViewModels;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;

namespace Zalvenia.ElreRio.Core.ViewModels{
	public class MyVehiclesViewModel:BaseViewModel
	{
		#region Private members
		/// <summary>
		/// Created once; SetData refills it instead of replacing it, so this class's own load paths
		/// never use the Data setter.
		/// </summary>
		SmartCollection<Vehicle> _data=new SmartCollection<Vehicle>();
		RelayCommandEx<List<Vehicle>> _loadLocalVehiclesCommand;
		RelayCommandEx<List<Vehicle>> _syncVehiclesCommand;
		RelayCommand _getVehiclesCommand,_navigateToVehicleAdd,_getVehiclesServiceCommand;
		VehicleManager _vehiclesManager;
		#endregion

		#region Properties
		public SmartCollection<Vehicle> Data {
			get{ return _data;}
			set{ Set (() => Data, ref _data, value);}
		}
		public VehicleManager VehiclesManager { get { return _vehiclesManager ?? (_vehiclesManager = ServiceLocator.Current.GetInstance <VehicleManager> ());} }

		/// <summary>
		/// Both wrapped reads are public, but the load commands read local data straight from the
		/// manager and use only SyncVehiclesCommand.
		/// </summary>
		public RelayCommandEx<List<Vehicle>> LoadLocalVehiclesCommand { get { return _loadLocalVehiclesCommand ?? (_loadLocalVehiclesCommand = new RelayCommandEx<List<Vehicle>> (() => { return VehiclesManager.GetVehicleListFromLocal (); })); } }

		public RelayCommandEx<List<Vehicle>> SyncVehiclesCommand { get { return _syncVehiclesCommand ?? (_syncVehiclesCommand = new RelayCommandEx<List<Vehicle>> (() => { return VehiclesManager.GetVehicleListFromServer (); })); } }

		public RelayCommand NavigateToVehicleAdd {
			get {
				return _navigateToVehicleAdd ?? (_navigateToVehicleAdd = new RelayCommand (() => {
					Navigator.NavigateTo((int)ScreenKey.QAVehicleAdd, false);
				}));
			}
		}

		public RelayCommand GetVehiclesCommand {
			get {
				return _getVehiclesCommand??(_getVehiclesCommand=new RelayCommand(()=>{
					var vehiclesFromLocal=VehiclesManager.GetVehicleListFromLocal();
					// Non-null local data is shown first and then overwritten by the server
					// result. Null means no stored vehicles, so the server call, through the
					// overload that also takes this view model, is the only source.
					if (vehiclesFromLocal != null) {
						SetData (vehiclesFromLocal);
						SyncVehiclesCommand.ExecuteAsync (vehicles => {
							                                                SetData (vehicles);
						                                                });
					} else {
						SyncVehiclesCommand.ExecuteAsync (this,vehicles => {
							                                                SetData (vehicles);
						                                                });
					}
				}));
			}
		}
		public RelayCommand GetVehiclesServiceCommand {
			get {
				return _getVehiclesServiceCommand??(_getVehiclesServiceCommand=new RelayCommand(()=>{
					SyncVehiclesCommand.ExecuteAsync (this,vehicles => {
						SetData (vehicles);
					},defaultErrorHandlerEnabled:true);
				}));
			}
		}
		#endregion
		#region Methods
		void SetData(List<Vehicle> data)
		{
			lock(_locker){

				// Reset receives the new list while the collection instance stays the same, so
				// existing bindings keep working.
				Data.Reset (data);

				RaisePropertyChanged (() => Data);
			}
		}
		#endregion
	}
}
