// Stands in for Mono.Android's Android.Content.IntentUriType.
namespace Android.Content
{
    public enum IntentUriType
    {
        None = 0,
        Scheme = 1,
        AndroidAppScheme = 2
    }
}
