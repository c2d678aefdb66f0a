// Stands in for App Center's Microsoft.AppCenter.Analytics (not served here): events are kept in
// memory instead of being sent.
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        private static readonly List<(string Name, IDictionary<string, string> Properties)> _events = new List<(string, IDictionary<string, string>)>();

        /// <summary>
        /// The events tracked so far, oldest first.
        /// </summary>
        internal static IReadOnlyList<(string Name, IDictionary<string, string> Properties)> Events => _events;

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (_events)
            {
                _events.Add((name, properties));
            }
        }
    }
}
