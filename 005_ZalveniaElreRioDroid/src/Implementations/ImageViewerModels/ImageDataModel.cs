/*
 * Image viewer model for an image held as raw bytes: SetImage decodes the whole ImageData array
 * asynchronously into a bitmap, sets it on the view, then runs the optional callback.
 */
using System;
using Android.Graphics;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Views;
using static Android.Graphics.BitmapFactory;

namespace Zalvenia.ElreRio.Droid.Implementations.ImageViewerModels
{
    public class ImageDataModel : ImageViewer.Model 
    {
        public byte[] ImageData { get; set; }

        public override async void SetImage(ImageViewAsync imageView, Action onCompleted = null)
        {
            var bitmap = await DecodeByteArrayAsync(ImageData, 0, ImageData.Length);
            imageView.SetImageBitmap(bitmap);
            onCompleted?.Invoke();
        }
    }
}
