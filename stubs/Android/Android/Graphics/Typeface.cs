// Stands in for android.graphics.Typeface: a font from the app's assets. Nothing is drawn, so it
// keeps only where it came from.
using Android.Content.Res;

namespace Android.Graphics
{
    public class Typeface : Java.Lang.Object
    {
        private Typeface(string path)
        {
            Path = path;
        }

        internal string Path { get; }

        /// <summary>
        /// As Android, fails for a font the assets lack.
        /// </summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            using (var stream = mgr.OpenAsset(path))
            {
                if (stream == null)
                {
                    throw new System.Exception("Font asset not found " + path);
                }
            }

            return new Typeface(path);
        }
    }
}
