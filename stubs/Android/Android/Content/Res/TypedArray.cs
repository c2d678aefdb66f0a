// Stands in for android.content.res.TypedArray: the values of a styleable's attributes in one
// element's attribute set (Context.ObtainStyledAttributes), references resolved.
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
    public class TypedArray : Java.Lang.Object
    {
        private readonly Resources _resources;
        private readonly XmlAttributeSet _set;
        private readonly int[] _attrs;

        internal TypedArray(Resources resources, IAttributeSet set, int[] attrs)
        {
            _resources = resources;
            _set = set as XmlAttributeSet;
            _attrs = attrs;
        }

        public void Recycle()
        {
        }

        private string Raw(int index)
        {
            if (_set == null || index < 0 || index >= _attrs.Length)
            {
                return null;
            }

            var entry = ResourceIdManager.Find(_attrs[index]);
            return entry == null ? null : _set.Get(entry.Value.Name);
        }
    }
}
