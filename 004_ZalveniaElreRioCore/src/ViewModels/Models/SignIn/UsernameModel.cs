using System;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.SignIn
{
    /// <summary>
    /// Sign in with a username (or email) and password.
    /// </summary>
    public class UsernameModel : ISignInModel
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public bool IsKeepLogin { get; set; }

        /// <summary>
        /// Both fields must be filled; the first one missing is reported.
        /// </summary>
        public bool Validate(Action<string> onValidateFailed)
        {
            return AccountValidation.Required(Username, AppResources.Username, onValidateFailed)
                && AccountValidation.Required(Password, AppResources.Password, onValidateFailed);
        }
    }
}
