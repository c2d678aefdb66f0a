/*
 * Shows a dialog fragment that gets an image from the camera or the gallery, or a PDF, and hands
 * the bytes with a label ("Image" or "PDF") to the callback given to PickImage. A button click, or
 * OnResume for a preset source, starts a flow. A flow that lacks a permission requests it, and
 * OnRequestPermissionsResult restarts that flow once the permission is granted. Each flow ends in
 * StartActivityForResult. OnActivityResult routes the result by request code to HandleBitmap or
 * HandleDocument and then dismisses the dialog. The camera flow writes into _fileTemp, which
 * OnActivityResult reads back and HandleBitmap deletes after decoding.
 */
using System;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Graphics;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Dorveza.Core.Interfaces.Views;
using Android.Views;
using Android.Provider;
using Dorveza.Core.Definition.Interfaces;
using Java.IO;
using Microsoft.Practices.ServiceLocation;
using System.Collections.Generic;
using Dorveza.Droid.Helpers;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Database;
using IO = Java.IO;
using GalaSoft.MvvmLight.Views;
using Android.Net;
namespace Dorveza.Droid.Views
{
    public class ImagePickerDialog : AppCompatDialogFragment, IImagePicker
    {
        /// <summary>
        /// Compared against the lower-cased text after the last dot of the file path, so ".JPG"
        /// or ".PNG" are accepted as well.
        /// </summary>
        private readonly string[] SupportedExtensions = new string[] { ".jpeg", ".jpg", ".png" };
        /// <summary>
        /// Fragment manager tag used when PickImage shows the dialog.
        /// </summary>
        private const string ImagePickerDialogTag = "ImagePickerDialog";

        /// <summary>
        /// Codes 1, 2 and 7 tag activity results for OnActivityResult, and the rest tag permission
        /// requests for OnRequestPermissionsResult; all seven values are distinct.
        /// </summary>
        private const int TakePhotoCode = 1;
        private const int ChooseFromGalleryCode = 2;
        private const int WriteExternalStorageRequestCode = 3;
        private const int CameraPermissionRequestCode = 4;
        private const int ExternalStorageAndCameraRequestCode = 5;
        private const int ReadExternalStorageRequestCode = 6;
        private const int ChooseDocumentRequestCode = 7;

        /// <summary>
        /// Set by PickImage and invoked on the UI thread with the picked bytes and the label
        /// "Image" or "PDF".
        /// </summary>
        private Action<byte[], string> _onPicked;
        /// <summary>
        /// Read in OnResume: Camera or Gallery starts that flow directly, and any other value waits
        /// for a button click.
        /// </summary>
        private Dorveza.Core.Definition.Enums.ImageSource _imageSource;
        /// <summary>
        /// File the camera app writes into; set in TakePhoto just before the capture intent starts,
        /// and read in OnActivityResult under TakePhotoCode.
        /// </summary>
        private IO.File _fileTemp;
        private AppCompatButton _takePhotoButton;
        private AppCompatButton _galleryButton;
        private AppCompatButton _documentButton;
        /// <summary>
        /// Set when the combined storage and camera request is not fully granted; OnResume clears
        /// it and dismisses the dialog.
        /// </summary>
        private bool isDimiss = false;
        /// <summary>
        /// Invoked at the start of each button handler, before that button's flow starts.
        /// </summary>
        public Action OnItemMenuDialogClicked { get; set; }
        /// <summary>
        /// Read in OnCreateView to show or hide the document button, so it has to be set before the
        /// view is created.
        /// </summary>
        public bool HasDocument { get; set; }

        /// <summary>
        /// Filled by the DialogService getter from the service locator on first access, then
        /// reused.
        /// </summary>
        IDialogServiceEx _dialogService;
        /// <summary>
        /// Get dialog service instance
        /// </summary>
        public IDialogServiceEx DialogService
        {
            get
            {
                if (_dialogService == null)
                    _dialogService = ServiceLocator.Current.GetInstance<IDialogServiceEx>();

                return _dialogService;
            }
        }

