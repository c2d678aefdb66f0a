/*
 * Passes Drawables to a Java builder through state-named methods and gets a StateListDrawable
 * back. Normal, Pressed, Selected and Disabled each send a single Drawable reference over JNI.
 * Each calls the Java method non-virtually through the cached IDs in the static _members table and
 * wraps the returned object as a StateListDrawableBuilder so that calls chain. Build takes no
 * arguments and returns a StateListDrawable. Unlike the other builders in this package, this class
 * derives straight from Java.Lang.Object, and its Build is not an override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Top.Defaults.Drawabletoolbox {
	/// <summary>
	/// <para>A helper class to create {android.graphics.drawable.StateListDrawable} .</para>
	/// </summary>
	/// <java-name>
	/// top/defaults/drawabletoolbox/StateListDrawableBuilder
	/// </java-name>
	[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/StateListDrawableBuilder", DoNotGenerateAcw=true)]
	public sealed class StateListDrawableBuilder : global::Java.Lang.Object {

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
		/// Wraps an existing Java object; transfer controls whether this wrapper takes ownership of
		/// javaReference.
		/// </summary>
		internal StateListDrawableBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe StateListDrawableBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Creation is skipped when a Java object is already bound to this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Three steps run in a fixed order: obtain a new Java object for "()V", adopt its
				// local reference with SetHandle, then call FinishCreateInstance on this once the
				// handle is set.
				var __id = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='StateListDrawableBuilder']/method[@name='build' and count(parameter)=0]"
		[global::Android.Runtime.Register ("build", "()Landroid/graphics/drawable/StateListDrawable;", "")]
		public unsafe global::Android.Graphics.Drawables.StateListDrawable Build ()
		{
			// The key's return type is StateListDrawable rather than Drawable, so the result below
			// is wrapped as that type.
			const string __id = "build.()Landroid/graphics/drawable/StateListDrawable;";
			try {
				// This is a non-virtual call with no argument array, so the build defined for this
				// Java class runs.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Returns null if Java returns null; otherwise it returns a managed
				// StateListDrawable that wraps the returned reference.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.StateListDrawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='StateListDrawableBuilder']/method[@name='disabled' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[global::Android.Runtime.Register ("disabled", "(Landroid/graphics/drawable/Drawable;)Ltop/defaults/drawabletoolbox/StateListDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.StateListDrawableBuilder Disabled (global::Android.Graphics.Drawables.Drawable disabled)
		{
			const string __id = "disabled.(Landroid/graphics/drawable/Drawable;)Ltop/defaults/drawabletoolbox/StateListDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null Drawable is sent as a zero handle, which Java receives as null; the Java
				// method decides whether that is accepted.
				__args [0] = new global::Java.Interop.JniArgumentValue ((disabled == null) ? IntPtr.Zero : ((global::Java.Lang.Object)disabled).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.StateListDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed Drawable from being collected while the JNI call still uses
				// its handle in slot 0.
				GC.KeepAlive (disabled);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='StateListDrawableBuilder']/method[@name='normal' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[global::Android.Runtime.Register ("normal", "(Landroid/graphics/drawable/Drawable;)Ltop/defaults/drawabletoolbox/StateListDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.StateListDrawableBuilder Normal (global::Android.Graphics.Drawables.Drawable normal)
		{
			const string __id = "normal.(Landroid/graphics/drawable/Drawable;)Ltop/defaults/drawabletoolbox/StateListDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Normal(d) puts d's Java handle in slot 0; the managed wrapper itself is not
				// sent.
				__args [0] = new global::Java.Interop.JniArgumentValue ((normal == null) ? IntPtr.Zero : ((global::Java.Lang.Object)normal).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.StateListDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The same lifetime guard as in Disabled, applied to the normal Drawable.
				GC.KeepAlive (normal);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='StateListDrawableBuilder']/method[@name='pressed' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[global::Android.Runtime.Register ("pressed", "(Landroid/graphics/drawable/Drawable;)Ltop/defaults/drawabletoolbox/StateListDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.StateListDrawableBuilder Pressed (global::Android.Graphics.Drawables.Drawable pressed)
		{
			const string __id = "pressed.(Landroid/graphics/drawable/Drawable;)Ltop/defaults/drawabletoolbox/StateListDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The pressed Drawable crosses as its Java handle. Passing the same Drawable to
				// several state methods sends the same handle each time.
				__args [0] = new global::Java.Interop.JniArgumentValue ((pressed == null) ? IntPtr.Zero : ((global::Java.Lang.Object)pressed).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// Wrapping the returned handle lets Pressed chain into Selected, Normal or Build.
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.StateListDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (pressed);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='StateListDrawableBuilder']/method[@name='selected' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[global::Android.Runtime.Register ("selected", "(Landroid/graphics/drawable/Drawable;)Ltop/defaults/drawabletoolbox/StateListDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.StateListDrawableBuilder Selected (global::Android.Graphics.Drawables.Drawable selected)
		{
			const string __id = "selected.(Landroid/graphics/drawable/Drawable;)Ltop/defaults/drawabletoolbox/StateListDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// As in the other state setters, null maps to a zero handle here.
				__args [0] = new global::Java.Interop.JniArgumentValue ((selected == null) ? IntPtr.Zero : ((global::Java.Lang.Object)selected).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.StateListDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps selected alive through the call so its Java reference stays valid.
				GC.KeepAlive (selected);
			}
		}

		/// <summary>
		/// Per-type JNI table keyed by the Java class name. Every call above looks up its method ID
		/// here, so the name must match the Register attribute.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/StateListDrawableBuilder", typeof (StateListDrawableBuilder));
	}
}
