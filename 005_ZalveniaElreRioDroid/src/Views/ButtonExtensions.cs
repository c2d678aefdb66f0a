using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Dorveza.Droid.Helpers;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// Button looks drawn in code rather than taken from a drawable resource.
    /// </summary>
    public static class ButtonExtensions
    {
        /// <summary>
        /// A flat pill: the text in textColor on fillColor, edged with a borderColor line
        /// borderWidth dp wide. Any background set before is replaced.
        /// </summary>
        public static void FlatOval(this Button button, Context context, Color textColor, Color fillColor, Color borderColor, int borderWidth = 1)
        {
            var drawable = new GradientDrawable();
            // A radius past half of any button's height rounds both ends fully.
            drawable.SetCornerRadius(UnitConverter.ConvertDpToPx(context, 100));
            drawable.SetColor(fillColor);
            drawable.SetStroke((int)UnitConverter.ConvertDpToPx(context, borderWidth), borderColor);
            button.Background = drawable;
            button.SetTextColor(textColor);
        }

        /// <summary>
        /// Puts the icon before the button's text, at the icon's own size.
        /// </summary>
        public static void LeftIcon(this Button button, Drawable icon)
        {
            button.SetCompoundDrawablesWithIntrinsicBounds(icon, null, null, null);
        }
    }
}
