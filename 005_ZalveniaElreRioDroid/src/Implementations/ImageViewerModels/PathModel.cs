/*
 * Image viewer model that loads a local file path through FFImageLoading's shared ImageService
 * into the view; onCompleted runs from the Finish callback, which fires when loading ends, on
 * success or failure.
 */
using System;
using Android.Graphics;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Views;
using static Android.Graphics.BitmapFactory;

namespace Zalvenia.ElreRio.Droid.Implementations.ImageViewerModels
{
    public class PathModel : ImageViewer.Model 
    {
 public string Path { get; set; }

        public override async void SetImage(ImageViewAsync imageView, Action onCompleted = null)
        {
            await ImageService.Instance.
               LoadFile(Path).
               Finish(_ => onCompleted?.Invoke()).
               IntoAsync(imageView);
}
    }
}
