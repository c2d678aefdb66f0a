// Stands in for the support library's FragmentPagerAdapter: each page is a fragment, added to the
// pager's container under a tag of its position (found again by it), and removed when the pager
// lets the page go.
using Android.Views;

namespace Android.Support.V4.App
{
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager _fragmentManager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _fragmentManager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var tag = "android:switcher:" + container.Id + ":" + position;
            var fragment = _fragmentManager.FindFragmentByTag(tag);
            if (fragment == null)
            {
                fragment = GetItem(position);
                _fragmentManager.BeginTransaction().Add(container.Id, fragment, tag).Commit();
            }

            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => _fragmentManager.BeginTransaction().Remove((Fragment)@object).Commit();

        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}
