using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.Helpers
{
	/// <summary>
	/// Reads AppResources strings by name, for values whose resource name is built at run time
	/// (a prefix plus an enum or server value).
	/// </summary>
	public static class AppResourcesUtils
	{
		/// <summary>
		/// The strings named prefix plus something, in declaration order; the string named exactly
		/// prefix is not one of them.
		/// </summary>
		public static IEnumerable<PropertyInfo> GetPropertyInfos (string prefix)
		{
			return typeof(AppResources).GetProperties (BindingFlags.Public | BindingFlags.Static)
				.Where (p => p.Name.Length > prefix.Length && p.Name.StartsWith (prefix))
				.ToList ();
		}

		/// <summary>
		/// The string named key, or defaultValue when there is none.
		/// </summary>
		public static string GetPropertyValue (this string key, string defaultValue = null)
		{
			if (string.IsNullOrEmpty (key)) {
				return defaultValue;
			}
			var property = typeof(AppResources).GetProperty (key, BindingFlags.Public | BindingFlags.Static);
			return property?.GetValue (null) as string ?? defaultValue;
		}
	}
}
