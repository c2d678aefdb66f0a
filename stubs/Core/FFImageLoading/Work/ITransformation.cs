// Stands in for FFImageLoading's ITransformation (not served here): a change made to a loaded
// image before it is shown. The image is the platform's own (an Android Bitmap).
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
        string Key { get; }

        object Transform(object image);
    }
}
