// Stands in for java.lang.CharSequence.
namespace Java.Lang
{
    public interface ICharSequence
    {
    }
}
