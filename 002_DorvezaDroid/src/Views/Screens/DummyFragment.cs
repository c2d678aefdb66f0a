namespace Dorveza.Droid.Views.Screens
{
    /// <summary>
    /// The blank screen that a navigator's placeholder key (the app's ScreenKey.Dummy) shows.
    /// </summary>
    public class DummyFragment : BaseFragment
    {
        protected override int LayoutResource => Resource.Layout.DummyFragment;
    }
}
