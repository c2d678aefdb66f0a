using System.IO;
using Android.App;
using Dorveza.Core.Interfaces.Helpers;

namespace Dorveza.Droid.Managers
{
    /// <summary>
    /// Keeps files in the app's cache folder, so that other apps can be handed them to open.
    /// </summary>
    public class FileManager : IFileManager
    {
        /// <summary>
        /// Writes the data under the file name, replacing an earlier file of that name, and gives
        /// its full path.
        /// </summary>
        public string SaveToFile(string fileName, byte[] data)
        {
            var path = Path.Combine(Application.Context.CacheDir.AbsolutePath, fileName);
            File.WriteAllBytes(path, data);
            return path;
        }
    }
}
