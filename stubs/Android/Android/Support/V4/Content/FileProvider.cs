// Stands in for the support library's FileProvider: a content:// URI for a file, which the
// stand-in's ContentResolver opens again as that file.
using Android.Content;

namespace Android.Support.V4.Content
{
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) => Android.Net.Uri.Parse("content://" + authority + "/root" + System.IO.Path.GetFullPath(file.Path));
    }
}
