using System;
using System.Linq;

using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Helpers
{
	/// <summary>
	/// Builds MaritalStatusInfo entries from static resource properties found for the prefix
	/// "MaritalStatus" and adds them to the object's MaritalStates keyed by enum value. Entries are
	/// ordered by the position of each suffix among the MaritalStatus enum names.
	/// </summary>
	public static class MaritalStatusExtensions
	{
		#region Constants and Fields

		const string PrefixString = "MaritalStatus";

		#endregion

		public static void LoadMaritalStates (this IMaritalStatusObject obj)
		{
			var maritalStates = Enum.GetNames (typeof(MaritalStatus)).ToList ();
			var properties = AppResourcesUtils.GetPropertyInfos (PrefixString).OrderBy (arg => {
				var name = arg.Name.Substring (PrefixString.Length);
				// An unknown suffix gets -1 and sorts first; ties keep their source order.
				return maritalStates.IndexOf (name);
			
			});
			foreach (var item in properties) {
				var value = item.GetValue (null).ToString ();

				MaritalStatus keyEnum;
				// Suffixes that do not parse as MaritalStatus are skipped.
				if (Enum.TryParse (item.Name.Substring (PrefixString.Length), out keyEnum)) {
					var maritalStatusInfo = new MaritalStatusInfo { 
						MaritalStatus = keyEnum,
						LocalizedValue = value
					};
					obj.MaritalStates.Add (maritalStatusInfo.MaritalStatus, maritalStatusInfo);
				}
			}
		}
	}
}
