// Stands in for android.webkit.WebResourceRequest.
namespace Android.Webkit
{
    /// <summary>
    /// Lacks the IsRedirect, HasGesture and RequestHeaders members that Android's request has.
    /// </summary>
    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }

        string Method { get; }

        bool IsForMainFrame { get; }
    }
}
