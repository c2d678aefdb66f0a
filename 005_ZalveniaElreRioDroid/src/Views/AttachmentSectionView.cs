/*
 * Vertical layout built in code: a header row holding the title and the add button, over a
 * horizontal scroll strip of 80 dp square image views. Setting ImagesUrl swaps only the URL-loaded
 * views, which are tracked in _urlImageViews, and leaves picked images in place. The add button
 * resolves an IImagePicker from the service locator. Each picked image's bytes go into FileData
 * and a new view is appended to the strip. URL images never enter FileData.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Definition.Interfaces;
using Dorveza.Droid.Views;
using FFImageLoading;
using FFImageLoading.Views;
using Microsoft.Practices.ServiceLocation;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// Image attachments of a form: a titled header with an add button over a horizontal strip of
    /// images. Images picked here are kept as bytes in FileData; images given by URL are only
    /// shown.
    /// </summary>
    public class AttachmentSectionView : LinearLayout
    {
        private AppCompatTextView _titleTextView;
        private AppCompatImageButton _addButton;
        private LinearLayout _imagesLayout;
        private List<string> _imagesUrl;
        /// <summary>
        /// Holds only the views created for URLs, so a new ImagesUrl can remove them without
        /// touching picked images.
        /// </summary>
        private readonly List<View> _urlImageViews = new List<View>();
        private bool _isDetail;

        /// <summary>
        /// Bytes of picked images in pick order; nothing in this class removes entries.
        /// </summary>
        public List<byte[]> FileData { get; } = new List<byte[]>();

        /// <summary>
        /// Whether the picker also offers documents.
        /// </summary>
        public bool HasDocument { get; set; }

        public string Title
        {
            get => _titleTextView.Text;
            set => _titleTextView.Text = value;
        }

        /// <summary>
        /// A detail view only shows its images: the add button is hidden.
        /// </summary>
        public bool IsDetail
        {
            get => _isDetail;
            set
            {
                _isDetail = value;
                // Gone rather than Invisible, so the weighted title takes the freed width.
                _addButton.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public List<string> ImagesUrl
        {
            get => _imagesUrl;
            set
            {
                // Images of an earlier list are replaced; picked images stay.
                _imagesUrl = value;
                // Earlier URL views are removed first. New ones are appended after any picked
                // images, so two picks followed by a three-URL list give picked, picked, url, url,
                // url.
                _urlImageViews.ForEach(_imagesLayout.RemoveView);
                _urlImageViews.Clear();
                // A null list just clears the URL images.
                foreach (var url in value ?? new List<string>())
                {
                    var imageView = AddImageView();
                    _urlImageViews.Add(imageView);
                    // FFImageLoading fetches the image and puts it into the view asynchronously.
                    ImageService.Instance.LoadUrl(url).Into(imageView);
                }
            }
        }

        public AttachmentSectionView(Context context) : base(context)
        {
            Initialize(context);
        }

        public AttachmentSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            var header = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            _titleTextView = new AppCompatTextView(context);
            _addButton = new AppCompatImageButton(context);
            _addButton.SetImageResource(Resource.Drawable.ic_add2);
            // Width 0 with weight 1 lets the title take all the width the add button leaves.
            header.AddView(_titleTextView, new LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
            header.AddView(_addButton);
            AddView(header);

            _imagesLayout = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            var scrollView = new HorizontalScrollView(context);
            scrollView.AddView(_imagesLayout);
            AddView(scrollView);

            _addButton.Click += (sender, e) => PickImage();
        }

        private void PickImage()
        {
            var imagePicker = ServiceLocator.Current.GetInstance<IImagePicker>();
            // HasDocument reaches the picker only when it is an ImagePickerDialog; any other
            // picker never sees it.
            if (imagePicker is ImagePickerDialog imagePickerDialog)
            {
                imagePickerDialog.HasDocument = HasDocument;
            }

            imagePicker.PickImage((imageBytes, type) =>
            {
                // A cancelled pick gives no bytes and adds nothing.
                if (imageBytes != null)
                {
                    FileData.Add(imageBytes);
                    var imageView = AddImageView();
                    // The shown bitmap is decoded from the same bytes that were stored in
                    // FileData.
                    imageView.SetImageBitmap(Android.Graphics.BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length));
                }
            });
        }

        private ImageViewAsync AddImageView()
        {
            // The square side is 80 dp converted to pixels for this context's density.
            var size = (int)Dorveza.Droid.Helpers.UnitConverter.ConvertDpToPx(Context, 80);
            var imageView = new ImageViewAsync(Context);
            imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
            _imagesLayout.AddView(imageView, new LayoutParams(size, size));
            return imageView;
        }
    }
}
