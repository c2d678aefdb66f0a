/*
 * Edits or deletes the Vehicle that the caller sets, through the lazily resolved VehicleManager.
 * UpdateVehicle runs UpdateVehicleCommand and passes the returned string to
 * UpdateVehicleCompleted. DeleteVehicle asks for OK or Cancel, then runs a command that wraps the
 * manager's delete in a true or false result. True shows a deleted dialog that goes back; false
 * shows a failure dialog that leaves the screen open. NavigateToMyDocumentsScreen opens the
 * document list screen.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;


namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class VehicleEditViewModel : BaseViewModel
	{
		#region Properties

		/// <summary>
		/// Both commands read this at execution time. A null Vehicle makes the delete report
		/// failure, because the exception from reading VehicleId is caught.
		/// </summary>
		public Vehicle Vehicle { get; set; }

		/// <summary>
		/// The <see cref="VehicleManager"/> used to manage local vehicles and their associated data and services.
		/// </summary>
		#region Managers

		private VehicleManager _vehicleManager;

		/// <summary>
		/// Get the <see cref="VehicleManager"/> from the <see cref="ServiceLocator"/>.
		/// </summary>
		public VehicleManager VehicleManager => _vehicleManager ?? (_vehicleManager = ServiceLocator.Current.GetInstance<VehicleManager>());
        
		#endregion

		private RelayCommandEx<string> _updateVehicleCommand;
		public RelayCommandEx<string> UpdateVehicleCommand => _updateVehicleCommand ??
			(_updateVehicleCommand = new RelayCommandEx<string>(() =>
			{
				// The manager's string result goes to UpdateVehicleCompleted, where null or empty
				// means nothing is shown.
				return VehicleManager.UpdateVehicle(Vehicle);
			}));

        #endregion


        #region Methods
        
		private RelayCommandEx<bool> _deleteVehicleCommand;
		private RelayCommandEx<bool> DeleteVehicleCommand => _deleteVehicleCommand ?? (_deleteVehicleCommand =
			new RelayCommandEx<bool>(() =>
			{
				// Any exception from DeleteVehicle becomes false, so true only means the call
				// returned without throwing; no return value from the manager is checked.
				try
				{
					VehicleManager.DeleteVehicle(Vehicle.VehicleId);
					return true;
				}
				catch
				{
					return false;
				}
			}));

		/// <summary>
		/// No parameter is passed, so the document list opens without reference to this vehicle.
		/// </summary>
		public void NavigateToMyDocumentsScreen()
		{
			Navigator.NavigateTo((int)ScreenKey.MyDocumentList);
		}

        public void UpdateVehicle()
        {
            UpdateVehicleCommand.ExecuteAsync(this, obj =>
            {
                UpdateVehicleCompleted(obj);
            });
        }
        
		public void DeleteVehicle()
		{
			// The delete runs only after the user confirms; the dialog callback receives true for
			// OK and false for Cancel.
			DialogService.ShowMessage(AppResources.DeleteVehicleContent, AppResources.DeleteTitle,
				AppResources.ButtonOK, AppResources.ButtonCancel, (res) =>
				{
					// Cancel yields false, and nothing further runs.
					if (res)
					{
						DeleteVehicleCommand.ExecuteAsync(this, result =>
						{
							if (result)
							{
								DialogService.ShowMessage(AppResources.VehicleDeletedContent, AppResources.VehicleDeletedTitle, AppResources.ButtonOK,
									() =>
									{
										Navigator.GoBack();
									});
							}
							else
							{
								// With a null callback, dismissing the failure dialog only closes
								// it, and the user stays on this screen to retry or edit.
								DialogService.ShowMessage(AppResources.VehicleDeleteFailedContent,
									AppResources.VehicleDeleteFailedTitle, AppResources.ButtonOK, null);
							}
						});
					}
				});
		}
        #endregion

        /// <summary>
        /// A null or empty result counts as failure and shows nothing; any other result confirms
        /// and returns to the previous screen.
        /// </summary>
        private void UpdateVehicleCompleted(string result)
        {
            if (!string.IsNullOrEmpty(result))
            {
                DialogService.ShowMessage(AppResources.VehicleUpdated, AppResources.Vehicles, AppResources.ButtonOK, () => Navigator.GoBack());
            }
        }
	}
}
