// Stands in for android.view.WindowManager: the window service, which gives the display.
namespace Android.Views
{
    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }
}
