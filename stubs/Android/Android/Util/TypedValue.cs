// Stands in for android.util.TypedValue: unit conversion, and dimension text ("16dp") to pixels.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Android.Util
{
    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip:
                    return value * metrics.Density;
                case ComplexUnitType.Sp:
                    return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt:
                    return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In:
                    return value * metrics.Xdpi;
                case ComplexUnitType.Mm:
                    return value * metrics.Xdpi / 25.4f;
                default:
                    return value;
            }
        }

        /// <summary>
        /// "16dp", "14sp", "2px", ... in pixels; match_parent and wrap_content give -1 and -2.
        /// </summary>
        internal static float ParseDimension(string text, DisplayMetrics metrics)
        {
            if (text == "match_parent" || text == "fill_parent")
            {
                return -1;
            }

            if (text == "wrap_content")
            {
                return -2;
            }

            var match = Regex.Match(text ?? string.Empty, @"^\s*(-?[0-9.]+)\s*(dp|dip|sp|px|pt|in|mm)?\s*$");
            if (!match.Success)
            {
                throw new FormatException("Not a dimension: " + text);
            }

            var value = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            var units = new[] { "px", "dp", "sp", "pt", "in", "mm" };
            var unit = match.Groups[2].Value == "dip" ? "dp" : match.Groups[2].Value;
            return ApplyDimension((ComplexUnitType)Math.Max(0, Array.IndexOf(units, unit)), value, metrics);
        }
    }
}
