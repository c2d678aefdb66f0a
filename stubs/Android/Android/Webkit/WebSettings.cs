// Stands in for android.webkit.WebSettings: a web view's settings, kept.
namespace Android.Webkit
{
    /// <summary>
    /// Only stored: unlike Android's settings, these change no loading or display.
    /// </summary>
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }

        public bool DomStorageEnabled { get; set; }

        public bool LoadWithOverviewMode { get; set; }

        public bool UseWideViewPort { get; set; }

        public bool BuiltInZoomControls { get; set; }

        public bool DisplayZoomControls { get; set; } = true;

        public bool BlockNetworkImage { get; set; }

        public MixedContentHandling MixedContentMode { get; set; } = MixedContentHandling.NeverAllow;
    }
}
