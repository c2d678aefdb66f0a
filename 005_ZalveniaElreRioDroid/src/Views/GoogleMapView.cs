/*
 * Hosts a map fragment that centres on the device location, shows tappable markers for a list of
 * items, and lets the user drop a single pin. The constructor requests the map. `OnMapReady` then
 * stores it, wires the click listeners and the location manager, and centres on `CurrentLocation`.
 * `Initialize` only works after that point. It applies UI settings, asks the network provider for
 * a location and starts a five-tick watchdog timer. The first location fix recentres the map and
 * stops further updates. If no non-default fix arrives before the watchdog runs out, the failure
 * callback fires instead.
 */
using System;
using Android.Gms.Maps;
using Android.Locations;
using Android.Gms.Maps.Model;
using System.Collections.Generic;
using Zalvenia.ElreRio.Core.Models;
using Android.OS;
using Android.Content;
using Log = Android.Util.Log;
using Zalvenia.ElreRio.Core.ViewModels;
using Object = Java.Lang.Object;
using Microsoft.AppCenter.Analytics;

namespace Zalvenia.ElreRio.Droid.Views
{
    public class GoogleMapView : SupportMapFragment, IOnMapReadyCallback, ILocationListener, GoogleMap.IOnMarkerClickListener, GoogleMap.IOnMapClickListener
    {
        /// <summary>
        /// Null until `OnMapReady` runs; most members check it before use.
        /// </summary>
        GoogleMap _mapView;
        public Action OnCompleteMapCreated { get; set; }
        public Action OnCompleteRequestLocation { get; set; }
        public Action<string> MarkerTapped { get; set; }
        public Action<LatLng> PinLocationChanged { get; set; }
        public Action UnableToGetLocationHandler { get; set; }
        public Location CurrentLocation { get; set; }
        LocationManager _locationManager;
        const string PIN_LOCATION_KEY = "PIN_LOCATION_KEY";
        /// <summary>
        /// With zero time and distance, each update the provider produces is delivered. Listening
        /// still ends after the first fix in `OnLocationChanged`.
        /// </summary>
        const long LOCATION_REFRESH_TIME = 0;
        const float LOCATION_REFRESH_DISTANCE = 0;
        float _defaultZoom = 11;
        bool _pinEnabled;
        Marker _currentPinMarkerLocation;
        /// <summary>
        /// Keeps the pin's options so that `UpdateClinicsInfo` can recreate the pin after it clears
        /// the map.
        /// </summary>
        MarkerOptions _currentPinLocation;
        System.Timers.Timer _timer;
        int _countSeconds;

        public GoogleMapView()
        {
            GetMapAsync(this);
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _mapView = googleMap;
            _mapView.SetOnMarkerClickListener(this);
            _mapView.SetOnMapClickListener(this);
            _locationManager = (LocationManager)Context.GetSystemService("location");
            OnCompleteMapCreated?.Invoke();
            CurrentLocationChanged();
        }

        /// <summary>
        /// Does nothing if the map is not ready yet, so call it from `OnCompleteMapCreated` or
        /// later.
        /// </summary>
        public void Initialize(bool myLocationEnabled = true, bool myLocationButton = true, bool gestureEnabled = true, bool pinEnabled = true, double defaultZoom = 11)
        {
            if (_mapView != null)
            {
                _defaultZoom = (float)defaultZoom;
                _mapView.UiSettings.MyLocationButtonEnabled = myLocationButton;
                _mapView.MyLocationEnabled = myLocationEnabled;
                _mapView.UiSettings.SetAllGesturesEnabled(gestureEnabled);
                _pinEnabled = pinEnabled;

                _timer = new System.Timers.Timer
                {
                    Interval = 1000
                };
                _timer.Elapsed += Timer_Elapsed;
                _timer.Enabled = true;
                // Five one-second ticks, so the failure path runs about five seconds after this
                // call unless `CurrentLocationChanged` stops the timer first.
                _countSeconds = 5;
                _locationManager.RequestLocationUpdates("network", LOCATION_REFRESH_TIME, LOCATION_REFRESH_DISTANCE, this);
            }
        }

        /// <summary>
        /// Counts down once per tick. When the count reaches zero, it stops listening, reports
        /// failure to the caller and records an analytics event with device details.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _countSeconds--;
            if (_countSeconds == 0)
            {
                _timer.Stop();
                _locationManager?.RemoveUpdates(this);
                UnableToGetLocationHandler?.Invoke();
                Analytics.TrackEvent("LOCATION_ERROR", new Dictionary<string, string>
                {
                    {"Category", "Location"},
                    {"Platform", "Android"},
                    {"DeviceInfo", Build.Model},
                    {"OSVersion", Build.VERSION.Release},
                    { "Exception", "NullReferenceException" }
                } );
            }
        }

