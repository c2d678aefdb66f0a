/*
 * Shows the configured logo in the common header layout, loading it asynchronously through
 * FFImageLoading at the highest priority. The logo bytes are wrapped in an already completed task,
 * so the loader does no reading of its own. When no bytes are configured, the image view keeps its
 * layout default.
 */
using Android.Content;
using Android.Views;
using FFImageLoading;
using FFImageLoading.Views;
using FFImageLoading.Work;
using Zalvenia.ElreRio.Core;
using System.IO;
using System.Threading.Tasks;

namespace Zalvenia.ElreRio.Droid.Views.HeaderViews
{
    public class CommonHeader : HomeHeader
    {
        private ImageViewAsync _logoImageView;

        public CommonHeader(Context context)
            : base(context)
        {
            Initialize();
        }

        public override int ContentResourceId
        {
            get
            {
                return Resource.Layout.view_header_common;
            }
        }

        private void Initialize()
        {
            _logoImageView = ContentView.FindViewById<ImageViewAsync>(Resource.Id.logoImageView);

            // Only null is checked here; an empty array is still handed to the loader.
            if (App.Instance.Configs.LogoContent != null)
            {
                ImageService.Instance
                .LoadStream(ct =>
                {
                    var bitmapData = App.Instance.Configs.LogoContent;
                    
                    // A new MemoryStream over the same bytes is created for each load, so every
                    // request reads from position zero.
                    var tcs = new TaskCompletionSource<Stream>();
                    tcs.TrySetResult(new MemoryStream(bitmapData));

                    return tcs.Task;
                })
                .WithPriority(LoadingPriority.Highest)
                .Into(_logoImageView);
            }
        }
    }
}
