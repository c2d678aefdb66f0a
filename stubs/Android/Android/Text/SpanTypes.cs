// Stands in for Mono.Android's Android.Text.SpanTypes.
namespace Android.Text
{
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34
    }
}
