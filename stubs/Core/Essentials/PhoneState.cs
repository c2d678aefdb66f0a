// Stands in for what the Android system keeps for the app on a phone, which both the Android host
// stand-in and Xamarin.Essentials reach: the permissions its user has granted (a user who taps
// Allow for each permission the app's manifest declares; the host names those at launch) and
// the phone's position, from the environment variable DEVICE_LOCATION ("latitude,longitude"),
// by default a point in Singapore (Raffles Place).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Xamarin.Essentials
{
    internal static class PhoneState
    {
        private static readonly HashSet<string> _granted = new HashSet<string>();

        /// <summary>
        /// The permissions the installed app's manifest declares.
        /// </summary>
        internal static HashSet<string> Declared { get; } = new HashSet<string>();

        internal static bool IsGranted(string permission)
        {
            lock (_granted)
            {
                return _granted.Contains(permission);
            }
        }

        /// <summary>
        /// The user is asked and allows, when the manifest declares the permission; true when it
        /// is then granted.
        /// </summary>
        internal static bool Request(string permission)
        {
            lock (_granted)
            {
                if (Declared.Contains(permission))
                {
                    _granted.Add(permission);
                }

                return _granted.Contains(permission);
            }
        }

        /// <summary>
        /// The app as installed, with the permissions its manifest declares; a new install holds
        /// none granted yet.
        /// </summary>
        internal static void Install(IEnumerable<string> declared, bool fresh)
        {
            lock (_granted)
            {
                if (fresh)
                {
                    _granted.Clear();
                }

                Declared.Clear();
                Declared.UnionWith(declared);
            }
        }

        internal static Location Position
        {
            get
            {
                var parts = (Environment.GetEnvironmentVariable("DEVICE_LOCATION") ?? "1.2839,103.8515").Split(',');
                return new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
            }
        }
    }
}
