/*
 * Add-vehicle screen: it titles the header, turns the action button into a submit button, and on
 * click sends the form's vehicle to the view model's AddVehicle when the plate number passes.
 */
using System;
using Android.Views;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class VehicleDetailsCreateFragment : VehicleDetailsBaseFragment<VehicleAddViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            HeaderView.Title = AppResources.LabelAddVehicle;
            ActionButton.Text = AppResources.ButtonSubmit;
            ActionButton.WithSubmitStyle();
        }

        protected override void OnActionButtonClick(object sender, EventArgs e)
        {
            // Nothing is sent unless the required plate number is filled in.
            if (ValidateFields())
            {
                // Vehicle is set before AddVehicle so that the call works on the values just read
                // from the form.
                ViewModel.Vehicle = GetVehicleInfo();
                ViewModel.AddVehicle();
            }
        }
    }
}
