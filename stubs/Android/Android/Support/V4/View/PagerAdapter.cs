// Stands in for the support library's PagerAdapter: the pages of a ViewPager.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionNone = -2;
        public const int PositionUnchanged = -1;

        private readonly List<ViewPager> _pagers = new List<ViewPager>();

        protected PagerAdapter()
        {
        }

        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.UnsupportedOperationException("Required method instantiateItem was not overridden");

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new Java.Lang.UnsupportedOperationException("Required method destroyItem was not overridden");

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

        public virtual void NotifyDataSetChanged() => _pagers.ForEach(p => p.DataSetChanged());

        internal void Attach(ViewPager pager) => _pagers.Add(pager);

        internal void Detach(ViewPager pager) => _pagers.Remove(pager);
    }
}
