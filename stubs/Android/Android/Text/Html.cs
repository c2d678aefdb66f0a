// Stands in for android.text.Html: HTML to text. Block elements and <br> become line breaks, the
// other tags are dropped and entities decoded (no styling is kept).
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public class Html : Java.Lang.Object
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var text = Regex.Replace(source ?? string.Empty, @"\s+", " ");
            var paragraph = flags == FromHtmlOptions.ModeLegacy ? "\n\n" : "\n";
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</?(p|div|h[1-6]|ul|ol|blockquote)(\s[^>]*)?>", paragraph, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<li(\s[^>]*)?>", "\n• ", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", string.Empty);
            text = Regex.Replace(text, @" *\n *", "\n");
            text = Regex.Replace(text, @"\n{3,}", "\n\n");
            return new SpannableString(WebUtility.HtmlDecode(text).Trim('\n'));
        }
    }
}
