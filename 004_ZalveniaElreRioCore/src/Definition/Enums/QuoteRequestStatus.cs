namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// Define all status of Quote request
	/// </summary>
	public enum QuoteRequestStatus
	{
		/// <summary>
		/// Ordinals start at zero; reordering changes the stored status numbers.
		/// </summary>
		New,
		QuoteCreated,
		Deleted
	}
}
