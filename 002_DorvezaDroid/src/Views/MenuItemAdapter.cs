/*
 * Base class that ImageViewer asks for popup menu labels and permission checks, and to which it
 * routes item clicks; by default every item counts as permitted and clicks do nothing.
 */
using Android.Content.PM;

namespace Dorveza.Droid.Views
{
    abstract public class MenuItemAdapter
    {
        abstract public string[] GetMenuItems();
        virtual public bool HasRuntimePermissionForItem(int position) => true;
        virtual public void RequestRuntimePermisstionForItem(ImageViewer imageViewer, int position) { }
        virtual public bool IsRuntimePermissionGranted(int requestCode, string[] permissions, Permission[] grantResults) => true;
        virtual public void OnMenuItemClick(int selectedItemPosition, int currentImagePosition) { }
    }
}
