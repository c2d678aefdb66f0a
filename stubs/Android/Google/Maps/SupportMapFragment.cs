// Stands in for Google Play services' SupportMapFragment (not served here): a fragment whose view is
// the map's; the map is handed to the callbacks asked for with GetMapAsync on the UI thread once
// the view exists.
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Maps
{
    public class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        private readonly List<IOnMapReadyCallback> _callbacks = new List<IOnMapReadyCallback>();
        private readonly GoogleMap _map = new GoogleMap();

        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            _callbacks.Add(callback);
            if (View != null)
            {
                Deliver();
            }
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => new FrameLayout(inflater.Context);

        public virtual void OnLowMemory()
        {
        }

        internal override void PerformCreateView(ViewGroup container)
        {
            base.PerformCreateView(container);
            Deliver();
        }

        private void Deliver() => new Handler(Looper.MainLooper).Post(() =>
        {
            var callbacks = _callbacks.ToArray();
            _callbacks.Clear();
            foreach (var callback in callbacks)
            {
                callback.OnMapReady(_map);
            }
        });
    }
}
