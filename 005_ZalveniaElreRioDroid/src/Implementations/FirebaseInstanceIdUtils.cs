/*
 * Fetches the Firebase instance ID asynchronously and passes its token to the callback given at
 * construction. GetFirebaseInstanceId registers this object as the success listener, and OnSuccess
 * then casts the Java result and hands over its token.
 */
using System;
using Android.Gms.Tasks;
using Android.Runtime;
using Firebase.Iid;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    public class FirebaseInstanceIdUtils : Java.Lang.Object, IOnSuccessListener
    {
        #region Variables
        /// <summary>
        /// May be null, in which case the token is received and dropped.
        /// </summary>
        private readonly Action<string> _onComplete;
        #endregion

        #region Constructors
        public FirebaseInstanceIdUtils(Action<string> onComplete = null)
        {
            _onComplete = onComplete;
        }
        #endregion

        #region Methods
        public void OnSuccess(Java.Lang.Object result)
        {            
            _onComplete?.Invoke(result.JavaCast<IInstanceIdResult>().Token);
        }

        public void GetFirebaseInstanceId() 
        {
            FirebaseInstanceId.Instance.GetInstanceId().AddOnSuccessListener(this);
        }
        #endregion
    }
}
