using System;
using System.Collections.Generic;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Edit mode. The header's done button saves changes, the action button removes the vehicle,
    /// and the check documents button is shown.
    /// </summary>
    public class VehicleDetailsEditFragment : VehicleDetailsBaseFragment<VehicleEditViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            HeaderView.SetRightItems(new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, Resource.Drawable.ic_done, EditVehicleSubmit)
            });
            ActionButton.WithDeleteStyle();
            ActionButton.Text = Core.Resources.AppResources.Remove;
            CheckDocButton.WithCheckStyle();
            CheckDocButton.Visibility = ViewStates.Visible;
        }

        private void EditVehicleSubmit()
        {
            if (ValidateFields())
            {
                var vehicle = GetVehicleInfo();
                // The form shows neither id, status nor licensing date; they are kept from the
                // vehicle being edited so the update targets it and does not clear them.
                vehicle.VehicleId = ViewModel.Vehicle.VehicleId;
                vehicle.Status = ViewModel.Vehicle.Status;
                vehicle.LicensingDate = ViewModel.Vehicle.LicensingDate;
                ViewModel.Vehicle = vehicle;
                ViewModel.UpdateVehicle();
            }
        }

        protected override void OnActionButtonClick(object sender, EventArgs e)
        {
            ViewModel.DeleteVehicle();
        }

        protected override void LoadData(object arg)
        {
            if (arg is Vehicle vehicle)
            {
                ViewModel.Vehicle = vehicle;
                HeaderView.Title = vehicle.PlateNumber;
                SetData(vehicle);
            }

            base.LoadData(arg);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            CheckDocButton.Click += CheckDocButton_Click;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            CheckDocButton.Click -= CheckDocButton_Click;
        }

        private void CheckDocButton_Click(object sender, EventArgs e)
        {
            ViewModel.NavigateToMyDocumentsScreen();
        }
    }
}
