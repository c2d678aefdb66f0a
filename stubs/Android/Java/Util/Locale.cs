// Stands in for java.util.Locale: a language and country, as a .NET culture.
using System.Globalization;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        private Locale(string name)
        {
            Culture = CultureInfo.GetCultureInfo(name);
        }

        public static Locale Us { get; } = new Locale("en-US");

        internal CultureInfo Culture { get; }
    }
}
