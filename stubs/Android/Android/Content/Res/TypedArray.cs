// Stands in for android.content.res.TypedArray: the values of a styleable's attributes in one
// element's attribute set (Context.ObtainStyledAttributes, then the app's theme), of a theme's
// attributes, or the items of an array resource; references resolved.
using System.Globalization;
using System.Linq;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    public class TypedArray : Java.Lang.Object
    {
        private readonly Resources _resources;
        private readonly string[] _values;

        internal TypedArray(Resources resources, IAttributeSet set, int[] attrs)
            : this(resources, attrs.Select(a => ResourceIdManager.Find(a)?.Name).Select(name => name == null ? null : (set as XmlAttributeSet)?.Get(name) ?? ResourceStore.ThemeValue(name)).ToArray())
        {
        }

        internal TypedArray(Resources resources, string[] values)
        {
            _resources = resources;
            _values = values;
        }

        public int Length() => _values.Length;

        public bool HasValue(int index) => Raw(index) != null;

        public string GetString(int index) => ResourceStore.Resolve(Raw(index));

        public bool GetBoolean(int index, bool defValue) => GetString(index) is string text ? text == "true" : defValue;

        public int GetInt(int index, int defValue) => int.TryParse(GetString(index), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defValue;

        /// <summary>
        /// The colour, or defValue when the entry is missing or not a colour.
        /// </summary>
        public Graphics.Color GetColor(int index, int defValue)
        {
            var text = GetString(index);
            return text != null && text.StartsWith("#") ? Graphics.Color.ParseColor(text) : new Graphics.Color(defValue);
        }

        public float GetDimension(int index, float defValue) => GetString(index) is string text ? TypedValue.ParseDimension(text, _resources.DisplayMetrics) : defValue;

        public int GetDimensionPixelSize(int index, int defValue) => (int)(GetDimension(index, defValue) + 0.5f);

        /// <summary>
        /// The id of the resource that the entry references, else defValue.
        /// </summary>
        public int GetResourceId(int index, int defValue) => Raw(index) is string text && text.StartsWith("@") && !text.StartsWith("@null") ? ResourceStore.ReferenceId(text) : defValue;

        public void Recycle()
        {
        }

        private string Raw(int index) => index >= 0 && index < _values.Length ? _values[index] : null;
    }
}
