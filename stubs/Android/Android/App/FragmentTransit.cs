// Stands in for Android.App.FragmentTransit (FragmentTransaction.TRANSIT_*).
namespace Android.App
{
    public enum FragmentTransit
    {
        None = 0,
        FragmentOpen = 4097,
        FragmentFade = 4099,
        FragmentClose = 8194
    }
}
