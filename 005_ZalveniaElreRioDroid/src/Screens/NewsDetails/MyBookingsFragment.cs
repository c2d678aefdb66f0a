/*
 * Two RecyclerView row holders: one shows a news comment (author, text, relative time, round
 * avatar), the other a booking (organizer's first name, type, title, time and place, round avatar)
 * and opens that booking's details when tapped. Each finds its child views by id on first use and
 * caches them in fields. Update posts the binding to the current BaseActivity's UI thread and,
 * after setting the text, awaits an FFImageLoading request into the avatar view. The loader's
 * Error and Finish callbacks post back to the main looper through a private Handler, which Dispose
 * releases.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens.NewsDetails
{
    public class NewsDetailsCommentViewHolder : BaseViewHolder<Zalvenia.ElreRio.Core.Models.NewsPostCommentDetails>
    {
        AppCompatTextView _nameTextView;
        AppCompatTextView _contentTextView;
        AppCompatTextView _postedDateTextView;
        FFImageLoading.Views.ImageViewAsync _avataImageView;

        /// <summary>
        /// The lookup runs on first access only; after that the cached view is returned, so
        /// rebinding a recycled row skips FindViewById.
        /// </summary>
        public FFImageLoading.Views.ImageViewAsync AvatarImageView => _avataImageView ?? (_avataImageView = ItemView.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.imgAvatar));
        public AppCompatTextView NameTextView => _nameTextView ?? (_nameTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.txtName));
        public AppCompatTextView ContentTextView => _contentTextView ?? (_contentTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.txtContent));
        public AppCompatTextView PostedDateTextView => _postedDateTextView ?? (_postedDateTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.txtDate));
        /// <summary>
        /// Bound to the main looper, so actions posted from image-loader callbacks run on the UI
        /// thread, whichever thread the callback fires on.
        /// </summary>
        Handler _handler = new Handler(Android.OS.Looper.MainLooper);
        /// <summary>
        /// Built once per holder and reused for every avatar load of this row.
        /// </summary>
        FFImageLoading.Transformations.CircleTransformation _circleTransformation = new FFImageLoading.Transformations.CircleTransformation(25, "#e5e5e5");


        public NewsDetailsCommentViewHolder(View view) : base(view)
        {
        }

        /// <summary>
        /// The null check is inside the posted action, so a null item changes nothing and the row
        /// keeps whatever text it showed before.
        /// </summary>
        public void Update(Zalvenia.ElreRio.Core.Models.NewsPostCommentDetails item)
        {
            ((Dorveza.Droid.Views.BaseActivity)Dorveza.Droid.Views.BaseActivity.Instance).RunOnUiThread(async () =>
            {
                if (item == null)
                    return;
                NameTextView.Text = item.CreatedByFullName;
                ContentTextView.Text = item.Content;
                PostedDateTextView.Text = Core.Helpers.DateTimeHelper.TimeAgo(item.CreatedUtc);
                // RunOnUiThread takes an Action, so this async lambda is not awaited by Update;
                // Update returns before the avatar load finishes.
                await ApplyAvatar(item);
            });
        }
        async Task ApplyAvatar(Zalvenia.ElreRio.Core.Models.NewsPostCommentDetails item)
        {
            if (!string.IsNullOrEmpty(item.AvatarUrl))
            {
                try
                {
                    // Hidden while loading; both the Error and the Finish callbacks make it
                    // visible again, so it reappears whether the load succeeds or fails.
                    AvatarImageView.Visibility = ViewStates.Invisible;
                    await FFImageLoading.TaskParameterExtensions.IntoAsync(FFImageLoading.ImageService.Instance
                        .LoadUrl(item.AvatarUrl)
                        .FadeAnimation(true)
                        .Transform(_circleTransformation)
                        .DownSampleInDip(20)
                        .Error((obj) => RunOnUiThread(() => AvatarImageView.Visibility = ViewStates.Visible))
                        .Finish((obj) => RunOnUiThread(() => AvatarImageView.Visibility = ViewStates.Visible)), AvatarImageView);
                }
                catch (Exception)
                {
                    // If the request throws, the bitmap is cleared so a recycled row does not go
                    // on showing an earlier comment's avatar.
                    AvatarImageView.SetImageBitmap(null);
                }
            }
            else
            {
                AvatarImageView.SetImageBitmap(null);
            }
        }

        /// <summary>
        /// Queues the action on the main-looper Handler; it runs later, not inline, even when
        /// called from the UI thread.
        /// </summary>
        void RunOnUiThread(Action action)
        {
            _handler.Post(action);
        }
        protected override void Dispose(bool disposing)
        {
            // Nulling the field makes a repeated Dispose skip the Handler.
            if (disposing && _handler != null)
            {
                _handler.Dispose();
                _handler = null;
            }
            base.Dispose(disposing);

        }
    }
}

namespace Zalvenia.ElreRio.Droid.Screens.MyBookings
{
    public class MyBookingsViewHolder : BaseViewHolder<Booking>
    {
        AppCompatTextView _agentNameTextView;
        AppCompatTextView _bookingTypeTextView;
        AppCompatTextView _bookingTitleTextView;
        AppCompatTextView _bookingTimeTextView;
        FFImageLoading.Views.ImageViewAsync _agentAvataImageView;

        /// <summary>
        /// Reassigned on every Update. The click handler wired in the constructor reads it at tap
        /// time, so a recycled row always navigates for the booking it was last bound to. Before
        /// the first bind it is null, and a tap does nothing.
        /// </summary>
        public Action onItemSelected;

        public FFImageLoading.Views.ImageViewAsync AgentAvatarImageView => _agentAvataImageView ?? (_agentAvataImageView = ItemView.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.booking_agent_avatar));
        public AppCompatTextView AgentNameTextView => _agentNameTextView ?? (_agentNameTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.booking_agent_name));
        public AppCompatTextView BookingTypeTextView => _bookingTypeTextView ?? (_bookingTypeTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.booking_type));
        public AppCompatTextView BookingTitleTextView => _bookingTitleTextView ?? (_bookingTitleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.booking_title));
        public AppCompatTextView BookingTimeLocationTextView => _bookingTimeTextView ?? (_bookingTimeTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.booking_time));
        Handler _handler = new Handler(Android.OS.Looper.MainLooper);
        FFImageLoading.Transformations.CircleTransformation _circleTransformation = new FFImageLoading.Transformations.CircleTransformation(25, "#e5e5e5");

        public MyBookingsViewHolder(View view) : base(view)
        {
            // Colours are read from App.Instance.Configs once, when the holder is created, so a
            // recycled row keeps the colours it was created with.
            BookingTitleTextView.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1, 255));
            view.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor2, 255));
            view.Click += (sender, e) => onItemSelected?.Invoke();
        }

        public void Update(Booking model)
        {
            ((Dorveza.Droid.Views.BaseActivity)Dorveza.Droid.Views.BaseActivity.Instance).RunOnUiThread(async () =>
            {
                if (model == null)
                    return;
                // Only the text before the first space is shown: "first last" gives "first", and a
                // name without a space is shown whole. A leading space yields an empty first part,
                // so the name shows blank.
                AgentNameTextView.Text = model.Organizer.Split(" ", StringSplitOptions.None)[0];
                BookingTypeTextView.Text = model.EventType;
                BookingTitleTextView.Text = model.Title;
                BookingTimeLocationTextView.Text = model.TimeDateLocation;
                // Set before the avatar await, so a tap made while the avatar is still loading
                // targets this booking.
                onItemSelected = () => ServiceLocator.Current.GetInstance<Dorveza.Core.Interfaces.Views.INavigator>().NavigateTo((int)ScreenKey.MyBookingDetails, model.BookingId, false);
                await ApplyAvatar(model);
            });
        }

        async Task ApplyAvatar(Booking item)
        {
            // As in the comment holder, the image is cleared when there is no avatar, so a recycled
            // row does not keep the earlier organizer's image.
            if (!string.IsNullOrEmpty(item.OrganizerAvatarFileId))
            {
                try
                {
                    // The organizer avatar value goes to LoadUrl as it stands. Unlike the comment
                    // holder, the view is not hidden first, and a thrown exception is ignored, so
                    // the view stays as the loader left it.
                    await FFImageLoading.TaskParameterExtensions.IntoAsync(FFImageLoading.ImageService.Instance
                        .LoadUrl(item.OrganizerAvatarFileId)
                        .FadeAnimation(true)
                        .Transform(_circleTransformation)
                        .DownSampleInDip(20)
                        .Error((obj) => RunOnUiThread(() => AgentAvatarImageView.Visibility = ViewStates.Visible))
                        .Finish((obj) => RunOnUiThread(() => AgentAvatarImageView.Visibility = ViewStates.Visible)), AgentAvatarImageView);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                AgentAvatarImageView.SetImageBitmap(null);
            }
        }

        void RunOnUiThread(Action action)
        {
            _handler.Post(action);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _handler != null)
            {
                _handler.Dispose();
                _handler = null;
            }
            base.Dispose(disposing);
        }
    }
}
