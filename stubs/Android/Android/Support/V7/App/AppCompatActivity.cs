// Stands in for the support library's AppCompatActivity (its layouts inflate AppCompat widgets).
using Android.Support.V4.App;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : FragmentActivity
    {
    }
}
