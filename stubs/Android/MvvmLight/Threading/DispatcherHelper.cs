// Stands in for MVVM Light's GalaSoft.MvvmLight.Threading.DispatcherHelper (platform builds
// only). On the stand-in the UI thread is the main looper's, which ActivityThread sets up, so
// there is nothing to capture.
namespace GalaSoft.MvvmLight.Threading
{
    public static class DispatcherHelper
    {
        public static void Initialize()
        {
        }
    }
}
