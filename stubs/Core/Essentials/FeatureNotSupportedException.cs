// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a feature the device lacks.
using System;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException()
        {
        }

        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }
}
