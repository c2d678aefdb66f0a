// Stands in for android.webkit.WebResourceError: why a load failed.
namespace Android.Webkit
{
    public class WebResourceError : Java.Lang.Object
    {
        internal WebResourceError(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
