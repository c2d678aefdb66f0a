using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;

namespace Zalvenia.ElreRio.Core
{
    /// <summary>
    /// Makes the core's view models available from the container, where the screens look them up,
    /// and names the ones to clean up when the customer signs out.
    /// </summary>
    public static class ViewModelLocator
    {
        private static readonly MethodInfo _register = typeof(SimpleIoc).GetMethods()
            .Single(m => m.Name == nameof(SimpleIoc.Register) && m.IsGenericMethodDefinition && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 0);

        private static readonly MethodInfo _isRegistered = typeof(SimpleIoc).GetMethods()
            .Single(m => m.Name == nameof(SimpleIoc.IsRegistered) && m.IsGenericMethodDefinition && m.GetParameters().Length == 0);

        private static readonly MethodInfo _containsCreated = typeof(SimpleIoc).GetMethods()
            .Single(m => m.Name == nameof(SimpleIoc.ContainsCreated) && m.IsGenericMethodDefinition && m.GetParameters().Length == 0);

        /// <summary>
        /// Every concrete view model of the core that the container can build (one public
        /// constructor).
        /// </summary>
        private static IEnumerable<Type> ViewModelTypes => typeof(ViewModelLocator).GetTypeInfo().Assembly.GetTypes()
            .Where(t => typeof(ViewModelBase).IsAssignableFrom(t) && !t.GetTypeInfo().IsAbstract && !t.GetTypeInfo().IsGenericTypeDefinition
                && t.GetConstructors().Length == 1);

        /// <summary>
        /// The view models already created, whose Cleanup drops what they hold of the customer.
        /// </summary>
        public static IEnumerable<Type> CleanyViewModelTypes => ViewModelTypes
            .Where(t => IsRegistered(t) && (bool)_containsCreated.MakeGenericMethod(t).Invoke(SimpleIoc.Default, null))
            .ToList();

        private static bool IsRegistered(Type type)
        {
            return (bool)_isRegistered.MakeGenericMethod(type).Invoke(SimpleIoc.Default, null);
        }

        /// <summary>
        /// Registers each view model once; the container creates it on first request and shares it
        /// afterwards.
        /// </summary>
        public static void RegisterViewModels()
        {
            foreach (var type in ViewModelTypes.Where(t => !IsRegistered(t)))
            {
                _register.MakeGenericMethod(type).Invoke(SimpleIoc.Default, null);
            }
        }
    }
}
