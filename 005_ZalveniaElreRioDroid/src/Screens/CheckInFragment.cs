/*
 * Check-in variant of the clinic screen: the map is fixed (no gestures, 0.05 km zoom range), and
 * clinics are fetched by radius rather than as top nearby results. When the view model asks for a
 * dialog, a check-in confirmation is built from CurrentCheckIn. The header's refresh action asks
 * the network provider for location updates and gives them to the map view.
 */
using Android.Locations;
using Android.OS;
using Android.Views;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.CustomDialog;
using Zalvenia.ElreRio.Droid.Views.Headers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class CheckInFragment : BaseClinicsFragment<ClinicCheckInHeader>
    {
        protected override bool MapGesturesEnabled => false;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            ViewModel.GetClinicsByRadius = true;
            ViewModel.GetClinicsByTopNearby = false;

            // Runs whenever the view model decides to show the check-in result; CurrentCheckIn
            // must be set by then.
            ViewModel.OnShowingDialog = () => {
                var dialog = new CheckInClinicDialog();
                dialog.LoadContent(ViewModel.CurrentCheckIn.RegistrationId, ViewModel.CurrentCheckIn.ClinicName, ViewModel.CurrentCheckIn.ClinicAddress, ViewModel.CurrentCheckIn.CheckInTime);
                DialogCreator.ShowOnView(this, dialog, "CHECKIN_DIALOG");
            };

            HeaderView.Title = "Check in";

            var clinicHeader = HeaderView;
            clinicHeader.OnRefreshClinics = () =>
            {
                var locationManager = (LocationManager)Context.GetSystemService(Android.Content.Context.LocationService);
                // A minimum time and distance of 0 ask for every update the network provider
                // sends, with the map view as the listener.
                locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 0, 0, googleMapView);
            };
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            // Both views use MainColor2 from the app configs at full alpha (255).
            ClinicsListView.HighlightColor = ColorUtils.FromHex(App.Instance.Configs.MainColor2, 255);
            ClinicDetailView.HighlightColor = ColorUtils.FromHex(App.Instance.Configs.MainColor2, 255);

            ClinicDetailView.WorkingTimeVisibility = ViewStates.Gone;
        }
    }
}
