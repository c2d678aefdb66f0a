using System;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.SignIn
{
    /// <summary>
    /// Sign in with a phone number; Username is the full number ("+", dial code, number).
    /// </summary>
    public class PhoneNumberModel : ISignInModel, IPhoneNumberModel
    {
        public DialInfo DialInfo { get; set; }

        public string PhoneNumber { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public bool IsKeepLogin { get; set; }

        /// <summary>
        /// A number must follow the dial code, and the password must be filled.
        /// </summary>
        public bool Validate(Action<string> onValidateFailed)
        {
            var number = PhoneNumber;
            if (string.IsNullOrEmpty(number) && Username != null)
            {
                number = Username.Substring(Math.Min(Username.Length, ("+" + DialInfo?.DialCode).Length));
            }
            return AccountValidation.Required(number, AppResources.PhoneNumber, onValidateFailed)
                && AccountValidation.Required(Password, AppResources.Password, onValidateFailed);
        }
    }
}
