// Stands in for Mono.Android's Android.Views.MeasureSpecMode: the mode bits of a measure spec.
namespace Android.Views
{
    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = unchecked((int)0x80000000)
    }
}
