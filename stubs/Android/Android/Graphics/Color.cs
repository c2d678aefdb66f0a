// Stands in for Mono.Android's Android.Graphics.Color: an ARGB colour with Android's HSV helpers.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        private uint _argb;

        public Color(int argb)
        {
            _argb = (uint)argb;
        }

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            _argb = (uint)((a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff));
        }

        public static Color Red => new Color(unchecked((int)0xFFFF0000));

        public static Color Gray => new Color(unchecked((int)0xFF888888));

        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static Color Transparent => new Color(0);

        public byte A
        {
            get => (byte)(_argb >> 24);
            set => _argb = (_argb & 0x00FFFFFF) | ((uint)value << 24);
        }

        public byte R
        {
            get => (byte)(_argb >> 16);
            set => _argb = (_argb & 0xFF00FFFF) | ((uint)value << 16);
        }

        public byte G
        {
            get => (byte)(_argb >> 8);
            set => _argb = (_argb & 0xFFFF00FF) | ((uint)value << 8);
        }

        public byte B
        {
            get => (byte)_argb;
            set => _argb = (_argb & 0xFFFFFF00) | value;
        }

        public static Color Argb(int alpha, int red, int green, int blue) => new Color((alpha & 0xff) << 24 | (red & 0xff) << 16 | (green & 0xff) << 8 | (blue & 0xff));

        public static Color Rgb(int red, int green, int blue) => Argb(255, red, green, blue);

        public int ToArgb() => unchecked((int)_argb);

        public static implicit operator int(Color color) => color.ToArgb();

        /// <summary>
        /// "#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB".
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString?.TrimStart('#') ?? string.Empty;
            // Android's parseColor also takes colour names such as "red" or "gray". Here any
            // string without '#' throws.
            if (colorString == null || !colorString.StartsWith("#") || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                throw new ArgumentException("Unknown color: " + colorString);
            }

            // The #RGB and #ARGB forms are accepted here and each digit is doubled, for example
            // #F80 gives alpha FF, then FF, 88, 00, which is #FFFF8800. Android accepts only
            // #RRGGBB and #AARRGGBB.
            switch (hex.Length)
            {
                case 3:
                case 4:
                    var argb = 0u;
                    for (var i = 0; i < 4; i++)
                    {
                        var digit = i < 4 - hex.Length ? 0xfu : (value >> (4 * (3 - i))) & 0xf;
                        argb = argb << 8 | digit * 0x11;
                    }

                    return new Color(unchecked((int)argb));
                case 6:
                    return new Color(unchecked((int)(0xFF000000 | value)));
                case 8:
                    return new Color(unchecked((int)value));
                default:
                    throw new ArgumentException("Unknown color: " + colorString);
            }
        }

        /// <summary>
        /// hsv[0] hue in [0, 360), hsv[1] saturation and hsv[2] value in [0, 1].
        /// </summary>
        public static void ColorToHSV(Color color, float[] hsv)
        {
            float r = color.R / 255f, g = color.G / 255f, b = color.B / 255f;
            var max = Math.Max(r, Math.Max(g, b));
            var min = Math.Min(r, Math.Min(g, b));
            var delta = max - min;
            var hue = delta == 0 ? 0 : max == r ? 60 * (((g - b) / delta) % 6) : max == g ? 60 * ((b - r) / delta + 2) : 60 * ((r - g) / delta + 4);
            hsv[0] = hue < 0 ? hue + 360 : hue;
            hsv[1] = max == 0 ? 0 : delta / max;
            hsv[2] = max;
        }

        /// <summary>
        /// An opaque colour from hsv; out-of-range components are clamped.
        /// </summary>
        public static Color HSVToColor(float[] hsv)
        {
            var h = ((hsv[0] % 360) + 360) % 360;
            var s = Math.Clamp(hsv[1], 0, 1);
            var v = Math.Clamp(hsv[2], 0, 1);
            var c = v * s;
            var x = c * (1 - Math.Abs((h / 60) % 2 - 1));
            var m = v - c;
            var (r, g, b) = h < 60 ? (c, x, 0f) : h < 120 ? (x, c, 0f) : h < 180 ? (0f, c, x) : h < 240 ? (0f, x, c) : h < 300 ? (x, 0f, c) : (c, 0f, x);
            return Rgb((int)Math.Round((r + m) * 255), (int)Math.Round((g + m) * 255), (int)Math.Round((b + m) * 255));
        }

        public override string ToString() => "#" + _argb.ToString("X8");
    }
}
