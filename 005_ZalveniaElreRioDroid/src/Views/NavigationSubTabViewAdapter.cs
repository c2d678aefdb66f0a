/*
 * A fragment adapter that passes its navigator to each fragment it produces.
 */
using Android.Support.V4.App;

using Dorveza.Core.Interfaces.Views;

namespace Zalvenia.ElreRio.Droid.Views
{
    public class NavigationSubTabViewAdapter : SubTabViewAdapter
    {
        #region Dorveza.Core.Interfaces.Views.INavigator

        public INavigator Navigator { get; private set; }

        #endregion

        #region Constructor


        public NavigationSubTabViewAdapter(FragmentManager fm) : base(fm)
        {

        }

        #endregion

        #region ..ctor

        public NavigationSubTabViewAdapter(FragmentManager fm, INavigator navigator) : this(fm)
        {
            Navigator = navigator;
        }

        #endregion

        #region Overriden methods

        public override Fragment GetItem(int position)
        {
            // The base adapter supplies the fragment. If that fragment implements ICanNavigate,
            // Navigator is assigned to it, and that value stays null when the single-argument
            // constructor was used.
            var r = base.GetItem(position);

            if (r is ICanNavigate)
                ((ICanNavigate)r).Navigator = Navigator;

            return r;
        }

        #endregion
    }
}
