/*
 * Renders one news or promotion card and handles taps on it. Views are found on first use and
 * cached. Update sets the texts at once, then awaits the cover image and then the avatar. After
 * each wait it checks that the view model still holds the same item before it touches the like and
 * comment controls. A tap reports the item id through OnItemSelected and runs
 * NavigateToNewsDetailsCommand. A long press opens a Delete/Cancel dialog whose Delete passes the
 * current item to OnDeleteItem. Image load callbacks reach the main thread through a Handler,
 * which Dispose releases.
 */
using Android.OS;
using Android.Support.V4.Text;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Transformations;
using Java.Lang;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using System;
using System.Threading.Tasks;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class HomeNewPromotionViewHolder : BaseViewHolder<NewPromotion, NewPromotionItemViewModel>
    {
        #region Layout                

        private FFImageLoading.Views.ImageViewAsync _imageNewsImageView;
        private AppCompatTextView _titleNewsTextView;
        private AppCompatTextView _contentNewsTextView;
        private AppCompatTextView _dateNotifyTextView;
        private FFImageLoading.Views.ImageViewAsync _avataImageView;
        private AppCompatTextView _likedNumberTextView;
        private AppCompatImageButton _likedNumberImageButton;
        private AppCompatImageButton _commentImageButton;
        private AppCompatTextView _numberofCommentsTextView;

        /// <summary>
        /// Assigned by the owner and invoked only when the bound item has a non-empty id.
        /// </summary>
        public Action<string> OnItemSelected { get; set; }
        public Action<NewPromotion> OnDeleteItem { get; set; }

        public FFImageLoading.Views.ImageViewAsync ImageNewsImageView => _imageNewsImageView ?? 
             (_imageNewsImageView = ItemView.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.imageNew));

        public AppCompatTextView TitleNewsTextView => _titleNewsTextView ??
             (_titleNewsTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textNewsTitle));

        public AppCompatTextView ContentNewsTextView => _contentNewsTextView ??
             (_contentNewsTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textNewsContent));

        public AppCompatTextView DateNewsTextView => _dateNotifyTextView ??
             (_dateNotifyTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.txtDateNew));

        public FFImageLoading.Views.ImageViewAsync AvataImageView => _avataImageView ??
             (_avataImageView = ItemView.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.avatar));

        public AppCompatTextView LikedNumberTextView => _likedNumberTextView ??
             (_likedNumberTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.buttonLikedNumbers));

        public AppCompatImageButton LikedNumberImageButton => _likedNumberImageButton ??
             (_likedNumberImageButton = ItemView.FindViewById<AppCompatImageButton>(Resource.Id.imageButtonNewsLikes));
        public AppCompatTextView CommentNumberTextView => _numberofCommentsTextView ?? (_numberofCommentsTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.textNumberComments));
        public AppCompatImageButton CommentImageButton => _commentImageButton ?? (_commentImageButton = ItemView.FindViewById<AppCompatImageButton>(Resource.Id.buttonComment));
        #endregion

        public HomeNewPromotionViewHolder(View view) : base(view)
        {
            view.Click += (sender, e) =>
            {
                // Only a non-empty id is reported, but the navigation command below runs in either
                // case.
                if (!string.IsNullOrEmpty(ViewModel.NewPromotion?.NewPromotionId))
                {
                    OnItemSelected?.Invoke(ViewModel.NewPromotion.NewPromotionId);
                }

                App.Instance.Configs.IsFeatureEnabled(FeatureConstant.NewsAndOffers);
                ViewModel.NavigateToNewsDetailsCommand.Execute(null);
            };

            view.LongClickable = true;
            view.LongClick += (sender, e) =>
            {
                // The lambda reads ViewModel.NewPromotion when Delete is pressed, not when the
                // dialog is built.
                var alert = CreateNewsPromotionOptions(view, () => OnDeleteItem?.Invoke(ViewModel.NewPromotion));
                alert.Show();
            };
        }
        private Android.Support.V7.App.AlertDialog CreateNewsPromotionOptions(View view, Action onDelete)
        {
            // Cancel has an empty handler, so it only closes the dialog; the neutral Delete button
            // runs onDelete and the dialog then closes.
            return new Android.Support.V7.App.AlertDialog.Builder(view.Context)
                  .SetNeutralButton("Delete", (sender, e) =>
                  {
                      onDelete?.Invoke();
                  })
                  .SetNegativeButton("Cancel", (sender, e) =>
                  {
                  })
                  .Create();
        }

        /// <summary>
        /// Async void: callers cannot await it; after each awaited image load the call stops if the
        /// holder has been rebound to another item meanwhile.
        /// </summary>
        public async void Update(NewPromotion item)
        {
            if (item == null)
            {
                return;
            }
            // Stored first, so the ReferenceEquals checks below can tell whether a later Update
            // has replaced the item.
            ViewModel.NewPromotion = item;

            // A null description clears the text, so a recycled holder does not show another
            // item's content.
            if (item.Description != null)
            {
                var htmlDescription = HtmlCompat.FromHtml(item.Description, HtmlCompat.FromHtmlModeLegacy);
                ContentNewsTextView.Text = htmlDescription.ToString();
            }
            else
            {
                ContentNewsTextView.Text = string.Empty;
            }

            // The template's first argument is the relative age of ModifiedDate and the second is
            // the creator's name.
            DateNewsTextView.Text = string.Format(AppResources.TimeByAgentTemplate,
                                                        DateTimeHelper.TimeAgo(item.ModifiedDate),
                                                        item.CreatedByName);
            TitleNewsTextView.Text = item.Title;
            // The cover loads before the avatar. Each await can finish after the holder has been
            // rebound, hence the checks that follow.
            await ApplyCoverImage(item);
            if (!ReferenceEquals(ViewModel.NewPromotion, item))
            {
                return;
            }
            await ApplyAvatar(item);
            if (!ReferenceEquals(ViewModel.NewPromotion, item))
            {
                return;
            }
            LikedNumberTextView.Text = $"{item.NumberOfLikes}";
            CommentNumberTextView.Text = $"{item.NumberOfComments}";
            // The icon follows item.Pinned: ic_liked when true, ic_like otherwise.
            LikedNumberImageButton.SetImageResource(item.Pinned ? Resource.Drawable.ic_liked :
                         Resource.Drawable.ic_like);
            // Counters and buttons become visible only for an update that still owns the holder
            // after both image loads.
            LikedNumberTextView.Visibility = ViewStates.Visible;
            CommentNumberTextView.Visibility = ViewStates.Visible;

            LikedNumberImageButton.Visibility = ViewStates.Visible;
            CommentImageButton.Visibility = ViewStates.Visible;
        }

        private async Task ApplyAvatar(NewPromotion item)
        {
            if (!string.IsNullOrEmpty(item.AvatarUrl))
            {
                try
                {
                    // Hidden during the load; the Error and Finish callbacks post a change back to
                    // Visible, whether the load succeeds or fails.
                    AvataImageView.Visibility = ViewStates.Invisible;

                    // DownSampleInDip(20) decodes the image at a 20 dp size, and
                    // CircleTransformation crops it to a circle.
                    await ImageService.Instance.LoadUrl(item.AvatarUrl).FadeAnimation(true, false).DownSampleInDip(20).Error(
                                                        (obj) =>
                                                        {
                                                            RunOnUiThread(() =>
                                                            {
                                                                AvataImageView.Visibility = ViewStates.Visible;
                                                            });
                                                        }).Finish((obj) =>
                                                        {
                                                            RunOnUiThread(() =>
                                                            {
                                                                AvataImageView.Visibility = ViewStates.Visible;
                                                            });
                                                        }).Transform(new CircleTransformation()).IntoAsync(AvataImageView);
                }
                catch (System.Exception ex)
                {
                    // Any exception from the load clears the avatar instead of reaching Update.
                    AvataImageView.SetImageBitmap(null);
                }

            }
            else
            {
                // Without a URL the avatar is cleared, so a recycled holder does not keep an
                // earlier image.
                AvataImageView.SetImageBitmap(null);
            }
        }

        private async Task ApplyCoverImage(NewPromotion item)
        {
            if (!string.IsNullOrEmpty(item.ImageUrl))
            {
                try
                {
                    // The display's pixel width is read so the cover can be decoded at screen
                    // width rather than at full size.
                    var display = new DisplayMetrics();
                    // Needs BaseActivity.Instance to be set whenever an item has a cover URL.
                    BaseActivity.Instance.WindowManager.DefaultDisplay.GetMetrics(display);

                    ImageNewsImageView.Visibility = ViewStates.Invisible;
                    await ImageService.Instance.LoadUrl(item.ImageUrl).FadeAnimation(true, false)
                                                        .DownSample(display.WidthPixels)
                                                        .Error(
                                                        (obj) =>
                                                        {
                                                            RunOnUiThread(() =>
                                                            {
                                                                ImageNewsImageView.Visibility = ViewStates.Visible;
                                                            });
                                                        }).Finish((obj) =>
                                                        {
                                                            RunOnUiThread(() =>
                                                            {
                                                                ImageNewsImageView.Visibility = ViewStates.Visible;
                                                            });
                                                        }).IntoAsync(ImageNewsImageView);
                }
                catch (System.Exception ex)
                {
                    // Any exception from the load clears the cover instead of reaching Update.
                    ImageNewsImageView.SetImageBitmap(null);
                }
            }
            else
            {
                // Without a URL the cover is cleared, so a recycled holder does not keep an
                // earlier image.
                ImageNewsImageView.SetImageBitmap(null);
            }
        }

        /// <summary>
        /// Bound to the main looper, so posted actions run on the UI thread whatever thread the
        /// image callbacks use.
        /// </summary>
        Handler _handler = new Handler(Looper.MainLooper);
        private void RunOnUiThread(Action action)
        {
            // Post queues the action rather than running it inline, even when the caller is
            // already on the main thread.
            _handler.Post(action);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting the field to null makes a second Dispose call skip this block.
                if (_handler != null)
                {
                    _handler.Dispose();
                    _handler = null;
                }

            }
            base.Dispose(disposing);
        }
    }
}
