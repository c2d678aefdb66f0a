// Stands in for android.content.ContentResolver. The stand-in device has no content providers
// but FileProvider's: file:// and FileProvider URIs open as their files; a query finds no
// provider and gives null, as Android does for an unknown authority.
using System.IO;
using Android.Database;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver()
        {
        }

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            var text = uri.ToString();
            var root = text.IndexOf("/root/");
            var path = uri.Scheme == "file" ? uri.Path : uri.Scheme == "content" && root >= 0 ? text.Substring(root + 5) : null;
            if (path == null || !File.Exists(path))
            {
                throw new Java.IO.FileNotFoundException("No content provider: " + uri);
            }

            return File.OpenRead(path);
        }

        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
    }
}
