/*
 * A lazily created shared instance names the bundled font asset paths and hands font loading to
 * FontCache. Callers pass one of these constants with a context to get a Typeface.
 */
using Android.Content;
using Android.Graphics;
using Dorveza.Droid.Helpers;

namespace Zalvenia.ElreRio.Droid.Helper
{
    public class TypefaceManager
    {
        private static TypefaceManager _typefaceManager;
        /// <summary>
        /// The instance is created on first access, and the protected constructor leaves this
        /// property as the only way to get one outside subclasses.
        /// </summary>
        public static TypefaceManager Instance => _typefaceManager ?? (_typefaceManager = new TypefaceManager());

        public const string AllerLight = "Fonts/Aller_Lt.ttf";

        public const string AllerRegular = "Fonts/Aller_Rg.ttf";

        public const string OpenSansLight = "Fonts/OpenSans-Light.ttf";

        public const string OpenSansRegular = "Fonts/OpenSans-Regular.ttf";

        public const string OpenSansSemibold = "Fonts/OpenSans-Semibold.ttf";

        public const string OpenSansExtrabold = "Fonts/OpenSans-ExtraBold.ttf";

        public const string RobotoRegular = "Fonts/Roboto-Regular.ttf";

        public const string LatoRegular = "Fonts/Lato-Regular.ttf";

        public const string LatoBold = "Fonts/Lato-Bold.ttf";

        protected TypefaceManager()
        {

        }

        public Typeface GetFont(Context context, string fontPath)
        {
            return FontCache.GetFont(fontPath, context);
        }
    }
}
