using System;
using System.Text.RegularExpressions;

using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Helpers
{
	public static class CountryExtensions
	{
		#region Constants and Fields

		const string PrefixString = "Country";

		#endregion

		/// <summary>
		/// Adds every Country, in declaration order, keyed by its member name. The name shown is
		/// the resource "Country" plus the member name when there is one, else the member name
		/// with its words spaced ("AmericanSamoa" gives "American Samoa").
		/// </summary>
		public static void LoadCountries (this ICountryObject countryObject)
		{
			foreach (Country country in Enum.GetValues (typeof(Country))) {
				var name = country.ToString ();
				var info = new CountryInfo {
					Country = country,
					CountryName = (PrefixString + name).GetPropertyValue (Regex.Replace (name, "(?<=[a-z])(?=[A-Z])", " "))
				};
				if (!countryObject.Countries.ContainsKey (info.Key)) {
					countryObject.Countries.Add (info.Key, info);
				}
			}
		}
	}
}
