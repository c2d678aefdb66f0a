namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Define the object define the customizable flag
	/// </summary>
	public interface ICustomizable
	{
		/// <summary>
		/// Settable flag that generic constraints use to mark customizable details.
		/// </summary>
		bool Customizable { get; set; }
	}
}
