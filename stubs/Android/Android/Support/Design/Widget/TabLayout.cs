// Stands in for the design library's TabLayout: a row of tabs, each a view (its custom view, else
// its text) that a tap selects; selecting one unselects the other and is told to TabSelected and
// TabUnselected. Set up with a ViewPager, its tabs are the pager's pages and follow its current
// page both ways.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    /// <summary>
    /// The design library's TabLayout is a HorizontalScrollView; this one is a plain LinearLayout,
    /// so its tabs never scroll and TabMode is only stored.
    /// </summary>
    public class TabLayout : LinearLayout
    {
        public const int ModeScrollable = 0;
        public const int ModeFixed = 1;

        private readonly List<Tab> _tabs = new List<Tab>();
        private Tab _selected;
        private ViewPager _viewPager;

        public TabLayout(Context context) : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int TabMode { get; set; } = ModeFixed;

        public int TabCount => _tabs.Count;

        public int SelectedTabPosition => _selected?.Position ?? -1;

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public event EventHandler<TabUnselectedEventArgs> TabUnselected;

        public Tab NewTab() => new Tab(this);

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        /// <summary>
        /// The first tab added is selected.
        /// </summary>
        public void AddTab(Tab tab)
        {
            _tabs.Add(tab);
            AddView(tab.View);
            if (_selected == null)
            {
                tab.Select();
            }
        }

        public void RemoveAllTabs()
        {
            _tabs.Clear();
            _selected = null;
            RemoveAllViews();
        }

        public void SetupWithViewPager(ViewPager viewPager)
        {
            _viewPager = viewPager;
            RemoveAllTabs();
            var adapter = viewPager?.Adapter;
            for (var i = 0; i < (adapter?.Count ?? 0); i++)
            {
                AddTab(NewTab().SetText(adapter.GetPageTitleFormatted(i)?.ToString()));
            }

            GetTabAt(viewPager?.CurrentItem ?? -1)?.Select();
            if (viewPager != null)
            {
                // The tabs are built once here; unlike the design library, a later change to the
                // adapter's pages does not rebuild them.
                viewPager.PageSelected += (sender, e) => GetTabAt(e.Position)?.Select();
            }
        }

        private void Select(Tab tab)
        {
            // Tapping the selected tab again does nothing here; the design library raises
            // TabReselected.
            if (tab == _selected)
            {
                return;
            }

            var old = _selected;
            _selected = tab;
            if (old != null)
            {
                TabUnselected?.Invoke(this, new TabUnselectedEventArgs(old));
            }

            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
            if (_viewPager != null && _viewPager.CurrentItem != tab.Position)
            {
                _viewPager.CurrentItem = tab.Position;
            }
        }

        public sealed class Tab : Java.Lang.Object
        {
            private readonly TabLayout _parent;
            private readonly FrameLayout _view;
            private readonly TextView _text;

            internal Tab(TabLayout parent)
            {
                _parent = parent;
                _view = new FrameLayout(parent.Context) { Clickable = true };
                _text = new TextView(parent.Context);
                _view.AddView(_text);
                _view.Click += (sender, e) => Select();
            }

            internal Android.Views.View View => _view;

            public int Position => _parent._tabs.IndexOf(this);

            public bool IsSelected => _parent._selected == this;

            public Android.Views.View CustomView { get; private set; }

            public string Text => _text.Text;

            public Tab SetText(string text)
            {
                _text.Text = text;
                return this;
            }

            public Tab SetCustomView(int resId)
            {
                _view.RemoveAllViews();
                CustomView = LayoutInflater.From(_parent.Context).Inflate(resId, _view, false);
                _view.AddView(CustomView);
                return this;
            }

            public void Select() => _parent.Select(this);
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }

        public class TabUnselectedEventArgs : EventArgs
        {
            public TabUnselectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }
    }
}
