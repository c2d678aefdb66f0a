/*
 * Holds the sign-up form for the username path and checks it before sending. Validate picks the
 * contact checks by RegistrationType and then chains the remaining checks with &&, so a later
 * check runs only if every earlier one in the chain passed.
 */
using System;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.SignUp
{
    /// <summary>
    /// Sign up with a username, giving the email or the phone number that RegistrationType names.
    /// </summary>
    public class UsernameModel : ISignUpByUsernameModel
    {
        public string Username { get; set; }

        /// <summary>
        /// Read by Validate only when RegistrationType is Email.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Read by Validate only on the phone path, and only for its DialCode; a null DialInfo
        /// hands Required a null dial code.
        /// </summary>
        public DialInfo DialInfo { get; set; }

        public string PhoneNumber { get; set; }

        public string Password { get; set; }

        public string ConfirmedPassword { get; set; }

        /// <summary>
        /// Chooses which contact fields Validate checks; every value other than Email takes the
        /// phone path.
        /// </summary>
        public RegistrationType RegistrationType { get; set; }

        /// <summary>
        /// As EmailModel or PhoneNumberModel, by RegistrationType.
        /// </summary>
        public bool Validate(Action<string> onValidateFailed)
        {
            // Evaluated before the return chain below, so the contact checks run whether or not
            // Username is filled.
            var contactValid = RegistrationType == RegistrationType.Email
                ? AccountValidation.Required(Email, AppResources.Email, onValidateFailed) && AccountValidation.Email(Email, onValidateFailed)
                : AccountValidation.Required(DialInfo?.DialCode, AppResources.Country, onValidateFailed) && AccountValidation.Required(PhoneNumber, AppResources.PhoneNumber, onValidateFailed);
            // Password is checked only when username and contact passed, and PasswordsMatch runs
            // last, after Password is known to be present.
            return AccountValidation.Required(Username, AppResources.Username, onValidateFailed)
                && contactValid
                && AccountValidation.Required(Password, AppResources.Password, onValidateFailed)
                && AccountValidation.PasswordsMatch(Password, ConfirmedPassword, onValidateFailed);
        }
    }
}
