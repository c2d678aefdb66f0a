/*
 * Binds a chat message that carries a photo into a list row: sender avatar, send time, the photo
 * and a selection checkbox. UpdateData fills the views and starts image loads on background tasks,
 * using FileUrl first and ImageData otherwise. Tapping the photo opens the image viewer with that
 * same source. In edit mode a row tap toggles the checkbox, and the change is passed on through
 * OnCheckChange. A long press is passed on through OnLongClick.
 */
using System;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Models;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Implementations;
using Zalvenia.ElreRio.Droid.Implementations.ImageViewerModels;
using FFImageLoading.Views;
using Dorveza.Droid.Helpers;
using System.Threading.Tasks;

namespace Dorveza.Droid.Views
{
    using Resource = Zalvenia.ElreRio.Droid.Resource;

	/// <summary>
	/// <para>View holder to display a photo chat message.</para>
	/// </summary>
	public class PhotoChatViewHolder : BaseViewHolder<ChatMessage>
	{
		/// <summary>
		/// Source of the avatar shown now, either a URL or the marker "user_default"; LoadAvatar
		/// compares against it so a rebind with the same avatar URL starts no new load.
		/// </summary>
		private String _lastAvatarUrl;
		private ImageViewAsync _avatarImageView;
		private ImageViewAsync _photoImageView;
        private Android.Support.V7.Widget.AppCompatTextView _timeTextView;
		/// <summary>
		/// Menu adapter for the image viewer. It is created in InitImageViewer during construction
		/// and is given the one image being shown before each Show.
		/// </summary>
		private ImageViewerMenuItemAdapter _adapter;
		private IImageViewer _imageViewer;
        private CheckBox _selectedCheckBox;
		private bool _isEditMode;

        public Action OnLongClick { get; set; }
        public Action<Boolean> OnCheckChange { get; set; }

