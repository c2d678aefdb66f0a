/*
 * Shows clinics both as map markers and as a list, and swaps the list for a detail panel when a
 * clinic is chosen, all driven by a ClinicViewModel. OnViewCreated creates the map child fragment
 * and the back button. RegisterEvents then wires the map, list and detail callbacks, and it reads
 * googleMapView, so it must run after OnViewCreated has set that field. Map location events (first
 * fix, pin moves, resume) call GetClinicsByLocation; the resulting change to ViewModel.Clinics
 * rebuilds markers and list through the binding in SetBindings. Marker taps and list clicks
 * request detail, and the CurrentClinicDetail binding then shows the panel.
 */
using Android.Locations;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Gms.Maps.Model;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Dorveza.Droid.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views;
using Android.Graphics;
using Android.Content.Res;
using Android.Database;
using Android.Provider;
using Android.Content;
using Android.Net;
using Android.OS;
using Dorveza.Droid;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Messaging;
using Android.Gms.Maps;
using Android.Support.V4.Content;
using Android.Content.PM;
using Zalvenia.ElreRio.Droid.Views.Headers;
using GalaSoft.MvvmLight.Views;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// THeader is the concrete header type chosen by each subclass; subclasses can also override
    /// MapGesturesEnabled to lock the map.
    /// </summary>
    public abstract class BaseClinicsFragment<THeader> : BaseFragmentWithDynamicHeader<THeader, ClinicViewModel> where THeader : TitleCommonHeader
    {
        protected GoogleMapView googleMapView;
        private const string MAP_VIEW_TAG = "MAP_VIEW_TAG";
        private const int REQUEST_CODE = 12;
        /// <summary>
        /// Marker icon edge length in dp, converted to pixels for the current screen in
        /// ReloadClinics.
        /// </summary>
        private const int _defaultMarkerSize = 32;

        protected override int LayoutResource => Resource.Layout.fragment_base_clinics;
        /// <summary>
        /// When false, Handle_OnCompleteMapCreated passes false for the two gesture flags of
        /// Initialize and zooms for a 0.05 km range instead of 2 km.
        /// </summary>
        protected virtual bool MapGesturesEnabled
        {
            get
            {
                return true;
            }
        }

        protected override void SetBindings()
        {
            // Any replacement of ViewModel.Clinics redraws both the markers and the list.
            this.SetBinding(() => ViewModel.Clinics).WhenSourceChanges(() => ReloadClinics()).AttachTo(_bindings);
            this.SetBinding(() => ViewModel.CurrentClinicDetail).WhenSourceChanges(() =>
            {
                // A null detail is ignored, so clearing CurrentClinicDetail does not hide an open
                // panel.
                if (ViewModel.CurrentClinicDetail != null)
                {
                    LoadClinicDetail(ViewModel.CurrentClinicDetail);
                }
            }).AttachTo(_bindings);
        }

        protected virtual void ReloadClinics()
        {
            // One snapshot is handed to both the map and the list so they show the same items.
            var data = ViewModel.Clinics.ToList();
            // Converts the dp size to pixels, e.g. 32 dp on a density 2.0 screen gives 64 px, on
            // 3.0 gives 96 px.
            int pixel = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, _defaultMarkerSize, this.Context.Resources.DisplayMetrics);
            Bitmap imageBitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.location3);
            // The icon is scaled to a pixel-by-pixel square with filtering, then wrapped as the
            // descriptor used for every marker.
            BitmapDescriptor markerDescriptor = BitmapDescriptorFactory.FromBitmap(Bitmap.CreateScaledBitmap(imageBitmap, pixel, pixel, true));

            googleMapView.UpdateClinicsInfo(data, markerDescriptor);
            ClinicsListView.ReloadClinicList(data);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Starting position used until the map reports a real location.
            var location = new Location("network")
            {
                Latitude = ClinicViewModel.DefaultLatitude,
                Longitude = ClinicViewModel.DefaultLongitude
            };

            googleMapView = new GoogleMapView()
            {
                UnableToGetLocationHandler = ViewModel.ShowErrorMessageWhenUnableToGetLocation,
                OnCompleteMapCreated = Handle_OnCompleteMapCreated,
                CurrentLocation = location
            };

            // The detail panel stays hidden until a clinic is selected.
            ClinicDetailView.Visibility = ViewStates.Gone;

            // The map fragment is placed into its container under MAP_VIEW_TAG, replacing any
            // fragment already there.
            ChildFragmentManager
                .BeginTransaction()
                .Replace(Resource.Id.map_view_container, googleMapView, MAP_VIEW_TAG)
                .Commit();

            var leftItem = ZalveniaHeaderItem.CreateImageButton(Context, Resource.Drawable.ic_back, () =>
            {
                // Stops receiving "NotificationSelected" string messages for this fragment before
                // navigating back.
                Messenger.Default.Unregister<string>(this, "NotificationSelected");
                Navigator.GoBack();
            });

            var leftItems = new List<ZalveniaHeaderItem> { leftItem };

            HeaderView.SetLeftItems(leftItems);
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            // Filter options are requested as soon as the view is created.
            ViewModel.GetFiltersCommand.Execute(null);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            googleMapView.OnCompleteRequestLocation = Handle_OnCompleteRequestLocation;
            googleMapView.PinLocationChanged = CurrentPinMapChangedHandler;
            googleMapView.MarkerTapped = Handle_MarkerTapped;
            ClinicsListView.ClinicItemListClicked = Handle_ClinicItemListClicked;
            ClinicDetailView.HidenClinicDetailHandler = Handle_HiddenClinicDetail;
            ClinicDetailView.OnCheckIn = ClinicDetailView_OnCheckIn;
            ClinicDetailView.OnPhoneNumberClicked = Handle_OnPhoneNumberClicked;
        }

        private void Handle_OnPhoneNumberClicked(string phoneNumber)
        {
            ViewModel.CallCommand.Execute(phoneNumber);
        }

        protected void Handle_ClinicItemListClicked(ClinicInfo data)
        {
            // A clinic with an Id is fetched through the view model and shown later by the
            // CurrentClinicDetail binding; one without an Id, or null data, goes straight to the
            // panel as it is.
            if (!string.IsNullOrEmpty(data?.Id))
            {
                ViewModel.GetClinicDetail(data.Id);
            }
            else
            {
                LoadClinicDetail(data);
            }
        }

        void LoadClinicDetail(ClinicInfo data)
        {
            // Invisible rather than Gone, so the list keeps its layout space while the panel
            // covers it.
            ClinicsListView.Visibility = ViewStates.Invisible;
            ClinicDetailView.Data = data;
            ClinicDetailView.Visibility = ViewStates.Visible;
        }

        void ClinicDetailView_OnCheckIn(string clinicId)
        {
            ViewModel.CheckInNewClinicCommand.Execute(clinicId);
        }

        void Handle_HiddenClinicDetail()
        {
            ClinicsListView.Visibility = ViewStates.Visible;
            ClinicDetailView.Visibility = ViewStates.Invisible;
        }

        void Handle_MarkerTapped(string id)
        {
            ViewModel.GetClinicDetail(id);
        }

        void CurrentPinMapChangedHandler(LatLng pinLocation)
        {
            ViewModel.GetClinicsByLocation(pinLocation.Latitude, pinLocation.Longitude);
        }

        void Handle_OnCompleteRequestLocation()
        {
            // The map can finish a location request without a location; then nothing is fetched.
            if (googleMapView.CurrentLocation != null)
            {
                ViewModel.GetClinicsByLocation(googleMapView.CurrentLocation.Latitude, googleMapView.CurrentLocation.Longitude);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // googleMapView may still be null here, hence the null-conditional check.
            if (googleMapView?.CurrentLocation != null)
            {
                ViewModel.GetClinicsByLocation(googleMapView.CurrentLocation.Latitude, googleMapView.CurrentLocation.Longitude);
            }
        }

        void Handle_OnCompleteMapCreated()
        {
            // If either fine or coarse location is denied, only a message is shown and the map is
            // not initialized.
            if (ContextCompat.CheckSelfPermission(Context, Android.Manifest.Permission.AccessFineLocation) == Permission.Denied
                || ContextCompat.CheckSelfPermission(Context, Android.Manifest.Permission.AccessCoarseLocation) == Permission.Denied)
            {
                ViewModel.DialogService.ShowMessage("You need to activate the Location Service to locate our clinics", "");
            }
            else
            {
                // The range in km is turned into a zoom level by the view model: 2 km for a
                // movable map, 0.05 km for a fixed one.
                var rangeDiameterInKm = MapGesturesEnabled ? 2 : 0.05;
                googleMapView?.Initialize(true, true, MapGesturesEnabled, MapGesturesEnabled, ViewModel.FindZoomLevelByRadius(rangeDiameterInKm));
            }
        }

        public override void OnDestroyView()
        {
            // View model data is cleared before the base class tears the view down.
            ViewModel.ClearData();
            base.OnDestroyView();
        }

        /// <summary>
        /// Both views are looked up once in RootView and then cached in the fields below.
        /// </summary>
        public ClinicsView ClinicsListView => _clinicsListView ?? (_clinicsListView = RootView.FindViewById<ClinicsView>(Resource.Id.gmail_list));
        public ClinicDetailView ClinicDetailView => _clinicDetailView ?? (_clinicDetailView = RootView.FindViewById<ClinicDetailView>(Resource.Id.clinic_detail));

        ClinicsView _clinicsListView;
        ClinicDetailView _clinicDetailView;
    }
}
