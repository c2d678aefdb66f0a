/*
 * Shows one attachment tile with an icon, the file name and a remove button, and fetches the
 * file's bytes in the background. Assigning File fills in the name and icon and then sets Url. The
 * Url setter starts a Task.Run that downloads the file with the signed-in user's bearer token,
 * writes the bytes to a local file and stores both back on the same File object. Download exposes
 * that task so callers can await it before reading Data or FullPath. The remove button only raises
 * OnRemove, which leaves the actual removal to whoever set it.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;
using System;
using Android.Support.V7.Widget;
using Zalvenia.ElreRio.Core.Resources;
using System.Net.Http;
using Zalvenia.ElreRio.Core;
using Dorveza.Droid.Managers;
using  System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Zalvenia.ElreRio.Droid.Views
{
    public class AttachmentPDFItemView : LinearLayout
    {
        private ImageViewAsync _imgAttach;
        private AppCompatButton _btnRemove;
        private AppCompatTextView _tvPDFName;
        private File _file;
        private string _url;
        public Action OnRemove { get; set; }
        /// <summary>
        /// Starts as an already completed task, so awaiting it on a tile that never downloaded
        /// returns at once. It is replaced each time a non-empty Url is set while File is non-null.
        /// </summary>
        public Task Download { get; private set; } = Task.CompletedTask;
        public File File
        {
            get => _file;
            set
            {
                // A null assignment is ignored, so the tile keeps its previous file, name and
                // icon.
                if (value != null)
                {
                    _file = value;
                    _tvPDFName.Text = value.Name;
                    // The comparison is exact and case-sensitive: ".pdf" gets the PDF icon, while
                    // ".PDF", ".doc" or a null extension gets the generic attachment icon.
                    if (value.Extension == ".pdf")
                    {
                        _imgAttach.SetImageResource(Resource.Drawable.icon_pdf);
                    }
                    else
                    {
                        _imgAttach.SetImageResource(Resource.Drawable.icon_attachment_small);

                    }
                    // This must come after _file is assigned, because the Url setter only starts a
                    // download when File is already non-null.
                    Url = value.Url;
                }
            }
        }

        /// <summary>
        /// A non-empty value downloads the file and saves it to a local path on a background
        /// thread; the setter returns without waiting for either, and Download completes when both
        /// are done.
        /// </summary>
        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                if (!string.IsNullOrEmpty(value))
                {
                    // A Url set while File is still null is only stored. The File setter later
                    // overwrites it with File.Url.
                    if (File != null)
                    { 
                    // The File is copied into a local so the background task keeps writing to this
                    // object even if File is reassigned before the task finishes.
                    var file = File;
                    Download = Task.Run(() =>
                    {
                        try
                        {
                            file.Data = GetBytesFromUrl(value);
                            // This runs only after the bytes have arrived. FullPath is what the
                            // tile's click handler in AttachmentPDFView prefers to open.
                            file.FullPath = new FileManager().SaveToFile(file.Name, file.Data);
                        }
                        catch (Exception ex)
                        {
                            // Any failure, including one rethrown from the blocking wait in
                            // GetBytesFromUrl, is logged as a warning and swallowed. Download then
                            // still completes normally, and Data or FullPath may be left as they
                            // were.
                            Log.Warn(nameof(AttachmentPDFItemView), ex.ToString());
                        }
                    });
                    }

                }
            }
        }



        public AttachmentPDFItemView(Context context) : base(context)
        {
            InitViews(context);
        }

        private void InitViews(Context context)
        {
            // Inflates the layout into this view itself, so the three FindViewById lookups below
            // search the inflated children.
            Inflate(context, Resource.Layout.AttachmentPDFItemView, this);
            Orientation = Orientation.Vertical;

            _imgAttach = FindViewById<ImageViewAsync>(Resource.Id.imgAttach);
            _btnRemove = FindViewById<AppCompatButton>(Resource.Id.btnRemove);
            _tvPDFName = FindViewById<AppCompatTextView>(Resource.Id.tvPDFName);

            _btnRemove.Text = AppResources.Remove;
            // The button does nothing itself; if OnRemove is unset, a tap has no effect.
            _btnRemove.Click += (sender, e) =>
            {
                OnRemove?.Invoke();
            };
        }

        /// <summary>
        /// Creates a new HttpClient for each call, sends the current user's access token as a
        /// bearer Authorization header, and blocks on Result. It is only called inside the Task.Run
        /// in Url, so the wait happens off the UI thread. An HTTP error surfaces as an
        /// AggregateException and is caught there.
        /// </summary>
        private byte[] GetBytesFromUrl(string url)
        {
            using (var httpClient = new HttpClient())
            {
                httpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("bearer",
                AppData.Instance.User.AccessToken);
                return httpClient.GetByteArrayAsync(url).Result;

            }
        }



    }
}
