using System;

namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// Define all types of Premium
	/// </summary>
	public enum PremiumType
	{
		/// <summary>
		/// Ordinals start at zero; reordering changes the number each premium type maps to.
		/// </summary>
		Single,
		Twice,
		Monthly,
		Quarterly,
		Annually
	}
}
