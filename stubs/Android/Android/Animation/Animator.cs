// Stands in for android.animation.Animator; nothing is drawn, so an animator only holds what its
// resource says.
namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        public virtual long Duration { get; set; }
    }
}
