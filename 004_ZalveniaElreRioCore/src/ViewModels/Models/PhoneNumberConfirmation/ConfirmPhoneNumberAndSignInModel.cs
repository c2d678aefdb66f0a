using Zalvenia.ElreRio.Core.ViewModels.Models.SignIn;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.PhoneNumberConfirmation
{
    /// <summary>
    /// What confirming a phone number signs in with once the code is accepted.
    /// </summary>
    public class ConfirmPhoneNumberAndSignInModel
    {
        public ISignInModel PhoneNumberModel { get; set; }
    }
}
