// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): opening a URI or file in another app. This host has no other app.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        /// <summary>
        /// No app handles the URI here; the call completes without opening anything.
        /// </summary>
        public static Task OpenAsync(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// No viewer takes the file here; the call completes without opening anything.
        /// </summary>
        public static Task OpenAsync(OpenFileRequest request)
        {
            if (request?.File == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            return Task.CompletedTask;
        }
    }
}
