// Stands in for Android's SharedPreferences implementation: key-value pairs kept in memory; an
// editor's changes take effect together on Commit or Apply, and a value read as another type
// fails as on Android.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    internal class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

        public int GetInt(string key, int defValue) => Get(key, defValue);

        public string GetString(string key, string defValue) => Get(key, defValue);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private T Get<T>(string key, T defValue)
        {
            lock (Values)
            {
                if (!Values.TryGetValue(key, out var value))
                {
                    return defValue;
                }

                return value is T typed ? typed : throw new InvalidCastException(value.GetType().Name + " cannot be cast to " + typeof(T).Name);
            }
        }

        private class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _preferences;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

            public Editor(SharedPreferences preferences)
            {
                _preferences = preferences;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            public ISharedPreferencesEditor Remove(string key) => Put(key, null);

            public bool Commit()
            {
                lock (_preferences.Values)
                {
                    foreach (var change in _changes)
                    {
                        if (change.Value == null)
                        {
                            _preferences.Values.Remove(change.Key);
                        }
                        else
                        {
                            _preferences.Values[change.Key] = change.Value;
                        }
                    }
                }

                _changes.Clear();
                return true;
            }

            public void Apply() => Commit();

            private ISharedPreferencesEditor Put(string key, object value)
            {
                _changes[key] = value;
                return this;
            }
        }
    }
}
