/*
 * Extends the navigation sub-tab adapter so that the fragment built for each tab position is
 * remembered and can be fetched again later by position.
 */
using Android.Support.V4.App;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Droid.Views;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ClaimSubTabViewAdapter : NavigationSubTabViewAdapter
    {
        readonly Dictionary<int, Fragment> _fragments = new Dictionary<int, Fragment>();

        public ClaimSubTabViewAdapter(FragmentManager fm) : base(fm)
        {
        }

        public ClaimSubTabViewAdapter(FragmentManager fm, INavigator navigator) : base(fm, navigator)
        {
        }

        public override Fragment GetItem(int position)
        {
            var itemFragment = base.GetItem(position);

            // If a position is requested again, the new fragment replaces the stored one, so the
            // map always holds the most recent fragment for each position.
            if (_fragments.ContainsKey(position))
            {
                _fragments[position] = itemFragment;
            }

            else
            {
                _fragments.Add(position, itemFragment);
            }
            
            return itemFragment;
        }

        public Fragment GetFragment(int position)
        {
            if (_fragments.ContainsKey(position))
            {
                return _fragments[position];
            }

            // A position that GetItem has never produced returns null, so callers must check the
            // result.
            return null;
        }
    }
}
