/*
 * Shows and dismisses support-library dialog fragments through a fragment's manager or an
 * activity's support manager, under the tag "DIALOG" unless another is given.
 */
using Android.Support.V4.App;
using Android.Support.V7.App;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Zalvenia.ElreRio.Droid.Helper
{
    public static class DialogCreator
    {
        public static void Hide(DialogFragment dialog)
        {
            dialog.Dismiss();
        }

        public static void ShowOnView(Fragment container, DialogFragment dialog, string tag = "DIALOG")
        {
            dialog.Show(container.FragmentManager, tag);
        }
        
        public static void ShowOnView(AppCompatActivity container, DialogFragment dialog, string tag = "DIALOG")
        {
            // Skipping a dialog that is already added keeps the same fragment instance from being
            // shown twice; the Fragment overload has no such check.
            if(!dialog.IsAdded)
                dialog.Show(container.SupportFragmentManager, tag);
        }
    }
}
