using System;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.SignUp
{
    /// <summary>
    /// Sign up with an email address.
    /// </summary>
    public class EmailModel : ISignUpModel
    {
        public string Username { get; set; }

        public string Email { get; set; }

        public string Password { get; set; }

        public string ConfirmedPassword { get; set; }

        public RegistrationType RegistrationType { get; set; }

        public string ReferralCode { get; set; }

        /// <summary>
        /// Username, a well-formed email and a password are needed, and the retyped password must
        /// match; the first failure is reported.
        /// </summary>
        public bool Validate(Action<string> onValidateFailed)
        {
            return AccountValidation.Required(Username, AppResources.Username, onValidateFailed)
                && AccountValidation.Required(Email, AppResources.Email, onValidateFailed)
                && AccountValidation.Email(Email, onValidateFailed)
                && AccountValidation.Required(Password, AppResources.Password, onValidateFailed)
                && AccountValidation.PasswordsMatch(Password, ConfirmedPassword, onValidateFailed);
        }
    }
}
