// Stands in for Firebase's FirebaseMessagingService (not served here): the service that is told of
// messages pushed to the app and of a new token. The device's push command delivers a message
// (ActivityThread.Push).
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
