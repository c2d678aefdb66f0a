/*
 * Device platforms with fixed values: Android 0, iOS 1, Web 2.
 */
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    public enum DeviceType
    {
        Android = 0,
        iOS = 1,
        Web = 2
    }
}
