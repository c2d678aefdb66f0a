using Android.App;
using Android.Content;
using Android.Graphics;

namespace Dorveza.Droid.Helpers
{
    /// <summary>
    /// Reads the app's resources by id, or a drawable's id by its name.
    /// </summary>
    public static class ResourcesUtil
    {
        public static Color GetColor(Context context, int colorId)
        {
            return context.Resources.GetColor(colorId, context.Theme);
        }

        public static Color GetColor(int colorId)
        {
            return GetColor(Application.Context, colorId);
        }

        /// <summary>
        /// The dimension in pixels. The name keeps its callers' spelling.
        /// </summary>
        public static float GetDimesion(int dimensionId)
        {
            return Application.Context.Resources.GetDimension(dimensionId);
        }

        /// <summary>
        /// 0 when there is no drawable of that name.
        /// </summary>
        public static int GetDrawable(this string name)
        {
            var context = Application.Context;
            return context.Resources.GetIdentifier(name, "drawable", context.PackageName);
        }
    }
}
