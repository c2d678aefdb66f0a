// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a file handed to the launcher.
namespace Xamarin.Essentials
{
    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }
}
