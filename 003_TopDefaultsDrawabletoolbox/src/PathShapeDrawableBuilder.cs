/*
 * Lets C# code drive a Java builder object by forwarding each call over JNI to the Java method of
 * the same name and wrapping what comes back. The static _members table holds the Java class
 * reference and caches method IDs, and the constructor, the setters and the peer-type properties
 * all read it. Each setter packs its arguments into a stack-allocated JniArgumentValue array,
 * invokes the Java method non-virtually and turns the returned handle into a managed
 * PathShapeDrawableBuilder, which allows chains such as new
 * PathShapeDrawableBuilder().Width(48).Height(48). No managed field holds builder settings; they
 * live in the Java object behind Handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Top.Defaults.Drawabletoolbox {
	/// <summary>
	/// <para>A helper class to create {android.graphics.drawable.ShapeDrawable} with<code>PathShape</code> .</para>
	/// </summary>
	/// <java-name>
	/// top/defaults/drawabletoolbox/PathShapeDrawableBuilder
	/// </java-name>
	[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/PathShapeDrawableBuilder", DoNotGenerateAcw=true)]
	public sealed class PathShapeDrawableBuilder : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Attaches this wrapper to an existing Java object; transfer decides whether the wrapper
		/// takes over javaReference or leaves it with the caller.
		/// </summary>
		internal PathShapeDrawableBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe PathShapeDrawableBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this wrapper, so no
			// second one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The steps must run in this order: a local reference to a new Java object is
				// obtained for the no-argument signature "()V", SetHandle adopts it and releases
				// the local reference, and FinishCreateInstance then completes construction
				// against this already-bound wrapper.
				var __id = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='PathShapeDrawableBuilder']/method[@name='height' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("height", "(I)Ltop/defaults/drawabletoolbox/PathShapeDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.PathShapeDrawableBuilder Height (int height)
		{
			// Lookup key for the cached Java method ID: the name, a dot, then the JNI signature,
			// here one int in and a builder out; it must match the Java method exactly or the
			// lookup fails.
			const string __id = "height.(I)Ltop/defaults/drawabletoolbox/PathShapeDrawableBuilder;";
			try {
				// There is exactly one slot per signature parameter; Height(48) stores 48 in slot
				// 0 as a JNI int, and the array lives only for this call.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (height);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// Wraps the returned Java reference as a managed builder and gives up the local
				// reference; a null return becomes null.
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.PathShapeDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='PathShapeDrawableBuilder']/method[@name='path' and count(parameter)=3 and parameter[1][@type='android.graphics.Path'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
		[global::Android.Runtime.Register ("path", "(Landroid/graphics/Path;FF)Ltop/defaults/drawabletoolbox/PathShapeDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.PathShapeDrawableBuilder Path (global::Android.Graphics.Path path, float pathStandardWidth, float pathStandardHeight)
		{
			const string __id = "path.(Landroid/graphics/Path;FF)Ltop/defaults/drawabletoolbox/PathShapeDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				// A null Path goes over as a zero handle. Slots follow the signature order, Path
				// then width then height, so swapping slots 1 and 2 would swap the standard size
				// on the Java side.
				__args [0] = new global::Java.Interop.JniArgumentValue ((path == null) ? IntPtr.Zero : ((global::Java.Lang.Object)path).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (pathStandardWidth);
				__args [2] = new global::Java.Interop.JniArgumentValue (pathStandardHeight);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.PathShapeDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed Path reachable until the JNI call returns, so collection
				// cannot release the Java object that slot 0 refers to mid-call.
				GC.KeepAlive (path);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='PathShapeDrawableBuilder']/method[@name='size' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("size", "(I)Ltop/defaults/drawabletoolbox/PathShapeDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.PathShapeDrawableBuilder Size (int size)
		{
			const string __id = "size.(I)Ltop/defaults/drawabletoolbox/PathShapeDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (size);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.PathShapeDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='PathShapeDrawableBuilder']/method[@name='width' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("width", "(I)Ltop/defaults/drawabletoolbox/PathShapeDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.PathShapeDrawableBuilder Width (int width)
		{
			const string __id = "width.(I)Ltop/defaults/drawabletoolbox/PathShapeDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (width);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.PathShapeDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Shared per-type table of JNI class and method IDs, keyed by the Java class name, which
		/// must match the Register attribute on this type.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/PathShapeDrawableBuilder", typeof (PathShapeDrawableBuilder));
	}
}
