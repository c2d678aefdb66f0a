using System;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// Tab header over a pager of sub-screens. Selecting a tab tells the adapter, which loads the
    /// page's data the first time, and raises OnItemSelected with the position.
    /// </summary>
    public class SubTabView : LinearLayout
    {
        public enum HeaderStyle
        {
            FullWidth,
            NonFullWidth
        }

        private TabLayout _tabLayout;
        private LockableViewPager _viewPager;
        private SubTabViewAdapter _adapter;
        private HeaderStyle _style;

        public event EventHandler<int> OnItemSelected;

        /// <summary>
        /// FullWidth shares the width among the tabs; NonFullWidth lets them scroll.
        /// </summary>
        public HeaderStyle Style
        {
            get => _style;
            set
            {
                _style = value;
                _tabLayout.TabMode = value == HeaderStyle.FullWidth ? TabLayout.ModeFixed : TabLayout.ModeScrollable;
            }
        }

        public SubTabViewAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter = value;
                _viewPager.Adapter = value;
                _tabLayout.SetupWithViewPager(_viewPager);
            }
        }

        public int CurrentItem => _viewPager.CurrentItem;

        public SubTabView(Context context) : base(context)
        {
            Initialize(context);
        }

        public SubTabView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            _tabLayout = new TabLayout(context);
            _viewPager = new LockableViewPager(context) { Id = GenerateViewId() };
            _viewPager.SetSwipeable(true);
            AddView(_tabLayout, new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
            AddView(_viewPager, new LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1));
            // Posted so that the pager has built the page before it is told it is shown.
            _viewPager.PageSelected += (sender, e) => Post(() => SelectItem(e.Position));
        }

        /// <summary>
        /// Selecting the tab already shown raises the selection again, so a first selection loads
        /// the page's data.
        /// </summary>
        public void SetCurrentItem(int position)
        {
            if (position == _viewPager.CurrentItem)
            {
                Post(() => SelectItem(position));
            }
            else
            {
                _viewPager.SetCurrentItem(position, false);
            }
        }

        public void SetSwipeable(bool swipeable)
        {
            _viewPager.SetSwipeable(swipeable);
        }

        private void SelectItem(int position)
        {
            if (_adapter == null || position >= _adapter.Count)
            {
                return;
            }

            _adapter.ItemSelected(this, position);
            OnItemSelected?.Invoke(this, position);
        }
    }
}
