/*
 * Subclass of SubTabViewAdapter that only forwards the fragment manager to the base constructor;
 * QuickAccessFragment uses it for its sub-tabs.
 */
using Android.Support.V4.App;
using Android.Util;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Droid.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class QuickAccessSubTabViewAdapter : SubTabViewAdapter
    {
        public QuickAccessSubTabViewAdapter(FragmentManager fm) : base(fm)
        {
        }
    }
}
