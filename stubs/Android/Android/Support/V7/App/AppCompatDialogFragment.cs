// Stands in for the support library's AppCompatDialogFragment.
using Android.Support.V4.App;

namespace Android.Support.V7.App
{
    public class AppCompatDialogFragment : DialogFragment
    {
    }
}
