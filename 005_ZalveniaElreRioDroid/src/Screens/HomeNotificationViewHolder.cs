/*
 * Binds one notification to a home-list row: a circular sender avatar or type-based icon, a
 * plain-text description, a title styled by read state and a relative creation time. Update stores
 * the notification in the view model first, decodes its JSON payload and awaits avatar loading.
 * Because it is async void and the holder can be reused meanwhile, it skips the text views when
 * the view model no longer holds this item. Tapping the row runs the view model's detail
 * navigation and, for an unread notification, decrements the manager's notification count.
 */
using System;
using Android.Graphics;
using Android.Support.V4.Text;
using Android.Text;
using Android.Widget;
using Dorveza.Core.Definition;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Transformations;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Droid.Helper;
using FFImageLoading.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
	public class HomeNotificationViewHolder : BaseViewHolder<Notification, NotificationItemViewModel>
    {
		public HomeNotificationViewHolder(Android.Views.View view) : base(view)
        {
			view.Click += (sender, e) => 
            {
                // Navigation runs first; the count drops afterwards only if the status is still
                // not Read at that moment.
                ViewModel.NavigateToDetailCommand.Execute(null);
                if(ViewModel.Notification.Status != NotificationStatus.Read)
                {
                    NotificationManager.Instance.DecreaseNotificationNumber();
                }
            };
        }

		private ImageViewAsync _avataImageView;
		/// <summary>
		/// Each child view is looked up on first access and cached for the life of the holder,
		/// which the RecyclerView reuses across items.
		/// </summary>
		public ImageViewAsync AvataImageView => _avataImageView ?? (_avataImageView = ItemView.FindViewById<ImageViewAsync>(Resource.Id.avataImageView));
        public TextView TitleNotifyTextView => _titleNotifyTextView ?? (_titleNotifyTextView = ItemView.FindViewById<TextView>(Resource.Id.titleNotifyTextView));

        private TextView _titleNotifyTextView;

        public TextView DesciptionNotifyTextView => _desciptionNotifyTextView ?? (_desciptionNotifyTextView = ItemView.FindViewById<TextView>(Resource.Id.desciptionNotifyTextView));

        private TextView _desciptionNotifyTextView;

        public TextView DateNotifyTextView => _dateNotifyTextView ?? (_dateNotifyTextView = ItemView.FindViewById<TextView>(Resource.Id.dateNotifyTextView));

        private TextView _dateNotifyTextView;

        /// <summary>
        /// Chooses an icon from the payload's type string: RenewalDetail gets the service icon, and
        /// any other value, parseable or not, gets the circular default avatar. A null or empty
        /// type loads nothing, so the image view keeps whatever it showed last.
        /// </summary>
        private async void HandleNotificationIcon(NotificationData notificationData)
        {
            var action = notificationData.NotificationType;
            var notificationClickAction = default(NotificatonClickAction);
            if (!string.IsNullOrEmpty(action))
            {
                // When parsing fails, TryParse leaves notificationClickAction at its default and
                // returns false, which routes that case to the default avatar.
                var result = Enum.TryParse(action, out notificationClickAction);
                if(result && notificationClickAction == NotificatonClickAction.RenewalDetail)
                {
                    await FFImageLoading.ImageService.Instance.LoadCompiledResource("ic_service_notification").IntoAsync(AvataImageView);
                }
                else
                {
                    await FFImageLoading.ImageService.Instance.LoadCompiledResource("user_default").Transform(new CircleTransformation()).IntoAsync(AvataImageView);
                }
            }
        }

        public async void Update(Notification item)
        {
            // set data
            ViewModel.Notification = item;
            // The payload is stored as a JSON string; a notification without one is shown with an
            // empty payload.
            NotificationData notificationData = string.IsNullOrEmpty(item.NotificationData) ? new NotificationData() : JsonConvert.DeserializeObject<NotificationData>(item.NotificationData);

            // set icon
            if(notificationData.SenderAvatarId != null)
            {
                // If has avatar id
                try
                {
                    // Any failure while building the URL or loading the image falls back to the
                    // circular default avatar.
                    string avatarId = ServiceManager.GetImageUrl(notificationData.SenderAvatarId);
                    await FFImageLoading.ImageService.Instance.LoadUrl(avatarId).Transform(new CircleTransformation()).IntoAsync(AvataImageView);
                }
                catch (Exception)
                {
                    await FFImageLoading.ImageService.Instance.LoadCompiledResource("user_default").Transform(new CircleTransformation()).IntoAsync(AvataImageView);
                }
            }
            else
            {
                // If hasn't sender avatar id
                HandleNotificationIcon(notificationData);
            }

            // The holder may have been rebound to another notification while the avatar loaded.
            if (ViewModel.Notification != item)
            {
                return;
            }

            // set desciption
            if(notificationData.Description != null)
            {
                ISpanned spanned = HtmlCompat.FromHtml(notificationData.Description, HtmlCompat.FromHtmlModeLegacy);
                // The HTML is parsed and then flattened to its text, so tags and entities are
                // resolved but no styling reaches the view.
                DesciptionNotifyTextView.Text = spanned.ToString();
            }
            else
            {
                DesciptionNotifyTextView.Text = AppResources.Description;
            }

            // set typeface
            Typeface typeface;
            // Unread notifications get a semibold title in the branding's MainColor1; read ones
            // get a regular black title.
            if (item.Status != NotificationStatus.Read)
            {
				IBrandingConfigs config = SimpleIoc.Default.GetInstance<IBrandingConfigs>();
				typeface = TypefaceManager.Instance.GetFont(Android.App.Application.Context, "Fonts/OpenSans-Semibold.ttf");
                TitleNotifyTextView.SetTextColor(ColorUtils.FromHex(config.MainColor1));
            }
            else
            {
                typeface = TypefaceManager.Instance.GetFont(Android.App.Application.Context, "Fonts/OpenSans-Regular.ttf");
                TitleNotifyTextView.SetTextColor(Color.Black);
            }
            TitleNotifyTextView.Typeface = typeface;

            // set title
            TitleNotifyTextView.Text = notificationData.Title ?? AppResources.NewMessage;

            // Shows the UTC creation time relative to now through TimeAgo.
            DateNotifyTextView.Text = item.CreatedOnUtc.TimeAgo();
        }
    }
}
