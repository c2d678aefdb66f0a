// Stands in for android.webkit.URLUtil.
namespace Android.Webkit
{
    public class URLUtil : Java.Lang.Object
    {
        /// <summary>
        /// True for a URL of a scheme the web view loads (http, https, file, content, data...).
        /// </summary>
        public static bool IsValidUrl(string url) => !string.IsNullOrEmpty(url) && System.Text.RegularExpressions.Regex.IsMatch(url.ToLowerInvariant(), "^(https?://|file://|content:|data:|about:|javascript:|assets?://)");

        /// <summary>
        /// True for an http or https URL.
        /// </summary>
        public static bool IsNetworkUrl(string url) => !string.IsNullOrEmpty(url) && System.Text.RegularExpressions.Regex.IsMatch(url.ToLowerInvariant(), "^https?://");
    }
}
