/*
 * Supplies a single "save to gallery" entry for an image viewer menu and carries out the save.
 * OnMenuItemClick picks the image source: the in-memory bytes in ImageData when that is set,
 * otherwise bytes downloaded from ImageUrls, both at the viewer's current position. Either path
 * ends in SaveImage, which writes a JPEG under the public Pictures folder and broadcasts a
 * media-scanner request for the new file. The permission overrides tie item 0 to the
 * external-storage write permission and request it with code 1, passing other items and codes to
 * the base adapter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.V4.Content;
using Android.Widget;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Droid.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    public class ImageViewerMenuItemAdapter : MenuItemAdapter
    {
        #region Constants
        /// <summary>
        /// Index of the single entry in MenuItems, compared with item positions in OnMenuItemClick
        /// and HasRuntimePermissionForItem.
        /// </summary>
        const int SaveToGallery = 0;
        /// <summary>
        /// Passed to RequestPermissions and matched in IsRuntimePermissionGranted to recognise the
        /// answer to that request.
        /// </summary>
        const int WriteExternalStorageRequestCode = 1;
        #endregion

        #region Fields
        readonly string[] MenuItems = { AppResources.SaveToGallery };
        #endregion

        #region Properties
        IDialogServiceEx _dialogService;
        /// <summary>
        /// Resolved from the service locator on first use and cached.
        /// </summary>
        IDialogServiceEx DialogService => _dialogService ?? (_dialogService = ServiceLocator.Current.GetInstance<IDialogServiceEx>());

        public IEnumerable<byte[]> ImageData { get; set; }

        public List<string> ImageUrls { get; set; }

        /// <summary>
        /// Used for the toasts and for the media-scanner broadcast in SaveImage, so it must be set
        /// before a save runs.
        /// </summary>
        public Context Context { get; set; }
        #endregion

        #region Methods
        public override string[] GetMenuItems() => MenuItems;

        public override void OnMenuItemClick(int selectedItemPosition, int currentImagePosition)
        {
            if (selectedItemPosition == SaveToGallery)
            {
                // ImageData wins: when it is non-null, ImageUrls is ignored even if it is
                // populated.
                if (ImageData != null)
                {
                    SaveFromImageData(currentImagePosition);
                }
                else
                {
                    // The returned task is not awaited, so OnMenuItemClick returns before the
                    // download and save finish.
                    SaveFromUrl(currentImagePosition);
                }
            }
        }

        async Task SaveFromUrl(int currentImagePosition)
        {
            if (ImageUrls == null || ImageUrls.Count == 0)
                return;

            try
            {
                // An out-of-range position does nothing, and no loading indicator is shown.
                if (currentImagePosition >= 0 && currentImagePosition < ImageUrls.Count)
                {
                    DialogService?.ShowLoading();

                    var data = await FileUtils.GetBytesFromUrl(ImageUrls[currentImagePosition]);
                    await SaveImage(data);

                    DialogService?.HideLoading();
                    Toast.MakeText(Context, AppResources.SavedImage, ToastLength.Long).Show();
                }
            }
            catch (Exception)
            {
                // A failed download or save only hides the loading indicator; no toast or message
                // appears.
                DialogService?.HideLoading();
            }
        }

        void SaveFromImageData(int currentImagePosition)
        {
            if (ImageData == null)
                return;

            
// ImageData is enumerated once by Count and again by ElementAt, so a lazily produced sequence is
// walked twice.
if (currentImagePosition < ImageData.Count())
            {
                var saveTask = SaveImage(ImageData.ElementAt(currentImagePosition));
                // The toast appears only when the save ran to completion; reading Exception on a
                // failed task marks it observed, so a failure passes silently.
                saveTask.GetAwaiter().OnCompleted(() =>
                {
                    if (saveTask.Status == TaskStatus.RanToCompletion)
                        Toast.MakeText(Context, AppResources.SavedImage, ToastLength.Long).Show();
                    else
                        _ = saveTask.Exception;
                });
            }
        }

        public override bool IsRuntimePermissionGranted(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Only the first result is checked, matching the single permission requested; an empty
            // array, as from a cancelled request, counts as denied.
            if (requestCode == WriteExternalStorageRequestCode)
                return grantResults.Length > 0 && grantResults[0] == Permission.Granted;
            else
                return base.IsRuntimePermissionGranted(requestCode, permissions, grantResults);
        }

        public override void RequestRuntimePermisstionForItem(ImageViewer imageViewer, int position)
        {
            base.RequestRuntimePermisstionForItem(imageViewer, position);

            // When the system says a rationale should be shown, no request is made here, and only
            // the base call above runs.
            if (!imageViewer.ShouldShowRequestPermissionRationale(Android.Manifest.Permission.WriteExternalStorage))
            {
                imageViewer.RequestPermissions(new[] { Android.Manifest.Permission.WriteExternalStorage }, WriteExternalStorageRequestCode);
            }
        }

        public override bool HasRuntimePermissionForItem(int position)
        {
            if (position == SaveToGallery)
                return CheckPermission();

            return base.HasRuntimePermissionForItem(position);
        }

        /// <summary>
        /// Only Denied returns false; any other result of CheckSelfPermission counts as granted.
        /// </summary>
        bool CheckPermission()
        {
            if (ContextCompat.CheckSelfPermission(Application.Context, Android.Manifest.Permission.WriteExternalStorage)
                == Permission.Denied)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the image as a quality-100 JPEG under Pictures/ElreRio in external storage.
        /// </summary>
        private async Task SaveImage(byte[] image)
        {
            string directoryName = "ElreRio";
            var bitmap = BitmapFactory.DecodeByteArray(image, 0, image.Length);

            string rootPath = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;

            rootPath = System.IO.Path.Combine(rootPath, Android.OS.Environment.DirectoryPictures);

            // The result of Mkdirs is ignored, so a directory that cannot be created surfaces as a
            // failure when the FileStream opens.
            Java.IO.File dir = new Java.IO.File(rootPath + "/" + directoryName);
            dir.Mkdirs();
            // A new GUID name per save means CreateNew does not clash with an earlier file.
            string fileName = Guid.NewGuid().ToString() + ".jpg";
            string filePath = System.IO.Path.Combine(dir.AbsolutePath, fileName);
            using (var fs = new FileStream(filePath, FileMode.CreateNew))
            {
                await bitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, 100, fs);
            }

            // The scan request makes the media store index the new file; it dereferences Context.
            Intent mediaScannerIntent = new Intent(Intent.ActionMediaScannerScanFile);
            Android.Net.Uri scanFile = Android.Net.Uri.FromFile(new Java.IO.File(filePath));
            mediaScannerIntent.SetData(scanFile);
            Context.SendBroadcast(mediaScannerIntent);
        }
        #endregion
    }
}
