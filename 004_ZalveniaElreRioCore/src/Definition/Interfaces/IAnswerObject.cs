namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// The detail type is constrained to IAnswerDetailsObject so every answer carries its details
	/// together with a chosen flag.
	/// </summary>
	public interface IAnswerObject<TDetailObject> where TDetailObject : IAnswerDetailsObject
	{
		/// <summary>
		/// Getter, Setter for the detail in the answer object
		/// </summary>
		TDetailObject Detail { get; set; }
		/// <summary>
		/// Getter, Setter for the chosen status in the answer object
		/// </summary>
		bool IsChosen { get; set; }
	}
}
