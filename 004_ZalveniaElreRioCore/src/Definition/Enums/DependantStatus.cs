/*
 * Dependant status with explicit values, Active 0 and Inactive 1.
 */
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    public enum DependantStatus
    {
        Active = 0,
        Inactive = 1
    }
}
