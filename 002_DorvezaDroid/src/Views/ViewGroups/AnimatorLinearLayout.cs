/*
 * LinearLayout that animators can slide horizontally by a fraction of its own width through the
 * Java-exported xFraction accessors. If the fraction is set before layout, when the width is still
 * 0, a one-shot pre-draw listener applies it again once the width is known.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using Java.Lang;

namespace Dorveza.Droid.Views.ViewGroups
{
    public class AnimatorLinearLayout : LinearLayout, IAnimatorViewGroup, ViewTreeObserver.IOnPreDrawListener
    {
        float _xFraction;

        public AnimatorLinearLayout(Context ctx) : base(ctx)
        {
        }

        /// <summary>
        /// Exporting makes the accessors visible to Java, so property animators can find them by
        /// name.
        /// </summary>
        [Java.Interop.ExportAttribute()]
        public float getXFraction()
        {
            return _xFraction;
        }

        [Java.Interop.ExportAttribute()]
        public void setXFraction(float fraction)
        {
            _xFraction = fraction;
            if (Width == 0)
            {
                ViewTreeObserver.AddOnPreDrawListener(this);
            }

            // e.g. width 400 and fraction -0.5 give a translation of -200.
            var translationX = Width * fraction;
            TranslationX = translationX;
        }

        public bool OnPreDraw()
        {
            // Removed first so it fires once; returning true lets the frame draw.
            ViewTreeObserver.RemoveOnPreDrawListener(this);
            setXFraction(_xFraction);
            return true;
        }
    }
}
