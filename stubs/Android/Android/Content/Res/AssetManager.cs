// Stands in for android.content.res.AssetManager: the files of the Droid parts' Assets folders,
// which their build embeds as "assets/<path>".
using System;
using System.IO;
using System.Linq;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal AssetManager()
        {
        }

        public Stream Open(string fileName) => OpenAsset(fileName) ?? throw new Java.IO.FileNotFoundException(fileName);

        internal Stream OpenAsset(string fileName)
        {
            var name = "assets/" + fileName.TrimStart('/');
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Reverse())
            {
                var stream = assembly.GetManifestResourceStream(name);
                if (stream != null)
                {
                    return stream;
                }
            }

            return null;
        }
    }
}
