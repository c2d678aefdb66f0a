// Stands in for Mono.Android's Android.Runtime.JValue, one JNI call argument.
using System;

namespace Android.Runtime
{
    public struct JValue
    {
        public readonly object Value;

        public JValue(int value) { Value = value; }

        public JValue(long value) { Value = value; }

        public JValue(float value) { Value = value; }

        public JValue(double value) { Value = value; }

        public JValue(bool value) { Value = value; }

        public JValue(IntPtr value) { Value = value; }

        public JValue(Java.Lang.Object value) { Value = value; }
    }
}
