/*
 * Binds one chat comment row: sender avatar, local send time, either plain text or an attachment
 * name, and a selection checkbox shown only in edit mode. UpdateData fills the views and sets the
 * tap action for the current comment. The click handler wired once in Initialize runs that action
 * outside edit mode, and inside edit mode toggles the checkbox instead. Checkbox changes, whether
 * from a tap or from binding, flow out through OnCheckChange, and long presses go out through
 * OnLongClick. The avatar is reloaded only when its URL differs from the last one loaded into this
 * holder.
 */
using Zalvenia.ElreRio.Core;
namespace Zalvenia.ElreRio.Droid.Screens
{
    using Android.Graphics;
    using Android.Support.V7.Widget;
    using Android.Text;
    using Android.Text.Style;
    using Android.Views;
    using Android.Widget;
    using Dorveza.Core.Interfaces.Views;
    using Dorveza.Droid.Helpers;
    using Dorveza.Droid.Views;
    using FFImageLoading;
    using FFImageLoading.Transformations;
    using FFImageLoading.Views;
    using Microsoft.Practices.ServiceLocation;
    using Zalvenia.ElreRio.Core.Models;
    using Zalvenia.ElreRio.Droid.Helper;
    using System;
    using System.IO;
    using System.Threading.Tasks;

    public class MessageCommentViewHolder : BaseViewHolder<Comment>
    {
        /// <summary>
        /// URL of the avatar last requested for this holder, or the marker "user_default" after a
        /// fallback load; LoadAvatar compares against it to skip reloading when a recycled holder
        /// is rebound.
        /// </summary>
        private string _lastAvatarUrl;
        /// <summary>
        /// Tap action for the bound comment, replaced on every UpdateData: a navigation for file
        /// comments, null for text comments.
        /// </summary>
        private Action _onClicked;

        #region View Component        

        private ImageViewAsync _avatarImageView;

        private ImageViewAsync AvatarImageView =>
          _avatarImageView ?? (_avatarImageView = ItemView.FindViewById<ImageViewAsync>(Resource.Id.ivAvatar));

        private AppCompatTextView _messageTextView;

        private AppCompatTextView MessageTextView => _messageTextView ??
            (_messageTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.tvMessage));

        private AppCompatTextView _timeTextView;

        private AppCompatTextView TimeTextView => _timeTextView ?? (_timeTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.tvSummaryDate));

        private CheckBox _selectedCheckBox;
        private bool _isEditMode;

        private CheckBox SelectedCheckBox => _selectedCheckBox ?? (_selectedCheckBox = ItemView.FindViewById<CheckBox>(Resource.Id.checkedBox));

        public Action OnLongClick { get; set; }
        public Action<bool> OnCheckChange { get; set; }

        /// <summary>
        /// The setter also shows or hides the checkbox immediately.
        /// </summary>
        public bool IsEditMode
        {
            get => this._isEditMode;
            set
            {
                this._isEditMode = value;

                this.UpdateUI(value);
            }
        }

        #endregion View Component

        #region Constructor
        public MessageCommentViewHolder(View itemView) : base(itemView)
        {
            Initialize();
        }

        #endregion Constructor

        #region Ultis Methods        

        private void Initialize()
        {
            // The file tap action built in UpdateData calls Navigator, so it has to be resolved
            // before any binding.
            Navigator = ServiceLocator.Current.GetInstance<INavigator>();

            var typeface = TypefaceManager.Instance.GetFont(ItemView.Context, "Fonts/OpenSans-Regular.ttf");
            MessageTextView.Typeface = typeface;
            TimeTextView.Typeface = typeface;

            // Handlers are attached once here rather than in UpdateData, so rebinding a recycled
            // holder does not stack duplicate subscriptions.
            this.SelectedCheckBox.CheckedChange += this.OnCheckedChange;

            // The file-open action runs on a tap outside edit mode; in edit mode a tap only
            // toggles the checkbox.
            ItemView.Click += (sender, e) =>
            {
                if (!this.IsEditMode)
                {
                    _onClicked?.Invoke();
                }
                else
                {
                    this.SelectedCheckBox.Checked = !this.SelectedCheckBox.Checked;
                }
            };

            ItemView.LongClick += (sender, e) => { OnLongClick?.Invoke(); };
        }

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            this.OnCheckChange?.Invoke(e.IsChecked);
        }

        private void UpdateUI(bool isEditMode)
        {
            if (isEditMode)
            {
                this.SelectedCheckBox.Visibility = ViewStates.Visible;
            }
            else
            {
                this.SelectedCheckBox.Visibility = ViewStates.Gone;
            }
        }

        public override void UpdateData(Comment model)
        {
            base.UpdateData(model);
            if (model != null)
            {
                LoadAvatar(model);

                // Converts the UTC timestamp to device local time; "hh:mm tt" is a 12-hour format,
                // so 14:05 shows as 02:05 PM in an English culture.
                TimeTextView.Text = model.CreatedAtUTC.ToLocalTime().ToString("hh:mm tt");

                // Assigning Checked raises CheckedChange when the value actually changes, so
                // OnCheckChange also fires during binding, not only on user taps.
                this.SelectedCheckBox.Checked = model.IsSelected;

                if (model.IsFile)
                {
                    var text = new SpannableString(model.AttachmentName);
                    // The URLSpan covers the whole attachment name; a tap on the row is handled by
                    // the row click, which runs _onClicked.
                    text.SetSpan(new URLSpan(model.AttachmentUrl), 0, model.AttachmentName.Length, 0);
                    MessageTextView.TextFormatted = text;
                    _onClicked = () =>
                    {
                        Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, model.AttachmentUrl);
                    };
                }
                else
                {
                    MessageTextView.Text = model.Content ?? string.Empty;
                    // Cleared so a recycled holder that last showed a file does not keep opening
                    // that file.
                    _onClicked = null;
                }
            }
        }

        private bool CheckFileAvailable(string fileName)
        {
            return Core.Definition.Constant.FileExtension.Contains
              (System.IO.Path.GetExtension(fileName.Replace("\"", "")).ToUpper());
        }

        #endregion Ultis Methods

        #region Private Methods

        /// <summary>
        /// Loads the avatar off the UI thread through FFImageLoading, downsampled to 40 dip and
        /// cropped to a circle with a 10 dp border converted to pixels. An empty URL loads the
        /// bundled "user_default" image and records that marker instead.
        /// </summary>
        private void LoadAvatar(Comment message)
        {
            if (this._lastAvatarUrl != message.AvatarUrl)
            {
                var borderWidth = UnitConverter.ConvertDpToPx(this.ItemView.Context, 10f);
                if (!string.IsNullOrEmpty(message.AvatarUrl))
                {
                    _lastAvatarUrl = message.AvatarUrl;

                    #region Update UI

                    Task.Run(async () =>
                    {
                        await ImageService.Instance
                            .LoadUrl(message.AvatarUrl)
                            .DownSampleInDip(40)
                            .Transform(new CircleTransformation(borderWidth, "#E3F8F5"))
                            .IntoAsync(this.AvatarImageView);
                    });

                    #endregion Update UI

                }
                else
                {
                    this._lastAvatarUrl = "user_default";

                    #region Update UI

                    Task.Run(async () =>
                    {
                        await ImageService.Instance
                                .LoadCompiledResource("user_default")
                                 .DownSampleInDip(40)
                                .Transform(new CircleTransformation(borderWidth, "#E3F8F5"))
                                .IntoAsync(this.AvatarImageView);
                    });

                    #endregion Update UI
                }
            }
        }

        #endregion Private Methods
    }
}
