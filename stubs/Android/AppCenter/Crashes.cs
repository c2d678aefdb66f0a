// Stands in for App Center's Microsoft.AppCenter.Crashes (not served here): handled errors are
// kept in memory instead of being sent.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        private static readonly List<(Exception Error, IDictionary<string, string> Properties)> _errors = new List<(Exception, IDictionary<string, string>)>();

        /// <summary>
        /// The errors tracked so far, oldest first.
        /// </summary>
        internal static IReadOnlyList<(Exception Error, IDictionary<string, string> Properties)> Errors => _errors;

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            lock (_errors)
            {
                _errors.Add((exception, properties));
            }
        }
    }
}
