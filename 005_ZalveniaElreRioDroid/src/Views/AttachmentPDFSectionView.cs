/*
 * Lays out a titled header with an add button above a horizontally scrolling list of attachment
 * tiles, and lets the user pick a document to append to that list. Tapping the add button opens
 * the system file picker, filtered to PDF alone when OnlyPDF is true or to PDF and Word types
 * otherwise. The chosen file is read fully into memory and handed to the inner AttachmentPDFView.
 * Files, FileData and Downloads simply pass through to that inner view, which is created at the
 * end of Initialize, after the inflated header.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using AndroidPath = Android.Graphics.Path;
using Android.Graphics;
using Android.Support.V7.Widget;
using static Android.Support.V4.View.ViewPager;
using Xamarin.Essentials;

using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Droid.Implementations;

namespace Zalvenia.ElreRio.Droid.Views
{
    public class AttachmentPDFSectionView : LinearLayout
    {
        private AttachmentPDFView _attachmentPDFView;
        private AppCompatTextView _titleTextView;

        private AppCompatImageButton _addButton;
        private RelativeLayout _sectionHeaderView;

        /// <summary>
        /// MIME types offered on Android when OnlyPDF is false; when it is true, the picker's own
        /// Pdf type is used instead.
        /// </summary>
        static string[] fileTypes = {"application/pdf", "application/msword",
                    "application/vnd.openxmlformats-officedocument.wordprocessingml.document"};
        static FilePickerFileType customFileType =
                        new FilePickerFileType(new Dictionary<DevicePlatform, IEnumerable<string>>
                        {
                            { DevicePlatform.Android, fileTypes },
                        });

        public bool OnlyPDF { get; set; }

        /// <summary>
        /// Returns the bytes of each tile in display order, read from the inner view. A tile whose
        /// download is still running may not hold its fetched bytes yet, so await Downloads first.
        /// </summary>
        public List<byte[]> FileData => _attachmentPDFView.FileData;

        public Task Downloads => _attachmentPDFView.Downloads;

        public string Title
        {
            // Both accessors tolerate a missing title view: the getter then returns null and the
            // setter does nothing.
            get => _titleTextView?.Text;
            set
            {
                if (_titleTextView != null)
                    _titleTextView.Text = value;
            }
        }

        public List<Core.Models.File> Files
        {
            get => _attachmentPDFView.Files;
            set => _attachmentPDFView.Files = value;
        }

        public AttachmentPDFSectionView(Context context) : base(context)
        {
            Initialize(context);
        }

        public AttachmentPDFSectionView(Context context, IAttributeSet attr) : base(context, attr)
        {
            Initialize(context);
        }

        public AttachmentPDFSectionView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            Inflate(context,Resource.Layout.AttachmentPDFSectionView, this);

            _sectionHeaderView = FindViewById<RelativeLayout>(Resource.Id.sectionHeaderView);
            _titleTextView = FindViewById<AppCompatTextView>(Resource.Id.titleTextView);
            _addButton = FindViewById<AppCompatImageButton>(Resource.Id.addButton);

            // The handler refers to _attachmentPDFView, which is only assigned further down. This
            // works because a tap can only arrive after Initialize has finished.
            _addButton.Click += async (object sender, EventArgs e) =>
            {
                var pickResult = await FilePicker.PickAsync(new PickOptions
                {
                    FileTypes = OnlyPDF ? FilePickerFileType.Pdf : customFileType

                });

                // Maps the picked MIME type to an extension: "application/msword" gives ".doc",
                // "application/pdf" gives ".pdf", and anything else, including the Word OpenXML
                // type, gives ".docx". The mapping runs before the null check, so a cancelled pick
                // also yields ".docx", but that result is then discarded.
                var fileTypeStr = pickResult?.ContentType == "application/msword" ? ".doc": pickResult?.ContentType == "application/pdf"? ".pdf": ".docx"; 
                // PickAsync returns null when the user cancels, and in that case nothing is added.
                if (pickResult != null)
                {
                    var stream = await pickResult.OpenReadAsync();
                    // The whole file is copied into Data and its picker path is kept as FullPath.
                    // Url is not set here; the tile's click handler opens FullPath ahead of any
                    // Url.
                    var file = new Core.Models.File()
                    {
                        Data = StreamHelper.ReadToEnd(stream),
                        Name = pickResult.FileName,
                        FullPath = pickResult.FullPath,
                        ContentType = pickResult.ContentType,
                        Extension = fileTypeStr
                    };
                    _attachmentPDFView.AddItemView(file);

                }
            };

            // Converts 15 dp to pixels for the current screen and uses it as the margin on all
            // four sides of the tile list.
            var padding = (int)UnitConverter.ConvertDpToPx(Context, 15);

            var attachLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            attachLayoutParams.SetMargins(padding, padding, padding, padding);

            // Added after the inflated header, so in this vertical layout the tiles appear below
            // it.
            _attachmentPDFView = new AttachmentPDFView(context);
            AddView(_attachmentPDFView, attachLayoutParams);
        }
    }
}
