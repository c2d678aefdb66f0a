/*
 * Service kinds: Assistance is 0, so Service implicitly becomes 1.
 */
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    public enum MyServicesType
    {
        Assistance = 0,
        Service
    }
}
