// Stands in for android.view.Display: the device's screen (720x1280 at 320 dpi).
using Android.Util;

namespace Android.Views
{
    public sealed class Display : Java.Lang.Object
    {
        internal Display()
        {
        }

        /// <summary>
        /// Copies the display's metrics into outMetrics.
        /// </summary>
        public void GetMetrics(DisplayMetrics outMetrics)
        {
            var metrics = Android.Content.Res.Resources.App.DisplayMetrics;
            outMetrics.WidthPixels = metrics.WidthPixels;
            outMetrics.HeightPixels = metrics.HeightPixels;
            outMetrics.Density = metrics.Density;
            outMetrics.ScaledDensity = metrics.ScaledDensity;
            outMetrics.DensityDpi = metrics.DensityDpi;
            outMetrics.Xdpi = metrics.Xdpi;
            outMetrics.Ydpi = metrics.Ydpi;
        }
    }
}
