// Stands in for Java.Interop's JniArgumentValue, one JNI call argument.
using System;
using System.Runtime.InteropServices;

namespace Java.Interop
{
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] private readonly int _i;
        [FieldOffset(0)] private readonly float _f;
        [FieldOffset(0)] private readonly IntPtr _l;

        public JniArgumentValue(int value) : this() { _i = value; }

        public JniArgumentValue(float value) : this() { _f = value; }

        public JniArgumentValue(bool value) : this() { _i = value ? 1 : 0; }

        public JniArgumentValue(IntPtr value) : this() { _l = value; }
    }
}
