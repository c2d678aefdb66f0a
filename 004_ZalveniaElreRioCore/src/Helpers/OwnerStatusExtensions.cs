/*
 * Fills the owner object's OwnerStates with each OwnerStatus that has an AppResources string named
 * "OwnerStatus" plus its member name, keyed by the enum value, with that string as its localized
 * text.
 */
using System;
using System.Linq;

using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Helpers
{
	/// <summary>
	/// Same loading pattern as FinancingExtensions, applied to OwnerStatus.
	/// </summary>
	public static class OwnerStatusExtensions
	{
		#region Constants and Fields

		const string PrefixString = "OwnerStatus";

		#endregion

		public static void LoadStates (this IOwnerObject ownerObject)
		{
			var states = Enum.GetNames (typeof(OwnerStatus)).ToList ();
			// Resources follow the enum's declaration order; a suffix that is no member name gets
			// index -1 and sorts first.
			var properties = AppResourcesUtils.GetPropertyInfos (PrefixString).OrderBy (arg => states.IndexOf (arg.Name.Substring (PrefixString.Length)));
			foreach (var item in properties) {
				OwnerStatus keyEnum;
				if (Enum.TryParse (item.Name.Substring (PrefixString.Length), out keyEnum)) {
					ownerObject.OwnerStates.Add (keyEnum, new OwnerStatusInfo {
						Status = keyEnum,
						LocalizedStatus = item.GetValue (null).ToString ()
					});
				}
			}
		}
	}
}
