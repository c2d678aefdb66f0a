// Stands in for Java.Interop's JniArgumentValue, one JNI call argument.
using System;

namespace Java.Interop
{
    public struct JniArgumentValue
    {
        public readonly object Value;

        public JniArgumentValue(int value) { Value = value; }

        public JniArgumentValue(float value) { Value = value; }

        public JniArgumentValue(bool value) { Value = value; }

        public JniArgumentValue(IntPtr value) { Value = value; }
    }
}
