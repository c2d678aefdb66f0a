// Stands in for the support library's HtmlCompat: Html.FromHtml on every API level.
using Android.Text;

namespace Android.Support.V4.Text
{
    public class HtmlCompat : Java.Lang.Object
    {
        public const int FromHtmlModeLegacy = 0;
        public const int FromHtmlModeCompact = 63;

        public static ISpanned FromHtml(string source, int flags) => Html.FromHtml(source, (FromHtmlOptions)flags);
    }
}
