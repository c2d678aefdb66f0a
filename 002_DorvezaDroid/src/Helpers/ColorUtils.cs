/*
 * Converts RGB color codes, given as an int or a "#RRGGBB" string, into Android colors with an
 * optional alpha, and derives lighter or darker shades by shifting HSV brightness. Both FromHex
 * overloads replace an out-of-range alpha with 255 rather than rejecting it, and the string
 * overload falls back to white on malformed input.
 */
using System;
using System.Globalization;

using Android.Graphics;
using Android.Support.V4.View;

namespace Dorveza.Droid.Helpers
{
    public static class ColorUtils
    {
        /// <summary>
        /// Gets the Android.Graphics.Color from hexadecimal color code integer value.
        /// </summary>
        /// <returns>Android.Graphics.Color</returns>
        /// <param name="colorHex">Color code int</param>
        /// <param name="alpha">Optional Alpha value</param>
        public static Android.Graphics.Color FromHex(int colorHex, int alpha = 255)
        {
            // Masks out one byte per channel, e.g. 0x3366CC & 0xFF0000 = 0x330000, shifted right
            // 16 bits gives 0x33 (51). Bits above the low 24 are dropped, so an alpha byte packed
            // into the int is ignored.
            int red = (colorHex & 0xFF0000) >> 0x10;
            int green = (colorHex & 0x00FF00) >> 0x8;
            int blue = (colorHex & 0x0000FF);

            // An alpha such as 300 or -1 becomes fully opaque 255 instead of throwing.
            alpha = (alpha >= 0 && alpha <= 255) ? alpha : 255;

            return Android.Graphics.Color.Argb(alpha, red, green, blue);
        }

        /// <summary>
        /// Gets the Android.Graphics.Color from hexadecimal color string value.
        /// </summary>
        /// <returns>The <see cref="Android.Graphics.Color"/> from hexadecimal.</returns>
        /// <param name="colorHexString">Color string hexadecimal code</param>
        /// <param name="alpha">Optional alpha value</param>
        public static Android.Graphics.Color FromHex(string colorHexString, int alpha = 255)
        {
            // Only the exact seven-character "#RRGGBB" form passes; "#RGB" or "#AARRGGBB" go
            // straight to the white fallback.
            if (!string.IsNullOrEmpty(colorHexString) &&
                colorHexString.StartsWith("#", StringComparison.CurrentCulture) &&
                colorHexString.Length == 7)
            {
                string red = colorHexString.Substring(1, 2);
                string green = colorHexString.Substring(3, 2);
                string blue = colorHexString.Substring(5, 2);

                int redHex;
                int greenHex;
                int blueHex;

                // Each pair is parsed on its own, e.g. "#3366CC" gives 0x33, 0x66, 0xCC = 51, 102,
                // 204; a pair like "ZZ" fails and falls through to the fallback.
                if (int.TryParse(red, System.Globalization.NumberStyles.HexNumber,
                    CultureInfo.InvariantCulture, out redHex) &&
                    int.TryParse(green, System.Globalization.NumberStyles.HexNumber,
                                 CultureInfo.InvariantCulture, out greenHex) &&
                    int.TryParse(blue, System.Globalization.NumberStyles.HexNumber,
                                 CultureInfo.InvariantCulture, out blueHex))
                {
                    alpha = (alpha >= 0 && alpha <= 255) ? alpha : 255;
                    return Android.Graphics.Color.Argb(alpha, redHex, greenHex, blueHex);
                }
            }

            Console.WriteLine("[ColorUtil] Invalid color hex string, unable to convert '{0}' to "
                              + "Android.Graphics.Color", colorHexString);

            // Reached for null, empty, wrong-length or unparsable input, after the value is logged
            // to the console.
            return Android.Graphics.Color.White;
        }

        /// <summary>
        /// Adds brightnessDifferent to the HSV value component, which runs from 0 to 1, so a
        /// positive amount lightens and a negative one darkens; e.g. a color with V = 0.5 and a
        /// difference of 0.2 ends at V = 0.7.
        /// </summary>
        public static Android.Graphics.Color ColorPalette(int colorHex, float brightnessDifferent)
        {
            int red = (colorHex & 0xFF0000) >> 0x10;
            int green = (colorHex & 0x00FF00) >> 0x8;
            int blue = (colorHex & 0x0000FF);
            // Rgb builds a fully opaque color, so the result carries no alpha from the input.
            Android.Graphics.Color color = Android.Graphics.Color.Rgb(red, green, blue);
            float[] hsv = new float[3];
            Android.Graphics.Color.ColorToHSV(color, hsv);
            hsv[2] = hsv[2] + brightnessDifferent;
            return Android.Graphics.Color.HSVToColor(hsv);
        }
    }
}
