// Stands in for Plugin.BreachDetector (not served here): the device-integrity checks that
// AppData.CheckAppStatus reads.
namespace Plugin.BreachDetector
{
    /// <summary>
    /// Each check answers null when it cannot tell.
    /// </summary>
    public interface IBreachDetector
    {
        bool? IsRooted();

        bool? IsRunningOnVirtualDevice();

        bool? InDebugMode();
    }
}
