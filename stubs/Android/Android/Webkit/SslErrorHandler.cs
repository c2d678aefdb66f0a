// Stands in for android.webkit.SslErrorHandler: the client's answer to a certificate error.
namespace Android.Webkit
{
    public class SslErrorHandler : Java.Lang.Object
    {
        internal bool? Proceeded { get; private set; }

        public void Proceed() => Proceeded = true;

        public void Cancel() => Proceeded = false;
    }
}
