// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a file picked by the user.
namespace Xamarin.Essentials
{
    public class FileResult : FileBase
    {
        public FileResult(string fullPath, string contentType = null) : base(fullPath, contentType)
        {
        }
    }
}
