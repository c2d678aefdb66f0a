// Stands in for FFImageLoading's FFImageLoading.Views.ImageViewAsync, the image view that its
// ImageService loads into.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace FFImageLoading.Views
{
    public class ImageViewAsync : ImageView
    {
        public ImageViewAsync(Context context) : base(context)
        {
        }

        public ImageViewAsync(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ImageViewAsync(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
