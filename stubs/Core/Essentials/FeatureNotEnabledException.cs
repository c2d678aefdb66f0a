// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): a feature that is switched off.
using System;

namespace Xamarin.Essentials
{
    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException()
        {
        }

        public FeatureNotEnabledException(string message) : base(message)
        {
        }
    }
}
