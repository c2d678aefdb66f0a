// Stands in for Firebase's FirebaseMessagingService (not served here): the service that is told of
// messages pushed to the app and of a new token. Nothing pushes to the stand-in device.
namespace Firebase.Messaging
{
    public abstract class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public virtual void OnNewToken(string token)
        {
        }
    }
}
