// Stands in for the support library's DefaultItemAnimator, a RecyclerView's animator unless set.
namespace Android.Support.V7.Widget
{
    public class DefaultItemAnimator : SimpleItemAnimator
    {
    }
}
