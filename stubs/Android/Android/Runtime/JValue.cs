// Stands in for Mono.Android's Android.Runtime.JValue, one JNI call argument (a peer is passed
// by its handle).
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] private readonly long _j;
        [FieldOffset(0)] private readonly double _d;
        [FieldOffset(0)] private readonly float _f;
        [FieldOffset(0)] private readonly IntPtr _l;

        public JValue(int value) : this() { _j = value; }

        public JValue(long value) : this() { _j = value; }

        public JValue(float value) : this() { _f = value; }

        public JValue(double value) : this() { _d = value; }

        public JValue(bool value) : this() { _j = value ? 1 : 0; }

        public JValue(IntPtr value) : this() { _l = value; }

        public JValue(Java.Lang.Object value) : this() { _l = value == null ? IntPtr.Zero : value.Handle; }
    }
}
