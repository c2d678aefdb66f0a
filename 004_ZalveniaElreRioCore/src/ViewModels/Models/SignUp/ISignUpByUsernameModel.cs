using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.SignUp
{
    /// <summary>
    /// SignUp by username model
    /// </summary>
    public interface ISignUpByUsernameModel : ISignUpModel
    {
        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        string Email { get; set; }

        /// <summary>
        /// Gets or sets the dial information.
        /// </summary>
        /// <value>The dial information.</value>
        DialInfo DialInfo { get; set; }
        
        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>The phone number.</value>
        string PhoneNumber { get; set; }
    }
}
