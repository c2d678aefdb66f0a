// Stands in for the phone's own apps, which answer the app's intents that name no activity: the
// phone (dialer), the browser, messages and email show, on one line, what they were opened with
// until the back key returns to the app; the gallery answers a pick of an image with the first
// picture of the device's Pictures folder (it puts one generated PNG there when the folder has
// none), the camera writes a PNG to the output it is given, and contacts answer a pick with the
// first of the device's contacts (ContentResolver), each through the caller's OnActivityResult.
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Widget;

namespace Android.App
{
    internal static class PhoneApps
    {
        private static readonly PhoneApp[] _apps =
        {
            new PhoneApp("com.android.dialer", "Phone", i => i.Action == Intent.ActionDial || i.Action == Intent.ActionCall || Views(i, "tel"), null),
            new PhoneApp("com.android.chrome", "Browser", i => Views(i, "http") || Views(i, "https"), null),
            new PhoneApp("com.android.messaging", "Messages", i => Views(i, "sms") || Views(i, "smsto"), null),
            new PhoneApp("com.android.email", "Email", i => Views(i, "mailto"), null),
            new PhoneApp("com.android.gallery3d", "Gallery", i => (i.Action == Intent.ActionPick || i.Action == Intent.ActionGetContent) && (i.Type?.StartsWith("image/") == true || i.Data?.ToString().StartsWith(MediaStore.Images.Media.ExternalContentUri.ToString()) == true), PickPicture),
            new PhoneApp("com.android.camera", "Camera", i => i.Action == MediaStore.ActionImageCapture, TakePicture),
            new PhoneApp("com.android.contacts", "Contacts", i => i.Action == Intent.ActionPick && i.Data?.ToString().StartsWith("content://com.android.contacts/") == true, PickContact),
        };

        /// <summary>
        /// The app that answers the intent, or null.
        /// </summary>
        internal static PhoneApp Find(Intent intent) => _apps.FirstOrDefault(a => a.Handles(intent));

        private static bool Views(Intent intent, string scheme) => (intent.Action == Intent.ActionView || intent.Action == Intent.ActionSendto) && intent.Data?.Scheme == scheme;

        private static Intent PickPicture(Activity gallery)
        {
            if (ContentResolver.Pictures.Length == 0)
            {
                var folder = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures);
                folder.Mkdirs();
                using (var file = File.Create(System.IO.Path.Combine(folder.AbsolutePath, "picture.png")))
                {
                    WritePicture(file);
                }
            }

            return new Intent().SetData(ContentResolver.PictureUri(1));
        }

        private static Intent TakePicture(Activity camera)
        {
            using (var output = camera.ContentResolver.OpenOutputStream((Android.Net.Uri)camera.Intent.GetExtra(MediaStore.ExtraOutput)))
            {
                WritePicture(output);
            }

            return null;
        }

        private static Intent PickContact(Activity contacts) => new Intent().SetData(ContentResolver.ContactUri(1));

        /// <summary>
        /// A 64x64 PNG of colour bands.
        /// </summary>
        private static void WritePicture(Stream output)
        {
            var bitmap = Bitmap.CreateBitmap(64, 64, Bitmap.Config.Argb8888);
            for (var y = 0; y < 64; y++)
            {
                for (var x = 0; x < 64; x++)
                {
                    bitmap.SetPixel(x, y, Color.Argb(255, x * 4, y * 4, 128));
                }
            }

            bitmap.Compress(Bitmap.CompressFormat.Png, 100, output);
        }

        internal sealed class PhoneApp
        {
            public PhoneApp(string package, string label, Func<Intent, bool> handles, Func<Activity, Intent> answer)
            {
                Package = package;
                Label = label;
                Handles = handles;
                Answer = answer;
            }

            public string Package { get; }

            public string Label { get; }

            public Func<Intent, bool> Handles { get; }

            /// <summary>
            /// What an app that answers at once gives back (its result is Ok); null for an app
            /// that shows what it was opened with.
            /// </summary>
            public Func<Activity, Intent> Answer { get; }
        }

        /// <summary>
        /// The app's activity: it answers and finishes, or shows one line.
        /// </summary>
        internal sealed class PhoneAppActivity : Activity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                var app = Find(Intent);
                if (app.Answer != null)
                {
                    SetResult(Result.Ok, app.Answer(this));
                    Finish();
                    return;
                }

                SetContentView(new TextView(this) { Text = app.Label + " (" + Intent.Action.Substring(Intent.Action.LastIndexOf('.') + 1) + "): " + Intent.Data });
            }
        }
    }
}
