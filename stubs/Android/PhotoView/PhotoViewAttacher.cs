// Stands in for PhotoView's ImageViews.Photo.PhotoViewAttacher: pinch zoom on an image view.
// Nothing is drawn or touched here, so it keeps the zoom, which Update puts back to the whole
// image for a new drawable.
using Android.Widget;

namespace ImageViews.Photo
{
    public class PhotoViewAttacher : Java.Lang.Object
    {
        private readonly ImageView _imageView;

        public PhotoViewAttacher(ImageView imageView)
        {
            _imageView = imageView;
        }

        public float Scale { get; private set; } = 1f;

        public void Update() => Scale = 1f;
    }
}
