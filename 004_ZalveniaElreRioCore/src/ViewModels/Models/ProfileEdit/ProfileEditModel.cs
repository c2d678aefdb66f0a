using System;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.ProfileEdit
{
    /// <summary>
    /// The edited profile. Provider is how the customer signs in ("Email" or "PhoneNumber"); that
    /// field may not be left empty.
    /// </summary>
    public class ProfileEditModel : IProfileEditModel
    {
        public User User { get; set; }

        public IProfileValidationErrorHandler ValidationErrorHandler { get; set; }

        public string Provider { get; set; }

        /// <summary>
        /// Checks every field and reports each failure to its handler method and to
        /// onValidateFailed: first and last name are required, the sign-in contact is required, an
        /// email or NRIC given must be well formed, and the date of birth must be in the past.
        /// </summary>
        public bool Validate(Action<string> onValidateFailed)
        {
            var handler = ValidationErrorHandler;
            handler?.StartValidating();
            var user = User ?? new User();
            Action<string> Report(Action<string> fieldFailed) => message =>
            {
                fieldFailed(message);
                onValidateFailed?.Invoke(message);
            };

            var firstName = AccountValidation.Required(user.FirstName, AppResources.FirstName, Report(m => handler?.OnValidateFirstNameFailed(m)));
            var lastName = AccountValidation.Required(user.LastName, AppResources.LastName, Report(m => handler?.OnValidateLastNameFailed(m)));

            var onEmailFailed = Report(m => handler?.OnValidateEmailFailed(m));
            var email = string.IsNullOrWhiteSpace(user.Email)
                ? Provider != "Email" || AccountValidation.Required(user.Email, AppResources.Email, onEmailFailed)
                : AccountValidation.Email(user.Email, onEmailFailed);

            var phoneNumber = Provider != "PhoneNumber"
                || AccountValidation.Required(user.PhoneNumber, AppResources.PhoneNumber, Report(m => handler?.OnValidatePhoneNumberFailed(m)));

            var nric = string.IsNullOrWhiteSpace(user.NRIC)
                || AccountValidation.NRIC(user.NRIC, Report(m => handler?.OnValidateNRICFailed(m)));

            var dob = user.DOB.Date < DateTime.Today;
            if (!dob)
            {
                Report(m => handler?.OnValidateDOBFailed(m))(AppResources.IncorrectDOBError);
            }

            return firstName && lastName && email && phoneNumber && nric && dob;
        }
    }
}
