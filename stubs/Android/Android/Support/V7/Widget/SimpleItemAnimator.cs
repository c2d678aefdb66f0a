// Stands in for the support library's SimpleItemAnimator; nothing is animated.
namespace Android.Support.V7.Widget
{
    public abstract class SimpleItemAnimator : RecyclerView.ItemAnimator
    {
        public bool SupportsChangeAnimations { get; set; } = true;
    }
}
