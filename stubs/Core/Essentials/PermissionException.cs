// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a permission that was not granted.
using System;

namespace Xamarin.Essentials
{
    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }
}