        /// <summary>
        /// Stores the callback and source, then shows the dialog. With Camera or Gallery, OnResume
        /// starts that flow straight away; with Auto, the user chooses with the buttons.
        /// </summary>
        public void PickImage(Action<byte[], string> onPicked, Core.Definition.Enums.ImageSource source = Core.Definition.Enums.ImageSource.Auto)
        {
            _onPicked = onPicked;
            _imageSource = source;
            // Uses the support fragment manager of BaseActivity.Instance, so that instance has to
            // be a FragmentActivity or the cast throws.
            Show(((FragmentActivity)BaseActivity.Instance).SupportFragmentManager, ImagePickerDialogTag);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ImagePickerDialog, container, false);
            _takePhotoButton = view.FindViewById<AppCompatButton>(Resource.Id.imagePickerTakePhotoButton);
            _galleryButton = view.FindViewById<AppCompatButton>(Resource.Id.imagePickerChooseGalleryButton);
            _documentButton = view.FindViewById<AppCompatButton>(Resource.Id.imagePickerChooseDocumentButton);
            // Gone rather than Invisible, so the hidden button takes no space in the layout.
            _documentButton.Visibility = HasDocument ? ViewStates.Visible : ViewStates.Gone;
            InitEvents();
            return view;
        }

        private void InitEvents()
        {
            _takePhotoButton.Click += OnTakePhotoButtonClick;
            _galleryButton.Click += OnGalleryButtonClick;
            _documentButton.Click += OnDocumentButtonClick;

        }

        private void OnDocumentButtonClick(object sender, EventArgs e)
        {
            OnItemMenuDialogClicked?.Invoke();
            ChooseDocument();
        }

        private void OnGalleryButtonClick(object sender, EventArgs e)
        {
            OnItemMenuDialogClicked?.Invoke();
            ChooseFromGallery();
        }

        private void OnTakePhotoButtonClick(object sender, EventArgs e)
        {
            OnItemMenuDialogClicked?.Invoke();
            TakePhoto();
        }

        private void ChooseDocument()
        {
            // ACTION_GET_CONTENT limited to PDF and wrapped in a system chooser. No permission
            // check runs first, and the result arrives in OnActivityResult under
            // ChooseDocumentRequestCode.
            Intent intent = new Intent(Intent.ActionGetContent);
            intent.SetType("application/pdf");
            intent = Intent.CreateChooser(intent, "Choose a file");
            StartActivityForResult(intent, ChooseDocumentRequestCode);
        }

        private void ChooseFromGallery()
        {
            // Without storage access there are two cases. If the system says a rationale should be
            // shown (the user denied before), the dialog closes instead of asking again. Otherwise
            // the permission is requested and this method returns, to be called again from
            // OnRequestPermissionsResult once the permission is granted.
            if (!CheckPermissionForStorage())
            {
                if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.WriteExternalStorage))
                {
                    Dismiss();
                    return;
                }

