// Stands in for android.content.res.Resources: values and files of the app's Resources folders
// (through ResourceStore), on a device whose display is 720x1280 at 320 dpi.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources App = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public string GetString(int id) => ResourceStore.Unescape(Find(id, "string"));

        /// <summary>
        /// Formats as Java's String.format does for the %s, %d, %f forms, positional (%1$s) or not.
        /// </summary>
        public string GetString(int id, params Java.Lang.Object[] formatArgs) => JavaFormat(GetString(id), formatArgs);

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (name.Contains("/"))
            {
                (defType, name) = ResourceStore.ParseReference(name);
            }

            return ResourceStore.Exists(defType, name) ? ResourceIdManager.GetId(defType, name) : 0;
        }

        public string GetResourceEntryName(int resid) => ResourceStore.Entry(resid).Name;

        public Theme NewTheme() => new Theme(this);

        internal static string JavaFormat(string format, object[] args)
        {
            var next = 0;
            return Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*\d*)(?:\.(\d+))?([sdfxXc%n])", m =>
            {
                var conversion = m.Groups[4].Value;
                if (conversion == "%")
                {
                    return "%";
                }

                if (conversion == "n")
                {
                    return "\n";
                }

                var arg = args[m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++];
                var value = arg is Java.Lang.Object peer && !(arg is Java.Lang.ICharSequence) ? peer.ToString() : arg;
                switch (conversion)
                {
                    case "d":
                        return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(m.Groups[2].Value.Contains(",") ? "N0" : "D", CultureInfo.InvariantCulture);
                    case "f":
                        return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("F" + (m.Groups[3].Success ? m.Groups[3].Value : "6"), CultureInfo.InvariantCulture);
                    case "x":
                    case "X":
                        return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(conversion, CultureInfo.InvariantCulture);
                    default:
                        return value?.ToString() ?? "null";
                }
            });
        }

        internal static System.Xml.Linq.XElement Find(int id, string type)
        {
            var element = ResourceStore.Value(id);
            if (element == null)
            {
                throw new NotFoundException(type + " resource ID #0x" + id.ToString("x"));
            }

            return element;
        }

        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// The app's theme; the stand-in applies no style, so attributes resolve only to values
        /// the app defines under the attribute's own name.
        /// </summary>
        public class Theme : Java.Lang.Object
        {
            private readonly Resources _resources;

            internal Theme(Resources resources)
            {
                _resources = resources;
            }
        }
    }
}
