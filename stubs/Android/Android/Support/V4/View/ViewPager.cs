// Stands in for the support library's ViewPager. Nothing scrolls: it keeps the current page and
// the pages next to it (the offscreen limit of 1) instantiated by its adapter, destroys the
// others, and tells PageSelected when the current page changes.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    public class ViewPager : ViewGroup
    {
        private readonly Dictionary<int, Java.Lang.Object> _pages = new Dictionary<int, Java.Lang.Object>();
        private PagerAdapter _adapter;
        private int _currentItem;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Remove(listener);

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    foreach (var page in _pages.ToList())
                    {
                        _adapter.DestroyItem(this, page.Key, page.Value);
                    }

                    _pages.Clear();
                    _adapter.Detach(this);
                }

                _adapter = value;
                _currentItem = 0;
                _adapter?.Attach(this);
                Populate();
            }
        }

        public int CurrentItem
        {
            get => _currentItem;
            set => SetCurrentItem(value, true);
        }

        /// <summary>
        /// The smoothScroll flag is ignored here; the page changes at once instead of scrolling as
        /// the library's does.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count <= 0)
            {
                return;
            }

            item = Math.Max(0, Math.Min(item, _adapter.Count - 1));
            var changed = item != _currentItem;
            _currentItem = item;
            Populate();
            if (changed)
            {
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
                // Listeners only ever get OnPageSelected here; the library also sends scroll and
                // scroll-state callbacks.
                _listeners.ToList().ForEach(l => l.OnPageSelected(item));
            }
        }

        /// <summary>
        /// Always false in this stub; the library intercepts touches once a drag begins.
        /// </summary>
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        /// <summary>
        /// The child is the current page's view; the pages beside it lie off the screen. (The
        /// stand-in device shows only this one.)
        /// </summary>
        public bool IsCurrentPage(Android.Views.View child) => _adapter != null && _pages.TryGetValue(_currentItem, out var page) && _adapter.IsViewFromObject(child, page);

        internal void DataSetChanged()
        {
            foreach (var page in _pages.ToList())
            {
                var position = _adapter.GetItemPosition(page.Value);
                // Only removal is honoured; a moved position is ignored, where the library
                // reindexes the page and may move the current item.
                if (position == PagerAdapter.PositionNone)
                {
                    _pages.Remove(page.Key);
                    _adapter.DestroyItem(this, page.Key, page.Value);
                }
            }

            Populate();
        }

        private void Populate()
        {
            if (_adapter == null)
            {
                return;
            }

            var count = _adapter.Count;
            foreach (var page in _pages.Where(p => Math.Abs(p.Key - _currentItem) > 1 || p.Key >= count).ToList())
            {
                _pages.Remove(page.Key);
                _adapter.DestroyItem(this, page.Key, page.Value);
            }

            for (var position = Math.Max(0, _currentItem - 1); position <= Math.Min(count - 1, _currentItem + 1); position++)
            {
                if (!_pages.ContainsKey(position))
                {
                    _pages[position] = _adapter.InstantiateItem(this, position);
                }
            }
        }

        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}
