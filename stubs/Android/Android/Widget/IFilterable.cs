// Stands in for android.widget.Filterable: an adapter whose items a filter narrows.
namespace Android.Widget
{
    public interface IFilterable
    {
        Filter Filter { get; }
    }
}
