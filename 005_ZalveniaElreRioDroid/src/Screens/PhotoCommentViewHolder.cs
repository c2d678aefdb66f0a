/*
 * Binds one photo comment row: avatar, local time, a thumbnail of the attached image, and a
 * selection checkbox shown in edit mode. The thumbnail comes from AttachmentUrl when present,
 * otherwise from the raw ImageData bytes. Tapping the thumbnail opens a full-screen IImageViewer
 * on the same source, using the same precedence. The constructor runs Initialize and then
 * InitImageViewer, which creates the menu adapter and wires the click handlers once. UpdateData
 * stores the model in _model and starts the image loads, so the tap handlers act on whichever
 * comment was bound last; in edit mode a row tap toggles the checkbox, reported through
 * OnCheckChange.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using Android.Graphics;
    using Android.Support.V7.Widget;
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
    using Zalvenia.ElreRio.Droid.Implementations;
    using Zalvenia.ElreRio.Droid.Implementations.ImageViewerModels;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    public class PhotoCommentViewHolder : BaseViewHolder<Comment>
    {
        #region Private Fields

        /// <summary>
        /// Last avatar URL, or the "user_default" marker, loaded into this holder; LoadAvatar skips
        /// reloading when the new comment's URL matches it.
        /// </summary>
        private string _lastAvatarUrl;

        #endregion Private Fields

        #region View Component        

        private ImageViewAsync _avatarImageView;

        private ImageViewAsync AvatarImageView =>
            _avatarImageView ?? (_avatarImageView = ItemView.FindViewById<ImageViewAsync>(Resource.Id.ivAvatar));

        private ImageViewAsync _photoImageView;

        private ImageViewAsync PhotoImageView => _photoImageView ?? (_photoImageView = ItemView.FindViewById<ImageViewAsync>
            (Resource.Id.ivPhoto));

        private AppCompatTextView _timeTextView;

        private AppCompatTextView TimeTextView => _timeTextView ?? (_timeTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.tvSummaryDate));

        private ImageViewerMenuItemAdapter _adapter;
        private IImageViewer _imageViewer;

        /// <summary>
        /// Resolved from the service locator on first use rather than in the constructor; by then
        /// InitImageViewer has created _adapter, so the viewer receives that menu adapter.
        /// </summary>
        private IImageViewer ImageViewer
        {
            get
            {
                if (_imageViewer == null)
                {
                    _imageViewer = ServiceLocator.Current.GetInstance<IImageViewer>();
                    _imageViewer.MenuAdapter = _adapter;
                }

                return _imageViewer;
            }
        }

        private CheckBox _selectedCheckBox;
        private CheckBox SelectedCheckBox => _selectedCheckBox ?? (_selectedCheckBox = ItemView.FindViewById<CheckBox>(Resource.Id.checkedBox));

        public Action OnLongClick { get; set; }
        public Action<bool> OnCheckChange { get; set; }

        private bool _isEditMode;

        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                _isEditMode = value;

                this.UpdateUI(value);
            }
        }

        #endregion View Component

        #region Constructor

        public PhotoCommentViewHolder(View itemView) : base(itemView)
        {
            Initialize();
            InitImageViewer(itemView);
        }

        private void InitImageViewer(View view)
        {
            _adapter = new ImageViewerMenuItemAdapter();
            _adapter.Context = view.Context;

            PhotoImageView.Click += (sender, e) =>
            {
                // _model is null until the first UpdateData, so a tap before binding does nothing.
                // When a comment carries both, the URL wins over the image bytes.
                var urlImage = _model?.AttachmentUrl;
                if (!string.IsNullOrEmpty(urlImage))
                {
                    var model = new UrlModel { Url = urlImage };

                    // The menu adapter gets the same single source that is shown, so its menu
                    // actions refer to the image on screen.
                    _adapter.ImageUrls = new List<string> { urlImage };
                    ImageViewer?.Show(new List<UrlModel> { model });
                    ImageViewer.MenuAdapter = _adapter;
                }
                else if(_model?.ImageData != null)
                {
                    var model = new ImageDataModel { ImageData = _model.ImageData };

                    _adapter.ImageData = new List<byte[]> { _model.ImageData };
                    ImageViewer?.Show(new List<ImageDataModel> { model });
                    ImageViewer.MenuAdapter = _adapter;
                }
            };

            ItemView.Click += (sender, e) =>
            {
                // Unlike text comments, a row tap outside edit mode has no action; only the photo
                // itself opens the viewer.
                if (this.IsEditMode)
                {
                    this.SelectedCheckBox.Checked = !this.SelectedCheckBox.Checked;
                }
            };

            ItemView.LongClick += (sender, e) => { OnLongClick?.Invoke(); };

            this.SelectedCheckBox.CheckedChange += this.OnCheckedChange;
        }

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            this.OnCheckChange?.Invoke(e.IsChecked);
        }

        #endregion Constructor

        #region Ultils methods        
        private void Initialize()
        {
            var typeface = TypefaceManager.Instance.GetFont(ItemView.Context, "Fonts/OpenSans-Regular.ttf");
            TimeTextView.Typeface = typeface;
        }

        /// <summary>
        /// Stores the comment in the inherited _model field, which the photo tap handler reads.
        /// </summary>
        public override void UpdateData(Comment model)
        {
            this._model = model;

            if (model != null)
            {
                TimeTextView.Text = model.CreatedAtUTC.ToLocalTime().ToString("hh:mm tt");
                // Assigning Checked raises CheckedChange when the value differs, so OnCheckChange
                // can fire during binding as well as on taps.
                this.SelectedCheckBox.Checked = model.IsSelected;

                #region Setup Data

                LoadAvatar(model);

                if (!string.IsNullOrEmpty(model.AttachmentUrl))
                {
                    #region Update UI

                    // Thumbnail loads run on a worker thread through FFImageLoading, downsampled
                    // to 120 dip; unlike the avatar, they are not skipped when the source is
                    // unchanged.
                    Task.Run(async () =>
                    {
                        await ImageService.Instance
                            .LoadUrl(model.AttachmentUrl)
                            .DownSampleInDip(120)
                            .IntoAsync(this.PhotoImageView);
                    });

                    #endregion Update UI
                }
                else if (model.ImageData != null)
                {
                    #region Update UI

                    Task.Run(async () =>
                    {
                        // The bytes are wrapped in a MemoryStream and handed to LoadStream through
                        // a factory that returns that stream.
                        Stream stream = new MemoryStream(model.ImageData);

                        await ImageService.Instance
                            .LoadStream(_ => Task.Run(() => stream))
                            .DownSampleInDip(120)
                            .IntoAsync(this.PhotoImageView);
                    });

                    #endregion Update UI
                }

                #endregion Setup Data
            }
        }

        #endregion Ultils methods

        #region Private Methods

        /// <summary>
        /// Loads the avatar at 40 dip, cropped to a circle with a 10 dp border converted to pixels.
        /// An empty URL falls back to the bundled "user_default" image and records that marker.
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

        /// <summary>
        /// Only switches the checkbox's visibility; its checked state is left as it is.
        /// </summary>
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

        #endregion Private Methods
    }
}
