using System;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Define the proper validation interface for PopupRatingView
	/// </summary>
	public interface IValidation
	{
		/// <summary>
		/// Validation method.
		/// </summary>
		/// <param name="onValidateFailed">A callback function called when the validation failed. The passed message is for user.</param>
		/// <returns>Validation status. True on sucessful validation.</returns>
		bool Validate(Action<string> onValidateFailed);
	}
}
