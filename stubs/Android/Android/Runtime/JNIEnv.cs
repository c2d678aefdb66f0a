// Stands in for Mono.Android's Android.Runtime.JNIEnv. No Java VM and no Java class runs here:
// handles are keys of a managed table of peers, and asking for a Java class raises
// NoClassDefFoundError, as a VM does for a class that is not on its class path.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        private static readonly Dictionary<IntPtr, object> _peers = new Dictionary<IntPtr, object>();
        private static long _lastHandle;

        internal static IntPtr Register(object peer)
        {
            var handle = new IntPtr(Interlocked.Increment(ref _lastHandle));
            Register(peer, handle);
            return handle;
        }

        internal static void Register(object peer, IntPtr handle)
        {
            lock (_peers)
            {
                _peers[handle] = peer;
            }
        }

        internal static object Peer(IntPtr handle)
        {
            lock (_peers)
            {
                return _peers.TryGetValue(handle, out var peer) ? peer : null;
            }
        }

        public static IntPtr FindClass(string className)
        {
            throw new Java.Lang.NoClassDefFoundError(className.Replace('.', '/'));
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => throw NoClass(kls);

        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] args) => FindClass(type.FullName);

        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] args) => throw NoClass(instance);

        public static unsafe IntPtr NewObject(IntPtr kls, IntPtr methodId, JValue* args = null) => throw NoClass(kls);

        public static IntPtr NewObject(IntPtr kls, IntPtr methodId, params JValue[] args) => throw NoClass(kls);

        public static unsafe IntPtr CallObjectMethod(IntPtr instance, IntPtr methodId, JValue* args = null) => throw NoClass(instance);

        public static unsafe void CallVoidMethod(IntPtr instance, IntPtr methodId, JValue* args = null) => throw NoClass(instance);

        public static unsafe int CallIntMethod(IntPtr instance, IntPtr methodId, JValue* args = null) => throw NoClass(instance);

        /// <summary>
        /// A Java array here is the managed copy, kept in the peer table.
        /// </summary>
        public static IntPtr NewArray(int[] array) => array == null ? IntPtr.Zero : Register(array.Clone());

        public static void CopyArray(IntPtr src, int[] dest) => Array.Copy((int[])Peer(src), dest, dest.Length);

        public static void DeleteLocalRef(IntPtr handle)
        {
            lock (_peers)
            {
                _peers.Remove(handle);
            }
        }

        private static Exception NoClass(IntPtr handle) => new Java.Lang.NoClassDefFoundError(Peer(handle)?.GetType().FullName ?? "(no class)");
    }
}
