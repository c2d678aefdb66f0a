// Stands in for android.content.ContentResolver and the stand-in device's content providers:
// file:// and FileProvider URIs open as their files; the media provider lists the pictures of the
// device's Pictures folder (content://media/external/images/media/N, the Nth by name, with its
// path as "_data"); the contacts provider holds the device's few contacts (display_name, and the
// phone number as data1). A query of any other authority finds no provider and gives null, as
// Android does.
using System.IO;
using System.Linq;
using Android.Database;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        private const string Media = "content://media/external/images/media";
        private const string Contacts = "content://com.android.contacts/data";

        /// <summary>
        /// The device's contacts: id, name, phone number.
        /// </summary>
        private static readonly object[][] _contacts =
        {
            new object[] { 1, "Grace Tan", "+65 9123 4567" },
            new object[] { 2, "Marcus Lee", "+65 9876 5432" },
            new object[] { 3, "Priya Nair", "+65 8234 1100" },
        };

        internal ContentResolver()
        {
        }

        /// <summary>
        /// The pictures of the device's Pictures folder, by name; picture N is at N - 1.
        /// </summary>
        internal static string[] Pictures
        {
            get
            {
                var folder = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath;
                return Directory.Exists(folder) ? Directory.GetFiles(folder).Where(f => f.EndsWith(".png") || f.EndsWith(".jpg") || f.EndsWith(".jpeg")).OrderBy(f => f).ToArray() : new string[0];
            }
        }

        internal static Android.Net.Uri PictureUri(int number) => Android.Net.Uri.Parse(Media + "/" + number);

        internal static Android.Net.Uri ContactUri(int id) => Android.Net.Uri.Parse(Contacts + "/" + id);

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            var path = FilePath(uri);
            if (path == null || !File.Exists(path))
            {
                throw new Java.IO.FileNotFoundException("No content provider: " + uri);
            }

            return File.OpenRead(path);
        }

        public Stream OpenOutputStream(Android.Net.Uri uri)
        {
            var path = FilePath(uri) ?? throw new Java.IO.FileNotFoundException("No content provider: " + uri);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return File.Create(path);
        }

        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var text = uri.ToString();
            string[] columns;
            object[][] rows;
            if (text.StartsWith(Media))
            {
                columns = new[] { "_id", "_data" };
                rows = Pictures.Select((path, i) => new object[] { i + 1, path }).ToArray();
            }
            else if (text.StartsWith(Contacts))
            {
                columns = new[] { "_id", "display_name", "data1" };
                rows = _contacts;
            }
            else
            {
                return null;
            }

            var id = text.Substring(text.LastIndexOf('/') + 1);
            var indexes = (projection ?? columns).Select(c => columns.Contains(c) ? System.Array.IndexOf(columns, c) : throw new Java.Lang.IllegalArgumentException("Invalid column " + c)).ToArray();
            var cursor = new MatrixCursor(projection ?? columns);
            foreach (var row in rows.Where(r => !id.All(char.IsDigit) || r[0].ToString() == id))
            {
                cursor.AddRow(indexes.Select(i => row[i]).ToArray());
            }

            return cursor;
        }

        /// <summary>
        /// The file a file:// or FileProvider URI names.
        /// </summary>
        private static string FilePath(Android.Net.Uri uri)
        {
            var text = uri.ToString();
            var root = text.IndexOf("/root/");
            return uri.Scheme == "file" ? uri.Path : uri.Scheme == "content" && root >= 0 ? text.Substring(root + 5) : null;
        }
    }
}
