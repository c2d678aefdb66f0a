// Stands in for aapt's resource table (and Mono.Android's ResourceIdManager): gives each
// resource (type, name) one id for the whole process, in the 0x7fTTEEEE form, so every
// generated Resource class, the layouts and FindViewById agree. Framework names carry "android:".
// An entry pinned by a <public> element of the Droid parts' values keeps its id (code may use the
// number itself), and no other entry is given a pinned id.
using System.Collections.Generic;
using Android.Content.Res;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        private static readonly Dictionary<int, (string Type, string Name)> _names = new Dictionary<int, (string, string)>();
        private static readonly Dictionary<string, int> _types = new Dictionary<string, int>();
        private static readonly Dictionary<string, int> _counts = new Dictionary<string, int>();
        private static bool _pinsRead;

        public static int GetId(string type, string name)
        {
            if (!_pinsRead)
            {
                _pinsRead = true;
                ResourceStore.ReadPins();
            }

            lock (_ids)
            {
                var key = type + "/" + name;
                if (!_ids.TryGetValue(key, out var id))
                {
                    if (!_types.TryGetValue(type, out var typeIndex))
                    {
                        typeIndex = 1;
                        while (_types.ContainsValue(typeIndex))
                        {
                            typeIndex++;
                        }

                        _types[type] = typeIndex;
                    }

                    _counts.TryGetValue(type, out var entries);
                    do
                    {
                        id = 0x7f000000 | (typeIndex << 16) | entries++;
                    }
                    while (_names.ContainsKey(id));

                    _counts[type] = entries;
                    _ids[key] = id;
                    _names[id] = (type, name);
                }

                return id;
            }
        }

        /// <summary>
        /// Gives (type, name) the id that a &lt;public&gt; element pins; its type takes the type
        /// index of the id when it has none yet.
        /// </summary>
        internal static void Pin(string type, string name, int id)
        {
            lock (_ids)
            {
                var typeIndex = (id >> 16) & 0xff;
                if (!_types.ContainsKey(type) && !_types.ContainsValue(typeIndex))
                {
                    _types[type] = typeIndex;
                }

                _ids[type + "/" + name] = id;
                _names[id] = (type, name);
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
