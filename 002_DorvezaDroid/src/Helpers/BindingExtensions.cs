using System.Collections.Generic;
using GalaSoft.MvvmLight.Helpers;

namespace Dorveza.Droid.Helpers
{
    public static class BindingExtensions
    {
        /// <summary>
        /// Register a <see cref="Binding"/> with a collection of bindings.
        /// The binding will be unregistered when the collection is destroyed/released.
        /// </summary>
        /// <param name="binding">The binding to register.</param>
        /// <param name="bindings">The collection where the binding will be stored.</param>
        public static void AttachTo(this Binding binding, List<Binding> bindings)
        {
            // A null list drops the binding silently, and the same binding added twice is stored
            // twice.
            bindings?.Add(binding);
        }
    }
}
