// Stands in for android.net.Uri.
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        /// <summary>
        /// Android finds no scheme if '/', '?' or '#' precedes the first ':'; this stub takes all
        /// text before it.
        /// </summary>
        public string Scheme => _text.Contains(":") ? _text.Substring(0, _text.IndexOf(':')) : null;

        /// <summary>
        /// A relative string gives its whole text here, query and fragment too; Android strips
        /// them.
        /// </summary>
        public string Path => System.Uri.TryCreate(_text, System.UriKind.Absolute, out var uri) ? System.Uri.UnescapeDataString(uri.AbsolutePath) : _text;

        public string Host => System.Uri.TryCreate(_text, System.UriKind.Absolute, out var uri) && uri.Host.Length > 0 ? uri.Host : null;

        /// <summary>
        /// The names of the query's parameters, each once, in order.
        /// </summary>
        public ICollection<string> QueryParameterNames => Query().Select(p => p.Key).Distinct().ToList();

        /// <summary>
        /// The first value of the parameter, decoded; null when the query lacks it.
        /// </summary>
        public string GetQueryParameter(string key) => Query().Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault();

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new Java.Lang.NullPointerException("uriString"));

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + System.Uri.EscapeUriString(file.AbsolutePath));

        public override string ToString() => _text;

        private IEnumerable<KeyValuePair<string, string>> Query()
        {
            var start = _text.IndexOf('?');
            if (start < 0)
            {
                yield break;
            }

            var end = _text.IndexOf('#', start);
            var query = end < 0 ? _text.Substring(start + 1) : _text.Substring(start + 1, end - start - 1);
            foreach (var part in query.Split('&').Where(p => p.Length > 0))
            {
                var eq = part.IndexOf('=');
                string Decode(string s) => System.Uri.UnescapeDataString(s.Replace('+', ' '));
                yield return new KeyValuePair<string, string>(Decode(eq < 0 ? part : part.Substring(0, eq)), eq < 0 ? string.Empty : Decode(part.Substring(eq + 1)));
            }
        }
    }
}
