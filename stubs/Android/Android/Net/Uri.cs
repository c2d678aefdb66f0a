// Stands in for android.net.Uri.
namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public string Scheme => _text.Contains(":") ? _text.Substring(0, _text.IndexOf(':')) : null;

        public string Path => System.Uri.TryCreate(_text, System.UriKind.Absolute, out var uri) ? System.Uri.UnescapeDataString(uri.AbsolutePath) : _text;

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new Java.Lang.NullPointerException("uriString"));

        public override string ToString() => _text;
    }
}