        /// <summary>
        /// Setting this, even to the current value, also shows or hides the checkbox through
        /// UpdateUI.
        /// </summary>
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                _isEditMode = value;
                UpdateUI(value);
            }
        }

		#region GUI Declarations

		/// <summary>
		/// Each view is looked up in ItemView on first use and cached in its field.
		/// </summary>
		private ImageViewAsync AvatarImageView
		{
			get { return _avatarImageView ?? (_avatarImageView = ItemView.FindViewById<ImageViewAsync>(Resource.Id.cell_photo_chat_avatarimageview)); }
		}

		private ImageViewAsync PhotoImageView
		{
			get { return _photoImageView ?? (_photoImageView = ItemView.FindViewById<ImageViewAsync>(Resource.Id.cell_photo_chat_photoimageview)); }
		}

        private AppCompatTextView TimeTextView
		{
			get { return _timeTextView ?? (_timeTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.cell_photo_chat_timetextview)); }
		}

		private IImageViewer ImageViewer
		{
			get
			{
				// The viewer is resolved from the service locator on first use. _adapter already
				// exists by then because InitImageViewer runs in the constructor and the viewer is
				// only reached from the photo tap.
				if (_imageViewer == null)
				{
					_imageViewer = ServiceLocator.Current.GetInstance<IImageViewer>();
					_imageViewer.MenuAdapter = _adapter;
				}

				return _imageViewer;
			}
		}

        private CheckBox SelectedCheckBox
        {
            get
            {
                return _selectedCheckBox
                    ?? (_selectedCheckBox = ItemView.FindViewById<CheckBox>(Resource.Id.cell_photo_chat_selected_checkbox));
            }
        }
		#endregion

		#region Constructors

		public PhotoChatViewHolder(View itemView) : base(itemView)
		{
			// Initialize runs first; InitImageViewer then creates _adapter and hooks the photo tap
			// and the checkbox events.
			Initialize();
			InitImageViewer(itemView);
		}
		#endregion

		#region Private methods
		private void Initialize()
		{
			Typeface giFont = TypefaceManager.Instance.GetFont(ItemView.Context, "Fonts/OpenSans-Regular.ttf");
			TimeTextView.Typeface = giFont;

			ItemView.Click += (sender, e) =>
			{
				// Outside edit mode a row tap does nothing. In edit mode, flipping Checked raises
				// CheckedChange, which OnCheckedChange passes on to OnCheckChange.
				if (IsEditMode)
                    SelectedCheckBox.Checked = !SelectedCheckBox.Checked;
			};

            ItemView.LongClick += (sender, e) =>
            {
                OnLongClick?.Invoke();
            };
		}
        #endregion

		#region Image Viewer
		private void InitImageViewer(View view)
		{
			_adapter = new ImageViewerMenuItemAdapter
			{
				Context = view.Context
			};

			PhotoImageView.Click += (sender, e) =>
			{
				// FileUrl takes precedence over ImageData; with neither, the tap does nothing.
				var imageUrl = _model?.FileUrl;
				if (!string.IsNullOrEmpty(imageUrl))
				{
					UrlModel model = new UrlModel
					{
						Url = imageUrl
					};
					// The menu adapter gets a one-element list holding the same image, and it is
					// assigned to the viewer again after Show.
					_adapter.ImageUrls = new System.Collections.Generic.List<string> { imageUrl };
                    ImageViewer?.Show(new[] { model });
					ImageViewer.MenuAdapter = _adapter;
				}
                else
                {
                    if (_model?.ImageData != null)
                    {
                        byte[] data = _model.ImageData;

                        ImageDataModel model = new ImageDataModel
                        {
                            ImageData = data
                        };

                        _adapter.ImageData = new System.Collections.Generic.List<byte[]> { data };
                        ImageViewer?.Show(new[] { model });
                        ImageViewer.MenuAdapter = _adapter;
                    }
                }
			};

            SelectedCheckBox.CheckedChange += OnCheckedChange;
		}

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            OnCheckChange?.Invoke(e.IsChecked);
        }

        #endregion

        #region Public methods
        public override void UpdateData(ChatMessage model)
		{
            // _model is replaced even with null, so a later photo tap does nothing, while the
            // views keep what they showed before.
            _model = model;
            if (model != null)
			{
				// The stored UTC time is shown as local 12-hour time; for example, a local 14:05
				// reads "02:05" followed by the culture's PM designator.
				TimeTextView.Text = model.CreatedDatetimeUTC.ToLocalTime().ToString("hh:mm tt");
                // Changing Checked here also raises CheckedChange, so OnCheckChange can fire
                // during binding when the value differs.
                SelectedCheckBox.Checked = model.IsSelected;
                LoadAvatar(model);

                // Image work runs on a thread-pool task so binding returns at once; the URL path
                // loads through FFImageLoading, downsampled to 120 dip.
                Task.Run(async () => 
                {
                    if (!string.IsNullOrEmpty(model.FileUrl))
                    {
                        await ImageService.Instance
                        .LoadUrl(model.FileUrl)
                        .DownSampleInDip(120)
                        .IntoAsync(PhotoImageView);
                    }
                    else
                    {
                        if (model.ImageData != null)
                        {
                            // The bytes are decoded off the UI thread. The bitmap is handed over
                            // through ItemView.Post because Android views may only be changed on
                            // the main thread.
                            var image = await BitmapFactory.DecodeByteArrayAsync(model.ImageData, 0, model.ImageData.Length);
                            var imageOnMainThread = image;
                            ItemView.Post(() =>
                            {
                                PhotoImageView.SetImageBitmap(imageOnMainThread);
                            });
                        }
                    }
                });


			}
		}

        private void LoadAvatar(ChatMessage message)
        {
            // An avatar URL equal to the last one skips loading. A null or empty URL loads the
            // bundled "user_default" image, and because the stored marker never equals such a URL,
            // that case loads again on each bind.
            if (message.AvatarUrl != _lastAvatarUrl)
            {
                // The 10 dp border is converted to pixels for the circle crop, so its thickness
                // looks the same at any screen density.
                var borderWidth = UnitConverter.ConvertDpToPx(ItemView.Context, 10);
                if (!String.IsNullOrEmpty(message.AvatarUrl))
                {
                    _lastAvatarUrl = message.AvatarUrl;

                    Task.Run(
                       async () => await ImageService.Instance
                        .LoadUrl(message.AvatarUrl)
                        .DownSampleInDip(40)
                               .Transform(new FFImageLoading.Transformations.CircleTransformation(borderWidth, "#E3F8F5"))
                        .IntoAsync(AvatarImageView));
                }
                else
                {
                    _lastAvatarUrl = "user_default";

                    Task.Run(
                        async () => await ImageService.Instance
                        .LoadCompiledResource("user_default")
                        .DownSampleInDip(40)
                .Transform(new FFImageLoading.Transformations.CircleTransformation(borderWidth, "#E3F8F5"))
                            .IntoAsync(AvatarImageView));
                }
            }
        }

        private void UpdateUI(bool isEditMode)
        {
            // Gone, not Invisible, so the checkbox takes no space outside edit mode.
            if (isEditMode)
                SelectedCheckBox.Visibility = Android.Views.ViewStates.Visible;
            else
                SelectedCheckBox.Visibility = Android.Views.ViewStates.Gone;
        }
		#endregion
	}
}
