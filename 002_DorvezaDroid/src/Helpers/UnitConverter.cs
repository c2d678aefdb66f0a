/*
 * Converts between pixels and density-independent pixels using the display density; with density
 * 2.0, 48 px is 24 dp and 24 dp is 48 px.
 */
using Android.Content;
using Android.Util;

namespace Dorveza.Droid.Helpers
{
    /// <summary>
    /// Convert dp --> px
    /// </summary>
    public class UnitConverter
    {
        public static float ConvertPxToDp(Context ctx, float px)
        {
            return px / ctx.Resources.DisplayMetrics.Density;
        }

        public static float ConvertDpToPx(Context ctx, float dp)
        {
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, ctx.Resources.DisplayMetrics);
        }
    }
}
