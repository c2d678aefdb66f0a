/*
 * A ViewPager whose swiping can be switched off: while swipeable is false, both touch handlers
 * return false without reaching the base pager, so no drag or page change starts.
 */
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace Zalvenia.ElreRio.Droid.Views
{
    public class LockableViewPager : ViewPager
    {
        private bool swipeable;

        public LockableViewPager(Context context) : base(context)
        {
        }

        public LockableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Pagers inflated from layout start swipeable, while the single-argument constructor
            // leaves the flag at its default of false.
            swipeable = true;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return swipeable && base.OnTouchEvent(e);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return swipeable && base.OnInterceptTouchEvent(ev);
        }

        public void SetSwipeable(bool swipeable)
        {
            this.swipeable = swipeable;
        }
    }
}
