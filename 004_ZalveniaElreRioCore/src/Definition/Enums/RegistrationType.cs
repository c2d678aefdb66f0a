namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    /// <summary>
    /// Define all types of registration
    /// </summary>
    public enum RegistrationType
    {
        /// <summary>
        /// Email is zero, so an unset value reads as Email.
        /// </summary>
        Email,
        PhoneNumber,
    }
}
