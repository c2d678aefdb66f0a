// Stands in for the design library's BottomSheetBehavior: a sheet that slides up from the bottom;
// its callback is told of slides and states (the stand-in device does not drag).
namespace Android.Support.Design.Widget
{
    public class BottomSheetBehavior : Java.Lang.Object
    {
        public abstract class BottomSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(Android.Views.View bottomSheet, float slideOffset);

            public abstract void OnStateChanged(Android.Views.View bottomSheet, int newState);
        }
    }
}
