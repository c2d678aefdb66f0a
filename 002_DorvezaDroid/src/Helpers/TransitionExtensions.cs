/*
 * Picks animators for fragment transitions: only the fade type is handled, with a fade-in on
 * entering an open and a fade-out on leaving a close.
 */
using Android.Animation;
using Android.App;

using Dorveza.Core.Definition.Enums;

namespace Dorveza.Droid.Helpers
{
    public static class TransitionExtensions
    {
        public static Animator LoadAnimator(AnimationType animationType, FragmentTransit transit, bool isEnter)
        {
            if (animationType == AnimationType.Fade)
                return GetFadeAnimation(transit, isEnter);

            // Every animation type other than Fade gets null.
            return null;
        }

        static Animator GetFadeAnimation(FragmentTransit transit, bool isEnter)
        {
            // Any other pairing, such as entering on FragmentClose, falls through to null.
            if (isEnter && transit == FragmentTransit.FragmentOpen)
                return AnimatorInflater.LoadAnimator(Application.Context, Resource.Animator.fade_in);
            else if (!isEnter && transit == FragmentTransit.FragmentClose)
                return AnimatorInflater.LoadAnimator(Application.Context, Resource.Animator.fade_out);

            return null;
        }
    }
}
