/*
 * Binds one text or file chat message row: a circular avatar, the local send time, the message
 * text and a selection checkbox shown only in edit mode. A tap toggles the checkbox in edit mode
 * and otherwise runs the file action set by UpdateData. A long press and each checkbox change are
 * passed on through OnLongClick and OnCheckChange, which the adapter sets before each bind.
 */
using System;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MessageChatViewHolder : BaseViewHolder<ChatMessage>
    {
        /// <summary>
        /// URL of the avatar last requested, or the user_default marker, so that rebinding with the
        /// same avatar skips a reload.
        /// </summary>
        private string _lastAvatarUrl;
        /// <summary>
        /// Tap action for file messages; null for text messages.
        /// </summary>
        private Action _onClicked;

        public Action OnLongClick { get; set; }

        public Action<bool> OnCheckChange { get; set; }

        private ImageViewAsync _avatarImageView;
        private AppCompatTextView _messageTextView;
        private AppCompatTextView _timeTextView;
        private CheckBox _selectedCheckBox;

        private ImageViewAsync AvatarImageView => _avatarImageView ?? (_avatarImageView = ItemView.FindViewById<ImageViewAsync>(Resource.Id.messageIconImageView));

        private AppCompatTextView MessageTextView => _messageTextView ?? (_messageTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.messageTextView));

        private AppCompatTextView TimeTextView => _timeTextView ?? (_timeTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.timeTextView));

        private CheckBox SelectedCheckBox => _selectedCheckBox ?? (_selectedCheckBox = ItemView.FindViewById<CheckBox>(Resource.Id.selectedCheckBox));

        private bool _isEditMode;
        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                _isEditMode = value;
                // Setting the mode shows or hides the checkbox at once, and Gone also frees its
                // space.
                UpdateUI(value);
            }
        }

        public MessageChatViewHolder(View itemView) : base(itemView)
        {
            Initialize();

            ItemView.Click += (sender, e) =>
                {
                    // In edit mode a tap toggles selection; otherwise a tap on a file row opens the file.
                    if (IsEditMode)
                        SelectedCheckBox.Checked = !SelectedCheckBox.Checked;
                    else
                        _onClicked?.Invoke();
                };

            ItemView.LongClick += (sender, e) =>
            {
                OnLongClick?.Invoke();
            };
        }

        private void Initialize()
        {
            Typeface typeface = TypefaceManager.Instance.GetFont(ItemView.Context, "Fonts/OpenSans-Regular.ttf");
            MessageTextView.Typeface = typeface;
            TimeTextView.Typeface = typeface;

            // Subscribed once here, so each checkbox change, including one made in code, reaches
            // whatever OnCheckChange holds at that moment.
            SelectedCheckBox.CheckedChange += OnCheckedChange;
        }

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            OnCheckChange?.Invoke(e.IsChecked);
        }

        public override void UpdateData(ChatMessage model)
        {
            // A null model only reaches the base, and the row keeps whatever it showed before.
            base.UpdateData(model);

            if (model != null)
            {
                LoadAvatar(model);

                // hh:mm tt is a 12-hour clock with the culture's AM/PM designator, so 14:05 local
                // time shows as 02:05 PM.
                TimeTextView.Text = model.CreatedDatetimeUTC.ToLocalTime().ToString("hh:mm tt");
                // This fires CheckedChange. Because the adapter set OnCheckChange for this same
                // message first, the value written back to IsSelected is the one just read.
                SelectedCheckBox.Checked = model.IsSelected;

                if (model.IsFile)
                {
                    SpannableString content = new SpannableString(model.Content);
                    // The URL span covers the whole text, from 0 to Content.Length.
                    content.SetSpan(new Android.Text.Style.URLSpan(model.FileUrl), 0, model.Content.Length, 0);
                    MessageTextView.TextFormatted = content;
                    _onClicked = () =>
                    {
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, model.FileUrl, false);
                    };
                }
                else
                {
                    MessageTextView.Text = model.Content ?? string.Empty;
                    // Cleared so that a recycled holder which last showed a file no longer opens
                    // it on tap.
                    _onClicked = null;
                }
            }
        }

        private void LoadAvatar(ChatMessage message)
        {
            if (message.AvatarUrl != _lastAvatarUrl)
            {
                // The border is 10dp converted to pixels, and the image is downsampled to 40dp
                // wide before the circular crop.
                float borderWidth = UnitConverter.ConvertDpToPx(ItemView.Context, 10);

                if (!string.IsNullOrEmpty(message.AvatarUrl))
                {
                    _lastAvatarUrl = message.AvatarUrl;
                    // The load runs on a thread-pool task and is not awaited, so UpdateData
                    // returns before the avatar appears.
                    Task.Run(async () => await ImageService.Instance
                    .LoadUrl(message.AvatarUrl)
                    .DownSampleInDip(width: 40)
                    .Transform(new CircleTransformation(borderWidth, "#E3F8F5"))
                    .IntoAsync(AvatarImageView));
                }
                else
                {
                    // An empty URL falls back to the bundled user_default image, and the same name
                    // is stored as the marker.
                    _lastAvatarUrl = "user_default";
                    Task.Run(async () => await ImageService.Instance
                    .LoadCompiledResource("user_default")
                    .DownSampleInDip(width: 40)
                    .Transform(new CircleTransformation(borderWidth, "#E3F8F5"))
                    .IntoAsync(AvatarImageView));
                }
            }
        }

        private void UpdateUI(bool isEditMode)
        {
            if(isEditMode)
            {
                SelectedCheckBox.Visibility = ViewStates.Visible;
            }
            else
            {
                SelectedCheckBox.Visibility = ViewStates.Gone;
            }
        }
    }
}
