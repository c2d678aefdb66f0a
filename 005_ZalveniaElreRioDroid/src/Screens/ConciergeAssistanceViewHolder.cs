/*
 * Binds one concierge or assistance model to a list row. The title, description and icon views are
 * looked up on first use and cached. The constructor gives both text views the same font and wires
 * a tap on the row to the view model's NavigateToDetailsCommand. UpdateDataModel stores the model
 * on the view model, sets the texts and loads the icon.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using FFImageLoading;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ConciergeAssistanceViewHolder : BaseViewHolder<ConciergeAndAssistance, SerivceItemViewModel>
    {
        private FFImageLoading.Views.ImageViewAsync _conciergeAssistanceAvatarImageView;
        private AppCompatTextView _conciergeAssistanceTitleTextView;
        private AppCompatTextView _conciergeAssistanceDescriptionTextView;
        /// <summary>
        /// Each accessor calls FindViewById only on first use and keeps the result in its backing
        /// field.
        /// </summary>
        protected FFImageLoading.Views.ImageViewAsync ConciergeAssistanceAvatarImageView
            => _conciergeAssistanceAvatarImageView ?? (_conciergeAssistanceAvatarImageView = ItemView.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.imgvIconMyServices));

        protected AppCompatTextView ConciergeAssistanceTitleTextView
            => _conciergeAssistanceTitleTextView ?? (_conciergeAssistanceTitleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textNameMyServices));

        protected AppCompatTextView ConciergeAssistanceDescriptionTextView
            => _conciergeAssistanceDescriptionTextView ?? (_conciergeAssistanceDescriptionTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textDescriptionMyServices));

        private void InitStyle()
        {
            ConciergeAssistanceTitleTextView.Typeface = TypefaceManager.Instance.GetFont(Android.App.Application.Context, "Fonts/Aller_Lt.ttf");
            ConciergeAssistanceDescriptionTextView.Typeface = TypefaceManager.Instance.GetFont(Android.App.Application.Context, "Fonts/Aller_Lt.ttf");
        }
        public ConciergeAssistanceViewHolder(View itemView) : base(itemView)
        {
            InitStyle();
            itemView.Click += (sender, e) =>
            {
              // ViewModel is read when the tap happens, so a recycled holder navigates for the
              // model it was bound to last.
              ViewModel.NavigateToDetailsCommand.Execute(null);
            };
        }

        public void UpdateDataModel(ConciergeAndAssistance model)
        {
            // A null model leaves every view showing the previous model's contents.
            if (model != null)
            {
                ViewModel.ConciergeAndAssistance = model;
                ConciergeAssistanceTitleTextView.Text = model.Title;
                ConciergeAssistanceDescriptionTextView.Text = model.ShortDescription;
                // Only a null URL falls back to the bundled icon_invalid_image resource; any other
                // value, even an empty string, goes to LoadUrl.
                if (model.IconUrl != null)
                {
                    var task_ = ImageService.Instance.LoadUrl(model.IconUrl).IntoAsync(ConciergeAssistanceAvatarImageView);
                }
                else
                {
                    var task_ = ImageService.Instance.LoadCompiledResource("icon_invalid_image").IntoAsync(ConciergeAssistanceAvatarImageView);
                }
            }
        }
    }
}
