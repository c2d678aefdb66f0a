namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Defines a benefit item.
	/// </summary>
	public interface IBenefitObject
	{
		/// <summary>
		/// IsMain and IsEmpty are read-only, so implementers derive them rather than callers
		/// setting them.
		/// </summary>
		string Title { get; set; }
		string Content { get; set; }
		string Subtitle { get; set; }
		bool IsMain { get; }
		bool IsEmpty { get; }
	}
}
