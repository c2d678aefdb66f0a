// Stands in for java.lang.String as a peer (e.g. a view's tag).
namespace Java.Lang
{
    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        public override string ToString() => _value;
    }
}
