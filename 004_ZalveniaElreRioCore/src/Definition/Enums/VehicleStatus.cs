namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// Define all types of Vehicle
	/// </summary>
	public enum VehicleStatus
	{
		/// <summary>
		/// Active is zero, so a default value reads as Active.
		/// </summary>
		Active,
		Inactive
	}
}
