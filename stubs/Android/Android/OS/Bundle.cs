// Stands in for android.os.Bundle: named values, such as an intent's extras. The stand-in device
// never saves or restores an activity's state, so no saved state is ever passed.
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values;

        public Bundle()
        {
            _values = new Dictionary<string, object>();
        }

        internal Bundle(IDictionary<string, object> values)
        {
            _values = new Dictionary<string, object>(values);
        }

        public ICollection<string> KeySet() => _values.Keys;

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        public void PutInt(string key, int value) => _values[key] = value;

        public int GetInt(string key) => _values.TryGetValue(key, out var value) && value is int number ? number : 0;
    }
}
