/*
 * Fills an object's CitizenTypes collection from static resource properties found for the prefix
 * "CitizenType". Each entry is keyed by the property name with the prefix cut off, and its value
 * is the property's value as a string.
 */
using System;
using System.Linq;

using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Helpers
{
	public static class CitizenTypeExtensions
	{
		#region Constants and Fields

		private const string Prefix = "CitizenType";

		#endregion

		#region Public Methods and Operators

		public static void LoadCitizenTypes(this ICitizenTypeObject citizenTypeObject)
		{
			var items = AppResourcesUtils.GetPropertyInfos(Prefix);
			for (var i = 0; i < items.Count(); i++)
			{
				var item = items.ElementAt(i);
				var value = item.GetValue(null).ToString();
				// For example, a property named "CitizenTypeLocal" adds the key "Local"; a name
				// shorter than the prefix would make Substring throw.
				var keyBatchName = item.Name.Substring(Prefix.Length);
				citizenTypeObject.CitizenTypes.Add(keyBatchName, value);
			}
		}

		#endregion
	}
}
