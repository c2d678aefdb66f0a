// Stands in for Firebase's FirebaseInstanceId (not served here): the app install's id and its
// messaging token, made once per process.
using System;

namespace Firebase.Iid
{
    public sealed class FirebaseInstanceId : Java.Lang.Object
    {
        private static readonly Lazy<FirebaseInstanceId> _instance = new Lazy<FirebaseInstanceId>(() => new FirebaseInstanceId());
        private readonly InstanceIdResult _result = new InstanceIdResult(Guid.NewGuid().ToString("N").Substring(0, 11), Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N"));

        private FirebaseInstanceId()
        {
        }

        public static FirebaseInstanceId Instance => _instance.Value;

        public string Token => _result.Token;

        public Android.Gms.Tasks.Task GetInstanceId()
        {
            var task = new Android.Gms.Tasks.Task();
            task.SetResult(_result);
            return task;
        }
    }
}
