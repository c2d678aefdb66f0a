namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// Define all status of Quotation
	/// </summary>
	public enum QuoteStatus
	{
		/// <summary>
		/// Ordinals start at zero; Deleted is four and moves if members are inserted before it.
		/// </summary>
		Draft,
		Pending,
		Accepted,
		Declined,
		Deleted
	}
}
