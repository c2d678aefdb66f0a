/*
 * Firebase messaging service that turns incoming messages into badge updates and system
 * notifications, and reports token changes to the server. Each message's TotalCount sets the
 * notification number, and its payload is handed to Notify on the main looper, which builds a
 * notification that reopens MainActivity with every payload entry as an intent extra. A new token
 * is sent along with the previously stored token and then saved in shared preferences, where a
 * counter for notification IDs is also kept.
 */
using System; 
using System.Collections.Generic; 
using System.Linq;
using Android.App; 
using Android.Content; 
using Android.Gms.Tasks; 
using Android.Media; 
using Android.OS; 
using Android.Runtime; 
using Android.Support.V4.App; 
using Dorveza.Droid.Helpers; 
using Firebase.Messaging; 
using GalaSoft.MvvmLight.Ioc; 
using Microsoft.Practices.ServiceLocation; 
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Droid;
using Zalvenia.ElreRio.Droid.Screens;

namespace Zalvenia.ElreRio.Droid.Implementations
{ 
[Service(Exported = false)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class ZalveniaFirebaseMessagingService : FirebaseMessagingService
    {
        #region Properties
        private PushManager _pushManager;
        // Resolved from the service locator on first use and cached.
        public PushManager PushManager => _pushManager ?? (_pushManager = ServiceLocator.Current.GetInstance<PushManager>());

        #endregion

        #region Methods
        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);
            HandleNotificationData(message.Data); 
        }

        public override void OnNewToken(string token)
        {
            SendRegistrationToServer(token);
        }

        private void HandleNotificationData(IDictionary<string, string> payload)
        {
            // The badge update and the notification are posted to the main thread, since
            // OnMessageReceived runs on a background thread.
            var handler = new Handler(Looper.MainLooper);
            try
            {
                var notificationCount = 0; 
if (payload.ContainsKey("TotalCount"))
                {
// int.Parse throws on a non-numeric value such as "abc"; the catch then sets the count to 0 and no
// notification is shown for that message.
notificationCount = int.Parse(payload["TotalCount"]);
                }

                // Notify runs later inside the posted action, so an exception from it is not
                // caught by this try.
                handler.Post(() =>
                {
                    Core.Managers.NotificationManager.Instance.SetNotificationNumber(notificationCount); 
Notify(payload);
                });
            }
            catch (Exception) 
            { 
                handler.Post(() =>
{
                    Core.Managers.NotificationManager.Instance.SetNotificationNumber(0); 
                });
            }
        }

        private void Notify(IDictionary<string, string> payload)
        {
            var intent = new Intent(Application.Context, typeof(MainActivity)); 
// Each payload key and value becomes a string extra, so MainActivity receives the data the push
// carried.
foreach (var item in payload)
            {
                intent.PutExtra(item.Key, item.Value);
            }
            var sdkVer = (int)Android.OS.Build.VERSION.SdkInt;

            // From API 31 a PendingIntent must declare its mutability, so Immutable is used there.
            // Older versions get OneShot instead. UpdateCurrent puts a new push's extras into the
            // pending intent that an earlier notification still holds.
            var flag = (sdkVer >= 31 ?
                PendingIntentFlags.Immutable : PendingIntentFlags.OneShot) | PendingIntentFlags.UpdateCurrent;
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, flag);

            var defaultSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

            // A payload without both Title and Body shows no notification.
            string title, body;
            if (!payload.TryGetValue("Title", out title) || !payload.TryGetValue("Body", out body))
                return;
            // The ID is taken only once a notification will be shown, so skipped payloads don't
            // advance the counter.
            var notificationId = GetNotificationId();

            var bigTextStyle = new NotificationCompat.BigTextStyle();
            bigTextStyle.BigText(body);
            bigTextStyle.SetBigContentTitle(title);
            // The channel ID is the package name, matching the channel created below on Android O
            // and later.
            var notificationBuilder = new NotificationCompat.Builder(Application.Context, Application.PackageName)
              .SetSmallIcon(Resource.Drawable.peldedor_icon)
              .SetSound(defaultSoundUri)
              .SetContentTitle(title)
              .SetContentText(body)
              .SetStyle(bigTextStyle)
              .SetAutoCancel(true)
              .SetContentIntent(pendingIntent)
              .SetDefaults((int)NotificationDefaults.All)
              .SetPriority((int)NotificationPriority.High);

            var notificationManager = GetSystemService(Context.NotificationService) as Android.App.NotificationManager;

            // Channels exist from API 26; creating a channel whose ID already exists does not
            // change its importance.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var channel = new NotificationChannel(Application.PackageName,
                    "Jalvarel",
                    NotificationImportance.Default);
                notificationManager.CreateNotificationChannel(channel); 
}

            // A new ID for each push adds a separate notification rather than replacing the
            // previous one.
            notificationManager.Notify(notificationId, notificationBuilder.Build());
        }

        private int GetNotificationId()
        {
            // Starts at -1 so an unset counter becomes 0: the first call returns 0, the next 1;
            // past int.MaxValue the increment wraps to int.MinValue.
            int iReturn = -1;
            var keyValLong = Resources.GetString(Resource.String.Shared_Pref_Keys)
;
            using (var preferences = GetSharedPreferences(keyValLong, FileCreationMode.Private))
            {
                var keyVal = Resources.GetString(Resource.String.NotificationId);
                iReturn = preferences.GetInt(keyVal, -1);
                iReturn++;

                using (var editor = preferences.Edit())
                {
                    editor.PutInt(keyVal, iReturn);
                    // Commit writes synchronously, so the next push reads the incremented value.
                    editor.Commit();
                }
            }

            return iReturn;
        }

        private void SendRegistrationToServer(string token)
        {
            // A null or empty token is neither sent nor stored.
            if (string.IsNullOrEmpty(token))
                return;

            var keyValLong = Resources.GetString(Resource.String.Shared_Pref_Keys);
            var pref = ServiceLocator.Current.GetInstance<SharedPreferencesManager>();
            var preferences = pref.GetSharedPreferences(keyValLong, FileCreationMode.Private);
            var keyVal = Resources.GetString(Resource.String.Shared_Pref_Device_Token);
            // Empty on first registration; otherwise the token saved by the previous call, sent
            // alongside the new one.
            var oldToken = preferences.GetString(keyVal, string.Empty);
            // If the first attempt throws, it is retried once with an empty old token; a failure
            // of the retry is dropped, as it has no handler.
            SendTokenToServerSafely(oldToken, token, obj =>
            {
                SendTokenToServerSafely(string.Empty, token);
            });

            // The new token is stored whether or not either server call succeeded.
            var editor = preferences.Edit();
            editor.PutString(keyVal, token);
            editor.Commit();
        }

        // Wraps the server call so an exception goes to onError, or is dropped when no handler is
        // given.
        private void SendTokenToServerSafely(string oldToken, string newToken, Action<Exception> onError = null)
        {
            try
            {
PushManager.RegisterServiceIfNeeded(oldToken, newToken, DeviceType.Android);
            }
            catch (Exception e)
            {
                onError?.Invoke(e);
            }
        }
        #endregion
    }
} 
