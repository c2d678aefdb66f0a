// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a file known by its path.
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public abstract class FileBase
    {
        protected FileBase(string fullPath, string contentType = null)
        {
            FullPath = fullPath;
            ContentType = contentType;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }

        public string ContentType { get; set; }

        public string FileName { get; set; }

        public Task<Stream> OpenReadAsync()
        {
            return Task.FromResult<Stream>(File.OpenRead(FullPath));
        }
    }
}
