// Stands in for android.animation.AnimatorSet: animators played together or one after another.
using System.Collections.Generic;

namespace Android.Animation
{
    public sealed class AnimatorSet : Animator
    {
        internal List<Animator> Children { get; } = new List<Animator>();
    }
}
