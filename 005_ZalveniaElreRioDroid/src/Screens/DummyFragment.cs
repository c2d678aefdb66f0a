using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.ViewModels;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// The empty screen of ScreenKey.Dummy, the key's default value.
    /// </summary>
    public class DummyFragment : BaseFragment<DummyViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_dummy;

        protected override void SetBindings()
        {
        }
    }
}
