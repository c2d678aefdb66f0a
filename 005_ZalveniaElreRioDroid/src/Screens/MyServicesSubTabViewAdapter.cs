/*
 * A sub-tab adapter that passes the fragment manager to the base adapter and does nothing when a
 * tab is selected.
 */
using Android.Support.V4.App;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyServicesSubTabViewAdapter : SubTabViewAdapter
    {
        public MyServicesSubTabViewAdapter(FragmentManager fm) : base(fm)
        {
        }

        public override void ItemSelected(SubTabView tabView, int position)
        {
        }
    }
}
