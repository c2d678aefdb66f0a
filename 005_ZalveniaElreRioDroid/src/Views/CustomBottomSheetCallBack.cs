/*
 * Turns bottom sheet slide positions into three coarse states and reports them to an optional
 * delegate. State-change events are ignored, so only `OnSlide` drives the delegate.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;
using CoordinatorLayout = Android.Support.Design.Widget.CoordinatorLayout;

namespace Zalvenia.ElreRio.Droid.Views
{
    public class CustomBottomSheetCallBack : BottomSheetBehavior.BottomSheetCallback
    {
        public IBottomSheetCallback Delegate { private get; set; }

        public override void OnSlide(Android.Views.View bottomSheet, float slideOffset)
        {
            // `OnSlide` fires on every slide step, so the delegate can be told the same band many
            // times. For example, 0.1 reports collapsed, 0.5 half-expanded and 0.8 expanded.
            if (slideOffset < 0.25)
            {
                this.Delegate?.OnCollapsed();
            }
            else if (slideOffset >= 0.25 && slideOffset < 0.75)
            {
                this.Delegate?.OnHalfExpanded();
            }
            else if (slideOffset >= 0.75)
            {
                this.Delegate?.OnExpanded();
            }
        }

        public override void OnStateChanged(Android.Views.View bottomSheet, int newState)
        {
        }
    }
}
