// Stands in for android.webkit.WebResourceResponse: an answer given to a request locally.
using System.IO;

namespace Android.Webkit
{
    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, Stream data)
        {
            MimeType = mimeType;
            Encoding = encoding;
            Data = data;
        }

        public string MimeType { get; }

        public string Encoding { get; }

        public Stream Data { get; }
    }
}
