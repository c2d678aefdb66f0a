/*
 * Builds RelationshipInfo entries from static resource properties found for the prefix
 * "Relationship" and adds them to the object's Relationships keyed by enum value. Entries are
 * ordered by the position of each property's suffix among the Relationship enum names.
 */
using System;
using System.Linq;

using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Helpers
{
	public static class RelationshipExtensions
	{
		#region Constants and Fields

		const string PrefixString = "Relationship";

		#endregion

		public static void LoadRelationships (this IRelationshipObject relationshipObject)
		{
			var relationships = Enum.GetNames (typeof(Relationship)).ToList ();
			var relationshipProperties = AppResourcesUtils.GetPropertyInfos (PrefixString).OrderBy (arg => {
				var name = arg.Name.Substring (PrefixString.Length);
				// A suffix that is not an enum name gets -1 and sorts ahead of all known names.
				return relationships.IndexOf (name);
			});
			foreach (var item in relationshipProperties) {
				var value = item.GetValue (null).ToString ();

				Relationship keyEnum;
				// Only suffixes that parse as a Relationship value produce an entry; the rest are
				// skipped.
				if (Enum.TryParse (item.Name.Substring (PrefixString.Length), out keyEnum)) {
					RelationshipInfo relationshipsInfo = new RelationshipInfo {
						Relationship = keyEnum,
						LocalizedName = value
					};
					relationshipObject.Relationships.Add (relationshipsInfo.Relationship, relationshipsInfo);
				}
			}
		}
	}
}
