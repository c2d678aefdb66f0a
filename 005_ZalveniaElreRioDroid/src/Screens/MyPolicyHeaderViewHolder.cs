/*
 * Binds a group header row of the policies list, which shows a product name and a product icon.
 * The constructor tints the icon once with the branding main colour taken from the SimpleIoc
 * container. UpdateData sets the name and then starts an asynchronous FFImageLoading download of
 * the icon.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.Models;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Dorveza.Core.Definition;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyPolicyHeaderViewHolder : RecyclerView.ViewHolder
    {
        private ImageViewAsync _iconImageView;
        private AppCompatTextView _productNameTextView;
        
        /// <summary>
        /// Views are looked up on first use and cached, so FindViewById runs once per holder even
        /// when the holder is rebound.
        /// </summary>
        private ImageViewAsync IconImageView => _iconImageView ?? (_iconImageView = ItemView.FindViewById<ImageViewAsync>(Resource.Id.icon_image_view));
        
        private AppCompatTextView ProductNameTextView => _productNameTextView ?? (_productNameTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.product_name_text_view));
        
        public MyPolicyHeaderViewHolder(View itemView) : base(itemView)
        {
            var brandingConfigs = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IBrandingConfigs>();
            IconImageView.SetColorFilter(ColorUtils.FromHex(brandingConfigs.MainColor1));
        }

        public void UpdateData(string iconUrl, string productName)
        {
            ProductNameTextView.Text = productName;
            
            // With a null or empty URL no load starts, so a recycled header keeps whatever icon it
            // showed before.
            if (!string.IsNullOrEmpty(iconUrl))
            {
                Task.Run(async () =>
                {
                    // The image is downsampled to 20 dip before it goes into the view.
                    await ImageService.Instance
                        .LoadUrl(iconUrl)
                        .DownSampleInDip(20)
                        .IntoAsync(IconImageView);
                });
            }
        }
    }
}
