// Stand-in for the app's mobile API (the backend that ServiceManager talks to): its in-memory store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ElreRio.Server
{
    /// <summary>
    /// All that the server knows, in memory: named sets of JSON records (first filled from the
    /// seed file beside it), uploaded files, issued tokens and external sign-in codes. Callers
    /// hold the store's lock while they read or change it.
    /// </summary>
    public class Store
    {
        #region Fields

        private readonly Dictionary<string, List<JObject>> _sets = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Properties

        /// <summary>
        /// Uploaded files by id: the bytes and their content type.
        /// </summary>
        public Dictionary<string, (byte[] Data, string ContentType)> Files { get; } = new Dictionary<string, (byte[], string)>();

        /// <summary>
        /// Access tokens and refresh tokens, each to the user id it was issued for.
        /// </summary>
        public Dictionary<string, string> Tokens { get; } = new Dictionary<string, string>();

        public Dictionary<string, string> RefreshTokens { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Codes issued by the SingPass and Facebook stand-ins, each to the user id it signs in.
        /// </summary>
        public Dictionary<string, string> Codes { get; } = new Dictionary<string, string>();

        #endregion

        /// <summary>
        /// A store filled from seed.json: each property of its top object is a set.
        /// </summary>
        public static Store FromSeed()
        {
            var store = new Store();
            using (var stream = typeof(Store).Assembly.GetManifestResourceStream("seed.json"))
            using (var reader = new StreamReader(stream))
            {
                foreach (var set in JObject.Parse(reader.ReadToEnd()).Properties())
                {
                    store.Set(set.Name).AddRange(set.Value.Children<JObject>());
                }
            }
            return store;
        }

        /// <summary>
        /// The records of a set; an unknown set starts empty.
        /// </summary>
        public List<JObject> Set(string name)
        {
            if (!_sets.TryGetValue(name, out var set))
            {
                _sets[name] = set = new List<JObject>();
            }
            return set;
        }

        /// <summary>
        /// The first record of a set whose key holds the value (case-insensitive), or null.
        /// </summary>
        public JObject Find(string set, string key, string value)
        {
            return value == null ? null : Set(set).FirstOrDefault(x => string.Equals(Text(x, key), value, StringComparison.OrdinalIgnoreCase));
        }

        public static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// A record's value under a key, whatever its case, as text.
        /// </summary>
        public static string Text(JObject record, string key)
        {
            var value = record?.GetValue(key, StringComparison.OrdinalIgnoreCase);
            return value == null || value.Type == JTokenType.Null ? null : value.Type == JTokenType.Date ? value.ToObject<DateTime>().ToString("o") : value.ToString();
        }
    }
}
