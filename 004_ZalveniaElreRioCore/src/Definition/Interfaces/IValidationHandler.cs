namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Define a base interface for validation handler
	/// </summary>
	public interface IValidationHandler
	{
		/// <summary>
		/// Method call by core before starting validation.
		/// </summary>
		void StartValidating();
	}
}