        public void CurrentLocationChanged()
        {
            LatLng latLng = new LatLng(System.Convert.ToDouble(CurrentLocation.Latitude), System.Convert.ToDouble(CurrentLocation.Longitude));
            CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(latLng, _defaultZoom);
            _mapView.MoveCamera(cameraUpdate);
            // A location equal to the view model's default coordinates is not treated as a real
            // fix, so the watchdog keeps running.
            if (CurrentLocation.Latitude != ClinicViewModel.DefaultLatitude || CurrentLocation.Longitude != ClinicViewModel.DefaultLongitude)
            {
                _timer?.Stop();
            }
            OnCompleteRequestLocation?.Invoke();
        }

        /// <summary>
        /// Uses the same zoom that `Initialize` set, or 11 if `Initialize` was never called.
        /// </summary>
        public void MoveTo(float lat, float lon)
        {
            LatLng latLng = new LatLng(System.Convert.ToDouble(lat), System.Convert.ToDouble(lon));
            _mapView?.MoveCamera(CameraUpdateFactory.NewLatLngZoom(latLng, _defaultZoom));
        }

        public void UpdateClinicsInfo<TData>(List<TData> markers, BitmapDescriptor icon) where TData : IMarkerObject
        {
            if (_mapView != null)
            {
                // Clearing removes the user's pin too, so it is re-added from the saved options
                // with its tag before the item markers are drawn.
                _mapView.Clear();
                List<TData> theMarkers = markers;
                if (_currentPinLocation != null)
                {
                    _currentPinMarkerLocation = _mapView.AddMarker(_currentPinLocation);
                    _currentPinMarkerLocation.Tag = PIN_LOCATION_KEY;
                    _currentPinMarkerLocation.HideInfoWindow();
                }

                if (theMarkers != null && theMarkers.Count > 0)
                {
                    foreach (TData item in theMarkers)
                    {
                        MarkerOptions options = new MarkerOptions();
                        options.SetPosition(new LatLng(System.Convert.ToDouble(item.Latitude), System.Convert.ToDouble(item.Longitude)));
                        options.Draggable(false);
                        options.SetIcon(icon);
                        Marker mapMarker = _mapView.AddMarker(options);
                        // The item Id stored as the tag is what `OnMarkerClick` passes to
                        // `MarkerTapped`.
                        mapMarker.Tag = item.Id;
                        mapMarker.HideInfoWindow();
                    }
                }
            }
        }

        public override void OnDestroyView()
        {
            // Location updates are removed before the map is cleared and disposed, so no later fix
            // tries to move a disposed map.
            _locationManager?.RemoveUpdates(this);
            _mapView?.Clear();
            _mapView?.Dispose();
            base.OnDestroyView();
        }

        /// <summary>
        /// A single fix is enough: the camera moves, the watchdog may stop, and then the listener
        /// is removed.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            CurrentLocation = location;
            CurrentLocationChanged();
            _locationManager?.RemoveUpdates(this);
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }

        /// <summary>
        /// The pin's own tag is filtered out so that only item markers reach `MarkerTapped`.
        /// Returning true consumes the click, so the map's default marker-click behaviour does not
        /// run.
        /// </summary>
        public bool OnMarkerClick(Marker marker)
        {
            if (marker.Tag.ToString() != PIN_LOCATION_KEY)
            {
                MarkerTapped?.Invoke(marker.Tag.ToString());
            }

            return true;
        }

        /// <summary>
        /// The first tap creates the pin. Later taps move both the live marker and the saved
        /// options, so a redraw by `UpdateClinicsInfo` keeps the latest position.
        /// </summary>
        public void OnMapClick(LatLng point)
        {
            if (_pinEnabled)
            {
                if (_currentPinLocation != null)
                {
                    _currentPinLocation.SetPosition(point);
                    _currentPinMarkerLocation.Position = point;
                    _currentPinMarkerLocation.HideInfoWindow();
                }
                else
                {
                    _currentPinLocation = new MarkerOptions();
                    _currentPinLocation.SetPosition(point);
                    _currentPinLocation.Draggable(false);
                    _currentPinMarkerLocation = _mapView.AddMarker(_currentPinLocation);
                    _currentPinMarkerLocation.Tag = PIN_LOCATION_KEY;
                }

                PinLocationChanged?.Invoke(point);
            }
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
        }
    }
}
