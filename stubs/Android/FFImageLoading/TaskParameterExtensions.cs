// Stands in for FFImageLoading's platform extensions (not served here): running a load into an
// image view.
using System.Threading.Tasks;
using Android.Widget;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public static class TaskParameterExtensions
    {
        /// <summary>
        /// Starts the load; the image is set on the view on the UI thread.
        /// </summary>
        public static IScheduledWork Into(this TaskParameter parameters, ImageView imageView)
        {
            _ = parameters.RunAsync(imageView);
            return parameters;
        }

        /// <summary>
        /// Completes once the image is set, or fails with the load's error.
        /// </summary>
        public static Task IntoAsync(this TaskParameter parameters, ImageView imageView) => parameters.RunAsync(imageView);
    }
}
