// Stands in for Mono.Android's Java.Lang.Object, the base of every Android and Java peer type.
// There is no Java VM here: a peer is the managed object itself, and its Handle is a key in
// JNIEnv's object table, given out the first time it is asked for.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        private IntPtr _handle;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle
        {
            get
            {
                if (_handle == IntPtr.Zero && JniPeerMembers == null)
                {
                    _handle = JNIEnv.Register(this);
                }

                return _handle;
            }
        }

        public virtual global::Java.Interop.JniPeerMembers JniPeerMembers => null;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            _handle = value;
            if (value != IntPtr.Zero)
            {
                JNIEnv.Register(this, value);
            }
        }

        /// <summary>
        /// The peer registered under the handle, or null for a null handle.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            return handle == IntPtr.Zero ? null : (T)JNIEnv.Peer(handle);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_handle != IntPtr.Zero)
            {
                JNIEnv.DeleteLocalRef(_handle);
                _handle = IntPtr.Zero;
            }
        }
    }
}
