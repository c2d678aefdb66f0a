/*
 * Image viewer model that downloads Url through FFImageLoading's shared ImageService into the
 * view. onCompleted runs from the Finish callback, and any exception thrown while the load is
 * awaited is swallowed, so nothing escapes this async void method.
 */
using System;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Views;
using GalaSoft.MvvmLight.Ioc;

namespace Zalvenia.ElreRio.Droid.Implementations.ImageViewerModels
{
    public class UrlModel : ImageViewer.Model 
    {
        public string Url { get; set; }

        public override async void SetImage(ImageViewAsync imageView, Action onCompleted = null)
        {
            try
            {
                await ImageService.Instance.
                   LoadUrl(Url).
                   Finish(_ => onCompleted?.Invoke()).
                   IntoAsync(imageView);
            }
            catch (Exception)
            {
            }
        }
    }
}
