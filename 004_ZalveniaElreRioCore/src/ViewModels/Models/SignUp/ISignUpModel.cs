using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.SignUp
{
    /// <summary>
    /// SignUp Model
    /// </summary>
    public interface ISignUpModel : IValidation, IAccountModel
    {
        /// <summary>
        /// Gets or sets the type of the registration.
        /// </summary>
        /// <value>The type of the registration.</value>
        RegistrationType RegistrationType { get; set; }

        /// <summary>
        /// Gets or sets the confirmed password.
        /// </summary>
        /// <value>The confirmed password.</value>
        string ConfirmedPassword { get; set; }
    }
}
