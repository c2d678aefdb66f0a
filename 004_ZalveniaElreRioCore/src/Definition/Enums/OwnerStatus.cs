namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// Define owner status
	/// </summary>
	public enum OwnerStatus
	{
		/// <summary>
		/// Values are ordinals starting at zero; reordering changes serialized numbers.
		/// </summary>
		Tenant,
		Rent,
		Own
	}
}
