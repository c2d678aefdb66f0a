// Stand-in for Acr.Settings: Settings.Current keeps its values in a JSON file under the user's
// local application data folder, as the platform preferences would.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Acr.Settings
{
    public class Settings : ISettings
    {
        static readonly Lazy<ISettings> _current = new Lazy<ISettings>(() => new Settings(DefaultPath));

        public static ISettings Current => _current.Value;

        static string DefaultPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "ElreRio", "settings.json");

        readonly object _locker = new object();
        readonly string _path;
        readonly Dictionary<string, JToken> _values;

        public Settings(string path)
        {
            _path = path;
            _values = File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(path)) ?? new Dictionary<string, JToken>()
                : new Dictionary<string, JToken>();
        }

        public T Get<T>(string key, T defaultValue = default(T))
        {
            lock (_locker)
            {
                return _values.TryGetValue(key, out var value) ? value.ToObject<T>() : defaultValue;
            }
        }

        public void Set<T>(string key, T value)
        {
            lock (_locker)
            {
                _values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllText(_path, JsonConvert.SerializeObject(_values));
            }
        }
    }
}
