// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a file handed to another app.
namespace Xamarin.Essentials
{
    public class ReadOnlyFile : FileBase
    {
        public ReadOnlyFile(string fullPath, string contentType = null) : base(fullPath, contentType)
        {
        }
    }
}
