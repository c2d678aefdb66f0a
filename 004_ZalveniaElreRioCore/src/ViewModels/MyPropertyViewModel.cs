/*
 * Holds the user's property list for a bound view, filled from PropertyManager's local store and
 * server, and navigates to the add-property screen. GetPropertiesCommand shows local data first
 * and then syncs from the server, while GetPropertiesServiceCommand goes only to the server.
 * Unlike the collection-based screens, SetData swaps in the new List object through the Data
 * setter rather than refilling a collection, then raises a change for Data under the base class's
 * lock.
 */
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;
using Dorveza.Core.ViewModels;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;

namespace Zalvenia.ElreRio.Core.ViewModels{
	public class MyPropertyViewModel:BaseViewModel
	{
		#region Private members

		List<Property> _data=new List<Property>();
		RelayCommandEx<List<Property>> _loadLocalPropertiesCommand;
		RelayCommandEx<List<Property>> _syncPropertiesCommand;
		RelayCommand _getPropertiesCommand,_navigateToPropertyAdd,_getPropertiesServiceCommand;
		PropertyManager _propertyManager;
		#endregion

		#region Properties
		public List<Property> Data {
			get{ return _data;}
			set{ Set (() => Data, ref _data, value);}
		}
		public PropertyManager PropertyManager { get { return _propertyManager ?? (_propertyManager = ServiceLocator.Current.GetInstance <PropertyManager> ());} }

		/// <summary>
		/// Public wrappers around the manager's local and server reads; the load commands below
		/// call the local read on the manager directly and use only SyncPropertiesCommand.
		/// </summary>
		public RelayCommandEx<List<Property>> LoadLocalPropertiesCommand { get { return _loadLocalPropertiesCommand ?? (_loadLocalPropertiesCommand = new RelayCommandEx<List<Property>> (() => { return PropertyManager.GetPropertyListFromLocal (); })); } }

		public RelayCommandEx<List<Property>> SyncPropertiesCommand { get { return _syncPropertiesCommand ?? (_syncPropertiesCommand = new RelayCommandEx<List<Property>> (() => { return PropertyManager.GetPropertyListFromServer (); })); } }

		public RelayCommand NavigateToPropertyAdd {
			get {
				return _navigateToPropertyAdd ?? (_navigateToPropertyAdd = new RelayCommand (() => {
					Navigator.NavigateTo((int)ScreenKey.QAPropertyAdd, false);
				}));
			}
		}

		public RelayCommand GetPropertiesCommand {
			get {
				return _getPropertiesCommand??(_getPropertiesCommand=new RelayCommand(()=>{
					var propertyFromLocal=PropertyManager.GetPropertyListFromLocal();
					// A null local result means nothing is stored, so the server result is the
					// only data and the overload taking this view model is used. Otherwise local
					// data appears at once and is overwritten when the server answers.
					if (propertyFromLocal != null) {
						SetData (propertyFromLocal);
						SyncPropertiesCommand.ExecuteAsync (properties => {
							                                                SetData (properties);
						                                                });
					} else {
						SyncPropertiesCommand.ExecuteAsync (this,properties => {
							                                                SetData (properties);
						                                                });
					}
				}));
			}
		}
		public RelayCommand GetPropertiesServiceCommand {
			get {
				return _getPropertiesServiceCommand??(_getPropertiesServiceCommand=new RelayCommand(()=>{
					// Same server path as the second branch above, with the default error handler
					// also enabled.
					SyncPropertiesCommand.ExecuteAsync (this,properties => {
						SetData (properties);
					},defaultErrorHandlerEnabled:true);
				}));
			}
		}
		#endregion
		#region Methods
		void SetData(List<Property> data)
		{
			// Because Data is replaced by reference, the view learns of the new list only through
			// the property change raised here.
			lock(_locker){
				Data = data;
				RaisePropertyChanged (() => Data);
			}
		}
		#endregion
	}
}
