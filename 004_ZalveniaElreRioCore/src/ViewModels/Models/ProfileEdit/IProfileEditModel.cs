using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels.Models.ProfileEdit
{
    /// <summary>
    /// Profile Edit Model
    /// </summary>
    public interface IProfileEditModel : IValidation
    {
        /// <summary>
        /// The user
        /// </summary>
        User User { get; set; }

        /// <summary>
        /// Gets or sets the validation error handler.
        /// </summary>
        /// <value>The validation error handler.</value>
        IProfileValidationErrorHandler ValidationErrorHandler { get; set; }

        /// <summary>
        /// Has only a getter, so the provider cannot be set through this interface, unlike User and
        /// ValidationErrorHandler.
        /// </summary>
        string Provider { get; }
    }
}
