/*
 * Keeps a bound collection of the user's dependants in step with the local store and the server
 * through DependantManager, and offers navigation to the add-dependant screen. The load command
 * shows local data at once and then refreshes from the server, while the service command goes
 * straight to the server. Both end in SetData, which refills the one existing collection under the
 * base class's lock and raises a change for Dependants.
 */
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;
using Dorveza.Core.ViewModels;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;

namespace Zalvenia.ElreRio.Core.ViewModels{
	public class MyDependantViewModel:BaseViewModel
	{
		#region Private members
		/// <summary>
		/// Created once and refilled in place by SetData, so bindings keep pointing at the same
		/// instance.
		/// </summary>
		SmartCollection<Dependant> _dependants=new SmartCollection<Dependant>();
		DependantManager _dependantManager;
		RelayCommandEx<List<Dependant>> _getDependantsServiceCommand;
		RelayCommand _getDependantsCommand;
		RelayCommand _navigateToDependantAdd;
		RelayCommand _getDependantsFromServiceCommand;
		#endregion

		#region Properties
		public SmartCollection<Dependant> Dependants {
			get{ return _dependants;}
			set{ Set (() => Dependants, ref _dependants, value);}
		}
		public DependantManager DependantManager { get { return _dependantManager ?? (_dependantManager = ServiceLocator.Current.GetInstance <DependantManager> ());} }
			
		RelayCommandEx<List<Dependant>> GetDependantsServiceCommand 
		{
			// Both load commands share this one lazily created server command.
			get { return _getDependantsServiceCommand ?? (_getDependantsServiceCommand = new RelayCommandEx<List<Dependant>> (() => { return DependantManager.GetDependantListFromServer (); }));}
		}

		public RelayCommand NavigateToDependantAdd {
			get {
				return _navigateToDependantAdd ?? (_navigateToDependantAdd = new RelayCommand (() => {
					Navigator.NavigateTo((int)ScreenKey.QADependantAdd, false);
				}));
			}
		}

		public RelayCommand GetDependantsCommand {
			get {
				return _getDependantsCommand??(_getDependantsCommand=new RelayCommand(()=>{
					var dependantFromLocal=DependantManager.GetDependantListFromLocal();
					// A non-null local list is shown right away and later replaced by the server
					// result. When nothing is stored locally, the server is the only source and
					// the overload that also takes this view model is used.
					if (dependantFromLocal != null) {
						SetData (dependantFromLocal);
						GetDependantsServiceCommand.ExecuteAsync (dependants => {
							                                                SetData (dependants);
						                                                });
					} else {
						GetDependantsServiceCommand.ExecuteAsync (this,dependants => {
							                                                SetData (dependants);
						                                                });
					}
				}));
			}
		}
		public RelayCommand GetDependantsFromServiceCommand {
			get {
				return _getDependantsFromServiceCommand??(_getDependantsFromServiceCommand=new RelayCommand(()=>{
					GetDependantsServiceCommand.ExecuteAsync (this,dependants => {
						SetData (dependants);
					},defaultErrorHandlerEnabled:true);
				}));
			}
		}
		#endregion
		#region Methods
		void SetData(List<Dependant> data)
		{
			// The lock serialises refills, so a local result and a server result arriving together
			// cannot interleave their Reset calls.
			lock(_locker){

				Dependants.Reset (data);

				RaisePropertyChanged (() => Dependants);
			}
		}
		#endregion
	}
}
