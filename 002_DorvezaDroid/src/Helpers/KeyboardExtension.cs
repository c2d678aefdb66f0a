/*
 * Shows or hides the soft keyboard for a view through the input method service of the current
 * BaseActivity instance.
 */
using Android.Content;
using Android.Views.InputMethods;
using Android.Views;

using Dorveza.Droid.Views;

namespace Dorveza.Droid.Helpers
{
    public static class KeyboardExtension
    {
        /// <summary>
        /// Hiding goes by the view's window token, so any attached view in that window works.
        /// </summary>
        public static void HideKeyboard(this View view)
        {
            ((InputMethodManager)BaseActivity.Instance.GetSystemService(Context.InputMethodService))
                .HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Implicit requests a keyboard for this view, which is expected to hold focus.
        /// </summary>
        public static void ShowKeyboard(this View view)
        {
            ((InputMethodManager)BaseActivity.Instance.GetSystemService(Context.InputMethodService))
                .ShowSoftInput(view, ShowFlags.Implicit);
        }
    }
}
