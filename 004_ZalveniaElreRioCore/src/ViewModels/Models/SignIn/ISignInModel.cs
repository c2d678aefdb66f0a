using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.SignIn
{
    /// <summary>
    /// Signin Model
    /// </summary>
    public interface ISignInModel : IValidation, IAccountModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is keep login.
        /// </summary>
        /// <value><c>true</c> if this instance is keep login; otherwise, <c>false</c>.</value>
        bool IsKeepLogin { get; set; }
    }
}
