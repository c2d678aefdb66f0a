namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Define the delegate interface for validation error handling of the profile form.
	/// </summary>
	public interface IProfileValidationErrorHandler: IValidationHandler
	{
		/// <summary>
		/// Define callback function called when first name validation failed.
		/// </summary>
		/// <param name="message">A message telling user about the validation error.</param>
		void OnValidateFirstNameFailed(string message);
		/// <summary>
		/// Define callback function called when last name validation failed.
		/// </summary>
		/// <param name="message">A message telling user about the validation error.</param>
		void OnValidateLastNameFailed(string message);
		/// <summary>
		/// Define callback function called when email validation failed.
		/// </summary>
		/// <param name="message">A message telling user about the validation error.</param>
		void OnValidateEmailFailed(string message);
		/// <summary>
		/// Define callback function called when phone number validation failed.
		/// </summary>
		/// <param name="message">A message telling user about the validation error.</param>
		void OnValidatePhoneNumberFailed(string message);
		/// <summary>
		/// Define callback function called when NRIC validation failed.
		/// </summary>
		/// <param name="message">A message telling user about the validation error.</param>
		void OnValidateNRICFailed(string message);
		/// <summary>
		/// Define callback function called when date of birth validation failed.
		/// </summary>
		/// <param name="message">A message telling user about the validation error.</param>
		void OnValidateDOBFailed(string message);
	}
}
