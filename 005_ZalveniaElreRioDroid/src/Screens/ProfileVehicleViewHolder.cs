/*
 * Shows one Vehicle in a list row, with its model name and plate number, and turns a tap on the
 * row into the edit-navigation command of the item's view model. The two text views are looked up
 * on first use and then cached. UpdateData stores the vehicle on the view model before it fills
 * them.
 */
using Android.Views;
using Android.Support.V7.Widget;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Android.Content;

namespace Zalvenia.ElreRio.Droid.Screens
{
	public class ProfileVehicleViewHolder : BaseViewHolder<Vehicle, MyVehicleItemViewModel>
	{
		#region Fields

		AppCompatTextView _vehicleNameTextView;
		AppCompatTextView _vehicleRegistrationNumberTextView;

		#endregion

		#region Proprietes

		/// <summary>
		/// The FindViewById lookup runs only on the first read; later reads reuse the cached field.
		/// </summary>
		AppCompatTextView VehicleNameTextView => _vehicleNameTextView ?? (_vehicleNameTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.vehicle_model_textview));
		public AppCompatTextView VehicleRegistrationNumberTextView => _vehicleRegistrationNumberTextView ?? (_vehicleRegistrationNumberTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.vehicle_registration_number_textview));

		#endregion

		#region Settor

		public ProfileVehicleViewHolder(View view) : base(view)
		{
			InitViews();

			// The handler is attached once per holder, so a recycled row runs the command of
			// whichever view model is bound at tap time; the null-conditional skips the tap when
			// none is set.
			view.Click += (sender, e) => {
				ViewModel?.NavigateToVehicleEditCommand.Execute(null);

			};
		}

		#endregion

		#region Methods

		void InitViews()
		{

		}

		public override void UpdateData(Vehicle model)
		{
			// This is assigned even for a null model, in which case the texts keep whatever the
			// row last showed.
			ViewModel.Vehicle = model;
			if (model != null)
			{
				VehicleNameTextView.Text = ViewModel.Vehicle.VehicleModel;
				VehicleRegistrationNumberTextView.Text = ViewModel.Vehicle.PlateNumber;

			}
		}


		#endregion
	}
}
