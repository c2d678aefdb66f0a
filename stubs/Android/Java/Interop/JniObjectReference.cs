// Stands in for Java.Interop's JniObjectReference.
using System;

namespace Java.Interop
{
    /// <summary>
    /// Keeps only the handle; Java.Interop's also records the reference type.
    /// </summary>
    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
