namespace Zalvenia.ElreRio.Core.ViewModels.Models.ProfileEdit
{
    public static class ProfileEditModelExtensions
    {
        /// <summary>
        /// Validates with the failures going to the model's ValidationErrorHandler only.
        /// </summary>
        public static bool Validate(this IProfileEditModel model)
        {
            return model.Validate(null);
        }
    }
}
