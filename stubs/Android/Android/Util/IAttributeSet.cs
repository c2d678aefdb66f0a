// Stands in for android.util.AttributeSet: the attributes of one element of a layout, as the
// stand-in's LayoutInflater hands them to a view's (Context, IAttributeSet) constructor.
namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);

        string GetAttributeValue(string namespaceUri, string name);
    }
}
