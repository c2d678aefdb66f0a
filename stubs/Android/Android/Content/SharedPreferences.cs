// Stands in for Android's SharedPreferences implementation: key-value pairs kept in an XML file
// of the app's data folder (shared_prefs/NAME.xml, in Android's form), so they last from one run
// of the device to the next; an editor's changes take effect together on Commit or Apply and are
// written then, and a value read as another type fails as on Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content
{
    internal class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        private readonly string _path;

        internal SharedPreferences(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                foreach (var entry in XDocument.Load(path).Root.Elements())
                {
                    var value = (string)entry.Attribute("value");
                    Values[(string)entry.Attribute("name")] = entry.Name.LocalName == "boolean" ? bool.Parse(value) : entry.Name.LocalName == "int" ? int.Parse(value) : (object)entry.Value;
                }
            }
        }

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

        private void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            new XDocument(new XElement("map", Values.Select(v => v.Value is string text
                ? new XElement("string", new XAttribute("name", v.Key), text)
                : new XElement(v.Value is bool ? "boolean" : "int", new XAttribute("name", v.Key), new XAttribute("value", v.Value.ToString().ToLowerInvariant()))))).Save(_path);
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

            /// <summary>
            /// Android's commit returns false when the file cannot be written, but here a failing
            /// write throws instead, and otherwise the result is always true.
            /// </summary>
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

                    _preferences.Write();
                }

                _changes.Clear();
                return true;
            }

            /// <summary>
            /// This writes the file at once on the calling thread, whereas Android's apply updates
            /// memory at once and writes the file in the background.
            /// </summary>
            public void Apply() => Commit();

            private ISharedPreferencesEditor Put(string key, object value)
            {
                _changes[key] = value;
                return this;
            }
        }
    }
}
