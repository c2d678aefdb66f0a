/*
 * Builds FinancingInfo entries from static resource properties found for the prefix "Financing"
 * and adds them to the object's Financings keyed by enum value. Properties are first ordered by
 * where their suffix sits in the Financing enum's names.
 */
using System;
using System.Linq;

using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Helpers
{
	public static class FinancingExtensions
	{
		#region Constants and Fields

		const string PrefixString = "Financing";

		#endregion

		public static void LoadFinancings (this IFinancingObject financingObject)
		{
			var financings = Enum.GetNames (typeof(Financing)).ToList ();
			var properties = AppResourcesUtils.GetPropertyInfos (PrefixString).OrderBy (arg => {
				var name = arg.Name.Substring (PrefixString.Length);
				// Suffixes that are not enum names get -1 and sort first. OrderBy is stable, so
				// ties keep their source order.
				return financings.IndexOf (name);
			
			});
			foreach (var item in properties) {
				var value = item.GetValue (null).ToString ();

				Financing keyEnum;
				// Properties whose suffix does not parse as a Financing value are skipped and add
				// nothing.
				if (Enum.TryParse (item.Name.Substring (PrefixString.Length), out keyEnum)) {
					FinancingInfo financingInfo = new FinancingInfo {
						EnumValue = keyEnum,
						LocalizedFinancing = value
					};
					financingObject.Financings.Add (financingInfo.EnumValue, financingInfo);
				}
			}
		}
	}
}
