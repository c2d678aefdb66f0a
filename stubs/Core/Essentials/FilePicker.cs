// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): the system file picker. This host has no picker UI.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FilePicker
    {
        /// <summary>
        /// Nobody can pick here, so the pick ends as cancelled: null.
        /// </summary>
        public static Task<FileResult> PickAsync(PickOptions options = null)
        {
            return Task.FromResult<FileResult>(null);
        }
    }
}
