namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// Define all status of Renewal
	/// </summary>
	public enum RenewalStatus
	{
		/// <summary>
		/// Declaration order sets the numbers and is not a lifecycle order; AcceptedAndCreated is
		/// six.
		/// </summary>
		Pending,
		ExpiringSoon,
		Deleted,
		Accepted,
		Declined,
		Expired,
        AcceptedAndCreated
	}
}