                // Asks for WriteExternalStorage under ReadExternalStorageRequestCode; that code is
                // what routes the grant back to ChooseFromGallery.
                RequestPermissions(new[] { Manifest.Permission.WriteExternalStorage }, ReadExternalStorageRequestCode);
                return;
            }

            // ACTION_PICK on the external images collection; GetPathGallery turns the returned
            // content URI into a file path.
            var intent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
            intent.SetType("image/*");
            StartActivityForResult(intent, ChooseFromGalleryCode);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Each code resumes the flow that asked. Storage-only and camera-only requests retry
            // TakePhoto, the combined request retries it only when both permissions are granted,
            // and the gallery request retries ChooseFromGallery. A retry runs its permission
            // checks again.
            switch (requestCode)
            {
                case WriteExternalStorageRequestCode:
                case CameraPermissionRequestCode:
                    // Only the first result is checked. If the request was cancelled, grantResults
                    // is empty and nothing happens.
                    if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                    {
                        TakePhoto();
                    }

                    break;
                case ExternalStorageAndCameraRequestCode:
                    // Both results have to be granted, in the order requested: storage at index 0
                    // and camera at index 1.
                    if (grantResults.Length > 1 && grantResults[0] == Permission.Granted && grantResults[1] == Permission.Granted)
                    {
                        TakePhoto();
                    }
                    else
                    {
                        // Dismiss is not called here; OnResume does it through this flag.
                        isDimiss = true;
                    }

                    break;
                case ReadExternalStorageRequestCode:
                    if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                        ChooseFromGallery();
                    break;
                default:
                    break;
            }
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed results skip all handling, but the dialog is still dismissed
            // below.
            if (resultCode == (int)Result.Ok)
            {
                switch (requestCode)
                {
                    case ChooseFromGalleryCode:
                        // GetPathGallery turns the gallery URI into a file path whose extension
                        // HandleBitmap checks; false keeps the user's file.
                        var path = GetPathGallery(data.Data);
                        HandleBitmap(path, false);
                        break;
                    case TakePhotoCode:
                        // The camera app wrote into _fileTemp through the URI built in TakePhoto,
                        // so the path comes from the field; true deletes that file after decoding.
                        var pathTemp = _fileTemp.Path;
                        HandleBitmap(pathTemp, true);
                        break;
                    case ChooseDocumentRequestCode:
                        var uri = data.Data;
                        HandleDocument(uri);
                        break;
                }
            }

            // Runs after every result, whatever its code or outcome, so each activity result
            // closes the dialog.
            Dismiss();
        }

        private void HandleDocument(Android.Net.Uri uri)
        {
            // A null URI does nothing and invokes no callback.
            if (uri != null)
            {
                byte[] file = null;
                try
                {
                    // The whole document is copied into memory before the callback runs. If
                    // opening or reading throws, the exception is caught and the callback is not
                    // invoked.
                    using (Stream input = Context.ContentResolver.OpenInputStream(uri))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        input.CopyTo(ms);
                        file = ms.ToArray();
                    }

                    // The callback is marshalled to the UI thread with the label "PDF".
                    BaseActivity.Instance.RunOnUiThread(() => _onPicked?.Invoke(file, "PDF"));
                }
                catch (Exception)
                {

                }
            }
        }

        public bool CheckPermissionForCamera()
        {
            // Checked against the application context, so the check does not depend on the
            // fragment's activity.
            if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Manifest.Permission.Camera) == Permission.Denied)
                return false;
            return true;
        }
        public bool CheckPermissionForStorage()
        {
            // From API level 29 on, storage counts as granted without asking the system, so there
            // only the camera permission can hold up TakePhoto and nothing holds up the gallery.
            if((int)Android.OS.Build.VERSION.SdkInt > 28)
            {
                return true;
            }
            if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Manifest.Permission.WriteExternalStorage) == Permission.Denied)
                return false;
            return true;
        }
        private void TakePhoto()
        {
            new ContextWrapper(Android.App.Application.Context);
            // Photos go into a DorvezaImages folder under public Pictures, created if missing,
            // before any permission check runs.
            var storagePath = new IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "DorvezaImages");
            if (!storagePath.Exists())
            {
                storagePath.Mkdirs();
            }
            // Both checks run first so the three branches below can ask for exactly what is
            // missing: both permissions, storage only or camera only.
            bool permissionForStorageGranted = CheckPermissionForStorage();
            bool permissionForCameraGranted = CheckPermissionForCamera();
            if (!permissionForStorageGranted && !permissionForCameraGranted)
            {
                // The dialog closes without asking only when both permissions have a rationale
                // pending; if only one does, both are requested again.
                if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.WriteExternalStorage) &&
                    ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.Camera))
                {
                    Dismiss();
                    return;
                }

                // The result comes back under ExternalStorageAndCameraRequestCode, with storage
                // first and camera second, which is the order OnRequestPermissionsResult checks.
                RequestPermissions(new[] { Manifest.Permission.WriteExternalStorage, Manifest.Permission.Camera }, ExternalStorageAndCameraRequestCode);

                return;
            }

            if (!permissionForStorageGranted)
            {
                // check if user denied permission request without "Don't ask again" option
                if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.WriteExternalStorage))
                {
                    Dismiss();
                    return;
                }

                RequestPermissions(new[] { Manifest.Permission.WriteExternalStorage }, WriteExternalStorageRequestCode);

                return;
            }

            if (!permissionForCameraGranted)
            {
                // check if user denied permission request without "Don't ask again" option
                if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.Camera))
                {
                    Dismiss();
                    return;
                }

                RequestPermissions(new[] { Manifest.Permission.Camera }, CameraPermissionRequestCode);

                return;
            }

            Intent intent = new Intent(MediaStore.ActionImageCapture);
            // The name is formatted with the fixed text "dump", giving myPhoto_dump.jpg. Every
            // capture therefore writes the same file, and HandleBitmap deletes it after reading.
            _fileTemp = new IO.File(storagePath, string.Format("myPhoto_{0}.jpg", "dump"));
            // The FileProvider URI uses the package name plus ".provider" as its authority. It
            // lets the camera app write into the file through a content URI.
            Android.Net.Uri photoURI = FileProvider.GetUriForFile(Android.App.Application.Context,
                                                                  Android.App.Application.Context.PackageName + ".provider",
                                                                  _fileTemp);
            intent.PutExtra(MediaStore.ExtraOutput, photoURI);
            // Every activity that can handle the capture intent gets read and write access to the
            // URI, because the camera app runs under another package.
            var resInfoList = Application.Context.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            foreach (var resolveInfo in resInfoList)
            {
                var packageName = resolveInfo.ActivityInfo.PackageName;
                Application.Context.GrantUriPermission(packageName, photoURI, ActivityFlags.GrantWriteUriPermission | ActivityFlags.GrantReadUriPermission);
            }

            // The result arrives in OnActivityResult under TakePhotoCode.
            StartActivityForResult(intent, TakePhotoCode);
        }

        private void HandleBitmap(string imgPath, bool isDeleteFileAfterGenBitmap)
        {
            // A null path or a path with no dot gives an empty extension, which is unsupported.
            var dotIndex = imgPath?.LastIndexOf(".") ?? -1;
            var fileExtension = dotIndex >= 0 ? imgPath.Substring(dotIndex) : string.Empty;
            // Example: "/x/IMG_1.JPG" gives ".JPG", which becomes ".jpg" and is accepted.
            // "/x/scan.heic" gives ".heic", so the error dialog is shown instead.
            if (SupportedExtensions.Contains(fileExtension.ToLowerInvariant()))
            {
                var bitmap = GetBitmap(imgPath);
                var imageContent = ConvertToByteArray(bitmap);
                // The decoded bitmap is PNG-encoded, and the bytes go to the callback on the UI
                // thread with the label "Image".
                BaseActivity.Instance.RunOnUiThread(() => _onPicked?.Invoke(imageContent, "Image"));
            }
            else
            {
                DialogService.ShowError("Please choose file with one of supported extensions (JPG, PNG)", "Unsupported extension", "OK", null);
            }
            // Deletion runs even when the extension was rejected, so the camera's file is removed
            // in both branches.
            if (isDeleteFileAfterGenBitmap)
            {
                DeleteFile(imgPath);
            }

        }


        public void DeleteFile(string fileName)
        {
            // Null, empty or missing paths return quietly, so callers need no check of their own.
            if (string.IsNullOrEmpty(fileName))
                return;
            if (!System.IO.File.Exists(fileName))
                return;

            System.IO.File.Delete(fileName);
        }


        private byte[] ConvertToByteArray(object obj)
        {
            // A null input gives null, and any other object is cast to Bitmap.
            if (obj == null) return null;
            var bitmap = obj as Bitmap;
            using (var st = new MemoryStream())
            {
                // PNG is lossless, so the quality argument 0 does not lower quality. The array
                // holds the whole encoded image.
                bitmap.Compress(Bitmap.CompressFormat.Png, 0, st);
                return st.ToArray();
            }
        }

        private Bitmap GetBitmap(string imagePath)
        {
            // InSampleSize 4 keeps every fourth pixel in each direction: a 4000x3000 photo decodes
            // to 1000x750, a sixteenth of the pixels. Argb8888 uses 4 bytes per pixel.
            var options = new Android.Graphics.BitmapFactory.Options()
            {
                InPreferredConfig = Bitmap.Config.Argb8888,
                InSampleSize = 4
            };

            // The decoded bitmap passes through RotateBitmap with the same path before it is
            // returned.
            return BitmapFactory.DecodeFile(imagePath, options).RotateBitmap(imagePath);
        }
        public string GetPathGallery(Android.Net.Uri uri)
        {
            if (uri == null)
                return null;

            ICursor cursor = null;
            try
            {
                // Asks the content provider for the "_data" column, which holds a file path, and
                // returns the value from the first row.
                var projection = new string[] { "_data" };
                cursor = Activity.ContentResolver.Query(uri, projection, null, null, null);
                if (cursor != null)
                {
                    var columnIndex = cursor.GetColumnIndexOrThrow("_data");
                    cursor.MoveToFirst();
                    return cursor.GetString(columnIndex);
                }
            }
            finally
            {
                // The finally closes the cursor on the early return and on any exception.
                if (cursor != null)
                    cursor.Close();
            }

            // Reached only when the query returns no cursor; the URI's own path is used instead.
            return uri.Path;
        }

        public override void OnResume()
        {
            base.OnResume();

            // The flag is cleared before dismissing so that a later resume does not act on it
            // again.
            if (isDimiss)
            {
                isDimiss = false;
                Dismiss();
            }

            // Runs on every resume, so a Camera or Gallery source restarts its flow each time the
            // fragment resumes.
            if (_imageSource == Core.Definition.Enums.ImageSource.Camera)
            {
                TakePhoto();
            }
            else if (_imageSource == Core.Definition.Enums.ImageSource.Gallery)
            {
                ChooseFromGallery();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches the take-photo and gallery click handlers before base disposal.
            _takePhotoButton.Click -= OnTakePhotoButtonClick;
            _galleryButton.Click -= OnGalleryButtonClick;
            base.Dispose(disposing);
        }
    }
}
