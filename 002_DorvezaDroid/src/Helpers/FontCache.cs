/*
 * Loads typefaces from app assets by file name and caches them in a static dictionary, so each
 * font asset is created once per process and shared afterwards.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;

namespace Dorveza.Droid.Helpers
{
    public class FontCache
    {
        static IDictionary<string, Typeface> fontCache = new Dictionary<string, Typeface>();

        public static Typeface GetFont(string name, Context context)
        {
            lock (fontCache)
            {
                if (!fontCache.ContainsKey(name))
                {
                    Typeface temp = Typeface.CreateFromAsset(context.Assets, name);
                    fontCache.Add(name, temp);
                }
            }

            return fontCache[name];
        }
    }
}
