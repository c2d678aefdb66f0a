// Stands in for android.webkit.WebChromeClient (the browser chrome's callbacks; none is called).
namespace Android.Webkit
{
    public class WebChromeClient : Java.Lang.Object
    {
    }
}
