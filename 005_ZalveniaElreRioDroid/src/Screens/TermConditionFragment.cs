/*
 * Displays content for a URL in a web view. If the URL returns a downloadable file, the file is
 * instead saved and opened in an external viewer app. LoadData starts an authorized GET request.
 * On success, the body goes into _bytearray, the file name comes from Content-Disposition, and the
 * extension is mapped to a MIME type. LaunchFile then writes the bytes under the app's documents
 * folder and opens them through a FileProvider URI. Any exception inside WebRequest's try,
 * including header parsing or file writing, falls back to loading the URL in the web view. The
 * _canNavigated and _isNavigated flags let OnNavigateBack step back a further screen after a file
 * has been handed off.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Dorveza.Droid.Helpers;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Java.IO;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using File = System.IO.File;
using Uri = Android.Net.Uri;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Dorveza.Core.Interfaces.Views;
using Zalvenia.ElreRio.Core;
using ProgressBar = Android.Widget.ProgressBar;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class TermConditionFragment : BaseFragmentWithDynamicHeader<CommonHeader, TermConditionViewModel>
    {
        /// <summary>
        /// _canNavigated becomes true once a file has been downloaded. OnPause copies it into
        /// _isNavigated, OnResume clears _isNavigated, and OnNavigateBack calls GoBack while
        /// _isNavigated is set.
        /// </summary>
        private bool _canNavigated, _isNavigated;
        private ContentType _type;
        private string _url = string.Empty;
        private byte[] _bytearray;

        /// <summary>
        /// Request code passed to RequestPermissions, and matched again in
        /// OnRequestPermissionsResult.
        /// </summary>
        private const int WriteExternalStorageRequestCode = 7;
        private string _fileName;
        private string _applicationType;

        protected override int LayoutResource => Resource.Layout.Fragment_TermCondition;

        public TermConditionFragment() { }

        public TermConditionFragment(ContentType type)
        {
            _type = type;
        }

        /// <summary>
        /// A URL-only fragment defaults its content type to URL.
        /// </summary>
        public TermConditionFragment(string url)
        {
            _url = url;
            _type = ContentType.URL;
        }

        public TermConditionFragment(string url, ContentType type)
        {
            this._url = url;
            this._type = type;
        }

        #region Binding methods

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
        }

        #endregion

        private void InitControls()
        {
			TabBarHidden = true;
            MyWebView.Settings.JavaScriptEnabled = true;
            MyWebView.Settings.LoadWithOverviewMode = true;
            MyWebView.Settings.UseWideViewPort = true;
            MyWebView.Settings.DomStorageEnabled = true;
            var webviewClient = new BaseWebviewClient();
            // Both the finished and the error callbacks hide the progress bar, so it goes away
            // whether or not the page loads.
            webviewClient.OnWebPageFinished += Content_OnWebPageFinished;
            webviewClient.OnWedReceivedError += Content_OnWedReceivedError;
            MyWebView.SetWebViewClient(webviewClient);

			// Init Header
			var btnBack = ZalveniaHeaderItem.CreateImageButton(Application.Context, Resource.Drawable.ic_back_cyan, Navigator.GoBack);
			HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>() { btnBack });
		}

        private void Content_OnWebPageFinished()
        {
            ProgressView.Visibility = ViewStates.Gone;
        }

        private void Content_OnWedReceivedError()
        {
            ProgressView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// A null or empty URL fails this check, and so does any string that IsValidUrl rejects. In
        /// either case LoadData shows nothing.
        /// </summary>
        bool CheckUrlAvailable(string url)
        {
            return !string.IsNullOrEmpty(url) && URLUtil.IsValidUrl(url);
        }

        //converting inputstream into byte array
        public static byte[] ReadFully(StreamReader input)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                input.BaseStream.CopyTo(ms);
                return ms.ToArray();
            }
        } 

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Only the first grant result is checked. On approval, LaunchFile is retried with the
            // name and type that WebRequest stored earlier.
            if (requestCode == WriteExternalStorageRequestCode && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
            {
                LaunchFile(_fileName, _applicationType);
            }
        }

        public bool CheckPermissionForStorage()
        {
            // Write permission is checked only on API level 28 (P) and below. On newer versions
            // this method returns true without any check.
            if ((int)Build.VERSION.SdkInt <= (int)BuildVersionCodes.P)
            {
                var checkSelfPermission = ContextCompat.CheckSelfPermission(Application.Context, Manifest.Permission.WriteExternalStorage);
                if (checkSelfPermission != Permission.Granted)
                {
                    return false;
                }
            }

            return true;
        }

        public void LaunchFile(string name, string type)
        {
            if (CheckPermissionForStorage())
            {
                // The file is written into a "documents" folder under the app's private files
                // directory. Mkdirs creates the folder if it is missing.
                Java.IO.File documentDirectory = new Java.IO.File(Activity.FilesDir.AbsolutePath, "documents");
                documentDirectory.Mkdirs();
                // Path.GetFileName drops any directory part of the name, so "reports/a.pdf" is
                // saved as "a.pdf" inside the documents folder.
                var abspath = Path.Combine(documentDirectory.AbsolutePath, Path.GetFileName(name));
                File.WriteAllBytes(abspath, _bytearray);
                Java.IO.File fileToBeOpened = new Java.IO.File(abspath);
                if (fileToBeOpened.Exists())
                {
                    try
                    {
                        // we need to get URI rather than path
                        Intent intent;
                        intent = new Intent(Intent.ActionView);
                        // External apps receive a content URI instead of a file path. Its
                        // authority is the package name plus ".provider", which must match a
                        // FileProvider registered by the app.
                        Uri uri = FileProvider.GetUriForFile(Application.Context, Application.Context.PackageName + ".provider", fileToBeOpened);
                        intent.SetDataAndType(uri, type);
                        intent.SetFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission | ActivityFlags.ClearTop);

                        StartActivity(intent);
                    }
                    catch (Exception ex)
                    {
                        // Reached when the viewer cannot be started, for example when no installed
                        // app handles the MIME type. The warning depends on the stored
                        // _applicationType: Word files get the DOC warning and every other type
                        // gets the PDF warning. Dismissing the dialog navigates back.
                        var dialogService = ServiceLocator.Current.GetInstance<IDialogServiceEx>();
                        if ("application/msword".Equals(_applicationType))
                        {
                            dialogService.ShowError(AppResources.NoDOCViewerWarning, AppResources.Warning, AppResources.ButtonOK,
                            Navigator.GoBack);
                        }
                        else
                        {
                            dialogService.ShowError(AppResources.NoPDFViewerWarning, AppResources.Warning, AppResources.ButtonOK,
                            Navigator.GoBack);
                        }
                       
                    }
                    finally
                    {
                        // Only marks the file for deletion when the runtime exits, so the external
                        // viewer can still read it after this method returns.
                        fileToBeOpened.DeleteOnExit();
                    }
                }
            }
            else
            {
                // Permission is requested only when no rationale is due. Otherwise the call
                // returns without asking and without opening the file.
                if (!ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.WriteExternalStorage))
                    RequestPermissions(new[] { Manifest.Permission.WriteExternalStorage }, WriteExternalStorageRequestCode);
            }
        }

        string GetFileName(WebResponse response)
        {
            // Uses the first Content-Disposition value, removes its quotes and keeps the text
            // after the first '='. For example, attachment; filename="report.pdf" becomes
            // report.pdf. If the header is missing, the exception makes WebRequest fall back to
            // the web view.
            string str = response.Headers.GetValues("Content-Disposition")[0];
            str = str.Replace("\"", "");
            return str = Path.GetFileName(str.Substring(str.IndexOf('=') + 1));
        }

        string GetExtension(string fileName)
        {

            // Returns the text after the last dot. A name with no dot gives -1 + 1 = 0, so the
            // whole name is returned.
            var a = fileName.LastIndexOf('.');
            var ext = fileName.Substring(a + 1);
            return ext;
        }

        /// <summary>
        /// Matching is case-sensitive, so "PDF" does not match. Unknown extensions return null, and
        /// LaunchFile then receives a null type.
        /// </summary>
        public string GetApplicationType(string extension)
        {
            switch (extension)
            {
                case "pdf":
                    return "application/pdf";

                case "doc":
                case "docx":
                    return "application/msword";

                case "png":
                case "jpg":
                    return "image/*";

                default:
                    return null;
            }
        }


        /// <summary>
        /// Downloads the URL's content. async void means callers cannot await this method; any
        /// failures are handled only by its own catch.
        /// </summary>
        public async void WebRequest(string url)
        {
            try
            {
                var webrequest = System.Net.WebRequest.Create(url);
                if (webrequest != null)
                {
                    webrequest.Method = "GET";
                    webrequest.Timeout = 15000;
                    webrequest.ContentType = "application/json";
                    // The signed-in user's access token is sent as a bearer token, so the URL can
                    // return files that need authorization.
                    webrequest.Headers.Add("Authorization", "bearer " + AppData.Instance.User.AccessToken);

                    await Task.Delay(100);
                    var webresponse = await webrequest.GetResponseAsync();
                    // Hides the shared loading dialog as soon as the response arrives, before the
                    // body is read.
                    ViewModel.DialogService?.HideLoading();
                    using (var responseStream = webresponse.GetResponseStream())
                    {
                        using (var streamReader = new StreamReader(responseStream))
                        {
                            _bytearray = ReadFully(streamReader);
                            _fileName = GetFileName(webresponse);
                            var ext = GetExtension(_fileName);
                            _applicationType = GetApplicationType(ext);
                            // Records that a file was downloaded, so OnPause can arm the extra
                            // back navigation.
                            _canNavigated = true;
                            LaunchFile(_fileName, _applicationType);
                        }
                    }
                }
            } catch (Exception)
            {
                // Any failure in requesting, reading or saving the file shows the URL in the web
                // view instead.
                MyWebView.LoadUrl(url);
            }
            
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            if (CheckUrlAvailable(_url))
            {
                // The progress bar stays visible until the web view reports that it finished or
                // failed, or until RemoveBindings hides it.
                ProgressView.Visibility = ViewStates.Visible;
                WebRequest(_url);
            }
        }

        protected override void SetBindings()
        {
           
        }

        protected override void RemoveBindings()
        {
            base.RemoveBindings();
            ProgressView.Visibility = ViewStates.Gone;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Frees the web view's resources together with the fragment's view.
            MyWebView?.Release();
        }

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            if (_isNavigated)
            {
                Navigator.GoBack();
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            _isNavigated = false;
        }

        public override void OnPause()
        {
            _isNavigated |= _canNavigated;
            base.OnPause();
        }

        #region Properties

        /// <summary>
        /// The web view and progress bar are looked up on first access and cached in the fields
        /// below.
        /// </summary>
        protected WebView MyWebView => _myWebView ?? (_myWebView = FindViewById<WebView>(Resource.Id.WebView));
        private WebView _myWebView;

        protected ProgressBar ProgressView => _progressBar ?? (_progressBar = FindViewById<ProgressBar>(Resource.Id.ProgressBar));
        private ProgressBar _progressBar;

        #endregion

    }
}
