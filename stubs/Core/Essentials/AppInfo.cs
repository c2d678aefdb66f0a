// Stands in for Xamarin.Essentials (its netstandard build throws on every platform call, so it is
// not referenced): facts about the installed app.
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        /// <summary>
        /// The product name of the program that is running, or its assembly name.
        /// </summary>
        public static string Name
        {
            get
            {
                var assembly = Assembly.GetEntryAssembly();
                if (assembly == null)
                {
                    return string.Empty;
                }
                return assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? assembly.GetName().Name;
            }
        }
    }
}
