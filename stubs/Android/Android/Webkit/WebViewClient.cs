// Stands in for android.webkit.WebViewClient.
namespace Android.Webkit
{
    public class WebViewClient : Java.Lang.Object
    {
    }
}
