// Stands in for android.util.DisplayMetrics: the stand-in device's display, 720x1280 pixels at
// 320 dpi (density 2).
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density = 2f;
        public int DensityDpi = 320;
        public float ScaledDensity = 2f;
        public int WidthPixels = 720;
        public int HeightPixels = 1280;
        public float Xdpi = 320f;
        public float Ydpi = 320f;
    }
}
