using System;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.SignUp
{
    /// <summary>
    /// Sign up with a phone number, confirmed afterwards by a code sent to it.
    /// </summary>
    public class PhoneNumberModel : ISignUpModel, IPhoneNumberModel
    {
        public string Username { get; set; }

        public DialInfo DialInfo { get; set; }

        public string PhoneNumber { get; set; }

        public string Password { get; set; }

        public string ConfirmedPassword { get; set; }

        public RegistrationType RegistrationType { get; set; }

        public string ReferralCode { get; set; }

        /// <summary>
        /// Username, a dial code with a number and a password are needed, and the retyped password
        /// must match; the first failure is reported.
        /// </summary>
        public bool Validate(Action<string> onValidateFailed)
        {
            return AccountValidation.Required(Username, AppResources.Username, onValidateFailed)
                && AccountValidation.Required(DialInfo?.DialCode, AppResources.Country, onValidateFailed)
                && AccountValidation.Required(PhoneNumber, AppResources.PhoneNumber, onValidateFailed)
                && AccountValidation.Required(Password, AppResources.Password, onValidateFailed)
                && AccountValidation.PasswordsMatch(Password, ConfirmedPassword, onValidateFailed);
        }
    }
}
