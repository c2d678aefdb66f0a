// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a platform name.
using System;

namespace Xamarin.Essentials
{
    /// <summary>
    /// This stub defines only Android and iOS, while Xamarin.Essentials also names further
    /// platforms, such as UWP.
    /// </summary>
    public struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other)
        {
            return string.Equals(_name, other._name, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return obj is DevicePlatform other && Equals(other);
        }

        public override int GetHashCode()
        {
            return _name?.GetHashCode() ?? 0;
        }

        public static bool operator ==(DevicePlatform left, DevicePlatform right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DevicePlatform left, DevicePlatform right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return _name ?? string.Empty;
        }
    }
}
