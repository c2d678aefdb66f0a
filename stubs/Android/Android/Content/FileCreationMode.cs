// Stands in for Android.Content.FileCreationMode (Context.MODE_*).
namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
        Append = 32768
    }
}
