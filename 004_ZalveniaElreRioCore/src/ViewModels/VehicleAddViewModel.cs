/*
 * Adds a vehicle. The caller sets Vehicle, and AddVehicle runs SubmitVehicleCommand, which passes
 * it to the lazily resolved VehicleManager.AddVehicle. AddVehicleCompleted then checks the
 * returned string. A non-empty string shows a confirmation and goes back on OK; a null or empty
 * one shows nothing.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;

using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class VehicleAddViewModel : BaseViewModel
	{
		#region Properties

        /// <summary>
        /// Must be set before AddVehicle is called, because the command reads it when it executes,
        /// not when it is created.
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


        #endregion

        #region Relay command

        private RelayCommandEx<string> _submitVehicleCommand;
        public RelayCommandEx<string> SubmitVehicleCommand => _submitVehicleCommand ?? (_submitVehicleCommand = new RelayCommandEx<string>(() =>
        {
            // Whatever VehicleManager.AddVehicle returns becomes the result passed to
            // AddVehicleCompleted.
            return VehicleManager.AddVehicle(Vehicle);
        }));
        #endregion

        #region Methods -> Commands

        private void AddVehicleCompleted(string result)
        {
            // A null or empty result counts as failure: no dialog appears and the screen stays
            // open.
            if (!string.IsNullOrEmpty(result))
            {
                DialogService.ShowMessage(AppResources.VehicleAdded, AppResources.LabelAddVehicle,
                AppResources.ButtonOK, () =>
                {
                    this.Navigator.GoBack();
                });
            }
        }

        public void AddVehicle()
        {
            // The callback receives the command's string result, so success handling lives only in
            // AddVehicleCompleted.
            SubmitVehicleCommand.ExecuteAsync(this, obj =>
            {
                AddVehicleCompleted(obj);
            });
        }

        #endregion
    }
}
