// Stands in for FFImageLoading's ITransformation (not served here): a change made to a loaded
// image before it is shown.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
        string Key { get; }

        Android.Graphics.Bitmap Transform(Android.Graphics.Bitmap source);
    }
}
