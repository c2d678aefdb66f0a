namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// Define all types of Relationship
	/// </summary>
	public enum Relationship
	{
		/// <summary>
		/// Ordinals start at zero; Spouse is also the default value.
		/// </summary>
		Spouse,
		Kids,
		Parents,
		Siblings,
		Others
	}
}
