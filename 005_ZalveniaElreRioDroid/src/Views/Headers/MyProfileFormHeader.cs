/*
 * Drives the current user's profile header. It shows a back button, a circular avatar that can be
 * replaced from the gallery, a name label, agent and insurances buttons, and a download-report
 * icon with its caption. Initialize, run from the constructor, finds the child views, applies one
 * light font and the configured main color to both buttons, and maps clicks to the public events.
 * It then hides the four action views until HideButtons(false) is called. Tapping the avatar area
 * opens the image picker, and the chosen bytes leave through OnAvatarChanged. This class does not
 * display them itself, so callers set AvatarURL to change the picture.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using FFImageLoading;
using FFImageLoading.Transformations;

using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Android.Graphics.Drawables;
using Dorveza.Core.Definition.Interfaces;
using Microsoft.Practices.ServiceLocation;
using Android.Support.V4.Content;
using Dorveza.Core.Definition.Enums;
using Android.Content.PM;
using Android.Support.V7.App;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    public class MyProfileFormHeader : HomeHeader
    {
        #region Fields

        private AppCompatTextView _tvInsuranceName;
        private AppCompatTextView _tvTitle;
        private AppCompatButton _btnAgent;
        private AppCompatButton _btnInsurances;
        private FFImageLoading.Views.ImageViewAsync _avatarImageView;
        private FrameLayout _avatarContainerView;

        public event EventHandler OnBackButtonClicked;
        public event EventHandler OnInsurancesButtonClicked;
        public event EventHandler OnAgentButtonClicked;
        public event EventHandler OnDownloadReportClicked;
        /// <summary>
        /// Carries the raw image bytes picked from the gallery.
        /// </summary>
        public event EventHandler<byte[]> OnAvatarChanged;

        private ImageView _ivDownloadReport;
        private TextView _tvDownload;
        private string _avatarURL;
        private IImagePicker _imagePicker;

        #endregion

        #region Properties

        public override int ContentResourceId => Resource.Layout._my_profile_header;

        /// <summary>
        /// Reads and writes the _tvInsuranceName label.
        /// </summary>
        public string UserNameText
        {
            get => _tvInsuranceName.Text;
            set => _tvInsuranceName.Text = value;
        }

        public string BtnAgentTitle
        {
            get => _btnAgent.Text;
            set => _btnAgent.Text = value;
        }

        public string BtnInsuranceTitle
        {
            get => _btnInsurances.Text;
            set => _btnInsurances.Text = value;
        }

        /// <summary>
        /// A non-empty URL loads asynchronously with a circle crop and is not awaited. Otherwise
        /// the bundled user_default image is shown.
        /// </summary>
        public string AvatarURL
        {
            get => _avatarURL;
            set
            {
                _avatarURL = value;
                if (!string.IsNullOrEmpty(_avatarURL))
                    ImageService.Instance.LoadUrl(_avatarURL).Transform(new CircleTransformation()).IntoAsync(_avatarImageView);
                else
                    ImageService.Instance.LoadCompiledResource("user_default").Transform(new CircleTransformation()).IntoAsync(_avatarImageView);
            }
        }
        /// <summary>
        /// Resolved from the service locator on the first avatar tap and kept for later taps.
        /// </summary>
        IImagePicker ImagePicker => _imagePicker ?? (_imagePicker = ServiceLocator.Current.GetInstance<IImagePicker>());

        #endregion

        #region Constructor

        public MyProfileFormHeader(Context context) : base(context) => Initialize();

        #endregion


        #region Private Methods

        private void Initialize()
        {
            var btnBack = ZalveniaHeaderItem.CreateImageButton(Context, Resource.Drawable.ic_back_24, () => OnBackButtonClicked?.Invoke(this, null));
            SetLeftItems(new List<ZalveniaHeaderItem> { btnBack });

            _avatarImageView = ContentView.FindViewById<FFImageLoading.Views.ImageViewAsync>(Resource.Id.userAvatarImageView);
            _tvInsuranceName = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvInsuranceName);
            _btnInsurances = ContentView.FindViewById<AppCompatButton>(Resource.Id.btnInsurances);
            _btnAgent = ContentView.FindViewById<AppCompatButton>(Resource.Id.btnAgent);
            _tvTitle = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvTitle);

            _avatarContainerView = ContentView.FindViewById<FrameLayout>(Resource.Id.avatarContainerView);
            _ivDownloadReport = ContentView.FindViewById<ImageView>(Resource.Id.ivDownloadReport);
            _tvDownload = ContentView.FindViewById<TextView>(Resource.Id.tvDownload);

            var f = TypefaceManager.Instance.GetFont(Context, "Fonts/OpenSans-Light.ttf");
            _tvInsuranceName.Typeface = f;
            _tvTitle.Typeface = f;
            _btnAgent.Click += (sender, e) => OnAgentButtonClicked?.Invoke(this, null);
            _btnAgent.Typeface = f;
            _btnInsurances.Click += (sender, e) => OnInsurancesButtonClicked?.Invoke(this, null);
            _btnInsurances.Typeface = f;
            // Both buttons share the same FlatOval styling, built from the hex MainColor1 in the
            // app configuration, white and transparent.
            _btnAgent.FlatOval(Context, Dorveza.Droid.Helpers.ColorUtils.FromHex(App.Instance.Configs.MainColor1), Color.White, Color.Transparent, 0);
            _btnInsurances.FlatOval(Context, Dorveza.Droid.Helpers.ColorUtils.FromHex(App.Instance.Configs.MainColor1), Color.White, Color.Transparent, 0);
            // The click is wired to the container frame, so taps anywhere over the avatar area
            // open the picker.
            _avatarContainerView.Click += OnAvatarImageViewClick;
            _ivDownloadReport.Click += (sender, e) => OnDownloadReportClicked?.Invoke(this, null);
            // Runs last, after every view is found, because HideButtons touches four of them.
            HideButtons(true);
        }

        /// <summary>
        /// Sets HasDocument to false on the picker, read as an ImagePickerDialog, then asks for a
        /// gallery image. The type argument of the callback is ignored, and a null byte array
        /// raises nothing.
        /// </summary>
        void OnAvatarImageViewClick(object sender, EventArgs e)
        {
            (ImagePicker as ImagePickerDialog).HasDocument = false;
            ImagePicker.PickImage((imageBytes, type) =>
            {
                if (imageBytes != null)
                {
                    OnAvatarChanged?.Invoke(this, imageBytes);
                }
            }, ImageSource.Gallery);
        }
        #endregion

        public void LoadAvatar(bool isLoad)
        {

        }

        /// <summary>
        /// Passing true sets the agent button, insurances button, download icon and download
        /// caption to Invisible. This keeps their space in the layout, so showing or hiding them
        /// does not shift the other views. Passing false makes all four Visible.
        /// </summary>
        public void HideButtons(bool value)
        {
            if (value)
            {
                _btnInsurances.Visibility = _btnAgent.Visibility = _ivDownloadReport.Visibility = _tvDownload.Visibility = ViewStates.Invisible;
            }
            else
            {
                _btnInsurances.Visibility = _btnAgent.Visibility = _ivDownloadReport.Visibility = _tvDownload.Visibility = ViewStates.Visible;
            }
        }
    }
}
