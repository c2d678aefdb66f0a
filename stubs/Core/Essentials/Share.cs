// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): the share sheet. This host has no other app to share with.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Share
    {
        /// <summary>
        /// There is no share target here; the request completes as if the sheet were dismissed.
        /// </summary>
        public static Task RequestAsync(ShareTextRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            return Task.CompletedTask;
        }
    }
}
