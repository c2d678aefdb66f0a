// Stands in for android.view.inputmethod.InputMethodManager: the stand-in device's soft keyboard
// is shown for a view, or hidden for a window token; typing goes to views directly.
using Android.OS;

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// The view the keyboard is shown for, or null when it is hidden.
        /// </summary>
        public static View ShownFor { get; private set; }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            ShownFor = view;
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            if (ShownFor == null || windowToken == null || ShownFor.WindowToken != windowToken)
            {
                return false;
            }

            ShownFor = null;
            return true;
        }
    }
}
