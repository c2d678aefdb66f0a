// Stands in for android.net.http.SslError: a certificate error of a load.
namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object
    {
        public SslError(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }
}
