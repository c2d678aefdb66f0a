// Stands in for aapt's resource table (and Mono.Android's ResourceIdManager): gives each
// resource (type, name) one id for the whole process, in the 0x7fTTEEEE form, so every
// generated Resource class, the layouts and FindViewById agree. Framework names carry "android:".
using System.Collections.Generic;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        private static readonly Dictionary<int, (string Type, string Name)> _names = new Dictionary<int, (string, string)>();
        private static readonly Dictionary<string, int> _types = new Dictionary<string, int>();
        private static readonly Dictionary<string, int> _counts = new Dictionary<string, int>();

        public static int GetId(string type, string name)
        {
            lock (_ids)
            {
                var key = type + "/" + name;
                if (!_ids.TryGetValue(key, out var id))
                {
                    if (!_types.TryGetValue(type, out var typeIndex))
                    {
                        _types[type] = typeIndex = _types.Count + 1;
                    }

                    _counts.TryGetValue(type, out var entries);
                    _counts[type] = entries + 1;
                    id = 0x7f000000 | (typeIndex << 16) | entries;
                    _ids[key] = id;
                    _names[id] = (type, name);
                }

                return id;
            }
        }

        /// <summary>
        /// The (type, name) given the id, or null for an id that no resource has.
        /// </summary>
        public static (string Type, string Name)? Find(int id)
        {
            lock (_ids)
            {
                return _names.TryGetValue(id, out var entry) ? entry : ((string, string)?)null;
            }
        }
    }
}
