/*
 * Context extensions that convert dp to pixels and resolve colors from the current theme. GetColor
 * reads a single color attribute, while GetColors reads an attribute that points at an array
 * resource and returns every color in it.
 */
using Android.Content;
using Android.Graphics;
using Dorveza.Droid.Helpers;

namespace Zalvenia.ElreRio.Droid.Helper
{
    public static class ContextExtensions
    {
        public static float ConvertDpToPx(this Context context, float dp)
        {
            return UnitConverter.ConvertDpToPx(context, dp);
        }

        public static Android.Graphics.Color GetColor(this Context context, int attributeId, Android.Graphics.Color defaultColor)
        {
            // The requested attribute is the only entry in the styled array, hence index 0. An
            // unset attribute yields defaultColor.
            var typedValue = context.Theme.ObtainStyledAttributes(new int[] {attributeId});
            var color = typedValue.GetColor(0, defaultColor.ToArgb());
            typedValue.Recycle();
            return color;
        }

        public static Android.Graphics.Color[] GetColors(this Context context, int attributeId)
        {
            var typedValue = context.Theme.ObtainStyledAttributes(new int[] {attributeId});
            var resourceId = typedValue.GetResourceId(0, 0);
            var typedResourceId = context.Resources.ObtainTypedArray(resourceId);
            var colors = new Android.Graphics.Color[typedResourceId.Length()];
            for (int i = 0; i < typedResourceId.Length(); i++)
            {
                // An entry that cannot be read as a color becomes 0, which is fully transparent.
                colors[i] = typedResourceId.GetColor(i, 0);
            }

            typedValue.Recycle();
            return colors;
        }
    }
}
