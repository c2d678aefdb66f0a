// Stands in for android.animation.ObjectAnimator: a property of a target animated between values.
namespace Android.Animation
{
    public sealed class ObjectAnimator : Animator
    {
        public string PropertyName { get; set; }

        internal float[] Values { get; set; }
    }
}
