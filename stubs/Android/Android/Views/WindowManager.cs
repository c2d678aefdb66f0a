// Stands in for the device's window manager: one display, whose metrics are the resources'.
namespace Android.Views
{
    internal class WindowManager : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManager Instance = new WindowManager();

        public Display DefaultDisplay { get; } = new Display();
    }
}
