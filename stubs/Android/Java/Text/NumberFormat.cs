// Stands in for java.text.NumberFormat: numbers written with the locale's grouping.
using Java.Util;

namespace Java.Text
{
    public class NumberFormat : Java.Lang.Object
    {
        private readonly Locale _locale;

        private NumberFormat(Locale locale)
        {
            _locale = locale;
        }

        public static NumberFormat GetNumberInstance(Locale inLocale) => new NumberFormat(inLocale);

        /// <summary>
        /// Grouped, with up to three decimals, as Java's number instance writes.
        /// </summary>
        public string Format(double number) => number.ToString("#,##0.###", _locale.Culture);
    }
}
